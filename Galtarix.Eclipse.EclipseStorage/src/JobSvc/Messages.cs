namespace Galtarix.Eclipse.EclipseStorage.JobSvc
{
    using System.ServiceModel;

    /// <summary>
    /// The empty replies of the job uploads (the server's operations return nothing).
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SaveJobMetaDataResponse
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SaveValidationScriptResponse
    {
    }

    [MessageContract(IsWrapped = false)]
    public class SaveJobZonalSampleResponse
    {
    }
}
