/*
 * Searches a folder for files matching a wildcard pattern typed into the KeyWord combo box, lists
 * the hits whose extension starts with ".svg" in a sortable ListView, and lets the user copy,
 * drag, open or preview them. SearchPath swaps the Go and Stop buttons around Search, which checks
 * the pattern, runs FileSearch.SearchAsync on a worker thread and gets each found path through a
 * Progress callback that fills the ObservableCollection bound to the list. The Stop button handler
 * and the progress callback both call Paused(true) while a question box is open, then cancel
 * through sch.Cts on Yes or call Paused(false) on No. A window procedure hook added on Loaded
 * passes messages to the system menu and theme code, and the window position is restored on
 * SourceInitialized and saved on Closing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using ControlLibrary;

namespace SvgConvert
{
    public partial class SvgFileView : Window
    {
        /// <summary>
        /// Win32 WM_SYSCOMMAND message and SC_MOVE command; Move_Click sends them to start the same
        /// keyboard-driven window move as the native system menu's Move item.
        /// </summary>
        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_MOVE = 0xF010;

        /// <summary>
        /// Sort state kept between header clicks: the header last clicked and the arrow adorner
        /// drawn on it, both replaced by ColumnHeader_Click.
        /// </summary>
        private GridViewColumnHeader _curSortCol;
        private SortAdorner _curAdorner;
        /// <summary>
        /// Item the mouse is over; set in ListViewItem_MouseEnter so the tooltip is not rebuilt,
        /// cleared in ListViewItem_MouseLeave.
        /// </summary>
        private ListViewItem _currentItem;

        /// <summary>
        /// Builds a new WindowInteropHelper on each read; the handle exists only once the native
        /// window has been created, which is why the hook is added in Loaded.
        /// </summary>
        private nint Handle
        {
            get { return new WindowInteropHelper(this).Handle; }
        }

        /// <summary>
        /// Looked up by the "systemMenu" resource key; null when that resource is missing or is not
        /// a ContextMenu, which ShowContextMenu checks.
        /// </summary>
        private ContextMenu SystemMenu
        {
            get { return Resources["systemMenu"] as ContextMenu; }
        }

        private ColorTheme _Theme = new ColorTheme();
        /// <summary>
        /// Bound as the DataContext of the SvgFilelist control; Search clears it and adds to it
        /// only on the UI thread.
        /// </summary>
        private ObservableCollection<SvgFiledata> SvgFileList = new ObservableCollection<SvgFiledata>();

        public SvgFileView(string path)
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;
            Title = Properties.Resources.AppName;
            // The path given at start only fills the text box; no search runs until Go or Enter.
            KeyWord.Text = path;
            SvgFilelist.DataContext = SvgFileList;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _Theme.Setup(this, false, true, false);
            HwndSource.FromHwnd(Handle).AddHook(WndProc);
        }

        private void Move_Click(object sender, RoutedEventArgs e)
        {
            Win32API.SendMessage(Handle, WM_SYSCOMMAND, new IntPtr(SC_MOVE), IntPtr.Zero);
        }

        private void Version_Click(object sender, RoutedEventArgs e)
        {
            App.AboutDlg(Handle);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// No menu opens on an empty list. With 3 items and 3 selected, "allsel" is disabled while
        /// "copy" and "openpage" stay enabled; with 0 selected, those two are disabled.
        /// </summary>
        private void SvgFilelist_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (SvgFilelist.Items.Count == 0)
            {
                e.Handled = true;
                return;
            }
            int selected = SvgFilelist.SelectedItems.Count;
            foreach (object obj in SvgFilelist.ContextMenu.Items)
            {
                if (obj is MenuItem item)
                {
                    switch (item.Name)
                    {
                        case "allsel":
                            item.IsEnabled = !(selected == SvgFilelist.Items.Count);
                            break;
                        case "copy":
                        case "openpage":
                            item.IsEnabled = 0 < selected;
                            break;
                    }
                }
            }
        }

        private void Allselect_Click(object sender, RoutedEventArgs e)
        {
            SvgFilelist.SelectAll();
        }

        private void ClipCopy_Click(object sender, RoutedEventArgs e)
        {
            if (SvgFilelist.SelectedItems.Count == 0)
            {
                return;
            }
            // Only Ctrl+Z from OnKeyDown gives codeOnly; a menu click or Ctrl+C copies "code,path"
            // lines. For C:\a\icon.svg, Ctrl+Z copies "icon" and Ctrl+C copies
            // "icon,C:\a\icon.svg", each line ended with "\n".
            bool codeOnly = e is KeyEventArgs keyArgs && Key.Z == keyArgs.Key;
            try
            {
                Clipboard.Clear();
                Clipboard.SetDataObject(GetData(codeOnly));
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// One line per selected item, in SelectedItems order; returns an empty string when nothing
        /// is selected.
        /// </summary>
        private string GetData(bool code = true)
        {
            StringBuilder sb = new StringBuilder();
            foreach (SvgFiledata data in SvgFilelist.SelectedItems)
            {
                if (code)
                {
                    sb.Append($"{data.Code}\n");
                }
                else
                {
                    sb.Append($"{data.Code},{data.File}\n");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Used as the system menu's CustomPopupPlacementCallback, so the menu opens at the
        /// top-left corner of the window.
        /// </summary>
        public CustomPopupPlacement[] placePopup(Size popupSize, Size targetSize, Point offset)
        {
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(0d, 0d), PopupPrimaryAxis.Vertical);
            return new CustomPopupPlacement[] { placement };
        }

        private void ShowContextMenu()
        {
            if (SystemMenu == null)
            {
                return;
            }
            SystemMenu.PlacementTarget = this;
            SystemMenu.Placement = PlacementMode.Custom;
            SystemMenu.CustomPopupPlacementCallback = placePopup;
            SystemMenu.IsOpen = true;
        }

        /// <summary>
        /// When no saved position can be applied, the window is centred in the work area: a
        /// 1920x1040 area and an 800x600 window give Left 560 and Top 220.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            if (!Win32API.SetWindowPosition(Properties.Settings.Default.MainWindow, this, false, false))
            {
                Rect area = SystemParameters.WorkArea;
                Left = (int)((area.Width - ActualWidth) / 2d);
                Top = (int)((area.Height - ActualHeight) / 2d);
            }
            base.OnSourceInitialized(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The position is stored and the settings are written before base.OnClosing, so the
            // next OnSourceInitialized can restore it.
            Properties.Settings.Default.MainWindow = Win32API.GetWindowPosition(this, "");
            Properties.Settings.Default.SaveSetting();
            base.OnClosing(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Alt+Space arrives as Key.System with the real key in SystemKey, which is why
            // SystemKey is tested here and not Key.
            if (ModifierKeys.Alt == Keyboard.Modifiers && e.SystemKey == Key.Space)
            {
                ShowContextMenu();
                e.Handled = true;
            }
            Key key = e.Key;
            // The KeyEventArgs is passed on to ClipCopy_Click so it can tell Ctrl+Z from Ctrl+C.
            if (key == Key.C || key == Key.Z)
            {
                if (ModifierKeys.Control == Keyboard.Modifiers && 0 < SvgFilelist.SelectedItems.Count)
                {
                    ClipCopy_Click(this, e);
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Always returns zero; handled is set by Win32API.SystemMenu or when CheckTheme returns
        /// true.
        /// </summary>
        private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            Win32API.SystemMenu(ShowContextMenu, msg, wParam, ref handled);
            if (_Theme.CheckTheme(this, msg, lParam, false))
            {
                handled = true;
            }
            return IntPtr.Zero;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SearchPath(KeyWord.Text);
        }

        private void OnProgress(string msg)
        {
            counter.Content = msg;
        }

        /// <summary>
        /// Only one of Go and Stop is visible during a search. On success, setting column 0's width
        /// to 0 and then NaN makes it fit the new contents, and the path moves to the top of the
        /// history with no duplicate: [b, a] after a successful search for a becomes [a, b].
        /// </summary>
        private async void SearchPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            counter.Content = "";
            stopBtn.Visibility = Visibility.Visible;
            goBtn.Visibility = Visibility.Collapsed;
            bool found = await Search(path);
            stopBtn.Visibility = Visibility.Collapsed;
            goBtn.Visibility = Visibility.Visible;
            if (found)
            {
                gridView.Columns[0].Width = 0d;
                gridView.Columns[0].Width = double.NaN;
                KeyWord.Items.Remove(path);
                KeyWord.Items.Insert(0, path);
                KeyWord.SelectedIndex = 0;
                KeyWord.Text = path;
            }
        }

        /// <summary>
        /// "/r" marks a recursive search only when it is not at the very start. For "C:\icons\*.svg
        /// /r", wild becomes "C:\icons\*.svg", path "C:\icons" and name "*.svg". Any exception in
        /// this method ends the search with false and no message.
        /// </summary>
        private async Task<bool> Search(string wild)
        {
            SvgFileList.Clear();
            try
            {
                bool recursive = 0 < wild.IndexOf("/r");
                if (recursive)
                {
                    wild = wild.Replace("/r", "").Trim();
                }
                string path = Path.GetDirectoryName(wild);
                // Wildcards are allowed only in the file-name part; a directory part with '?' or
                // '*' after its first character is rejected.
                if (0 < path.IndexOfAny(new char[] { '?', '*' }))
                {
                    MessageBox(Properties.Resources.E_Wildcard + "\n" + path, MessageBoxImage.Warning);
                    return false;
                }
                if (!Directory.Exists(path))
                {
                    MessageBox(Properties.Resources.E_InvalidFolder + "\n" + path, MessageBoxImage.Warning);
                    return false;
                }
                string name = Path.GetFileName(wild);
                FileSearch sch = new FileSearch(recursive);
                // Attached to the Stop button for this search only and removed once the worker
                // task has finished.
                RoutedEventHandler handler = (s, e) =>
                {
                    sch.Paused(true);
                    Dispatcher.Invoke(() =>
                    {
                        if (MessageBoxResult.Yes == MsgBox.Show(this, Properties.Resources.M_SearchStop, Title, MessageBoxButton.YesNo, MessageBoxImage.Question, default(Rect)))
                        {
                            sch.Cts.Cancel();
                            return;
                        }
                        sch.Paused(false);
                    });
                };
                stopBtn.Click += handler;
                // The user is asked whether to stop each time the SVG hits reach the limit. The
                // limit is raised by 1000 before asking, and the search is paused while asking,
                // so the question comes once at 1000, then 2000, 3000 and so on.
                int maxCount = 1000;
                int count = 0;
                // The Progress is created on the UI thread, outside Task.Run, so its callbacks are
                // queued to the dispatcher ahead of this method's continuation: every reported
                // file is listed before the result is computed. Dispatcher.Invoke runs inline.
                var progress = new Progress<string>(file =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        // The test lowercases the extension and checks its start, so ".SVG" and
                        // ".svgz" are listed too, while count includes every reported file. The
                        // label then reads listed/checked, for example "1,234/5,678".
                        if (Path.GetExtension(file).ToLower().StartsWith(".svg"))
                        {
                            SvgFiledata data = new SvgFiledata() { Code = Path.GetFileNameWithoutExtension(file), File = file };
                            SvgFileList.Add(data);
                        }
                        count++;
                        OnProgress($"{SvgFileList.Count:#,0}/{count:#,0}");
                        if (maxCount <= SvgFileList.Count)
                        {
                            maxCount += 1000;
                            sch.Paused(true);
                            if (MessageBoxResult.Yes == MsgBox.Show(this, Properties.Resources.M_MaxSearch, Properties.Resources.AppName, MessageBoxButton.YesNo, MessageBoxImage.Question, default(Rect)))
                            {
                                sch.Cts.Cancel();
                                return;
                            }
                            sch.Paused(false);
                        }
                    });
                });
                // Awaiting the worker task brings the rest of this method back to the UI thread.
                await Task.Run(() => sch.SearchAsync(new DirectoryInfo(path), name, progress));
                stopBtn.Click -= handler;
                // True when at least one SVG was listed, even if the search was stopped partway.
                return 0 < SvgFileList.Count;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void DeleteKeyword_Click(object sender, RoutedEventArgs e)
        {
            // The delete button sits inside a history drop-down item; the enclosing ComboBoxItem's
            // string content is the entry removed.
            string keyword = (string)Libs.FindAncestor<ComboBoxItem>(sender as FrameworkElement).Content;
            KeyWord.Items.Remove(keyword);
        }

        private void SvgPathPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Enter == e.Key)
            {
                // Enter starts a search only while Go is visible, so it does nothing during a
                // search, and it is marked handled in both cases.
                if (goBtn.Visibility == Visibility.Visible)
                {
                    Button_Click(this, null);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Widens the second column to fill what is left after the first: a 600-wide list with a
        /// 150-wide first column sets the second to 450 if it is narrower.
        /// </summary>
        private void SvgFilelist_Loaded(object sender, RoutedEventArgs e)
        {
            int index = 0;
            double width = SvgFilelist.ActualWidth;
            foreach (GridViewColumn column in (SvgFilelist.View as GridView).Columns)
            {
                if (index == 0)
                {
                    width -= column.ActualWidth;
                }
                if (1 == index && column.ActualWidth < width)
                {
                    column.Width = width;
                }
                index++;
            }
        }

        /// <summary>
        /// The header's Tag names the property to sort by. Clicking the header that is already
        /// sorted ascending flips it to descending; any other click sorts ascending. Errors are
        /// ignored, and the selected item is then scrolled back into view.
        /// </summary>
        private void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = sender as GridViewColumnHeader;
            if (header == null)
            {
                return;
            }
            string sortBy = header.Tag as string;
            try
            {
                if (_curSortCol != null)
                {
                    AdornerLayer.GetAdornerLayer(_curSortCol).Remove(_curAdorner);
                    SvgFilelist.Items.SortDescriptions.Clear();
                }
                ListSortDirection direction = ListSortDirection.Ascending;
                if (_curSortCol == header && _curAdorner.Direction == direction)
                {
                    direction = ListSortDirection.Descending;
                }
                _curSortCol = header;
                _curAdorner = new SortAdorner(_curSortCol, direction);
                AdornerLayer.GetAdornerLayer(_curSortCol).Add(_curAdorner);
                SvgFilelist.Items.SortDescriptions.Add(new SortDescription(sortBy, direction));
                SvgFilelist.Items.Refresh();
            }
            catch
            {
            }
            if (SvgFilelist.SelectedItem != null)
            {
                SvgFilelist.ScrollIntoView(SvgFilelist.SelectedItem);
            }
        }

        private void SvgFilelist_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Libs.LVWheel(sender as ListView, e))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The item is found by hit-testing at the mouse position, and the file opens in the
        /// shell's default application for its type.
        /// </summary>
        private void SvgFilelist_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Libs.FindAncestor<ListViewItem>(VisualTreeHelper.HitTest(this, e.GetPosition(null))?.VisualHit as FrameworkElement)?.Content is SvgFiledata data)
            {
                Process.Start(new ProcessStartInfo(data.File) { UseShellExecute = true });
            }
        }

        /// <summary>
        /// Nothing happens unless the press is on a list item. With fewer than two items selected,
        /// the 10 ms wait lets the click change the selection before SelectedItem is read. The drag
        /// then carries the codes of all selected items as text.
        /// </summary>
        private async void SvgFilelist_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Libs.FindAncestor<ListViewItem>(VisualTreeHelper.HitTest(this, e.GetPosition(null))?.VisualHit as FrameworkElement) == null)
            {
                return;
            }
            if (SvgFilelist.SelectedItems.Count < 2)
            {
                await Task.Delay(10);
            }
            if (SvgFilelist.SelectedItem == null)
            {
                return;
            }
            DragDrop.DoDragDrop(SvgFilelist, GetData(true), DragDropEffects.Copy);
        }

        /// <summary>
        /// The tooltip is built once per item and stays assigned, so later hovers return at once.
        /// The 200x200 preview is rendered later through InvokeAsync, so this handler returns
        /// before the SVG is converted.
        /// </summary>
        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            if (item.ToolTip != null)
            {
                return;
            }
            if (!Equals(_currentItem, item))
            {
                _currentItem = item;
                SvgFiledata data = item.Content as SvgFiledata;
                if (data == null || string.IsNullOrEmpty(data.File))
                {
                    return;
                }
                ToolTip tip = new ToolTip();
                Image img = new Image();
                Dispatcher.InvokeAsync(() =>
                {
                    img.Source = ImageSvg.ToBitmapSource(data.File, new ImageSvg.ConvParam() { width = 200, height = 200 });
                    tip.Background = Brushes.White;
                    tip.Content = img;
                });
                item.ToolTip = tip;
            }
        }

        private void ListViewItem_MouseLeave(object sender, MouseEventArgs e)
        {
            _currentItem = null;
        }

        /// <summary>
        /// Shows an OK-only box titled with the window title.
        /// </summary>
        private void MessageBox(string msg, MessageBoxImage icon)
        {
            MsgBox.Show(this, msg, Title, MessageBoxButton.OK, icon, default(Rect));
        }
    }
}
