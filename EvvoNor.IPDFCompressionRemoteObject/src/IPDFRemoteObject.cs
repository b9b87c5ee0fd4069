namespace EvvoNor.IPDFCompressionRemoteObject
{
    /// <summary>
    /// Implemented inside the compression process and called through a remoting proxy; parameters
    /// and results must be serializable.
    /// </summary>
    public interface IPDFRemoteObject
    {
        #region Methods


        //	Function:	CompressPDF
        //
        //	Eingaben:		Parameters
        //					strSourcePDFPath			:	Relative Path for Source PDF 
        //					strDestPDFPath				:	Relative Path for Destination Compressed PDF
        //					oPDFCompressionSettings		:	Compression Settings
        //
        //	Rueckgabe:		PDFResponse

        PDFRemoteObjectResponse CompressPDF(string strSourcePDFPath, string strDestPDFPath,
            PDFCompressionRemoteSettings oPDFCompressionRemoteSettings);


        //	Function:	AppendPDF
        //
        //	Eingaben:		Parameters
        //					strSourcePDFPath			:	Relative Path for Source PDF 
        //					strDestPDFPath				:	Relative Path for Destination Compressed PDF
        //
        //	Rueckgabe:		PDFResponse

        PDFRemoteObjectResponse AppendPDF(string strSourcePDFPath, string strDestPDFPath);

        // Method to retrieve all default settings for PDF Compression Process
        PDFCompressionRemoteSettingsResponse CreatePDFCompressionDefaultSettings();
        #endregion

    }
}
