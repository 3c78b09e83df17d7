/*
 * Checks that a listener added twice is still called once per fire, that it gets the exact sender
 * and arguments passed in, and that a single remove stops further calls.
 */
using Quavavan.CoreServices;
using Xunit;

public class DispatcherEventTests
{
    [Fact]
    public void ListenerAddedTwiceRunsOncePerFireUntilRemoved()
    {
        var dispatcherEvent = new DispatcherEvent<DispatcherCancelEventArgs>();
        var args = new DispatcherCancelEventArgs();
        object sender = new object();
        int calls = 0;
        Listener<DispatcherCancelEventArgs> listener = (s, a) =>
        {
            calls++;
            Assert.Same(sender, s);
            Assert.Same(args, a);
            // Setting Cancel here and reading it after the fire shows the caller sees changes the
            // listener made.
            a.Cancel = true;
        };
        dispatcherEvent.AddListener(listener);
        dispatcherEvent.AddListener(listener);

        dispatcherEvent.OnEvent(sender, args);
        Assert.Equal(1, calls);
        Assert.True(args.Cancel);

        dispatcherEvent.RemoveListener(listener);
        dispatcherEvent.OnEvent(sender, args);
        Assert.Equal(1, calls);
    }
}
