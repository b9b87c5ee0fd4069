namespace Galtarix.Eclipse.EclipseStorage.BatchSvc
{
    using System.ServiceModel;

    /// <summary>
    /// The empty reply of a one-way upload (SaveBatchMetaData returns nothing on the server).
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SaveBatchMetaDataResponse
    {
    }
}
