/*
 * Shows the outcome of a finished conversion, read from the shared wizard state, and offers
 * follow-up actions. PreloadView copies the brief report, output file path, report path and export
 * result into the controls and two fields. The Locate and Open Report handlers use those fields.
 * Start Over and Done both clear all wizard state before choosing the next view. Done may end the
 * application instead, depending on a timestamp stored under the current user's registry key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using ZensaTec.Wizard;
using ZensaTec.Resources;

namespace ZensaTec.Views
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : UserControl, IWizardSubviewController
    {
        /// <summary>
        /// Set in PreloadView and used by the click handlers; it is null before the first load or
        /// when the state value is not a string.
        /// </summary>
        private String _pstOutputPath;
        private String _detailedReportOutputPath;
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportView()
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
            Dictionary<String, object> stateData = CTPApp._wizardController.StateData;

            // The indexer throws if any of these keys is missing, while the as-casts give null for
            // values of the wrong type.
            _summaryTextBox.Text = stateData[CTPWizardDataKeys.KNRBriefReportKey] as String;
            _pstOutputPath = stateData[CTPWizardDataKeys.KNRTargetStoreDiskPath] as String;
            _detailedReportOutputPath = stateData[CTPWizardDataKeys.KNRLogReportPathKey] as String;

            _targetPath.Text = CommonResources.OutputPSTFileLabel + _pstOutputPath;
            _reportPath.Text = CommonResources.OutputReportLabel + _detailedReportOutputPath;

            // If the stored value is not a CopyResult, result is null and reading Code throws.
            CalviNix.CopyResult result = stateData[CTPWizardDataKeys.KNRExportResultKey] as CalviNix.CopyResult;
            // There is no default case, so any other code keeps the label and icon from before.
            switch (result.Code)
            {
                case CalviNix.OperationResultCode.kKNROperationSucceeded:
                    _reportLabel.Text = CommonResources.ConversionSuccessLabel;
                    _reportIcon.Source = new BitmapImage(new Uri("/Resources/Images/Success.png", UriKind.Relative));
                    break;

                case CalviNix.OperationResultCode.kKNROperationAborted:
                    _reportLabel.Text = CommonResources.ConversionAbortLabel;
                    _reportIcon.Source = new BitmapImage(new Uri("/Resources/Images/Cancel.png", UriKind.Relative));
                    break;

                case CalviNix.OperationResultCode.kKNROperationFailed:
                    _reportLabel.Text = CommonResources.ConversionFailureLabel;
                    _reportIcon.Source = new BitmapImage(new Uri("/Resources/Images/Error.png", UriKind.Relative));
                    break;
            }

            _summaryTextBox.ScrollToHome();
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
        /// Invoked when user clicks the button to locate resultant PST file.
        /// </summary>
        private void Locate_Button_Click(object sender, RoutedEventArgs e)
        {
            // The path is quoted so it survives spaces; the /Select switch opens the containing
            // folder with the file highlighted.
            string argument = String.Format("/Select, \"{0}\"", _pstOutputPath);
            ProcessStartInfo info = new ProcessStartInfo("Explorer.exe", argument);
            Process.Start(info);
        }

        /// <summary>
        /// Invoked when user clicks the button to open detailed report file.
        /// </summary>
        private void Open_Report_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starting a document path opens it in the program associated with its file type;
                // any failure, including a null path, ends in the message below.
                Process.Start(_detailedReportOutputPath);
            }
            catch (Exception)
            {
                MessageBox.Show(CommonResources.LogFileOpenFailure, CommonResources.LogErrorTitle);
            }
        }

        /// <summary>
        /// Invoked when user clicks the button to restart conversion by returning back to very first view.
        /// </summary>
        private void StartOver_Button_Click(object sender, RoutedEventArgs e)
        {
            // The state must be cleared before the next-state key is written, since clearing
            // afterwards would erase it.
            CTPApp._wizardController.StateData.Clear();
            CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRWelcomeViewName;
            CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
        }

        /// <summary>
        /// Invoked when user clicks the button to exit wizard.
        /// </summary>
        private void Done_Button_Click(object sender, RoutedEventArgs e)
        {
            CTPApp._wizardController.StateData.Clear();

            // Debug mode always goes to the promotion view and skips the registry check.
            if (CTPApp._debugMode)
            {
                CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRPromotionViewName;
                CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
                return;
            }

            bool showSurvey = true;
            // The key is opened under the current user with write access, and it is closed before
            // the value is used.
            Microsoft.Win32.RegistryKey mppSurveyKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\KNR-evneLin", true);
            String lastFeedback = mppSurveyKey != null ? mppSurveyKey.GetValue("mpp-fh", null) as string : null;
            if (mppSurveyKey != null)
            {
                mppSurveyKey.Close();
            }
            if (lastFeedback != null)
            {
                try
                {
                    // Parsing uses the current culture; a missing or unparsable value leaves
                    // showSurvey true. Example: a stored time 10 hours ago gives about 0.42 days,
                    // which is under 1, so the survey is skipped. A future time gives a negative
                    // difference and also skips it.
                    DateTime dt = DateTime.Parse(lastFeedback);
                    TimeSpan diff = DateTime.Now.Subtract(dt);
                    if (diff.TotalDays < 1)
                    {
                        showSurvey = false;
                    }
                }
                catch (Exception)
                {
                }
            }

            if (showSurvey)
            {
                CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRFeedbackViewName;
                CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
            }
            else
            {
                // The application exits with code 0 instead of showing the feedback view.
                CTPApp.Current.Shutdown(0);
            }
        }
        #endregion UI Event Handlers
    }
}
