/*
 * Writes scanner settings, sheets and a dictionary through the text and binary serializers and
 * reads them back. RoundTrip uses the same format and the same root name "Root" on both sides, and
 * each theory runs once for each format.
 */
using System.IO;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Xunit;

public class SerializerTests
{
	static T RoundTrip<T>(T obj, bool binary)
	{
		Stream stream = binary ? BinarySerializer.WriteStream("Root", obj) : TextSerializer.WriteStream("Root", obj);
		return binary ? BinaryDeserializer.ReadStream<T>(stream, "Root") : TextDeserializer.ReadStream<T>(stream, "Root", true);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SettingsAndSheetsLoadBackEqual(bool binary)
	{
		var settings = new ScannerSettings { BarEnable = true, ColorDPI = 300, EndorserPrefix = "Batch-" };
		ScannerSettings settingsBack = RoundTrip(settings, binary);
		// Equal to the original but not to a default instance, which shows the set fields reach
		// Equals and were restored.
		Assert.True(settings.Equals(settingsBack));
		Assert.False(new ScannerSettings().Equals(settingsBack));

		var master = new Image("Master0001A.tif") { LicenseValidator = "v" };
		var sheet = new Sheet(new Page(master, Page.ImageType.Master), new Page(new Image("Master0001B.tif"), Page.ImageType.Master)) { Number = 7 };
		// A negative status has to survive the round trip unchanged.
		sheet.Back.Status = -37;
		Sheet sheetBack = RoundTrip(sheet, binary);
		// The back page's sheet number comes from the sheet's Number, 7.
		Assert.Equal(7, sheetBack.Back.SheetNumber);
		Assert.Equal(Page.Type.Back, sheetBack.Back.TypeOf);
		Assert.Equal(-37, sheetBack.Back.Status);
		Assert.Equal("Master0001A.tif", sheetBack.Front.MasterImage.Filename);
		Assert.Equal("v", sheetBack.Front.MasterImage.LicenseValidator);
		// A master image read back counts as saved, even though it was never written to disk.
		Assert.True(sheetBack.Front.MasterImage.IsSaved);
	}

	// Any IDictionary can be written; it loads back as a Dictionary.
	[Fact]
	public void ASortedDictionaryLoadsBack()
	{
		string file = Path.GetTempFileName();
		var sorted = new System.Collections.Generic.SortedDictionary<string, int> { { "b", 2 }, { "a", 1 } };
		// Written as a SortedDictionary with keys inserted as b then a, and read back as a plain
		// Dictionary.
		TextSerializer.WriteFile(file, "Root", s => s.WriteDictionary<System.Collections.Generic.SortedDictionary<string, int>, string, int>("D", sorted));
		System.Collections.Generic.Dictionary<string, int> back = null;
		TextDeserializer.ReadFile(file, "Root", d => back = d.ReadDictionary<System.Collections.Generic.Dictionary<string, int>, string, int>("D"));
		Assert.Equal(sorted, back);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ASingleSidedSheetLoadsBack(bool binary)
	{
		// A sheet with only a front page: after loading, Back stays null and the front keeps sheet
		// number 3.
		Sheet sheetBack = RoundTrip(new Sheet(new Page(new Image("Master0001A.tif"), Page.ImageType.Master)) { Number = 3 }, binary);
		Assert.Equal(3, sheetBack.Front.SheetNumber);
		Assert.Null(sheetBack.Back);
	}
}
