/*
 * Serves PDF compression, PDF appending and default-settings creation from a MarshalByRefObject,
 * so a caller in another application domain reaches it through a proxy. Each method hands the real
 * work to a PDFCompressor or to Utilities, and the Utilities.Convert overloads translate between
 * the remote settings type and the compressor's IPDFCompressionSettings. No method lets an
 * exception escape. Each one catches it and reports ErrorCode -1 with the exception message, while
 * success sets ErrorCode 0.
 */
using System;

using EvvoNor.IPDFCompressionRemoteObject;
using Galtarix.PDFCompression;

namespace EvvoNor.PDFCompressionRemoteObject
{
    public class PDFRemoteObject : MarshalByRefObject, IPDFRemoteObject
    {
        /// <summary>
        /// Compress the pdf using Galtarix.PDFCompression SDK
        /// </summary>
        /// <param name="strSourcePDFPath"></param>
        /// <param name="strDestPDFPath"></param>
        /// <param name="oPDFCompressionRemoteSettings"></param>
        /// <returns>A PDFRemoteObjectResponse object</returns>
        public PDFRemoteObjectResponse CompressPDF(string strSourcePDFPath, string strDestPDFPath, PDFCompressionRemoteSettings oPDFCompressionRemoteSettings)
        {
            PDFRemoteObjectResponse oPDFRemoteObjectResponse = new PDFRemoteObjectResponse();
            PDFCompressor pdfCompressor = null;

            try
            {
                pdfCompressor = new PDFCompressor();
                // The compressor is created before the settings are converted. A failure inside
                // Convert, such as a NullReferenceException for null settings, therefore still
                // reaches the catch, and the finally still disposes the compressor. ErrorCode
                // becomes 0 only after CompressPDF returns its page count.
                oPDFRemoteObjectResponse.ProcessedPages = pdfCompressor.CompressPDF(strSourcePDFPath, strDestPDFPath, Utilities.Convert(oPDFCompressionRemoteSettings));
                oPDFRemoteObjectResponse.ErrorCode = 0; // PDF Compression succeeded
            }
            catch (Exception ex)
            {
                oPDFRemoteObjectResponse.ErrorCode = -1; // PDF Compression failed
                oPDFRemoteObjectResponse.ErrorMessage = ex.Message;
                // A page count of -1 marks a failure, so it cannot be confused with a real count
                // such as the 0 that AppendPDF can return.
                oPDFRemoteObjectResponse.ProcessedPages = -1;
            }
            finally
            {
                // This is null only when the PDFCompressor constructor itself threw, in which case
                // there is nothing to dispose.
                if (pdfCompressor != null)
                {
                    pdfCompressor.Dispose();
                    pdfCompressor = null;
                }
            }

            return oPDFRemoteObjectResponse;
        }

        /// <summary>
        /// Appends source pdf to destination pdf.
        /// </summary>
        /// <param name="strSourcePDFPath"></param>
        /// <param name="strDestPDFPath"></param>
        /// <returns>A PDFRemoteObjectResponse object</returns>
        public PDFRemoteObjectResponse AppendPDF(string strSourcePDFPath, string strDestPDFPath)
        {
            PDFRemoteObjectResponse oPDFRemoteObjectResponse = new PDFRemoteObjectResponse();
            try
            {
                // ProcessedPages is the number of source pages appended, or 0 when the destination
                // did not exist and the source file was copied there instead.
                oPDFRemoteObjectResponse.ProcessedPages = Utilities.AppendPDF(strSourcePDFPath, strDestPDFPath);
                oPDFRemoteObjectResponse.ErrorCode = 0; // PDF Append succeeded
            }
            catch (Exception ex)
            {
                oPDFRemoteObjectResponse.ErrorCode = -1; // PDF Append failed
                oPDFRemoteObjectResponse.ErrorMessage = ex.Message;
                oPDFRemoteObjectResponse.ProcessedPages = -1;
            }

            return oPDFRemoteObjectResponse;
        }

        /// <summary>
        /// Create the PDF compression settings to be used for PDF compression in other appdomain
        /// </summary>
        /// <returns>A PDFCompressionRemoteSettingsResponse object</returns>
        public PDFCompressionRemoteSettingsResponse CreatePDFCompressionDefaultSettings()
        {
            PDFCompressionRemoteSettingsResponse oPDFCompressionRemoteSettingsResponse = new PDFCompressionRemoteSettingsResponse();
            PDFCompressor pdfCompressor = null;

            try
            {
                pdfCompressor = new PDFCompressor();
                // The compressor's own default settings are copied into the remote settings type
                // so they can be returned to the caller. On failure this property is not assigned
                // here, and only the error fields and ProcessedPages are set.
                oPDFCompressionRemoteSettingsResponse.PDFCompressionRemoteSettings = Utilities.Convert(pdfCompressor.CreatePDFCompressionSettings());
                oPDFCompressionRemoteSettingsResponse.ErrorCode = 0; // Settings creation succeeded
            }
            catch (Exception ex)
            {
                oPDFCompressionRemoteSettingsResponse.ErrorCode = -1; // Settings creation failed
                oPDFCompressionRemoteSettingsResponse.ErrorMessage = ex.Message;
                oPDFCompressionRemoteSettingsResponse.ProcessedPages = -1;
            }
            finally
            {
                if (pdfCompressor != null)
                {
                    pdfCompressor.Dispose();
                    pdfCompressor = null;
                }
            }

            return oPDFCompressionRemoteSettingsResponse;
        }
    }
}
