/*
 * Static helpers that write method entry, exit, elapsed-time and info lines to
 * System.Diagnostics.Trace, using trace indentation to show call nesting. Every public helper
 * carries Conditional("TRACE"), so calls and their argument expressions vanish from builds that do
 * not define TRACE.
 */
using System.Diagnostics;

namespace Galtarix.VRS.UI.Common.OCR.FR
{
    internal class DorvolinTrace
    {
        private DorvolinTrace()
        {
        }

        [Conditional("TRACE")]public static void TrcMthEnter(string methodName)
        {
            Trace.WriteLine(string.Format("-> {0}", methodName));
            Trace.Indent();
        }

        /// <summary>
        /// Unindents before writing so the exit line lines up with its entry line; entry and exit
        /// calls must be paired or later output drifts.
        /// </summary>
        [Conditional("TRACE")]public static void TrcMthExit(string methodName)
        {
            Trace.Unindent();
            Trace.WriteLine(string.Format("<- {0}", methodName));
        }

        [Conditional("TRACE")]public static void TrcActElapsed(string strAction, System.TimeSpan tsElapsed)
        {
            // For 1 min 2.5 s this gives "00:01:02.500"; it reads Hours, not TotalHours, so whole
            // days are not shown.
            string elapsed = string.Format("{0:00}:{1:00}:{2:00}.{3:000}", tsElapsed.Hours, tsElapsed.Minutes, tsElapsed.Seconds, tsElapsed.Milliseconds);
            Trace.WriteLine(string.Format("{0}\t{1} elapsed.", strAction, elapsed));
        }

        [Conditional("TRACE")]public static void TrcMthInfo(string strAction, string strInfo)
        {
            // Null or empty info writes nothing; an empty action writes the info alone, otherwise
            // "action info." is written.
            if (!string.IsNullOrEmpty(strInfo))
            {
                if(string.IsNullOrEmpty(strAction))
                {
                    Trace.WriteLine(strInfo); 
                }
                else
                {
                    Trace.WriteLine(string.Format("{0} {1}.", strAction, strInfo));
                }
            }
        }

        [Conditional("TRACE")]public static void TrcMthInfo(string strAction, string format, object[] objParams)
        {
            string strInfo = string.Format(format, objParams);
            TrcMthInfo(strAction, strInfo);
        }

        [Conditional("TRACE")]private static void TraceWriteLineWithTimeStamp(string strTrace)
        {
        }
    }
}
