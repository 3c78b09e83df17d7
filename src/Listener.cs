/*
 * Signature of a dispatcher event handler, limited to DispatcherEventArgs-derived arguments.
 */
namespace Quavavan.CoreServices
{
    public delegate void Listener<EventArgsType>(object sender, EventArgsType args)
        where EventArgsType : DispatcherEventArgs;
}
