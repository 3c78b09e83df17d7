/*
 * A LoggedException subtype, so creating one also writes its message to the event log.
 */
namespace Quavavan.CoreServices
{
    public class MethodNotImplementedException : LoggedException
    {
        public MethodNotImplementedException(string message) : 
            base(message)
        {
        }
    }
}
