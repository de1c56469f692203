using System.Windows;
using System.Windows.Controls;
using ZensaTec.Wizard;

namespace ZensaTec.Views
{
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : UserControl, IWizardSubviewController
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WelcomeView()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region IWizardSubviewController Members
        /// <summary>
        /// Returns UserControl Object.
        /// </summary>
        public UserControl View
        {
            get { return this; }
        }

        /// <summary>
        /// Preparation before showing view control.
        /// </summary>
        public void PreloadView(WizardDirection dir)
        {
        }

        /// <summary>
        /// Preparation after showing view control.
        /// </summary>
        public void PostloadView(WizardDirection dir)
        {
        }
        #endregion IWizardSubviewController Members

        #region UI Event Handlers
        /// <summary>
        /// Invoked when user clicks the button to go on with the chosen store type.
        /// </summary>
        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            CTPApp._wizardController.StateData[CTPWizardDataKeys.KNRSourceStoreTypeKey] = (CTPEngine.StoreType)((ListBoxItem)_storeTypeList.SelectedItem).Tag;
            CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRHintViewName;
            CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
        }
        #endregion UI Event Handlers
    }
}
