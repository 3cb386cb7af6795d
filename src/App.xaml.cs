using System.Windows;
using Velopack;

namespace NTCleaner
{
    public partial class App : Application
    {
        public App()
        {
            // Velopack's locator must be set before MainWindow creates an UpdateManager.
            VelopackApp.Build().Run();
        }
    }
}
