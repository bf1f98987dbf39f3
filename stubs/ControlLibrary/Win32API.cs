// Stand-in for the maker's ControlLibrary, written from its callers in SvgConvert.
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;

namespace ControlLibrary
{
    /// <summary>
    /// Window messages and the saved window position. Flags and names that the callers pass, whose
    /// meaning in the maker's library is not known, change nothing here.
    /// </summary>
    public static class Win32API
    {
        private const int WM_NCRBUTTONUP = 0x00A5;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int HTCAPTION = 2;
        private const int SC_MOUSEMENU = 0xF090;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern nint SendMessage(nint hWnd, uint msg, nint wParam, nint lParam);

        /// <summary>
        /// Puts the window at "left,top,width,height" as GetWindowPosition wrote it; false when the
        /// text is empty or unreadable, and the window is left as it is.
        /// </summary>
        public static bool SetWindowPosition(string saved, Window window, bool flag1, bool flag2)
        {
            string[] parts = saved.Split(',');
            double[] values = new double[4];
            if (parts.Length != 4)
            {
                return false;
            }
            for (int i = 0; i < 4; i++)
            {
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return false;
                }
            }
            window.Left = values[0];
            window.Top = values[1];
            window.Width = values[2];
            window.Height = values[3];
            return true;
        }

        /// <summary>
        /// The window's normal bounds (those before a minimise or maximise) as "left,top,width,height".
        /// </summary>
        public static string GetWindowPosition(Window window, string name)
        {
            Rect r = window.RestoreBounds;
            return string.Join(",", new[] { r.Left, r.Top, r.Width, r.Height }.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Where Windows would open the native system menu (a right click on the title bar, or a
        /// click on the window icon), calls show instead and marks the message handled.
        /// </summary>
        public static void SystemMenu(Action show, int msg, nint wParam, ref bool handled)
        {
            if ((msg == WM_NCRBUTTONUP && wParam == HTCAPTION)
                || (msg == WM_SYSCOMMAND && (wParam & 0xFFF0) == SC_MOUSEMENU))
            {
                show();
                handled = true;
            }
        }
    }
}
