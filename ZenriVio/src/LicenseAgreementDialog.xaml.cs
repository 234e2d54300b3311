/*
 * Builds a modal license window whose constructor reads the agreement lines and loads them into
 * the text box. Accept and Decline record the choice in a static flag before closing. The window
 * records whether the read succeeded in LicenseReadOK.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;

namespace ZenriVio
{
    /// <summary>
    /// Interaction logic for LicenseAgreementDialog.xaml
    /// </summary>
    public partial class LicenseAgreementDialog : WindowBase
    {
        /// <summary>
        /// Static, so the choice can still be read after the window has closed. Done closes the
        /// window without changing it.
        /// </summary>
        public static bool LicenseAccepted;
        /// <summary>
        /// True only when Read returns true and reports a status of 0.
        /// </summary>
        public bool LicenseReadOK = false;

        public LicenseAgreementDialog(Window parent)
        {
            InitializeComponent();

            List<string> licenseLine;
            int licenseStatus;
            string returnCode;

            LicenseAgreementRead licenseAgreementRead = new LicenseAgreementRead();

            if (licenseAgreementRead.Read(out licenseLine, out licenseStatus, out returnCode))
                if (licenseStatus == 0)
                    LicenseReadOK = true;

            StringBuilder licenseAgreementText = new StringBuilder();
            // Each line is added with AppendLine, so the text keeps one line per list entry.
            for (int licenseCounter = 0; licenseCounter < licenseLine.Count; licenseCounter++)
                licenseAgreementText.AppendLine(licenseLine[licenseCounter]);

            textLicenseAgreement.Text = licenseAgreementText.ToString();

            textLicenseAgreement.Focus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ShowInTaskbar = false;
        }

        private void ButtonAccept_Click(object sender, RoutedEventArgs e)
        {
            LicenseAccepted = true;
            this.Close();
        }

        private void ButtonDecline_Click(object sender, RoutedEventArgs e)
        {
            LicenseAccepted = false;
            this.Close();
        }

        private void ButtonDone_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
