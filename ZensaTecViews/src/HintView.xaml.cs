/*
 * Shows a source-specific help text for the chosen mail store type and collects the folder that
 * holds that store before the wizard moves on. PreloadView clears the path unless a source path is
 * already saved in the shared wizard state, and it hides the auto-locate button. PostloadView runs
 * after it, loads the matching RTF hint, and shows the button again for one store type. The
 * auto-locate, Browse and text-box handlers fill the path box, and the Next button is enabled
 * whenever that box is non-empty. Next checks the folder, writes it into the wizard state and
 * moves forward to the store content view.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Input;
using ZensaTec.Wizard;
using ZensaTec.Resources;

namespace ZensaTec.Views
{
    /// <summary>
    /// Interaction logic for HintView.xaml
    /// </summary>
    public partial class HintView : UserControl, IWizardSubviewController
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public HintView()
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
            // The box is cleared only when no source path was saved, so coming back with a stored
            // path leaves the control's current text in place.
            if (!CTPApp._wizardController.StateData.ContainsKey(CTPWizardDataKeys.KNRSourceStoreDiskPathKey))
            {
                _folderPath.Text = String.Empty;
            }
            
            // The button is hidden on every load so it cannot stay visible from an earlier store
            // type; PostloadView runs later and shows it again only for one type.
            _autoLocateTB.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Preparation after showing view control.
        /// </summary>        
        public void PostloadView(WizardDirection dir)
        {
            MemoryStream stream = null;
            // The direct cast and indexer need the store type key to be present and hold a
            // StoreType, or this throws.
            CTPEngine.StoreType type = (CTPEngine.StoreType)CTPApp._wizardController.StateData[CTPWizardDataKeys.KNRSourceStoreTypeKey];
            switch (type)
            {
                case CTPEngine.StoreType.kAppleMailDBStore:
                    stream = new MemoryStream(Encoding.Default.GetBytes(CommonResources.AppleMailDBHint));
                    break;

                case CTPEngine.StoreType.kAppleMailArchiveStore:
                    stream = new MemoryStream(Encoding.Default.GetBytes(CommonResources.AppleArchiveHint));
                    break;

                case CTPEngine.StoreType.kMSEArchiveStore:
                    stream = new MemoryStream(Encoding.Default.GetBytes(CommonResources.EntourageArchiveHint));
                    break;

                case CTPEngine.StoreType.kThunderbirdStore:
                    stream = new MemoryStream(Encoding.Default.GetBytes(CommonResources.ThunderbirdDBHint));
                    _autoLocateTB.Visibility = Visibility.Visible;
                    break;

                case CTPEngine.StoreType.kEMLAssetStore:
                    stream = new MemoryStream(Encoding.Default.GetBytes(CommonResources.EMLHint));
                    break;

                // Any store type not listed above gets this hint.
                default:
                    stream = new MemoryStream(Encoding.Default.GetBytes(CommonResources.MBOXHint));
                    break;
            }

            // Selecting all and setting the text to empty removes the previous hint, so the RTF
            // load replaces the old content instead of adding to it.
            _hintRTB.SelectAll();
            _hintRTB.Selection.Text = "";
            _hintRTB.Selection.Load(stream, DataFormats.Rtf);
            // The selection is collapsed to its start so no text appears highlighted, and the view
            // then scrolls to the top.
            _hintRTB.Selection.Select(_hintRTB.Selection.Start, _hintRTB.Selection.Start);
            _hintRTB.ScrollToHome();
        }
        #endregion IWizardSubviewController Members

        #region UI Event Handlers
        /// <summary>
        /// Invoked when user clicks the button to locate Thunderbird profile.
        /// </summary>
        private void _autoLocateTB_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the box first also disables Next through the TextChanged handler, so a
            // failed search leaves no path to submit.
            _folderPath.Text = String.Empty;
            // The profiles root sits under the roaming application-data folder, and holding Shift
            // picks the second root instead of the default one.
            String folderBase = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + (Keyboard.Modifiers == ModifierKeys.Shift ? "\\Postbox\\Profiles" : "\\Thunderbird\\Profiles");
            if (Directory.Exists(folderBase))
            {
                // The first subfolder whose name ends in ".default", in any letter case, wins; its
                // order depends on the file system. For example, with "abcd.default" present, the
                // result is "<AppData>\...\Profiles\abcd.default\Mail".
                foreach (String dir in Directory.EnumerateDirectories(folderBase))
                {
                    if (dir.EndsWith(".default", StringComparison.InvariantCultureIgnoreCase))
                    {
                        folderBase = folderBase + "\\" + Path.GetFileName(dir) + "\\Mail";
                        break;
                    }
                }
            }

            // If no ".default" folder matched, the path is still the profiles root, and that root
            // is accepted when it exists. If the built Mail folder is missing, a message is shown
            // and the box stays empty.
            if (!Directory.Exists(folderBase))
            {
                MessageBox.Show(CommonResources.TBLocateFailedLabel);
                return;
            }

            _folderPath.Text = folderBase;
        }

        /// <summary>
        /// Invoked when user clicks the button to continue conversion by moving forward.
        /// </summary>
        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            // The TextChanged handler only checks that the box is non-empty, so this is where the
            // folder's existence is enforced; the rejected path is shown on its own line.
            if (!Directory.Exists(_folderPath.Text))
            {
                MessageBox.Show(CommonResources.InvalidEmailSourceMessage + "\r\n" + _folderPath.Text);
                return;
            }

            if (_folderPath.Text.Length > 0)
            {
                CTPApp._wizardController.StateData[CTPWizardDataKeys.KNRSourceStoreDiskPathKey] = _folderPath.Text;
                // The next-state key must be set before SetNextState, which moves the wizard
                // forward to the store content view.
                CTPApp._wizardController.StateData[WizardStateKeys.KNRNextStateKey] = CTPWizardSubViews.KNRStoreContentViewName;
                CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionForward);
            }
        }

        /// <summary>
        /// Invoked when user clicks the button for previous step.
        /// </summary>
        private void Previous_Button_Click(object sender, RoutedEventArgs e)
        {
            // Back always returns to the welcome view, whatever view came before.
            CTPApp._wizardController.StateData[WizardStateKeys.KNRPreviousStateKey] = CTPWizardSubViews.KNRWelcomeViewName;
            CTPApp._wizardController.SetNextState(WizardDirection.kWizardDirectionBackward);
        }

        /// <summary>
        /// Invoked when user clicks the button to change invalid folder.
        /// </summary>
        private void Browse_Button_Click(object sender, RoutedEventArgs e)
        {
            FolderSelect.FolderSelectDialog dialog = new FolderSelect.FolderSelectDialog();
            dialog.Title = CommonResources.SelectSourceLabel;

            // The dialog opens at the current path only when that folder exists.
            if (Directory.Exists(_folderPath.Text))
            {
                dialog.InitialDirectory = _folderPath.Text;
            }

            // The box changes only when the dialog is confirmed, so cancelling keeps the old path.
            if (dialog.ShowDialog())
            {
                _folderPath.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Event handler to keep track of folder path text for its validity.
        /// </summary>
        private void _folderPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Next is enabled exactly when the box holds any text.
            if (_folderPath.Text.Length > 0)
            {
                _nextButton.IsEnabled = true;
            }
            else
            {
                _nextButton.IsEnabled = false;
            }
        }
        #endregion UI Event Handlers
    }
}
