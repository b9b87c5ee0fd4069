/*
 * Records one page of a document: its number and sequence, the toolkit Page, scan profile,
 * barcodes, output file name and a string property bag. The internal constructor fills it from a
 * captured page, and Serialize and Deserialize round-trip it, with the output name and properties
 * read only from newer class versions.
 */
using Galtarix.Eclipse.Toolkit;
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Pages;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    public class PageInfo : ISerialize
    {
        public int ClassVersion
        {
            get { return 3; }
        }

        public PageInfo()
        {
        }

        internal PageInfo(Page page, int pageNumber, int pageSeqNumber, List<BarcodeDetected> barcodes, String scanProfile)
        {
            // The input path is reduced to its bare file name, so a path ending in scan001.tif
            // stores "scan001"; a null or empty path is stored as is.
            String input = page.InputFilePath;
            if (!String.IsNullOrEmpty(input))
            {
                input = Path.GetFileNameWithoutExtension(input);
            }

            // Properties is replaced rather than added to, so it holds only this one entry after
            // construction.
            Properties = new Dictionary<string, string>();
            Properties.Add("InputFileName", input);

            Number = pageNumber;
            PageSeqNumber = pageSeqNumber;
            Page = page;
            CreationDateTime = System.DateTime.Now;
            ScanProfile = scanProfile;
        }

        public DateTime CreationDateTime = DateTime.MinValue;

        public int Number;

        public int PageSeqNumber;

        public bool Selected;

        public string ScanProfile = string.Empty;

        public List<BarCodeResult> BarCodes = new List<BarCodeResult>();

        public Page Page;

        public bool IsCropped;

        public String OutputFileName = string.Empty;

        public Dictionary<string, string> InputFileName = new Dictionary<string, string>();

        public Dictionary<string, string> Properties = new Dictionary<string, string>();

        #region ISerialize Members
        public void Serialize(Serializer serializer)
        {
            serializer.Write("Number", Number);
            serializer.Write("PageSeqNumber", PageSeqNumber);
            serializer.Write("Selected", Selected);
            serializer.Write("Page", Page);
            serializer.Write("CreationDateTime", CreationDateTime);
            serializer.Write("ScanProfile", ScanProfile);
            serializer.WriteList<BarCodeResult>("BarCodes", this.BarCodes);
            serializer.Write("OutputFileName", OutputFileName);
            // Properties, not the InputFileName field, is written under the key "InputFileName";
            // the InputFileName dictionary itself is never serialized.
            serializer.WriteDictionary<Dictionary<String, String>, String, String>("InputFileName", Properties);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {

            Number = deserializer.Read<int>("Number");
            PageSeqNumber = deserializer.Read<int>("PageSeqNumber");
            Selected = deserializer.Read<bool>("Selected");
            Page = deserializer.Read<Page>("Page");
            CreationDateTime = deserializer.Read<DateTime>("CreationDateTime");
            ScanProfile = deserializer.Read<string>("ScanProfile");
            // If no barcode list is stored, the current list is kept instead of becoming null.
            this.BarCodes = deserializer.ReadList<BarCodeResult>("BarCodes") ?? BarCodes;
            // Version 1 data has no stored output name, so it is taken from the page's output
            // image; with no Page it keeps its current value.
            if (classVersion == 1 && Page != null)
                OutputFileName = Page.OutputImage.Filename;
            if (classVersion >= 2)
                OutputFileName = deserializer.Read<string>("OutputFileName");
            if (classVersion >= 3)
                Properties = deserializer.ReadDictionary<Dictionary<String, String>, String, String>("InputFileName");
        }
        #endregion


    }
}
