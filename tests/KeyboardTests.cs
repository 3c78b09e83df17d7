/*
 * Checks key-down and toggle queries against real keystrokes sent by the xdotool program, so these
 * tests need xdotool available to start.
 */
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Quavavan.CoreServices;
using Xunit;

public class KeyboardTests
{
    private static Process Xdotool(string arguments)
    {
        return Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false });
    }

    [Fact]
    public void IsKeyDownWhileAKeyIsHeld()
    {
        Assert.False(Keyboard.IsKeyDown(Keys.A));
        Process held = Xdotool("keydown a sleep 2 keyup a");
        // Waits one second into the two-second hold, so the key is down when queried.
        Thread.Sleep(1000);
        Assert.True(Keyboard.IsKeyDown(Keys.A));
        held.WaitForExit();
        Assert.False(Keyboard.IsKeyDown(Keys.A));
    }

    [Fact]
    public void IsKeyToggledFollowsCapsLock()
    {
        Assert.False(Keyboard.IsKeyToggled(Keys.CapsLock));
        // Waiting for exit makes sure the keystroke has been sent before the toggle state is read.
        Xdotool("key Caps_Lock").WaitForExit();
        Assert.True(Keyboard.IsKeyToggled(Keys.CapsLock));
        Xdotool("key Caps_Lock").WaitForExit();
        Assert.False(Keyboard.IsKeyToggled(Keys.CapsLock));
    }
}
