/*
 * Gives a common exception's numeric error code and its data dictionary.
 */
using System.Collections;

namespace Galtarix.Eclipse.CommonException
{
    public interface IEclipseCommonException
    {
        int ErrorCode { get; }
        IDictionary Data { get; }
    }
}
