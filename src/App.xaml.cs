using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using ControlLibrary;

namespace SvgConvert
{
    public partial class App : Application
    {
        /// <summary>
        /// Opens the search window with the first argument as its search path, e.g.
        /// "C:\svg\*.svg /r"; the program ends when that window closes.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow = new SvgFileView(0 < e.Args.Length ? e.Args[0] : "");
            MainWindow.Show();
        }

        /// <summary>
        /// Shows the program's name and assembly version in a message box owned by the window
        /// with that handle.
        /// </summary>
        public static void AboutDlg(nint owner)
        {
            Window window = (Window)HwndSource.FromHwnd(owner).RootVisual;
            // Application has a member named Properties, so the resource class is named in full.
            string name = SvgConvert.Properties.Resources.AppName;
            string version = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "";
            MsgBox.Show(window, $"{name}\nバージョン {version}", name, MessageBoxButton.OK, MessageBoxImage.Information, default(Rect));
        }
    }
}
