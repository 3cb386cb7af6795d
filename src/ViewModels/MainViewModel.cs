/*
 * Deletes the files under a fixed set of subfolders of a chosen root folder and reports the count
 * as status text. CleanFolderCommand holds the view model it was built with, reads its Folder when
 * run and writes the result back to Status, whose setter raises a change notification.
 */
using System;
using System.IO;

namespace NTCleaner.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// The subfolders whose files NinjaTrader 8 rebuilds by itself.
        /// </summary>
        private static readonly string[] CleanedFolders = { "cache", "log", "trace", Path.Combine("db", "cache") };

        private string _status;

        public MainViewModel()
        {
            CleanCommand = new CleanFolderCommand(this);
        }

        /// <summary>
        /// Defaults to the NinjaTrader 8 folder under the user's Documents, and can be replaced
        /// before the command runs; it raises no change notification.
        /// </summary>
        public string Folder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "NinjaTrader 8");

        public Command CleanCommand { get; }

        public string Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                OnPropertyChanged();
            }
        }

        private class CleanFolderCommand : Command
        {
            private readonly MainViewModel _viewModel;

            public CleanFolderCommand(MainViewModel viewModel)
            {
                _viewModel = viewModel;
            }

            public override void Execute(object parameter)
            {
                // Only the root is checked here; a missing subfolder is skipped below without
                // changing the message.
                if (!Directory.Exists(_viewModel.Folder))
                {
                    _viewModel.Status = "NinjaTrader 8 folder not found.";
                    return;
                }

                int deleted = 0;
                foreach (string subfolder in CleanedFolders)
                {
                    string path = Path.Combine(_viewModel.Folder, subfolder);
                    if (!Directory.Exists(path))
                        continue;

                    // AllDirectories also takes files from nested folders, so
                    // trace/nested/trace.txt is deleted, while the directories themselves are left
                    // in place.
                    foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                    {
                        // A file NinjaTrader still holds is skipped; the others still go.
                        try
                        {
                            File.Delete(file);
                            // The counter only rises after a successful delete, so skipped files
                            // are left out of the reported total.
                            deleted++;
                        }
                        catch (IOException)
                        {
                        }
                        catch (UnauthorizedAccessException)
                        {
                        }
                    }
                }
                _viewModel.Status = $"{deleted} files deleted.";
            }
        }
    }
}
