/*
 * Gives a borderless WPF window a system drop shadow by turning on DWM non-client rendering for
 * its handle and extending the DWM frame into the client area.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace SuperControls.Style.Utils
{
    /// <summary>
    /// 为无边框窗体添加系统阴影
    /// </summary>
    public static class DwmDropShadow
    {
        private const int DWMWA_NCRENDERING_POLICY = 2;
        private const int DWMNCRP_ENABLED = 2;

        /// <summary>
        /// Sequential layout matches the native MARGINS struct, whose field order is left, right,
        /// top, bottom.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct Margins
        {
            public int Left, Right, Top, Bottom;
        }

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        [DllImport("dwmapi.dll")]
        private static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref Margins margins);

        /// <summary>
        /// 通过 DWM 给窗体加上阴影
        /// </summary>
        public static void DropShadowToWindow(Window window)
        {
            // The handle is zero until the window's native source exists, so this must run after
            // the window is initialized.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            int policy = DWMNCRP_ENABLED;
            DwmSetWindowAttribute(hwnd, DWMWA_NCRENDERING_POLICY, ref policy, sizeof(int));
            // A one-pixel extension on every side is enough for DWM to treat the window as framed
            // and draw the shadow.
            Margins margins = new Margins { Left = 1, Right = 1, Top = 1, Bottom = 1 };
            DwmExtendFrameIntoClientArea(hwnd, ref margins);
        }
    }
}
