using System;
using System.Windows;
using ZensaTec.Licensing;
using ZensaTec.Resources;

namespace ZensaTec
{
    /// <summary>
    /// Interaction logic for RegistrationWindow.xaml
    /// </summary>
    public partial class RegistrationWindow : Window
    {
        /// <summary>
        /// Constructor: fills the key box with the given key.
        /// </summary>
        public RegistrationWindow(String key)
        {
            InitializeComponent();
            _keyBox.Text = key;
        }

        /// <summary>
        /// Invoked when user clicks the button to register the typed key with the licence server.
        /// </summary>
        private void Register_Button_Click(object sender, RoutedEventArgs e)
        {
            // Only the licence server's acceptance closes the window with a true result.
            if (LicenseServer.Activate(_keyBox.Text))
            {
                DialogResult = true;
                return;
            }

            MessageBox.Show(this, CommonResources.RegistrationRefusedMessage, Title);
        }
    }
}
