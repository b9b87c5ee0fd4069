/*
 * Symmetric ciphers available for encryption; TripleDES is the only member.
 */
namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Encryption
{
    public enum SymmetricEncryptionAlgorithm
    {
        TripleDES
    }
}
