namespace Quavavan.CoreServices
{
    /// <summary>
    /// The dispatcher that owns a DispatcherEvent; handed in by the caller.
    /// </summary>
    public interface IDispatcher
    {
    }
}
