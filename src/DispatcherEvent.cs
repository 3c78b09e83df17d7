/*
 * A typed event wraps a multicast Listener delegate. AddListener and RemoveListener take an
 * untyped Delegate and cast it to the typed listener. OnEvent invokes every subscribed listener in
 * turn with the sender and args. EventType reports the delegate type, so callers can build a
 * matching delegate.
 */
using System;

namespace Quavavan.CoreServices
{
    public class DispatcherEvent<EventArgsType> : MarshalByRefObject, IDispatcherEvent
        where EventArgsType : DispatcherEventArgs
    {
        protected Listener<EventArgsType> listeners;
        public virtual string Description
        {
            get { return this.GetType().Name; }
        }

        public Listener<EventArgsType> Listeners
        {
            get { return listeners; }
        }
        protected IDispatcher dispatcher;
        public IDispatcher Dispatcher
        {
            get { return dispatcher; }
            set { dispatcher = value; }
        }
        public Type EventType
        {
            get { return DispatcherEvent<EventArgsType>.GetEventType(); }
        }

        public void OnEvent(object sender, EventArgsType args)
        {
            // With no listeners, the firing is only written to trace output and the method returns
            // without error.
            if (listeners == null)
            {
                System.Diagnostics.Trace.WriteLine("Unhandled event fired: " + this.GetType().Name);
                return;
            }
            listeners(sender, args);
        }
        public void AddListener(Delegate listener)
        {
            if (listeners != null)
            {
                Delegate[] dels = listeners.GetInvocationList();
                foreach (Delegate del in dels)
                {
                    // Delegate equality compares target and method, so a listener that is already
                    // subscribed is not added twice.
                    if (del == listener) return;
                }
            }
            // The cast throws InvalidCastException if the delegate is not a Listener for this args
            // type.
            listeners += (Listener<EventArgsType>)listener;
        }
        public void RemoveListener(Delegate listener)
        {
            listeners -= (Listener<EventArgsType>)listener;
        }
        public static Type GetEventType()
        {
            return typeof(Listener<EventArgsType>);
        }
    }
}
