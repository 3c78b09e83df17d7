/*
 * An exception that writes its message and the current stack trace to the event log while it is
 * being constructed, before it is ever thrown.
 */
using System;

namespace Quavavan.CoreServices
{
    public class LoggedException : Exception
    {
        public LoggedException()
        {
            // Message here is the base class's default text, since no message was given.
            QuavavanEventLog.LogEvent(Message, Environment.StackTrace);
        }

        public LoggedException(string message)
            : base(message)
        {
            try
            {
                QuavavanEventLog.LogEvent(message, Environment.StackTrace);
            }
            catch (Exception)
            {
            }
        }
        public LoggedException(string message, Exception ex)
            : base(message, ex)
        {
            try
            {
                // get full details of exception if possible
                string sDetails = message;
                if (ex != null)
                    sDetails = string.Format("{0}\r\n{1}\r\n", message, ex.ToString());

                QuavavanEventLog.LogEvent(sDetails, Environment.StackTrace);
            }
            catch (Exception)
            {
            }
        }
    }
}
