/*
 * Edits a single command-line argument string in a modal dialog and keeps it quoted when it
 * contains a space. The constructor normalises the incoming text and flags quoting problems in the
 * status label. Save repeats the check, then publishes the text through outCommand and outChanged
 * for the caller to read after the dialog closes. Copy, paste and clear act on the text box
 * directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MMLibD;
using ZenriVio;

namespace MMLibIdle
{
	public partial class IdleBrowserParameters : WindowBase
	{
		Window inParent;
		const string myName = "IdleBrowserParameters";
		public bool outChanged = false;
		public string outMessage = "";
		public string outCommand = "";

		public IdleBrowserParameters(Window parent, string keyword, string parameters)
		{
			InitializeComponent();
			ZenriVio.Variables.traceLocale = myName;
			// An empty message hides the status label until something needs reporting.
			ShowMessage("", true);
			inParent = parent;
			parameters = parameters.Trim();
			if (parameters == "")
				return;
			bool doubleQuoteArg = false;
			if (parameters.IndexOf(" ") >= 0)
				doubleQuoteArg = true;
			// Strings shorter than two characters skip the quote checks and are shown as they are.
			// Text with a space and no quote at either end is wrapped, so my file becomes "my
			// file". A quote at only one end is reported, but the text is still shown for the user
			// to correct.
			if (parameters.Length >= 2)
			{
				if (
					(parameters.Substring(0, 1) == "\"")
					&&
					(parameters.Substring(parameters.Length - 1, 1) == "\"")
				)
				{
					// Do nothing.
				}
				else if (doubleQuoteArg && parameters.Substring(0, 1) != "\"" && parameters.Substring(parameters.Length - 1, 1) != "\"")
				{
					parameters = "\"" + parameters + "\"";
					ShowMessage("Parameter quotes were added", false);
				}
				else if (parameters.Substring(0, 1) == "\"" || parameters.Substring(parameters.Length - 1, 1) == "\"")
				{
					ShowMessage("Parameter quotes are inbalanced", true);
				}
			}
			textParameters.Text = parameters;
		}

		/*
		 * Events:
		 * - Window
		 *   - Loaded
		 * - Button
		 *   - Cancel
		 *   - Copy
		 *   - Clear
		 *   - Paste
		 *   - Save
		 */

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			ShowInTaskbar = false;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			outMessage = "Assist cancelled";
			DialogResult = false;
			Close();
		}
		private void ButtonClearParameters_Click(object sender, RoutedEventArgs e)
		{
			textParameters.Text = "";
		}
		private void ButtonCopyParameters_Click(object sender, RoutedEventArgs e)
		{
			Clipboard.SetText(textParameters.Text);
		}

		private void ButtonPasteParameters_Click(object sender, RoutedEventArgs e)
		{
			textParameters.Text = Clipboard.GetText();
		}

		private void ButtonSave_Click(object sender, RoutedEventArgs e)
		{
			textParameters.Text = textParameters.Text.Trim();
			bool doubleQuoteArg = false;
			if (textParameters.Text.IndexOf(" ") >= 0)
				doubleQuoteArg = true;
			if (textParameters.Text.Length >= 2)
			{
				// A lone pair of quotes is treated as no argument and saved as empty text.
				if (textParameters.Text == "\"\"")
				{
					textParameters.Text = "";
				}
				else if (
					textParameters.Text.Length > 1 && textParameters.Text.Substring(0, 1) == "\""
					&&
					textParameters.Text.Substring(textParameters.Text.Length - 1, 1) == "\""
				)
				{
					// Do nothing.
				}
				else if (doubleQuoteArg && textParameters.Text.Substring(0, 1) != "\"" && textParameters.Text.Substring(textParameters.Text.Length - 1, 1) != "\"")
				{
					textParameters.Text = "\"" + textParameters.Text + "\"";
				}
				else if (textParameters.Text.Substring(0, 1) == "\"" || textParameters.Text.Substring(textParameters.Text.Length - 1, 1) == "\"")
				{
					// Only text with a quote at exactly one end reaches here, even when it
					// contains a space. Saving is refused and the dialog stays open.
					ShowMessage("Parameter quotes are inbalanced", true);
					return;
				}
			}
			// The edited text is saved even if it is unchanged, and outChanged tells the driver to
			// replace its parameters.
			outCommand = textParameters.Text;
			outChanged = true;
			outMessage = "";
			DialogResult = true;
			Close();
		}

		/*
		 * Show message in the top label.
		 */
		private void ShowMessage(string message, bool error = true)
		{
			// A blue background marks information and a red one marks errors, with error as the
			// default.
			labelStatusMsg.Content = "";
			if (!error)
			{
				labelStatusMsg.Background = System.Windows.Media.Brushes.CadetBlue;
			}
			else
			{
				labelStatusMsg.Background = System.Windows.Media.Brushes.Firebrick;
			}
			message = message.Trim();
			if (message == "")
			{
				labelStatusMsg.Visibility = Visibility.Hidden;
			}
			else
			{
				labelStatusMsg.Visibility = Visibility.Visible;
			}
			labelStatusMsg.Content = message;
			return;
		}

	}
}
