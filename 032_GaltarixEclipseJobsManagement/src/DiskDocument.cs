namespace Galtarix.Eclipse.JobsManagement
{
	public class DiskDocument : System.MarshalByRefObject
	{
	}
}
