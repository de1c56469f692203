using System.Windows;
using ZensaTec.Wizard;

namespace ZensaTec
{
    /// <summary>
    /// Interaction logic for CTPApp.xaml
    /// </summary>
    public partial class CTPApp : Application
    {
        /// <summary>
        /// The wizard that every step moves through.
        /// </summary>
        internal static WizardController _wizardController;

#if DEBUG
        internal static bool _debugMode = true;
#else
        internal static bool _debugMode = false;
#endif

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow().Show();
        }
    }
}
