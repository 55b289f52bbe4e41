// Stand-in for Unity Analytics (UnityEngine.Analytics): a custom event is printed, nothing is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        InvalidData,
    }

    public static class Analytics
    {
        /// <summary>Prints "[Analytics] name key=value, …" (invariant culture, on one line) and answers Ok.</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            StringBuilder line = new StringBuilder("[Analytics] ");
            line.Append(customEventName);
            if (eventData != null && eventData.Count > 0)
            {
                line.Append(' ');
                bool first = true;
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    if (!first)
                    {
                        line.Append(", ");
                    }
                    first = false;
                    line.Append(pair.Key).Append('=').Append(Format(pair.Value));
                }
            }
            Engine.Print(OneLine(line.ToString()));
            return AnalyticsResult.Ok;
        }

        private static string Format(object value)
        {
            if (value == null)
            {
                return "null";
            }
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        // A value with line breaks (a stack trace) is kept on the line as \n.
        private static string OneLine(string text)
        {
            return text.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }
    }
}
