/*
 * Checks the clean command against a throwaway folder under the temp directory: which files are
 * deleted, which are kept, and the status text it reports, including the case where the root is
 * absent.
 */
using System;
using System.IO;
using NTCleaner.ViewModels;
using Xunit;

namespace NTCleaner.Tests
{
    public class MainViewModelTests
    {
        private static string CreateFile(string root, params string[] parts)
        {
            string path = Path.Combine(root, Path.Combine(parts));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "x");
            return path;
        }

        [Fact]
        public void CleanDeletesOnlyTheRebuiltFiles()
        {
            // A fresh GUID name keeps each run apart, and the finally block removes the whole tree
            // even when an assertion fails.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                string[] cleaned =
                {
                    CreateFile(root, "cache", "a.ntc"),
                    CreateFile(root, "log", "log.txt"),
                    CreateFile(root, "trace", "nested", "trace.txt"),
                    CreateFile(root, "db", "cache", "b.ntc"),
                };
                string custom = CreateFile(root, "bin", "Custom", "Strategy.cs");
                // Both files lie outside the cleaned subfolders; db/tick shares its db parent with
                // db/cache but must survive.
                string tick = CreateFile(root, "db", "tick", "ticks.ncd");

                var viewModel = new MainViewModel { Folder = root };
                viewModel.CleanCommand.Execute(null);

                Assert.All(cleaned, file => Assert.False(File.Exists(file)));
                Assert.True(File.Exists(custom));
                Assert.True(File.Exists(tick));
                // One file in each of the four cleaned subfolders gives a count of 4.
                Assert.Equal("4 files deleted.", viewModel.Status);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void CleanReportsAMissingFolder()
        {
            // This GUID path is never created, so the root check fails and nothing is deleted.
            var viewModel = new MainViewModel { Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) };
            viewModel.CleanCommand.Execute(null);

            Assert.Equal("NinjaTrader 8 folder not found.", viewModel.Status);
        }
    }
}
