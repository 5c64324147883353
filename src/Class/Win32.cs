using System;
using System.Runtime.InteropServices;

namespace ALLATRO.OA.Assistant.Widgets.Class
{
    /// <summary>
    /// user32 的窗口设备上下文函数
    /// </summary>
    internal static class Win32
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
    }
}
