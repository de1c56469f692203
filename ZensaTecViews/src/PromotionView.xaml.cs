/*
 * Acts as a wizard page whose buttons route by their Tag: feedback and a successful registration
 * store the next view name in the wizard controller's shared state data and then move forward. The
 * shop button opens the purchase link, and exit closes the main window.
 */
using System.Windows;
using System.Windows.Controls;
using ZensaTec.Wizard;

namespace ZensaTec.Views
{
    public partial class PromotionView : UserControl, IWizardSubviewController
    {
        public PromotionView()
        {
            this.InitializeComponent();
        }

        public System.Windows.Controls.UserControl View
        {
            get
            {
                return this;
            }
        }
        
        /// <summary>
        /// Both load hooks are empty, so this page needs no setup when entered or left in either
        /// direction.
        /// </summary>
        public void PreloadView(WizardDirection dir)
        {
        }
        
        public void PostloadView(WizardDirection dir)
        {
        }
        
        private void Link_Button_Click(object sender, RoutedEventArgs e)
        {
            // Any Tag value other than the three cases below falls through the switch and does
            // nothing.
            string tag = (sender as Button).Tag.ToString();
            switch (tag)
            {
                case "Feedback":
                    CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRFeedbackViewName;
                    CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
                    break;

                case "Shop":
                    System.Diagnostics.Process.Start(ZensaTec.Resources.ProductResources.PurchaseLink);
                    break;

                case "Register":
                    RegistrationWindow rw = new RegistrationWindow(null);
                    rw.Owner = Application.Current.MainWindow;
                    // ShowDialog blocks until the window closes; only a true result moves on to
                    // the welcome view, while false or null leaves the wizard here.
                    bool? show = rw.ShowDialog();
                    if (show.HasValue && show.Value)
                    {
                        CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRWelcomeViewName;
                        CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
                    }
                    break;
            }
        }

        private void Exit_Button_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }
    }
}
