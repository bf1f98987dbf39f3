// Stand-in for the maker's ControlLibrary, written from its callers in SvgConvert.
using System.Windows;

namespace ControlLibrary
{
    public static class MsgBox
    {
        /// <summary>
        /// A message box owned by the window. The rectangle, which the callers pass as
        /// default(Rect), is not used: the box opens where Windows puts it.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon, Rect rect)
        {
            return MessageBox.Show(owner, text, caption, button, icon);
        }
    }
}
