/*
 * Event-argument base types that derive from MarshalByRefObject, so instances passed across
 * application domains go by reference.
 */
using System;

namespace Quavavan.CoreServices
{
    public class DispatcherEventArgs : MarshalByRefObject
    {
        public virtual string Description
        {
            // Empty by default; subclasses override it to describe themselves.
            get { return ""; }
        }
    }

    public class DispatcherCancelEventArgs : DispatcherEventArgs
    {
        protected bool cancel;
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}
