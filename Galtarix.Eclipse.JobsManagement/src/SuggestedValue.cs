/*
 * Holds the order number and text of one suggested value and is passed by reference across
 * remoting. OrderNumber can be changed only inside its assembly.
 */
namespace Galtarix.Eclipse.JobsManagement
{
	using System;

	using Galtarix.Eclipse;

	public class SuggestedValue : System.MarshalByRefObject, Galtarix.EclipseModule.SuggestedValue
	{
		public SuggestedValue(int orderNumber, string value)
		{
			m_OrderNumber = orderNumber;
			m_Value = value;
		}

		private int m_OrderNumber;
		private string m_Value;
		public int OrderNumber
		{
			get
			{
				return m_OrderNumber;
			}
			internal set
			{
				m_OrderNumber = value;
			}
		}
		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
			}
		}

        /// <summary>
        /// Returning null gives the remoting lease no expiry, so remote proxies to this object are
        /// not dropped when idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
