/*
 * Identifies a transaction by a fresh GUID with begin and commit flags; a new instance has only
 * IsBegin set, while Default sets both IsBegin and IsCommit.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.Eclipse.DataContract
{
	[DataContract()]
    public class TransactionInfo
    {
		public TransactionInfo()
		{
			TransactionID = Guid.NewGuid();
			IsBegin = true;
			IsCommit = false;
		}

		public static TransactionInfo Default
		{
			get
			{
				TransactionInfo ti = new TransactionInfo();
				ti.IsBegin = true;
				ti.IsCommit = true;
				return ti; 
			}
		}

		[DataMember()]
		public Guid TransactionID
		{
			get;
			set;
		}

		[DataMember()]
		public bool IsBegin
		{
			get;
			set;
		}

		[DataMember()]
		public bool IsCommit
		{
			get;
			set;
		}
	}
}
