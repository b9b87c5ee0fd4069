namespace Galtarix.Eclipse.EclipseStorage.ImageSvc
{
    using System.ServiceModel;

    /// <summary>
    /// The empty reply of an image upload (SavePageImage returns nothing on the server).
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SavePageImageResponse
    {
    }
}
