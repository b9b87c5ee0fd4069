/*
 * Holds an inclusive integer interval whose constructor rejects Min above Max. It also rescales a
 * value linearly from one interval into another, rounding the result to an integer.
 */
using System;

namespace Galtarix.Eclipse.Toolkit
{
    public struct Range
    {
        public Range(int min, int max)
        {
            Min = min;
            Max = max;

            if (Min > Max)
            {
                throw new ToolkitException(this, Resources.InvalidRangeException, min, max);
            }
        }

        public int Check(int value)
        {
            if (InRange(value))
            {
                return value;
            }
            else
            {
                throw new UnexpectedValueException(this, value);
            }
        }

        public bool InRange(int value)
        {
            return (value >= Min && value <= Max);
        }

        public int MapToRange(int value, Range valueRange)
        {
            // Throws UnexpectedValueException when value is outside valueRange; the returned value
            // is not needed.
            valueRange.Check(value);

            if (Min == valueRange.Min && Max == valueRange.Max)
            {
                //No conversion needed.
                return value;
            }
            // Example: 5 in 0..10 mapped into 0..100 gives fraction 0.5 and then 50. Math.Round
            // rounds halves to even, so 1 in 0..2 mapped into Bool gives 0.
            double fraction = (double)(value - valueRange.Min) / (valueRange.Max - valueRange.Min);
            return (int)Math.Round(fraction * (Max - Min)) + Min;
        }

        /// <summary>
        /// For 0/1, true/false boolean integer ranges
        /// </summary>
        public static Range Bool = new Range(0, 1);

        public int Min;
        public int Max;
    }
}
