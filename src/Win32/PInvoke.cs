/*
 * Declares user32 imports for sending a message that takes an int array, and for reading and
 * setting keyboard focus; the tests use them to read column order and focus.
 */
using System;
using System.Runtime.InteropServices;

namespace Quavavan.CoreServices.Win32
{
    public abstract class PInvoke
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr SetFocus(IntPtr hWnd);
    }
}
