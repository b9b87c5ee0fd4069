/*
 * Outcome passed to IBatchIndexGenerator.EndIndex; Failed and Cancelled implicitly take 1 and 2.
 */
namespace Galtarix.Eclipse.Base
{
	public enum ReleaseResult
	{
		Succeeded = 0,
		Failed,
		Cancelled,
	}
}
