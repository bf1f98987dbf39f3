// Stand-in for the maker's ControlLibrary, written from its callers in SvgConvert.
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;

namespace ControlLibrary
{
    /// <summary>
    /// Gives a window's title bar Windows' light or dark app setting, and gives it again when that
    /// setting changes. The three flags of Setup and the one of CheckTheme are taken as the callers
    /// pass them; what they select in the maker's library is not known, so they change nothing here.
    /// </summary>
    public class ColorTheme
    {
        private const int WM_SETTINGCHANGE = 0x001A;
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(nint hwnd, int attribute, ref int value, int size);

        public void Setup(Window window, bool flag1, bool flag2, bool flag3)
        {
            Apply(window);
        }

        public bool CheckTheme(Window window, int msg, nint lParam, bool flag)
        {
            if (msg != WM_SETTINGCHANGE || lParam == 0 || Marshal.PtrToStringUni(lParam) != "ImmersiveColorSet")
            {
                return false;
            }
            Apply(window);
            return true;
        }

        private static void Apply(Window window)
        {
            object? light = Registry.GetValue(
                @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Themes\Personalize",
                "AppsUseLightTheme", 1);
            int dark = light is int value && value == 0 ? 1 : 0;
            DwmSetWindowAttribute(new WindowInteropHelper(window).Handle, DWMWA_USE_IMMERSIVE_DARK_MODE, ref dark, sizeof(int));
        }
    }
}
