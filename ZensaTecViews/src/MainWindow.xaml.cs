/*
 * Builds the wizard when the main window opens: a WizardController over the window's step host,
 * the registered steps, then the welcome step.
 */
using System.Windows;
using ZensaTec.Views;
using ZensaTec.Wizard;

namespace ZensaTec
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Constructor: sets up the wizard and opens its first step.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // Kept in a static field so every step can reach it; it is created after
            // InitializeComponent, which supplies _stepHost.
            CTPApp._wizardController = new WizardController(_stepHost);
            CTPApp._wizardController.RegisterView(CTPWizardSubViews.KNRWelcomeViewName, new WelcomeView());
            CTPApp._wizardController.RegisterView(CTPWizardSubViews.KNRHintViewName, new HintView());
            CTPApp._wizardController.RegisterView(CTPWizardSubViews.KNRReportViewName, new ReportView());
            CTPApp._wizardController.RegisterView(CTPWizardSubViews.KNRPromotionViewName, new PromotionView());

            // SetNextState going forward reads this key, so it must be set first, and the named
            // step must already be registered.
            CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRWelcomeViewName;
            CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
        }
    }
}
