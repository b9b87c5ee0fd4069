/*
 * Sorted map of setting info keyed by name, where lookups and ordering ignore letter case using
 * invariant-culture rules.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
    public class VrsCmdSettingInfoDictionary : SortedDictionary<string, VrsCmdSettingInfo>
    {
        public VrsCmdSettingInfoDictionary()
            : base(StringComparer.InvariantCultureIgnoreCase)
        { }
    }
}
