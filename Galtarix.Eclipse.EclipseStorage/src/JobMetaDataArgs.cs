/*
 * Holds a job's name and template flag, both set by the constructor, plus an optional metadata
 * type and snapshot, script ID and workstation strings that start out empty.
 */
using System;

namespace Galtarix.Eclipse.EclipseStorage
{
    public class JobMetaDataArgs
    {
        public String JobName = String.Empty;
        public bool IsTemplate;
        public JobMetaData Type;
        public String SnapShot = String.Empty;
        public String ScriptID = String.Empty;
        public String WorkStation = String.Empty;

        public JobMetaDataArgs(String name, bool template)
        {
            JobName = name;
            IsTemplate = template;
        }
    }
}
