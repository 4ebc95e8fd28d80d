/*
 * Code-behind for a progress window whose only added behaviour is stripping the system menu from
 * its title bar once it loads, so the caption shows no close button or window menu.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace QuaveNix
{
    public partial class ProgressWindow
    {
        #region Members

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private const int WS_CAPTION = 0xC00000;
        private const int WS_DLGFRAME = 0x400000;



        #endregion

        #region Constructors
        public ProgressWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        #endregion

        #region EventHandlers

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            // The native handle exists by Loaded; reading the style first and clearing just
            // WS_SYSMENU keeps every other style bit as WPF set it.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }

        #endregion
    }
}
