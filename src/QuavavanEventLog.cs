using System;
using System.Diagnostics;

namespace Quavavan.CoreServices
{
    /// <summary>
    /// Writes Error entries to the local Application log under the "Quavavan" source; any failure is
    /// swallowed, so logging never throws to the caller.
    /// </summary>
    public class QuavavanEventLog
    {
        public static void LogEvent(string eventText)
        {
            try
            {
                // make sure we have an event log entry
                using (EventLog evLog = new EventLog("Application", Environment.MachineName, "Quavavan"))
                    evLog.WriteEntry(eventText, EventLogEntryType.Error);
            }
            catch (Exception)
            {
                // your not using one so do we really care?
            }
        }

        public static void LogEvent(string eventText, string stackTrace)
        {
            try
            {
                // make sure we have an event log entry
                using (EventLog evLog = new EventLog("Application", Environment.MachineName, "Quavavan"))
                {
                    // The stack trace goes on a new line after the text.
                    string eventEntryText = string.Format("{0}\r\n{1}", eventText, stackTrace);
                    evLog.WriteEntry(eventEntryText, EventLogEntryType.Error);
                }
            }
            catch (Exception)
            {
                // your not using one so do we really care?
            }
        }
    }
}
