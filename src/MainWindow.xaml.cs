/*
 * Runs the main window with its own title bar: it binds a new MainViewModel, lets the user drag
 * the window, colours the close icon on hover, and closes on several clicks. On load it first
 * scans running processes for one program's name and warns before closing, then runs a best-effort
 * update check through Velopack. The two checks run in that order from Window_Loaded, and the
 * update is only downloaded and applied after the user agrees.
 */
using NTCleaner.ViewModels;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace NTCleaner
{
    public partial class MainWindow : Window
    {
        // Shared frozen brushes for the title bar buttons, so hovering allocates nothing.
        private static readonly System.Windows.Media.SolidColorBrush CloseHoverBrush = CreateFrozenBrush(190, 40,  40);
        private static readonly System.Windows.Media.SolidColorBrush ButtonFgBrush   = CreateFrozenBrush(140, 140, 145);
        private static readonly System.Windows.Media.SolidColorBrush IconBrightBrush = CreateFrozenBrush(225, 225, 230);
        private static readonly System.Windows.Media.SolidColorBrush IconDimBrush    = CreateFrozenBrush(150, 150, 158);

        // Frozen = Freeze() called — immutable, safe to share across threads.
        private static SolidColorBrush CreateFrozenBrush(byte r, byte g, byte b)
        {
            var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
            brush.Freeze();
            return brush;
        }
        public MainWindow()
        {
            InitializeComponent();
            // The view model is set after InitializeComponent, so XAML bindings resolve against it
            // once the elements exist.
            DataContext = new MainViewModel();
        }

        private void Path_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons raising MouseDown
            // are ignored.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        /// <summary>
        /// The as-cast expects this handler only on Path elements; a non-Path sender would throw a
        /// NullReferenceException.
        /// </summary>
        private void Path_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Shapes.Path).Fill = CloseHoverBrush;
        }

        /// <summary>
        /// Restores the grey foreground brush that hover replaced with the red one.
        /// </summary>
        private void Path_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Shapes.Path).Fill = ButtonFgBrush;
        }
        
        /// <summary>
        /// Compares each running process name exactly, so case must match; on the first match it
        /// warns, closes the window once OK is returned, and stops scanning.
        /// </summary>
        private void GetOpenedProcesses()
        {
            System.Diagnostics.Process[] openedProcesses = System.Diagnostics.Process.GetProcesses();

            foreach(System.Diagnostics.Process p in openedProcesses)
            {
                // Reading ProcessName can throw for processes that exit mid-scan or deny access,
                // and the empty catch skips those.
                try
                {
                    if(p.ProcessName == "NinjaTrader")
                    {
                       if(System.Windows.MessageBox.Show("Please exit NinjaTrader to use NTCleaner.","Warning",System.Windows.MessageBoxButton.OK) == System.Windows.MessageBoxResult.OK)
                        {
                            this.Close();
                        }
                        // Stops after the first match so only one warning appears.
                        break;
                    }
                }
                catch(Exception)
                {
                    
                }
            }
        }

        /// <summary>
        /// Async void because it is an event handler; the process scan runs synchronously first,
        /// then the update check awaits without blocking the UI thread.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GetOpenedProcesses();
            await CheckForUpdatesAsync();
        }

        private const string UpdateUrl = "https://www.welvivik-nt8.example/NTCleaner/";

        /// <summary>
        /// Asks Velopack for a newer release, shows its version in a Yes/No prompt, then downloads
        /// and restarts into it; any exception ends the check silently.
        /// </summary>
        private async System.Threading.Tasks.Task CheckForUpdatesAsync()
        {
            try
            {
                var mgr = new Velopack.UpdateManager(UpdateUrl);
                if (!mgr.IsInstalled) return; // only updates an installed copy
                var info = await mgr.CheckForUpdatesAsync();
                if (info == null) return; // already up to date
                if (System.Windows.MessageBox.Show(
                    $"NTCleaner {info.TargetFullRelease.Version} is available. Update now?",
                    "Update available",
                    System.Windows.MessageBoxButton.YesNo,
                    System.Windows.MessageBoxImage.Information) != System.Windows.MessageBoxResult.Yes) return;
                // The download must finish before ApplyUpdatesAndRestart, which applies the
                // release described by info and restarts the app.
                await mgr.DownloadUpdatesAsync(info);
                mgr.ApplyUpdatesAndRestart(info);
            }
            catch (Exception)
            {
                // update check is best-effort — never block startup
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Label_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The address is passed to explorer.exe to open in the default handler; if
                // starting it throws, an error box appears instead.
                System.Diagnostics.Process.Start("explorer.exe", "https://www.welvivik-nt8.example/");
            }
            catch
            {
                MessageBox.Show("Unable to navigate to www.welvivik-nt8.example", "Error");
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Collapsed both hides startGrid and removes it from layout, unlike Hidden.
            startGrid.Visibility = Visibility.Collapsed;
        }
    }
}
