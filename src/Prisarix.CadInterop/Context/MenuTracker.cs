/*
 * Reports whether the calling thread is in menu mode by asking Win32 GetGUIThreadInfo for that
 * thread's GUI state flags.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Prisarix.CadInterop.Context
{
    internal static class MenuTracker
    {
        /// <summary>
        /// Bits of GUITHREADINFO.flags for menu, system menu and popup menu mode.
        /// </summary>
        private const int GUI_INMENUMODE = 4;
        private const int GUI_SYSTEMMENUMODE = 8;
        private const int GUI_POPUPMENUMODE = 16;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            private readonly int left;
            private readonly int top;
            private readonly int right;
            private readonly int bottom;
        }

        private struct GUITHREADINFO
        {
            public uint cbSize;
            public readonly uint flags;
            private readonly IntPtr hwndActive;
            private readonly IntPtr hwndFocus;
            private readonly IntPtr hwndCapture;
            private readonly IntPtr hwndMenuOwner;
            private readonly IntPtr hwndMoveSize;
            private readonly IntPtr hwndCaret;
            private readonly RECT rcCaret;
        }

        [DllImport("User32.dll", SetLastError = true)]
        private static extern bool GetGUIThreadInfo(uint idThread, ref GUITHREADINFO lpgui);

        [DllImport("Kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        public static bool IsAnyMenuActive()
        {
            GUITHREADINFO buffer = new GUITHREADINFO();
            // GetGUIThreadInfo requires cbSize to hold the structure size before the call.
            buffer.cbSize = (uint)Marshal.SizeOf(buffer);
            // A failed query is treated as no menu being active, so batches are not held back.
            if (!GetGUIThreadInfo(GetCurrentThreadId(), ref buffer))
            {
                return false;
            }

            return (buffer.flags & (GUI_INMENUMODE | GUI_POPUPMENUMODE | GUI_SYSTEMMENUMODE)) != 0;
        }
    }
}
