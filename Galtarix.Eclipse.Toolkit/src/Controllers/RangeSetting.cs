/*
 * Provides an integer setting limited to a Range that can change at run time, with a separate
 * default range.
 */
using System;
using System.Windows.Forms;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class RangeSetting : Setting<int>
  {
    private Range m_Range;
    private Range m_DefaultRange;
    public RangeSetting(int defaultValue, Range defaultRange) : base(defaultValue)
    {
      this.m_DefaultRange = defaultRange;
      this.m_Range = defaultRange;
      // The default value is checked against the default range at construction.
      defaultRange.Check(defaultValue);
    }
    public Range Range
    {
      get
      {
        return this.m_Range;
      }
      set
      {
        // Unlike DefaultRange, the current range may be set from outside an action and is reported
        // as a capability change.
        this.SetAction<Range>(ref this.m_Range, value, ChangeFlags.Capable);
      }
    }
    public Range DefaultRange
    {
      get
      {
        return this.m_DefaultRange;
      }
      set
      {
        this.InternalSetAction<Range>(ref this.m_DefaultRange, value, ChangeFlags.Other);
      }
    }
    protected int DefaultRangeValue
    {
      get
      {
        return base.Value;
      }
      set
      {
        base.Value = value;
      }
    }

    protected override bool CheckValue(int value)
    {
      // Values outside the current range return false before the base checks run.
      if (this.Range.InRange(value))
        return base.CheckValue(value);
      return false;
    }
  }
}
