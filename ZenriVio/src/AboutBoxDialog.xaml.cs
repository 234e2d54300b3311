/*
 * Dialog that copies an AboutBoxModel's four texts into its controls once, at construction, and
 * closes on OK.
 */
using System.Windows;
using MMLibD;

namespace ZenriVio
{
    /// <summary>
    /// Shows what an AboutBoxModel holds.
    /// </summary>
    public partial class AboutBoxDialog : WindowBase
    {
        public AboutBoxDialog(Window parent, AboutBoxModel model)
        {
            InitializeComponent();
            // With Owner set, the dialog stays above its parent and minimizes with it.
            Owner = parent;
            labelTitle.Content = model.Title;
            textDescription.Text = model.Description;
            labelVersion.Content = model.Version;
            labelCopyright.Content = model.Copyright;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
