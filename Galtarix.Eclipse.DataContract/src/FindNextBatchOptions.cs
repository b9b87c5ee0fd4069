/*
 * Criteria a client sends when asking for the next batch: a job name, the wanted states, whether
 * to search all users' batches, whether to lock the batch found, and the caller's license level.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.DataContract
{
    [DataContract()]
    public class FindNextBatchOptions
    {
        [DataMember()]
        public string JobName = string.Empty;
        [DataMember()]
        public bool AllUsers = false;
        [DataMember()]
        public bool Lock = false;

        [DataMember()]
        public List<BatchHeaderState> States = new List<BatchHeaderState>();

        [DataMember()]
        public EclipseLicenseLevel LicenseLevel;
    }
}
