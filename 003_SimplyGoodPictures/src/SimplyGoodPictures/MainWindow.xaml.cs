/*
 * Code-behind for a WPF main window that runs its own title bar and resize border through Win32
 * calls, sends system commands with WM_SYSCOMMAND and shows the window's system menu with
 * TrackPopupMenuEx. The maximize and restore buttons are swapped to match the window state on
 * every size change. Loaded copies four job settings from application settings into the view model
 * after starting the registration check, and Closing writes the same four values back and saves
 * them. Drag and drop is checked by file extension against the view model's open-file filter:
 * DragOver rejects a drag when any file fails, and Drop loads only the first file. Most handlers
 * cast DataContext to ViewModel.MainViewModel and do nothing when the cast fails.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Ralbevel.ApplicationUtils;
using SimplyGoodPictures.Properties;

namespace SimplyGoodPictures
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public partial class MainWindow : Window
    {
        // ReSharper disable once InconsistentNaming
        public const int WM_SYSCOMMAND = 0x0112;

        // ReSharper disable once InconsistentNaming
        public const uint TPM_RETURNCMD = 0x0100;

        // ReSharper disable once InconsistentNaming
        public const int WM_CLOSE = 0x0010;

        /// <summary>
        /// Window source, fetched once on the first mouse move over a resize border and kept
        /// afterwards. Its Handle is the target of every sizing message sent from
        /// ResizeBorder_MouseMove.
        /// </summary>
        private HwndSource _source;

        /// <summary>
        /// With bRevert false this returns the window's own system menu handle, so the enable state
        /// set on it stays in place for later popups.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style",
            "IDE1006:Benennungsstile",
            Justification = "LibraryImport")]
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// Used only to enable or gray out the restore entry just before the system menu pops up,
        /// so the entry matches the current window state.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style",
            "IDE1006:Benennungsstile",
            Justification = "LibraryImport")]
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool EnableMenuItem(
            IntPtr hMenu,
            uint uIDEnableItem,
            uint uEnable);

        /// <summary>
        /// Queues the message and returns at once. It carries the command chosen in the popup,
        /// which is then handled after the mouse handler has finished.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Usage",
            "CA1806:Do not ignore method results",
            Justification = "LibraryImport")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style",
            "IDE1006:Benennungsstile",
            Justification = "LibraryImport")]
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern bool PostMessage(
            IntPtr hWnd,
            uint Msg,
            IntPtr wParam,
            IntPtr lParam);

        /// <summary>
        /// Blocks until the window procedure has handled the message, so a sizing command returns
        /// only when Windows has finished the interactive resize.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Usage",
            "CA1806:Do not ignore method results",
            Justification = "LibraryImport")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style",
            "IDE1006:Benennungsstile",
            Justification = "LibraryImport")]
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(
            IntPtr hWnd,
            uint Msg,
            IntPtr wParam,
            IntPtr lParam);

        /// <summary>
        /// With TPM_RETURNCMD the chosen item's id is returned instead of being posted as a
        /// command, and 0 comes back when the menu is dismissed. The x and y values are screen
        /// coordinates.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Usage",
            "CA1806:Do not ignore method results",
            Justification = "LibraryImport")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style",
            "IDE1006:Benennungsstile",
            Justification = "LibraryImport")]
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern uint TrackPopupMenuEx(
            IntPtr hmenu,
            uint fuFlags,
            int x,
            int y,
            IntPtr hwnd,
            IntPtr lptpm);

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow" /> class.
        /// </summary>
        public MainWindow()
        {
            // Must run before any named element is touched, because it creates canvasPhotoBoost
            // and the other named fields.
            this.InitializeComponent();

            // The canvasPhotoBoost element starts hidden and takes no layout space until something
            // sets its Visibility again.
            this.canvasPhotoBoost.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Resize border MouseMove handler
        /// </summary>
        /// <param name="sender">Selected resize border</param>
        /// <param name="e">Mouse event args</param>
        private void ResizeBorder_MouseMove(
            object sender,
            MouseEventArgs e)
        {
            // The source is fetched lazily because FromVisual needs the window to be on screen,
            // and a mouse move can only happen after that.
            if (this._source == null)
            {
                this._source = PresentationSource.FromVisual(this) as HwndSource;
            }

            Border border = sender as Border;

            // A maximized window cannot be resized, so no edge cursor is shown and no resize
            // starts. Any cursor override left from an earlier move is cleared.
            if (border == null ||
                this.WindowState == WindowState.Maximized)
            {
                Mouse.OverrideCursor = null;
                return;
            }

            // The border's current rendered size sets where the right and bottom hot bands start.
            double controlWidth = border.ActualWidth;
            double controlHeight = border.ActualHeight;

            double posX = e.GetPosition(border).X;
            double posY = e.GetPosition(border).Y;

            // Width of the hot band along each edge, in device-independent units. Example: on a
            // border 800 wide, posX 797 gives atRight because 797 >= 795 and 797 <= 800, while
            // posX 794 gives no right edge.
            double thresh = 5;

            bool atLeft = posX >= 0 && posX <= thresh;
            bool atRight = posX >= controlWidth - thresh && posX <= controlWidth;
            bool atTop = posY >= 0 && posY <= thresh;
            bool atBottom = posY >= controlHeight - thresh && posY <= controlHeight;
            bool pressed = e.LeftButton == MouseButtonState.Pressed;

            // Corners are tested before single edges. A point that is both atLeft and atTop would
            // otherwise match the plain left branch first, and the diagonal cursor would never be
            // reached.
            if (atLeft && atTop)
            {
                // Top left corner
                Mouse.OverrideCursor = Cursors.SizeNWSE;
                if (pressed)
                {
                    // While the left button is held, this hands the drag to Windows with this
                    // branch's own command value. Each of the eight branches sends a different
                    // value, so a change to one edge must not touch the values of the others.
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61444),
                        IntPtr.Zero);
                }
            }
            else if (atLeft && atBottom)
            {
                // Bottom left corner
                Mouse.OverrideCursor = Cursors.SizeNESW;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61447),
                        IntPtr.Zero);
                }
            }
            else if (atRight && atTop)
            {
                // Top right corner
                Mouse.OverrideCursor = Cursors.SizeNESW;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61445),
                        IntPtr.Zero);
                }
            }
            else if (atRight && atBottom)
            {
                // Bottom right corner
                Mouse.OverrideCursor = Cursors.SizeNWSE;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61448),
                        IntPtr.Zero);
                }
            }
            else if (atLeft)
            {
                // Left border
                Mouse.OverrideCursor = Cursors.SizeWE;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61441),
                        IntPtr.Zero);
                }
            }
            else if (atRight)
            {
                // Right border
                Mouse.OverrideCursor = Cursors.SizeWE;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61442),
                        IntPtr.Zero);
                }
            }
            else if (atTop)
            {
                // Top border
                Mouse.OverrideCursor = Cursors.SizeNS;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61443),
                        IntPtr.Zero);
                }
            }
            else if (atBottom)
            {
                // Bottom border
                Mouse.OverrideCursor = Cursors.SizeNS;
                if (pressed)
                {
                    SendMessage(
                        this._source.Handle,
                        WM_SYSCOMMAND,
                        new IntPtr(61446),
                        IntPtr.Zero);
                }
            }
            else
            {
                // Inside the border but away from every edge, the override is cleared so the
                // cursors of the inner controls show again. Mouse.OverrideCursor applies to the
                // whole application.
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Top border MouseDown handler
        /// </summary>
        /// <param name="sender">Selected top border</param>
        /// <param name="e">Mouse event args</param>
        private void TopBorder_MouseDown(
            object sender,
            MouseButtonEventArgs e)
        {
            // Win32 system-command and menu-flag values used only by the two menu branches below.
            const uint SC_RESTORE = 0xF120;
            const uint MF_ENABLED = 0x0000;
            const uint MF_DISABLED = 0x0002;

            // The double click is checked first and returns early, so the second press of a double
            // click neither opens the menu nor starts DragMove.
            if (e.ClickCount == 2 && e.ChangedButton == MouseButton.Left)
            {
                // Toggle between maximized and normal size on double click
                if (this.WindowState != WindowState.Maximized)
                {
                    this.WindowState = WindowState.Maximized;
                }
                else
                {
                    this.WindowState = WindowState.Normal;
                }

                return;
            }

            // Click position relative to the window, in device-independent units. It picks the
            // icon area and places the menu in the maximized case.
            System.Windows.Point menuLoc = e.GetPosition(this);
            IntPtr windowHandle = new WindowInteropHelper(this).Handle;

            // The 30 by 30 area at the top left is treated as the application icon. This branch
            // comes before the DragMove branch, so a left press there opens the menu instead of
            // dragging the window.
            if (e.ChangedButton == MouseButton.Left &&
                menuLoc.X <= 30 &&
                menuLoc.Y <= 30)
            {
                // Show the system menu below the application icon
                IntPtr systemMenuHandle = GetSystemMenu(windowHandle, false);
                Window mainWindow = Application.Current.MainWindow;
                uint cmd;

                // In Normal state there is nothing to restore, so the restore entry is grayed out.
                // The menu opens at the window's top-left plus the border thickness. Example:
                // RestoreBounds.Left 100 and BorderThickness.Left 5 give x = 105.
                if (mainWindow.WindowState == WindowState.Normal)
                {
                    EnableMenuItem(systemMenuHandle, SC_RESTORE, MF_DISABLED);
                    cmd = TrackPopupMenuEx(systemMenuHandle,
                        TPM_RETURNCMD,
                        (int)(mainWindow.RestoreBounds.Left + this.ResizeBorder.BorderThickness.Left),
                        (int)(mainWindow.RestoreBounds.Top + this.ResizeBorder.BorderThickness.Top),
                        windowHandle, IntPtr.Zero);
                }
                else
                {
                    // In any other state the restore entry is enabled, and the window-relative
                    // click position is passed unchanged as the menu position.
                    EnableMenuItem(systemMenuHandle, SC_RESTORE, MF_ENABLED);
                    cmd = TrackPopupMenuEx(systemMenuHandle,
                        TPM_RETURNCMD, (int)menuLoc.X, (int)menuLoc.Y, windowHandle, IntPtr.Zero);
                }

                // Zero means the menu was dismissed without a choice. Any other id is posted back
                // as a system command, so choosing Close or Move takes effect once this handler
                // returns.
                if (cmd != 0)
                {
                    PostMessage(windowHandle, WM_SYSCOMMAND, new IntPtr(cmd), IntPtr.Zero);
                }
            }
            else if (e.ButtonState == MouseButtonState.Pressed &&
                     e.ChangedButton == MouseButton.Left)
            {
                // DragMove needs the left button to be down, which the condition checks. It
                // returns when the button is released.
                this.DragMove();
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                // Show the system menu at the mouse position
                IntPtr systemMenuHandle = GetSystemMenu(windowHandle, false);
                // The right-button branch uses the same restore-entry rule as the icon branch, but
                // places the menu at the pointer.
                Window mainWindow = Application.Current.MainWindow;
                uint cmd;

                // The window's top-left plus the click offset gives a screen position. Example:
                // RestoreBounds.Left 100 and a click at X 40 put the menu at x = 140.
                if (mainWindow.WindowState == WindowState.Normal)
                {
                    EnableMenuItem(systemMenuHandle, SC_RESTORE, MF_DISABLED);
                    cmd = TrackPopupMenuEx(systemMenuHandle,
                        TPM_RETURNCMD,
                        (int)(mainWindow.RestoreBounds.Left + menuLoc.X),
                        (int)(mainWindow.RestoreBounds.Top + menuLoc.Y),
                        windowHandle, IntPtr.Zero);
                }
                else
                {
                    EnableMenuItem(systemMenuHandle, SC_RESTORE, MF_ENABLED);
                    cmd = TrackPopupMenuEx(systemMenuHandle,
                        TPM_RETURNCMD, (int)menuLoc.X, (int)menuLoc.Y, windowHandle, IntPtr.Zero);
                }

                // Same dispatch as the icon branch: a zero id is ignored, and any other id is
                // posted as WM_SYSCOMMAND.
                if (cmd != 0)
                {
                    PostMessage(windowHandle, WM_SYSCOMMAND, new IntPtr(cmd), IntPtr.Zero);
                }
            }
        }

        /// <summary>
        /// MainWindow SizeChanged handler
        /// </summary>
        /// <param name="sender">Selected main window</param>
        /// <param name="e">Size changed event args</param>
        private void MainWindow_SizeChanged(
            object sender,
            SizeChangedEventArgs e)
        {
            // Exactly one of the two buttons is visible at a time. Restore is shown only while
            // maximized, and maximize is shown in every other state.
            if (this.WindowState == WindowState.Maximized)
            {
                this.ButtonSizeRestore.Visibility = Visibility.Visible;
                this.ButtonMaximize.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.ButtonSizeRestore.Visibility = Visibility.Collapsed;
                this.ButtonMaximize.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Maximize button Click handler
        /// </summary>
        /// <param name="sender">Selected maximize button</param>
        /// <param name="e">Routed event args</param>
        private void ButtonMaximize_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Guards against setting the state it already has. The button swap happens later in
            // MainWindow_SizeChanged, not here.
            if (this.WindowState != WindowState.Maximized)
            {
                this.WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Size restore button Click handler
        /// </summary>
        /// <param name="sender">Selected size restore button</param>
        /// <param name="e">Routed event args</param>
        private void ButtonSizeRestore_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Returns the window to Normal from maximized. The SizeChanged handler then shows the
            // maximize button again.
            if (this.WindowState != WindowState.Normal)
            {
                this.WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Close button Click handler
        /// </summary>
        /// <param name="sender">Selected close button</param>
        /// <param name="e">Routed event args</param>
        private void ButtonClose_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Close raises Closing, where MainWindow_Closing stores the current job settings.
            this.Close();
        }

        /// <summary>
        /// Mionimize button Cick handler
        /// </summary>
        /// <param name="sender">Selected minimize button</param>
        /// <param name="e">Routed event args</param>
        private void ButtonMinimize_Click(
            object sender,
            RoutedEventArgs e)
        {
            // Minimizing leaves the maximize and restore buttons as they were, because only the
            // maximized check in MainWindow_SizeChanged decides which one shows.
            if (this.WindowState != WindowState.Minimized)
            {
                this.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// MainWindow Loaded handler
        /// </summary>
        /// <param name="sender">Selected main window</param>
        /// <param name="e">Routed event args</param>
        private void MainWindow_Loaded(
            object sender,
            RoutedEventArgs e)
        {
            // The two sub-views receive the window's DataContext as it is at load time. A
            // DataContext assigned to the window later does not reach them through this code.
            this.ConvertPhotoView.DataContext = this.DataContext;

            this.AdvancedSettingsView.DataContext = this.DataContext;

            ViewModel.MainViewModel viewModel = this.DataContext
                as ViewModel.MainViewModel;

            if (viewModel != null)
            {
                // The licence check runs when the window is shown, before the saved values are
                // applied. It closes the window when the program may not run.
                viewModel.StartRegistrationCheck();

                // These four assignments run after StartRegistrationCheck, and they are the same
                // four values MainWindow_Closing writes back.
                viewModel.JobViewModel.AutoColorIsEnabled = Settings.Default.AutoColor;

                viewModel.JobViewModel.AutoOptimizeIsEnabled = Settings.Default.AutoOptimize;

                viewModel.JobViewModel.ColorValue =
                    Settings.Default.ColorValue;

                viewModel.JobViewModel.OptimizeValue =
                    Settings.Default.OptimizeValue;
            }
        }

        /// <summary>
        /// MainWindow KeyDown handler
        /// </summary>
        /// <param name="sender">Selected main window</param>
        /// <param name="e">Key event args</param>
        private void MainWindow_KeyDown(
            object sender,
            KeyEventArgs e)
        {
            // Escape only hides the advanced settings when they are visible. Otherwise it has no
            // effect.
            if (e.Key == Key.Escape)
            {
                ViewModel.MainViewModel viewModel =
                    this.DataContext as ViewModel.MainViewModel;

                if (viewModel != null &&
                    viewModel.IsAdvancedSettingsVisible == true)
                {
                    viewModel.IsAdvancedSettingsVisible = false;
                }
            }
            else if (e.Key == Key.F1)
            {
                // Opens the same help page as MenuItemGettingStarted_Click, so both paths must be
                // changed together.
                AppHelper.Instance.CallHelp(null, "gettingstarted.html", false);
            }
        }

        /// <summary>
        /// Menu item 'Help -> Getting started' Click handler
        /// </summary>
        /// <param name="sender">Selected menu item</param>
        /// <param name="e">Routed event args</param>
        private void MenuItemGettingStarted_Click(
            object sender,
            RoutedEventArgs e)
        {
            AppHelper.Instance.CallHelp(null, "gettingstarted.html", false);
        }

        /// <summary>
        /// Save system settings
        /// </summary>
        /// <param name="sender">Selected main window</param>
        /// <param name="e">Cancel event args</param>
        private void MainWindow_Closing(
            object sender,
            CancelEventArgs e)
        {
            // Saving mirrors MainWindow_Loaded field by field. A setting added to one handler has
            // to be added to the other, or it will not round-trip.
            ViewModel.MainViewModel viewModel = this.DataContext
                as ViewModel.MainViewModel;

            if (viewModel != null)
            {
                // Settings are saved only when the data context is a ViewModel.MainViewModel.
                // Otherwise, the stored values stay unchanged.
                Settings.Default.AutoColor =
                    viewModel.JobViewModel.AutoColorIsEnabled;

                Settings.Default.AutoOptimize =
                    viewModel.JobViewModel.AutoOptimizeIsEnabled;

                Settings.Default.ColorValue =
                    viewModel.JobViewModel.ColorValue;

                Settings.Default.OptimizeValue =
                    viewModel.JobViewModel.OptimizeValue;

                // Persists the four values so the next MainWindow_Loaded reads them back.
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Main window Drop handler, loads the first dropped image file
        /// </summary>
        /// <param name="sender">Selected control</param>
        /// <param name="e">Drag event args</param>
        private void MainWindow_Drop(
            object sender,
            DragEventArgs e)
        {
            // Drop loads only the first file of the list, and any further files are ignored.
            ViewModel.MainViewModel viewModel =
                this.DataContext as ViewModel.MainViewModel;

            if (viewModel != null)
            {
                // Only data wrapped in a DataObject that holds a file drop list is taken. Any
                // other drop does nothing here.
                if (e.Data is DataObject && ((DataObject)e.Data).ContainsFileDropList())
                {
                    StringCollection files =
                        ((DataObject)e.Data).GetFileDropList();

                    if (files.Count > 0)
                    {
                        string file = files[0];

                        // The extension is lowercased before the lookup. Example: "Photo.JPG"
                        // gives ".jpg", leading dot included, which is then checked against
                        // OpenFileFilter.
                        if (viewModel.ImagesViewModel.OpenFileFilter.Contains(
                                Path.GetExtension(file).ToLower()))
                        {
                            viewModel.ImagesViewModel.LoadFileCommand
                                .Execute(file);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main window DragOver handler, rejects drops that are not supported image files
        /// </summary>
        /// <param name="sender">Selected main window</param>
        /// <param name="e">Drag event args</param>
        private void MainWindow_DragOver(
            object sender,
            DragEventArgs e)
        {
            // The null-conditional yields null when Data is missing, and comparing with true turns
            // that into false, so the drag is rejected.
            bool dataPresent = (e.Data?.GetDataPresent(DataFormats.FileDrop, true)) == true;

            if (dataPresent == true)
            {
                string[] files =
                    e.Data.GetData(DataFormats.FileDrop, true)
                        as string[];

                if (files != null)
                {
                    ViewModel.MainViewModel viewModel =
                        this.DataContext as ViewModel.MainViewModel;

                    if (viewModel != null)
                    {
                        // Every file must pass the filter, unlike Drop, which only checks the
                        // first. Example: dragging a.jpg together with b.txt is rejected as a
                        // whole.
                        foreach (string file in files)
                        {
                            if (!viewModel.ImagesViewModel
                                .OpenFileFilter
                                .Contains(Path.GetExtension(file).ToLower()))
                            {
                                dataPresent = false;

                                break;
                            }
                        }
                    }
                }
            }

            // Only rejected drags are marked handled with no effect. When DataContext is not a
            // MainViewModel, a file drag is not rejected here.
            if (dataPresent == false)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }
    }
}
