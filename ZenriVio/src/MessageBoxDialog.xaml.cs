/*
 * Code-behind for the dialog that MessageBox shows. The constructors fill in the title and text,
 * size the window to the message through Display.CalculateTextBlock, and show either an OK button
 * or Yes and No. Window_Loaded then centers the dialog over any parent, and the buttons set
 * DialogResult and close it. While open, it sets Variables.traceLocale to its own name and puts
 * the prior value back when closing.
 */
using System.Windows;
using System.Windows.Controls;
using DByn = MMLibD.Variables;
using DCons = MMLibD.Constants;
using M = MMLibD;
using MessageBox = ZenriVio.MessageBox;

namespace ZenriVio
{
    public partial class MessageBoxDialog : ZenriVio.WindowBase
    {
        /// <summary>
        /// Null when the dialog is built without a parent, in which case Window_Loaded leaves the
        /// position alone.
        /// </summary>
        private Window inParent = null;
        private string inTitle;
        private string inMessage;
        private string saveTraceLocale;
        private const string myName = "MessageBoxDialog";

        public MessageBoxDialog(Window parent, string title, string message, bool yesNo)
        {
            InitializeComponent();
            inParent = parent;
            Initialize(title, message, yesNo);
        }

        public MessageBoxDialog(string title, string message, bool yesNo)
        {
            InitializeComponent();
            Initialize(title, message, yesNo);
        }

        private void Initialize(string title, string message, bool yesNo)
        {
            // Saved here and restored in Window_Closing. The two steps must stay paired, or the
            // trace locale keeps this dialog's name after it closes.
            saveTraceLocale = Variables.traceLocale;
            Variables.traceLocale = myName;
            // An empty or blank title gets a default: Question for yes/no dialogs and Notification
            // otherwise.
            inTitle = title.Trim();

            if (inTitle != "")
                labelTitle.Content = inTitle;
            else if (yesNo)
                labelTitle.Content = "Question";
            else
                labelTitle.Content = "Notification";

            inMessage = message.Trim();
            textMessage.Text = inMessage;

            // The text limits are the window's size limits minus the scroll area's margins. For
            // example, MaxWidth 600 with 10-unit left and right margins gives 580.
            double w_horizMin = this.MinWidth - scrollMessage.Margin.Left - scrollMessage.Margin.Right;
            double w_horizMax = this.MaxWidth - scrollMessage.Margin.Left - scrollMessage.Margin.Right;
            double w_vertMin = this.MinHeight - scrollMessage.Margin.Top - scrollMessage.Margin.Bottom;
            double w_vertMax = this.MaxHeight - scrollMessage.Margin.Top - scrollMessage.Margin.Bottom;

            if (Display.CalculateTextBlock(inMessage, textMessage, w_horizMin, w_horizMax, w_vertMin, w_vertMax,
                    out double r_horiz, out double r_vert, out string e_error))
            {
                // Adds the margins back plus 10 units of slack. When CalculateTextBlock rejects
                // the limits (one is negative, or a minimum exceeds its maximum), the window falls
                // back to its maximum size.
                this.Width = r_horiz + scrollMessage.Margin.Left + scrollMessage.Margin.Right + 10;
                this.Height = r_vert + scrollMessage.Margin.Top + scrollMessage.Margin.Bottom + 10;
            }
            else
            {
                this.Width = this.MaxWidth;
                this.Height = this.MaxHeight;
            }

            if (yesNo)
            {
                // Hidden buttons keep their layout space, and Yes gets the initial keyboard focus.
                buttonOK.Visibility = Visibility.Hidden;
                buttonYes.Focus();
            }
            else
            {
                buttonYes.Visibility = Visibility.Hidden;
                buttonNo.Visibility = Visibility.Hidden;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The dialog is kept out of the taskbar. With a parent, it is centered over that
            // parent and, if larger than the parent, kept on the first screen.
            this.ShowInTaskbar = false;
            if (inParent != null)
                Display.AdaptWindowCoordinates(inParent, this);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Variables.traceLocale = saveTraceLocale;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // OK and Yes both yield true, so callers cannot tell them apart; No yields false.
            this.DialogResult = true;
            this.Close();
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
