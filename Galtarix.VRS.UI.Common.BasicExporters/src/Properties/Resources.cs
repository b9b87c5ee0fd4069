namespace Galtarix.VRS.UI.Common.BasicExporters.Properties {
    
    
    /// <summary>
    /// Strongly typed accessor over the assembly's embedded resource table; every property reads
    /// one named string from it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        /// <summary>
        /// Created lazily on first use and then reused for every lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null until Culture is set, in which case lookups use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Not locked, so two threads can each build a manager on first use; either one
                // gives the same lookups, so the race is harmless.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name exactly, or every
                    // property below returns null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galtarix.VRS.UI.Common.BasicExporters.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Changes the culture for every lookup made through this class, not only for the
            // caller.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Duplicate BW transitions image. TIFF G4 (Group 4) requires unique images..
        /// </summary>
        internal static string CIPARC_INCONSISTENT_BW_TRANSITIONS_ERROR {
            get {
                // Says that TIFF G4 output needs each black-and-white image to be unique.
                return ResourceManager.GetString("CIPARC_INCONSISTENT_BW_TRANSITIONS_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Bad channel format,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_BAD_CHANNEL_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_BAD_CHANNEL_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Bad dpi format,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_BAD_DPI_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_BAD_DPI_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Bad line width format,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_BAD_LINEWIDTH_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_BAD_LINEWIDTH_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Bad width/height format,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_BAD_WIDTH_HEIGHT_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_BAD_WIDTH_HEIGHT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to File Open error,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_FILE_OPEN_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_FILE_OPEN_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to File Read error,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_FILE_READ_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_FILE_READ_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Please check input paramters,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_IMAGE_PARAM_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_IMAGE_PARAM_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to An error condition arose while trying to process this image.
        ///Are you sure it is a valid TIFF image file?  .
        /// </summary>
        internal static string CIPARC_IP_IMAGE_PROCESSING_ERROR {
            get {
                // Shown when an image processing step fails, most often because the input is not a
                // valid TIFF.
                return ResourceManager.GetString("CIPARC_IP_IMAGE_PROCESSING_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Image Write error,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_IMAGE_WRITE_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_IMAGE_WRITE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Failed to obtain license to use this process,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_LICENSING_FAILURE {
            get {
                return ResourceManager.GetString("CIPARC_IP_LICENSING_FAILURE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Memory allocation error,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_MEMORY_ALLOC_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_MEMORY_ALLOC_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to An error condition arose while processing in the fast 
        ///   assembly mode.  This is possibly a bug in the software..
        /// </summary>
        internal static string CIPARC_IP_MMX_PROCESSING_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_MMX_PROCESSING_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to The image processing completed successfully.
        /// </summary>
        internal static string CIPARC_IP_SUCCESS {
            get {
                return ResourceManager.GetString("CIPARC_IP_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Time out error,  Processing canceled..
        /// </summary>
        internal static string CIPARC_IP_TIME_OUT_ERROR {
            get {
                return ResourceManager.GetString("CIPARC_IP_TIME_OUT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// 
        ///General error. File not found, resource could not be obtained, memory problem etc..
        /// </summary>
        internal static string CIPARC_IPL_ERROR {
            // Catch-all message for a failure that has no more specific text.
            get {
                return ResourceManager.GetString("CIPARC_IPL_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to An error occurred during a conversion to the format &quot;{0}&quot;. Please ensure the page images exist at the location specified during the release, have not been modified and are VRS supported formats..
        /// </summary>
        internal static string ConversionFailed {
            // The {0} placeholder takes the name of the target format.
            get {
                return ResourceManager.GetString("ConversionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to BMP.
        /// </summary>
        internal static string DefaultExtension_BMP {
            get {
                return ResourceManager.GetString("DefaultExtension_BMP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to CSV.
        /// </summary>
        internal static string DefaultExtension_CSV {
            get {
                return ResourceManager.GetString("DefaultExtension_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to DAT.
        /// </summary>
        internal static string DefaultExtension_DAT {
            get {
                return ResourceManager.GetString("DefaultExtension_DAT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to jpg.
        /// </summary>
        internal static string DefaultExtension_JPEG {
            // Without a leading dot, like the other extensions: the JPEG converter and the
            // release scripts replace it inside output file names with the TIFF extension.
            get {
                return ResourceManager.GetString("DefaultExtension_JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to PDF.
        /// </summary>
        internal static string DefaultExtension_PDF {
            get {
                return ResourceManager.GetString("DefaultExtension_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to PDF.
        /// </summary>
        internal static string DefaultExtension_PDFA {
            // Not used by the PDF/A converter, which reports DefaultExtension_PDF as its
            // extension.
            get {
                return ResourceManager.GetString("DefaultExtension_PDFA", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to TIFF.
        /// </summary>
        internal static string DefaultExtension_TIFF {
            get {
                return ResourceManager.GetString("DefaultExtension_TIFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to TXT.
        /// </summary>
        internal static string DefaultExtension_TXT {
            get {
                return ResourceManager.GetString("DefaultExtension_TXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to XML.
        /// </summary>
        internal static string DefaultExtension_XML {
            get {
                return ResourceManager.GetString("DefaultExtension_XML", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to Bitmap (BMP) format..
        /// </summary>
        internal static string Description_BMP {
            get {
                return ResourceManager.GetString("Description_BMP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Creates a Comma Separated Value (CSV) file containing field data for the VRS Document Management Solution..
        /// </summary>
        internal static string Description_CSV {
            get {
                return ResourceManager.GetString("Description_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Exports field data in an 8-bit Data (DAT) file for Datalink Data Entry Services..
        /// </summary>
        internal static string Description_DAT {
            get {
                return ResourceManager.GetString("Description_DAT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to JPEG format (for typical color and gray-scale images) and to TIFF G4 (for Bi-tonal images)..
        /// </summary>
        internal static string Description_JPEG {
            get {
                return ResourceManager.GetString("Description_JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to the proprietary, lossy-compressed Galtarix TIFF format..
        /// </summary>
        internal static string Description_Galtarix {
            get {
                return ResourceManager.GetString("Description_Galtarix", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to Single or Multi-Page LZW-compressed TIFF files.
        ///Single Page mode stores each page as a separate TIFF file. Multi-page mode stores all pages in one TIFF file..
        /// </summary>
        internal static string Description_LZW {
            get {
                return ResourceManager.GetString("Description_LZW", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to Adobe Portable Document Format (PDF)..
        /// </summary>
        internal static string Description_PDF {
            get {
                return ResourceManager.GetString("Description_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to Adobe Portable Document Format (PDF) in PDF/A format..
        /// </summary>
        internal static string Description_PDFA {
            get {
                return ResourceManager.GetString("Description_PDFA", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to TIFF files containing data generated by the turbo-thin engine..
        /// </summary>
        internal static string Description_TIFF {
            get {
                return ResourceManager.GetString("Description_TIFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Has no description comment; the text comes only from the resource table.
        /// </summary>
        internal static string Description_TTN2 {
            get {
                return ResourceManager.GetString("Description_TTN2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Exports field data in formatted plain text (TXT) files..
        /// </summary>
        internal static string Description_TXT {
            get {
                return ResourceManager.GetString("Description_TXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Converts page files to Uncompressed Single Page TIFF format. Each page is saved to a separate TIFF file..
        /// </summary>
        internal static string Description_UncompressedTIFF {
            get {
                return ResourceManager.GetString("Description_UncompressedTIFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Exports field data in a Document Management System to XML (as defined in the DocMgmt.xsd XML schema) format..
        /// </summary>
        internal static string Description_XML {
            get {
                return ResourceManager.GetString("Description_XML", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Text exported contains control characters. Control characters are not allowed in text files..
        /// </summary>
        internal static string Ex_ControlCharacterNotAllowed {
            get {
                return ResourceManager.GetString("Ex_ControlCharacterNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Failed to create &quot;{0}&quot;. {1} ({2}).
        /// </summary>
        internal static string FileCreationFailed {
            // The placeholders take the output file name, the numeric status code and that
            // status's error text, in that order.
            get {
                return ResourceManager.GetString("FileCreationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Bitmap (BMP).
        /// </summary>
        internal static string Name_BMP {
            get {
                return ResourceManager.GetString("Name_BMP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Comma Separated Value (CSV).
        /// </summary>
        internal static string Name_CSV {
            get {
                return ResourceManager.GetString("Name_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to 8-bit Data (DAT).
        /// </summary>
        internal static string Name_DAT {
            get {
                return ResourceManager.GetString("Name_DAT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to JPEG/TIFF Multi Format Image (MFI).
        /// </summary>
        internal static string Name_JPEG {
            // The JPEG converter is named as a multi-format exporter because bi-tonal pages are
            // written as TIFF.
            get {
                return ResourceManager.GetString("Name_JPEG", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Galtarix TIFF.
        /// </summary>
        internal static string Name_Galtarix {
            get {
                return ResourceManager.GetString("Name_Galtarix", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to LZW-Compressed TIFF.
        /// </summary>
        internal static string Name_LZW {
            get {
                return ResourceManager.GetString("Name_LZW", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Portable Document Format (PDF).
        /// </summary>
        internal static string Name_PDF {
            get {
                return ResourceManager.GetString("Name_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Portable Document Format (PDF in PDF/A format).
        /// </summary>
        internal static string Name_PDFA {
            get {
                return ResourceManager.GetString("Name_PDFA", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Proprietary TIFF (TIFF w/ turbo-thin data).
        /// </summary>
        internal static string Name_TIFF {
            get {
                return ResourceManager.GetString("Name_TIFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Has no description comment; the text comes only from the resource table.
        /// </summary>
        internal static string Name_TTN2 {
            get {
                return ResourceManager.GetString("Name_TTN2", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Windows-Compatible Text (TXT).
        /// </summary>
        internal static string Name_TXT {
            get {
                return ResourceManager.GetString("Name_TXT", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to (DOS-Compatible) Compressionless TIFF.
        /// </summary>
        internal static string Name_UncompressedTIFF {
            get {
                return ResourceManager.GetString("Name_UncompressedTIFF", resourceCulture);
            }
        }
        
        /// <summary>
        /// Looks up a localized string similar to Extensible Markup Language (XML).
        /// </summary>
        internal static string Name_XML {
            get {
                return ResourceManager.GetString("Name_XML", resourceCulture);
            }
        }
    }
}
