/*
 * Queries the state of a key through the Win32 GetKeyState call and reports whether the key is
 * held down or whether a toggle key such as Caps Lock is on.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Quavavan.CoreServices
{
    public abstract class Keyboard
    {
        #region Keyboard
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern short GetKeyState(int keyCode);

        [Flags()]
        private enum KeyStates
        {
            None = 0,
            Down = 1,
            Toggled = 2
        }

        private static KeyStates GetKeyState(Keys key)
        {
            KeyStates state = KeyStates.None;

            short retVal = GetKeyState((int)key);
            // When the high bit of the returned short is set, the key is down, so retVal is
            // negative.
            if ((retVal & 0x8000) == 0x8000)
                state |= KeyStates.Down;
            // When the low bit is set, a toggle key is in its on state.
            if ((retVal & 1) == 1)
                state |= KeyStates.Toggled;

            return state;
        }

        public static bool IsKeyDown(Keys key)
        {
            return ((GetKeyState(key) & KeyStates.Down) == KeyStates.Down);
        }

        public static bool IsKeyToggled(Keys key)
        {
            return ((GetKeyState(key) & KeyStates.Toggled) == KeyStates.Toggled);
        }
        #endregion
    }
}
