// Stand-in for the maker's ControlLibrary, written from its callers in SvgConvert.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ControlLibrary
{
    public static class Libs
    {
        /// <summary>
        /// The element itself or its nearest visual ancestor of type T; null when there is none.
        /// </summary>
        public static T? FindAncestor<T>(DependencyObject? element) where T : DependencyObject
        {
            while (element != null && element is not T)
            {
                element = VisualTreeHelper.GetParent(element);
            }
            return element as T;
        }

        /// <summary>
        /// With Shift held, scrolls the list sideways and returns true; otherwise returns false and
        /// the list scrolls as usual.
        /// </summary>
        public static bool LVWheel(ListView list, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == 0)
            {
                return false;
            }
            ScrollViewer? viewer = FindChild<ScrollViewer>(list);
            if (viewer == null)
            {
                return false;
            }
            if (0 < e.Delta)
            {
                viewer.LineLeft();
            }
            else
            {
                viewer.LineRight();
            }
            return true;
        }

        private static T? FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T? found = child as T ?? FindChild<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
