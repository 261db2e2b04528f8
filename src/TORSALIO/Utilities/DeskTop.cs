/*
 * Hides or shows the Windows desktop window of class Progman by passing a show command to the
 * user32 FindWindow and ShowWindow calls; on platforms other than Windows NT, Show and Hide change
 * nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace TORSALIO.Utilities
{
    /// <summary>
    /// 考試期間隱藏、結束後顯示 Windows 桌面
    /// </summary>
    public static class DeskTop
    {
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        public static void Show()
        {
            SetDesktop(SW_SHOW);
        }

        public static void Hide()
        {
            SetDesktop(SW_HIDE);
        }

        private static void SetDesktop(int nCmdShow)
        {
            // 只有 Windows 才有桌面外殼 (Progman)；其他平台不做任何變更
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            // The window is found by class name alone because the window name is null, and the
            // handle goes straight to ShowWindow.
            ShowWindow(FindWindow("Progman", null), nCmdShow);
        }
    }
}
