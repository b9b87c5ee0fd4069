/*
 * Builds EclipseCommonException instances from plain integer codes, from per-area error enums, or
 * from a WCF FaultException received from a service. Each enum overload casts its value to int,
 * and each parameter overload copies its typed keys into a string-keyed dictionary before calling
 * the exception constructor. The fault path decodes and parses the fault code name, pulls any
 * detail dictionary out of the message fault, and then passes through the (int, IDictionary,
 * string) overload, which picks among the general, data-carrying and code-only forms. All members
 * are static and share no state, so the overloads may be called in any order and from any thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Holds no fields; every overload returns a new exception rather than throwing it, so callers
    /// decide whether and where to throw.
    /// </summary>
    public class ExceptionFactory
    {
        public static EclipseCommonException CreateException(int errorCode)
        {
            return new EclipseCommonException(errorCode);
        }

        /// <summary>
        /// A null dictionary falls back to the code-only constructor, so the data-carrying
        /// constructor is only reached with a non-null dictionary.
        /// </summary>
        public static EclipseCommonException CreateException(int errorCode, IDictionary data)
        {
            if (data == null)
            {
                return new EclipseCommonException(errorCode);
            }
            else
            {
                return new EclipseCommonException(errorCode, data);
            }
        }

        public static EclipseCommonException CreateException(FaultException fault)
        {
            int errorcode = -1;
            // Only faults whose code name parses as an integer are converted; a name such as
            // "1042" (or its XML-encoded form "_x0031_042") becomes error code 1042, and any other name yields null, so callers must
            // check the result before throwing it.
            if (Int32.TryParse(System.Xml.XmlConvert.DecodeName(fault.Code.Name), out errorcode))
            {
                // The detail body is read from a MessageFault built from the fault, because
                // FaultException itself does not expose an untyped detail.
                MessageFault messageFault = fault.CreateMessageFault();
                // A fault with no detail yields null here, which makes the next call take the
                // code-only branch; when detail exists, it is deserialized as an IDictionary.
                IDictionary data = messageFault.HasDetail ? messageFault.GetDetail<IDictionary>() : null;
                // The fault's reason text is passed along but only matters when the parsed code is
                // 0; for any other code it is dropped.
                return CreateException(errorcode, data, fault.Message);
            }
            else
            {
                return null;
            }            
        } 

        /// <summary>
        /// Code 0 is routed to the general exception with Reason as its message, and Detail is
        /// ignored; for example, code 0 with reason "Timeout" gives
        /// GeneralExceptionEnum.GeneralException carrying "Timeout". A nonzero code discards Reason
        /// and keeps Detail only when it is non-null.
        /// </summary>
        public static EclipseCommonException CreateException(Int32 Code, IDictionary Detail, String Reason)
        {
            if (Code == 0)
            {
                // Overload resolution on (GeneralExceptionEnum, string) selects the
                // message-carrying general overload further down, not the parameter-dictionary
                // one.
                return CreateException(GeneralExceptionEnum.GeneralException, Reason);
            }

            if (Detail != null)
            {
                // Detail is known non-null here, so the (int, IDictionary) overload goes straight
                // to the data-carrying constructor.
                return CreateException(Code, Detail);
            }
            else
            {
                return CreateException(Code);
            }
        }        
        #region Overloaded Methods

        #region BatchException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(BatchExceptionEnum errorCode)
        {
            // The enum's underlying number becomes the error code, so two enums from different
            // areas that share a value produce exceptions with the same code.
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(BatchExceptionEnum errorCode, IDictionary<BatchExceptionParamEnum, object> parameters)
        {
            // Keys become enum member names through ToString, so a parameter stored under a member
            // named, say, FileName is exposed as "FileName" in the exception data. Keys from the
            // source dictionary are already unique, so Add cannot meet a duplicate; null values
            // are copied as they are.
            IDictionary keyValueParams = new Dictionary<string, object>();
            // Unlike the IDictionary overload, there is no null check, so a null parameters
            // argument throws here; pass an empty dictionary to get a code with no data.
            foreach (KeyValuePair<BatchExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }

            // An empty parameters dictionary still takes the data-carrying constructor, just with
            // an empty dictionary rather than the code-only form.
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region JobException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(JobExceptionEnum errorCode)
        {
            // Same int cast as the batch overload; only the enum type differs.
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(JobExceptionEnum errorCode, IDictionary<JobExceptionParamEnum, object> parameters)
        {
            // Job parameters are converted exactly like batch parameters: enum names become string
            // keys and values are copied unchanged.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<JobExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region ScanProfileException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(ScanProfileExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(ScanProfileExceptionEnum errorCode, IDictionary<ScanProfileExceptionParamEnum, object> parameters)
        {
            // The scan profile parameter keys are flattened to their names, so a consumer reading
            // the data must look them up by string, not by enum.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<ScanProfileExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region IndexingException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(IndexingExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(IndexingExceptionEnum errorCode, IDictionary<IndexingExceptionParamEnum, object> parameters)
        {
            // Indexing parameters follow the same key-to-name copy; a null dictionary throws in
            // the loop below.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<IndexingExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region GeneralException    
        public static EclipseCommonException CreateException(GeneralExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }

        /// <summary>
        /// This is the only enum overload that carries free text, and it is the target used for
        /// code-0 faults.
        /// </summary>
        public static EclipseCommonException CreateException(GeneralExceptionEnum errorCode, string message)
        {
            return new EclipseCommonException((int)errorCode, message);
        }

        public static EclipseCommonException CreateException(GeneralExceptionEnum errorCode, IDictionary<GeneralExceptionParamEnum, object> parameters)
        {
            // General parameters use the same name-keyed copy as the other areas, so a message and
            // parameters cannot both be attached through these overloads.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<GeneralExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region ImageException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(ImageExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(ImageExceptionEnum errorCode, IDictionary<ImageExceptionParamEnum, object> parameters)
        {
            // Image parameters are copied into a fresh Dictionary<string, object>, so later
            // changes to the caller's dictionary do not change the exception's data.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<ImageExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region DocumentException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(DocumentExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(DocumentExceptionEnum errorCode, IDictionary<DocumentExceptionParamEnum, object> parameters)
        {
            // Document parameter keys become their member names, matching the layout that the
            // fault path reads back as an IDictionary detail.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<DocumentExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region PredefinedException


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(PredefinedExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }


        /// <summary>
        /// CreateException Method
        /// </summary>
        public static EclipseCommonException CreateException(PredefinedExceptionEnum errorCode, IDictionary<PredefinedExceptionParamEnum, object> parameters)
        {
            // Predefined parameters go through the same conversion; order of entries follows the
            // source dictionary's enumeration.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<PredefinedExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region ConnectionException    
        public static EclipseCommonException CreateException(ConnectionExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }

        /// <summary>
        /// The connection area takes an inner exception instead of a parameter dictionary, keeping
        /// the underlying failure attached for callers that inspect InnerException.
        /// </summary>
        public static EclipseCommonException CreateException(ConnectionExceptionEnum errorCode, System.Exception innerException)
        {
            return new EclipseCommonException((int)errorCode, innerException);
        }
        #endregion

        #region ReleaseException
        public static EclipseCommonException CreateException(ReleaseExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }

        public static EclipseCommonException CreateException(ReleaseExceptionEnum errorCode, IDictionary<ReleaseExceptionParamEnum, object> parameters)
        {
            // Release parameters are flattened to name keys like every other area.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<ReleaseExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region UIException    
        public static EclipseCommonException CreateException(UIExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }

        public static EclipseCommonException CreateException(UIExceptionEnum errorCode, IDictionary<UIExceptionParamEnum, object> parameters)
        {
            // UI parameters use the same conversion; a null parameters argument throws here as in
            // the other areas.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<UIExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region ScanManagementException    
        public static EclipseCommonException CreateException(ScanManagementExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }

        public static EclipseCommonException CreateException(ScanManagementExceptionEnum errorCode, IDictionary<ScanManagementExceptionParamEnum, object> parameters)
        {
            // Scan management parameters are copied key by key into a new name-keyed dictionary.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<ScanManagementExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion

        #region ValidationScriptException    
        public static EclipseCommonException CreateException(ValidationScriptExceptionEnum errorCode)
        {
            return new EclipseCommonException((int)errorCode);
        }

        public static EclipseCommonException CreateException(ValidationScriptExceptionEnum errorCode, IDictionary<ValidationScriptExceptionParamEnum, object> parameters)
        {
            // Validation script parameters follow the same name-keyed copy before the
            // data-carrying constructor is called.
            IDictionary keyValueParams = new Dictionary<string, object>();
            foreach (KeyValuePair<ValidationScriptExceptionParamEnum, object> param in parameters)
            {
                keyValueParams.Add(param.Key.ToString(), param.Value);
            }
            return new EclipseCommonException((int)errorCode, keyValueParams);
        }
        #endregion




        #endregion

    }
}
