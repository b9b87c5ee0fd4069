namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// GetBatch can return null, for example under the debug stripper, so check its result before
    /// use.
    /// </summary>
    public interface IJob
    {
        // Path to the job being released
        string JobPath { get;}

        // Name of the user who created the job
        string UserName { get;}

        // Language (culture) this job has been created with
        string Language { get;}

        // All indexing fields defined for this job are accessible via this collection
        IIndexField[] IndexFields { get;}

        // returns total number of batches in this job
        int BatchCount { get;}

        // find batch instance by its name
        // Currently only batch scripts available
        // Actual release script is only available as a separate application
        //
        // Debug Stripper does not create any batch objects and returns null
        //
        //Gets the batch.
        /// <param name="batchName">Name of the batch.</param>
        /// <returns>Batch object</returns>
        IBatch GetBatch(string batchName);
    }
}
