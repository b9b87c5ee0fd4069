using System.Runtime.Serialization;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.DataContract
{
    /// <summary>
    /// This class contains the information that identifies a client's session to the server.
    /// </summary>
    [DataContract()]
    public class Client
    {
        [DataMember()]
        public string UserName { get; set; }

        [DataMember()]
        public string ComputerName { get; set; }

        [DataMember()]
        public string Version { get; set; }

        /// <summary>
        /// Produces "[computer] [user]". A null name leaves its brackets empty, because string
        /// concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return "[" + ComputerName + "] [" + UserName + "]";
        }
    }
}
