/*
 * Carries an error across the service boundary as a numeric code, a reason text and a
 * string-to-string detail map, and converts between that form and exceptions. CreateFaultData
 * captures an exception, and ToException rebuilds one through ExceptionFactory. The two static
 * helpers translate the detail map between the exception's untyped dictionary and the string
 * dictionary that gets serialized.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.CommonException;

namespace Galtarix.Eclipse.DataContract
{
    [Serializable()]
    [DataContract()]
    public class FaultData : ISerialize
    {
        #region ISerialize members
        int ISerialize.ClassVersion
        {
            get
            {
                return 1; // current class version
            }
        }
        void ISerialize.Serialize(Serializer serializer)
        {
            serializer.Write("Code", Code);
            serializer.WriteDictionary<Dictionary<string, string>, string, string>("Detail", Detail);
            serializer.Write("Reason", Reason);
        }
        void ISerialize.Deserialize(Deserializer deserializer, int classVersion)
        {
            Code = deserializer.Read<int>("Code");
            Detail = deserializer.ReadDictionary<Dictionary<string, string>, string, string>("Detail");
            Reason = deserializer.Read<string>("Reason");
        }
        #endregion

        [DataMember()]
        public int Code;

        [DataMember()]
        public string Reason = string.Empty;

        [DataMember()]
        public Dictionary<string, string> Detail;

        /// <summary>
        /// Prefers the message of the exception rebuilt from this fault, and falls back to Reason
        /// when the factory returns null.
        /// </summary>
        public string Message
        {
            get
            {
                EclipseCommonException exc = ToException();
                if (exc != null) 
                {
                    return exc.Message;
                }
                else
                {
                    return Reason;
                }
            }
        }

        public EclipseCommonException ToException()
        {
            return ExceptionFactory.CreateException(Code, ToExceptionDetail(Detail), Reason);
        }

        /// <summary>
        /// Reason is taken from any exception, but Code and Detail are taken only from an
        /// EclipseCommonException; for any other exception, Code stays 0 and Detail stays null.
        /// </summary>
        static public FaultData CreateFaultData(Exception oErr)
        {
            FaultData oFault = new FaultData();

            oFault.Reason = oErr.Message;
            if (oErr is EclipseCommonException)
            {
                EclipseCommonException exc = (EclipseCommonException)oErr;
                oFault.Detail = FaultData.ToFaultDetail(oErr.Data);
                oFault.Code = exc.ErrorCode;
            }
            return oFault;
        }

        /// <summary>
        /// A null input gives null; otherwise keys and values are copied unchanged into an
        /// object-keyed dictionary.
        /// </summary>
        static public IDictionary ToExceptionDetail (IDictionary<string, string> faultDetail)
        {
            if (faultDetail != null)
            {
                IDictionary excDetail = new Dictionary<object, object>();
                foreach (KeyValuePair<string, string> detail in faultDetail)
                {
                    excDetail.Add(detail.Key, detail.Value);
                }
                return excDetail;
            }

            return null;
        }

        /// <summary>
        /// Keys and values are turned into text with ToString, so every entry needs a non-null
        /// value, and two keys with the same text make Add throw.
        /// </summary>
        static public Dictionary<string, string> ToFaultDetail(IDictionary excDetail)
        {
            if (excDetail != null)
            {
                Dictionary<string, string> faultDetail = new Dictionary<string, string>();
                foreach (DictionaryEntry se in excDetail)
                {
                    faultDetail.Add(se.Key.ToString(), se.Value.ToString());
                }
                return faultDetail;
            }

            return null;
        }
    }
}
