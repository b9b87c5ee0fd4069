/*
 * Names two result codes: zero for success, minus one for failure.
 */
namespace EvvoNor.IPDFCompressionRemoteObject
{
    public enum ErrorCode
    {
        Success = 0,
        Failed = -1
    }
}
