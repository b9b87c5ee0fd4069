/*
 * Checks that AesCryptoUtils round-trips text, produces a different result each time it encrypts,
 * and rejects text it did not produce.
 */
using System;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;

public class AesCryptoUtilsTests
{
    [Fact]
    public void AStoredPasswordDecryptsToItself()
    {
        string stored = AesCryptoUtils.EncryptText("p@ss wörd");

        Assert.DoesNotContain("p@ss", stored);
        // Two encryptions of the same text give different stored values.
        Assert.NotEqual(stored, AesCryptoUtils.EncryptText("p@ss wörd"));
        Assert.Equal("p@ss wörd", AesCryptoUtils.DecryptText(stored));
    }

    [Fact]
    public void TextThatWasNotEncryptedIsRefused()
    {
        Assert.ThrowsAny<Exception>(() => AesCryptoUtils.DecryptText("KEY_PLACEHOLDER"));
        // Well-formed Base64 must still be refused, so the check goes beyond Base64 decoding.
        Assert.ThrowsAny<Exception>(() => AesCryptoUtils.DecryptText(Convert.ToBase64String(new byte[40])));
    }
}
