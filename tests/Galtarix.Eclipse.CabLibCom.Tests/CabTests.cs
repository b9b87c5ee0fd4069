/*
 * Packs a folder into a cab with Cab.CompressFolder and unpacks it into another folder with
 * DecompressFolder. The folder holds a text file at the top and a binary file in a subfolder, and
 * both must come back unchanged along with the subfolder. The temporary root is deleted in finally
 * whether the test passes or fails.
 */
using System.IO;
using Galtarix.Eclipse.CabLibCom;
using Xunit;

public class CabTests
{
    [Fact]
    public void PackedScriptFolderUnpacksElsewhereUnchanged()
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string src = Path.Combine(root, "src"), dst = Path.Combine(root, "dst"), cab = Path.Combine(root, "script.cab");
        Directory.CreateDirectory(Path.Combine(src, "bin"));
        File.WriteAllText(Path.Combine(src, "Script.cs"), "class Script {}");
        // The bytes include 0 and 255, the two ends of the byte range.
        File.WriteAllBytes(Path.Combine(src, "bin", "Script.dll"), new byte[] { 0, 1, 2, 255 });
        try
        {
            ICab c = new Cab();
            c.CompressFolder(cab, src);
            c.DecompressFolder(cab, dst);
            Assert.Equal("class Script {}", File.ReadAllText(Path.Combine(dst, "Script.cs")));
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(dst, "bin", "Script.dll")));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
