using System.Diagnostics;

namespace Galtarix.VRS.UI.Common.IOCR
{
    /// <summary>
    /// Trace routines
    /// </summary>
    public class DorvolinTrace
    {
        /// <summary>
        /// Hidden constructor
        /// </summary>
        private DorvolinTrace()
        {
        }

        /// <summary>
        /// Traces method entry point/scope start (indent is increased after scope starts)
        /// </summary>
        /// <param name="methodName"></param>
        public static void TrcMthEnter(string methodName)
        {
            Trace.WriteLine(string.Format("-> {0}", methodName));
            // Indenting after the entry line and unindenting before the exit line keeps the "->"
            // and "<-" lines of one method at the same depth. Enter and Exit calls must be paired,
            // or every later line stays shifted.
            Trace.Indent();
        }

        /// <summary>
        /// Traces method exit point/scope end (indent is decreased before scope ends)
        /// </summary>
        /// <param name="methodName"></param>
        public static void TrcMthExit(string methodName)
        {
            Trace.Unindent();
            Trace.WriteLine(string.Format("<- {0}", methodName));
        }

        /// <summary>
        /// Traces action elapsed time
        /// </summary>
        public static void TrcActElapsed(string strAction, System.TimeSpan tsElapsed)
        {
            // Days are not included, so spans of 24 hours or more wrap. For example, 1 day and 2
            // hours prints as "02:00:00.000".
            string strTime = string.Format(@"{0:00}:{1:00}:{2:00}.{3:000}",
                tsElapsed.Hours, tsElapsed.Minutes, tsElapsed.Seconds, tsElapsed.Milliseconds);

            Trace.WriteLine(string.Format("{0}\t{1} elapsed.", strAction, strTime));
        }

        /// <summary>
        /// Traces method information
        /// </summary>
        public static void TrcMthInfo(string strAction, string strInfo)
        {
            // Nothing is traced when the info text is null or empty, even if an action is given.
            if (string.IsNullOrEmpty(strInfo))
                return;

            if (string.IsNullOrEmpty(strAction))
            {
                Trace.WriteLine(strInfo);
            }
            else
            {
                // The output is "action info." with a trailing period added.
                Trace.WriteLine(string.Format("{0} {1}.", strAction, strInfo));
            }
        }

        /// <summary>
        /// Traces method information
        /// </summary>
        public static void TrcMthInfo(string strAction, string format, object[] objParams)
        {
            // string.Format throws if the format string or the argument array does not match its
            // placeholders. This happens before the empty-text check.
            string strInfo = string.Format(format, objParams);
            TrcMthInfo(strAction, strInfo);
        }

    }
}
