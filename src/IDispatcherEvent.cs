using System;

namespace Quavavan.CoreServices
{
    /// <summary>
    /// The non-generic face of a DispatcherEvent.
    /// </summary>
    public interface IDispatcherEvent
    {
        string Description { get; }
        IDispatcher Dispatcher { get; set; }
        Type EventType { get; }
        void AddListener(Delegate listener);
        void RemoveListener(Delegate listener);
    }
}
