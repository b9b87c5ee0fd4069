namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// Cancel only asks for a stop. A release script may still release the pages it needs after it
    /// is called.
    /// </summary>
    public interface ICancelable
    {
        // for controls this means any time-consuming operation the control supports
        // for release scripts this means any operation within active batch - releasing documents

        // Release script is still able to release pages that it sees as necessary to release
        // by calling Release(IPage)
        void Cancel();
    }
}
