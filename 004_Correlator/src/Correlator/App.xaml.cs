using System.Windows;

namespace Correlator {
    /// <summary>
    /// Starts the Correlator: Correlator.exe domain-file actions-folder bindings.json
    /// </summary>
    public partial class App : Application {
        private void Start(object sender, StartupEventArgs e) {
            new MainWindow(e.Args[0], e.Args[1], e.Args[2]).Show();
        }
    }
}
