/*
 * Wraps the native VRS image-processing engine: fnprelim2 initialises it, OpenVRS and CloseVRS
 * bracket its use, and VRSgh exposes the global settings bag. ProcessSheet turns front and back
 * image paths into the engine's inputs. It sets the bag's scan_backside flag through KPM, builds
 * semicolon-joined input and output lists, and registers persistent scan results for each side. It
 * then calls ProcessImage into a results buffer reused across calls. Status values come back
 * either as the Status enum or as raw ints compared with Status.OK.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security;

namespace Galtarix.Eclipse.Toolkit
{
    public class VrsCmd
    {
        private const int EncrypInPlaceLen = 16;

        [DllImport("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public Status fnprelim2();

        [DllImport("dorvolinVRSAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern private Status OpenVRS();

        [DllImport("dorvolinVRSAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern private IntPtr VRSgh();

        [DllImport("dorvolinVRSAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern private void CloseVRS();

        /// <summary>
        /// String parameters marshal as ANSI because no CharSet is set; results receives up to
        /// bufsize characters.
        /// </summary>
        [DllImport("dorvolinVRSAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern private int ProcessImage(string InputImagePath, string control, string settings, string OutputImagePath, StringBuilder results, int bufsize);

        /// <summary>
        /// Both setup calls return 0 on success; ProcessSheet stops at the first nonzero status.
        /// </summary>
        [DllImport("dorvolinVRSAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern private int SetupHVRSScanResult_FrontPersistent(string persistentSettingsDoneByHVRS);

        [DllImport("dorvolinVRSAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern private int SetupHVRSScanResult_BackPersistent(string persistentSettingsDoneByHVRS);

        /// <summary>
        /// Function initializes the KVRS engine
        /// </summary>
        /// <returns>
        /// Status.OK if successful, an error status otherwise.
        /// </returns>
        public Status Init(string callerID, string key)
        {
            return fnprelim2();
        }

        /// <summary>
        /// Function shuts down the KVRS engine
        /// </summary>
        /// <remarks>
        /// Call this function once at the end of the client application to shut down the KVRS engine.
        /// </remarks>
        public void Term()
        {
            // Makes the same native call as CloseVrs.
            CloseVRS();
        }

        /// <summary>
        /// Function opens the KVRS engine
        /// </summary>
        public Status OpenVrs()
        {
            return OpenVRS();
        }

        /// <summary>
        /// Returns the handle of the global settings bag
        /// </summary>
        public IntPtr GetGlobalBag()
        {
            return VRSgh();
        }


        public void CloseVrs()
        {
            CloseVRS();
        }

        /// <summary>
        /// The capacity of 307200 characters (300 × 1024) is the limit passed to ProcessImage;
        /// there is one buffer per instance, cleared before each call.
        /// </summary>
        private StringBuilder resultsBuffer = new StringBuilder(307200);
        /// <summary>
        /// Processes one sheet. With front and back images, ctl is "Duplex=1", scan_backside is 0,
        /// and inputs become "front;back" with outputs paired the same way. With only a back image,
        /// ctl stays empty, scan_backside is 1, and the back image is the sole input, with its
        /// persistent result passed to the front setup call. results is filled only when
        /// ProcessImage returns OK; otherwise it stays empty and status holds the failing code.
        /// </summary>
        public void ProcessSheet(string settings, string profilePath,
            string inputImageFront, string inputImageBack,
            string outputImageFront, string outputImageBack,
            string hvrsScanResultFrontPersistent, string hvrsScanResultBackPersistent,
            out string results, out int status)
        {
            status = (int)Status.OK;
            results = "";

            string ctl = string.Empty;
            int default_scan_backside = 0;

            // Static image:
            // If the front image name is not given and back image is there, then the back becomes the front and we sets hvrsScanResultBackPersistent=NULL
            // The front and back may not be the same length, so we dont do concatenate for them.
            if (inputImageFront != null && inputImageBack != null)
            {
                ctl = "Duplex=1";
            }
            else if (inputImageFront == null && inputImageBack != null)
            {
                default_scan_backside = 1;
            }

            // Written on every call, so a value from a previous back-only sheet does not carry
            // over.
            KPM.KASSetSetting(GetGlobalBag(), "scan_backside", "Attribute.Value", default_scan_backside);

            string inputs = string.Empty;
            string outputs = string.Empty;

            // A side counts only when both its input and output names are given. The separator is
            // added only when a front pair already exists, so a back-only call gets no leading
            // ";".
            if (inputImageFront != null && outputImageFront != null)
            {
                inputs = inputImageFront;
                outputs = outputImageFront;
            }
            if (inputImageBack != null && outputImageBack != null)
            {
                if (!string.IsNullOrEmpty(inputs))
                {
                    inputs += ";";
                    outputs += ";";
                }
                inputs += inputImageBack;
                outputs += outputImageBack;
            }

            // Throws when no side has a complete input and output pair.
            if (string.IsNullOrEmpty(inputs) || string.IsNullOrEmpty(outputs))
            {
                throw new Exception(Resources.IncompleteImageFileNamesToVrsCmdException);
            }

            if (! String.IsNullOrEmpty(inputImageFront))
            {
                status = SetupHVRSScanResult_FrontPersistent(hvrsScanResultFrontPersistent);
                if (status != 0)
                    return;
                if (!string.IsNullOrEmpty(inputImageBack))
                {
                    status = SetupHVRSScanResult_BackPersistent(hvrsScanResultBackPersistent);
                    if (status != 0)
                        return;
                }
            }
            else if (!string.IsNullOrEmpty(inputImageBack))
            {
                status = SetupHVRSScanResult_FrontPersistent(hvrsScanResultBackPersistent);
                if (status != 0)
                    return;
            }

            // Length is reset but capacity is kept, so the full buffer size is still offered to
            // the native call.
            int bufferSize = resultsBuffer.Capacity;
            resultsBuffer.Length = 0;
            status = ProcessImage(inputs, ctl, settings, outputs, resultsBuffer, bufferSize);
            if (status == (int)Status.OK)
                results = resultsBuffer.ToString();
        }

        /// <summary>
        /// Native status values; ProcessSheet compares its int status against OK.
        /// </summary>
        public enum Status
        {
            OK = +0,
            Fail = -1,
            BufferToSmall = -2,
            Reserved = -41
        }

    }
}
