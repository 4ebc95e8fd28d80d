/*
 * Centres a message box on a WPF window by means of a Win32 CBT hook. PrepToCenterMessageBoxOnForm
 * records the window's handle and installs the hook for the current thread. CbtHookProc then moves
 * the first window activated afterwards over the owner's rectangle. The hook and owner handles are
 * static, so only one centring can be pending at a time; calling the prep method again before a
 * box appears only changes the owner.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace QuaveNix
{
    /// <summary>
    /// Call right before MessageBox.Show: the next window activated on this thread (the message
    /// box) is moved to the centre of the given window, then the hook removes itself.
    /// </summary>
    public static class MessageBoxHelper
    {
        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;
        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT { public int Left, Top, Right, Bottom; }

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);
        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        private const uint SWP_NOSIZE = 0x1, SWP_NOZORDER = 0x4, SWP_NOACTIVATE = 0x10;

        private static IntPtr hook;
        private static IntPtr owner;
        // kept in a field so the delegate is not collected while the hook is set
        private static readonly HookProc hookProc = CbtHookProc;

        public static void PrepToCenterMessageBoxOnForm(Window window)
        {
            // A window that has not been shown yet has a zero handle. GetWindowRect then fails in
            // the hook, so the box is not moved, but the hook is still removed.
            owner = new WindowInteropHelper(window).Handle;
            if (hook == IntPtr.Zero)
            {
                hook = SetWindowsHookEx(WH_CBT, hookProc, IntPtr.Zero, GetCurrentThreadId());
            }
        }

        private static IntPtr CbtHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode == HCBT_ACTIVATE)
            {
                if (GetWindowRect(owner, out RECT ownerRect) && GetWindowRect(wParam, out RECT boxRect))
                {
                    // Worked example: an owner spanning 100 to 900 (800 wide) with a box 300 wide
                    // gives x = 100 + (800 - 300) / 2 = 350. A box wider than the owner gets a
                    // negative offset and overhangs both sides.
                    int x = ownerRect.Left + (ownerRect.Right - ownerRect.Left - (boxRect.Right - boxRect.Left)) / 2;
                    int y = ownerRect.Top + (ownerRect.Bottom - ownerRect.Top - (boxRect.Bottom - boxRect.Top)) / 2;
                    // The flags keep the box's size, z-order and activation unchanged, so only its
                    // position moves.
                    SetWindowPos(wParam, IntPtr.Zero, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);
                }
                UnhookWindowsHookEx(hook);
                hook = IntPtr.Zero;
                // Returning zero lets the activation go ahead.
                return IntPtr.Zero;
            }
            return CallNextHookEx(hook, nCode, wParam, lParam);
        }
    }
}
