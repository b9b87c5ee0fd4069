/*
 * Provides a discrete setting over a flags enum, which accepts a value only when every bit it sets
 * is covered by some capable value.
 */
using System.Collections.Generic;
using System.Windows.Forms;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
    public class FlagsSetting<TFlagsEnum> : DiscreteSetting<TFlagsEnum>
    {
        public FlagsSetting()
        {}
        public FlagsSetting(TFlagsEnum defaultValue) : base(defaultValue)
        {}
        public FlagsSetting(TFlagsEnum defaultValue, List<TFlagsEnum> capableValues) : base(defaultValue, capableValues)
        {}
        public override bool ValueCapable(TFlagsEnum value)
        {
            return this.Capable & this.FlagsCapable(value);
        }
        protected override bool CheckValue(TFlagsEnum value)
        {
            return this.FlagsCapable(value);
        }
        /// <summary>
        /// The capable values are ored into a mask and the request must be a subset, e.g. capable
        /// 1, 2 and 4 give mask 7, so 5 passes and 8 fails; the cast through object requires an
        /// int-based enum.
        /// </summary>
        private bool FlagsCapable(TFlagsEnum value)
        {
            int capableMask = 0;
            int requested = (int) (object) value;
            foreach (TFlagsEnum capableValue in this.CapableValues)
                capableMask |= (int) (object) capableValue;
            return (capableMask & requested) == requested;
        }
    }
}
