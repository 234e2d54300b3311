/*
 * Edits three optional positional arguments in a modal dialog: an exit code, a duration and a beep
 * switch. The constructor picks a logo by keyword, splits the incoming string into those fields
 * and shows the duration as minutes and seconds. Save validates the fields, converts the time back
 * to a total in seconds and builds a space-separated command with "?" placeholders for skipped
 * positions. The result reaches the caller through outCommand and outChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using MMLibD;
using ZenriVio;

namespace MMLibIdle
{
	public partial class IdlePopParameters : WindowBase
	{
		Window inParent;
		const string myName = "IdlePopParameters";
		public bool outChanged = false;
		public string outMessage = "";
		public string outCommand = "";

		public IdlePopParameters(Window parent, string keyword, string parameters)
		{
			InitializeComponent();
			ZenriVio.Variables.traceLocale = myName;
			ShowMessage("", true);
			inParent = parent;
			// This is the default logo for any keyword not listed below.
			Uri imageUri = new Uri("pack://application:,,,/MMLibIdle;Component/Images/Icons/TelleVex40.png");
			switch (keyword)
            {
				case "quarorel":
					{
						imageUri = new Uri("pack://application:,,,/MMLibIdle;Component/Images/Applications/QuaroRel40.png");
						break;
					}
				case "mmidlecar":
					{
						imageUri = new Uri("pack://application:,,,/MMLibIdle;Component/Images/Applications/MMIdleCar40.png");
						break;
					}
				case "mmidletime":
					{
						imageUri = new Uri("pack://application:,,,/MMLibIdle;Component/Images/Applications/MMIdleTime40.png");
						break;
					}
			};
			mmLogo.Source = new BitmapImage(imageUri);
			parameters = parameters.Trim();
			if (parameters == "")
				return;
			// Splitting on spaces and NUL leaves empty entries wherever separators repeat. They
			// are removed below so the arguments sit at positions 0, 1 and 2.
			string[] args = parameters.Split(' ', '\0');
			if (args.Length < 1)
				return;
			/*
			 * Remove any dangling empy array entries.
			 */
			var arglist = args.ToList();
			for(int i = arglist.Count-1;i >= 0;i--)
            {
				if (arglist[i] == "")
					arglist.RemoveAt(i);
			}
			// A "?" or "\" in a position means that argument was skipped and its box stays empty.
			// For example, "? 45 beep" fills only the seconds box and ticks the beep box.
			if (arglist.Count > 0 && arglist[0] != " " && arglist[0] != "?" && arglist[0] != "\\")
				textExitCode.Text = arglist[0];
			if (arglist.Count > 1 && arglist[1] != "" && arglist[1] != "?" && arglist[1] != "\\")
				textSeconds.Text = arglist[1];
			if (arglist.Count > 2 && arglist[2] != "" && arglist[2] != "?" && arglist[2] != "\\")
			{
				if (arglist[2].ToLower() == "beep")
				{
					checkBoxBeeps.IsChecked = true;
				}
				else
				{
					ShowMessage("Invalid beeps argument", true);
				}
			}
			int itotalSeconds = 0;
			int iexitCode;
			// With more than three arguments, the first three are already shown, but validation
			// and the minute conversion are skipped.
			if (arglist.Count > 3)
			{
				ShowMessage("There are too many parameters amd possible loss", true);
				return;
			}
			if (textExitCode.Text != "")
			{
				if (!int.TryParse(textExitCode.Text, out iexitCode) || iexitCode < 0)
				{
					ShowMessage("Invalid exit code", true);
					return;
				}
			}
			if (textSeconds.Text != "")
			{
				// An incoming time must be 1 to 3600 seconds, and on any error the raw text
				// remains in the box.
				if (!int.TryParse(textSeconds.Text, out itotalSeconds) || itotalSeconds < 1 || itotalSeconds > 3600)
				{
					ShowMessage("Invalid time (seconds)", true);
					return;
				}
			}
			// Totals of 60 or more are split for display, so 125 becomes 2 minutes and 5 seconds.
			// Anything under 60 stays in the seconds box.
			int iminutes = itotalSeconds / 60;
			if (iminutes > 0)
			{
				int iseconds = itotalSeconds - (iminutes * 60);
				textMinutes.Text = iminutes.ToString();
				textSeconds.Text = iseconds.ToString();
			}
		}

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

		private void ButtonSave_Click(object sender, RoutedEventArgs e)
		{
			textExitCode.Text = textExitCode.Text.Trim();
			textMinutes.Text = textMinutes.Text.Trim();
			textSeconds.Text = textSeconds.Text.Trim();
			outCommand = "";
			int totalSeconds = 0;
			int minutes;
			int seconds;
			if (textExitCode.Text == "")
			{
				outCommand += "? ";
			}
			else
			{
				// The exit code must be a non-negative integer, and the parsed number is what gets
				// written, so "007" becomes 7.
				if (!int.TryParse(textExitCode.Text, out totalSeconds) || totalSeconds < 0)
				{
					ShowMessage("Invalid exit code", true);
					return;
				}
				outCommand += totalSeconds.ToString() + " ";
			}
			if (textMinutes.Text == "" && textSeconds.Text == "")
			{
				outCommand += "? ";
			}
			else
			{
				if (textMinutes.Text == "")
				{
					minutes = 0;
				}
				else if (!int.TryParse(textMinutes.Text, out minutes) || minutes < 0)
				{
					ShowMessage("Invalid minutes", true);
					return;
				}
				if (textSeconds.Text == "")
				{
					seconds = 0;
				}
				else if (!int.TryParse(textSeconds.Text, out seconds) || seconds < 0)
				{
					ShowMessage("Invalid seconds", true);
					return;
				}
				// Minutes and seconds combine into one total, so 1 minute 30 seconds gives 90, and
				// the total must lie between 1 and 3600.
				totalSeconds = (minutes * 60) + seconds;
				if (totalSeconds < 1)
				{
					ShowMessage("Total time is invalie", true);
					return;
				}
				if (totalSeconds > 3600)
				{
					ShowMessage("Total time exceeds 1 hour", true);
					return;
				}
				outCommand += totalSeconds.ToString() + " ";
			}
			if (checkBoxBeeps.IsChecked == true)
			{
				outCommand += "beep ";
			}
			// With every field empty and beep unchecked, the command is empty rather than "? ?".
			if (textExitCode.Text == "" && textMinutes.Text == "" && textSeconds.Text == "" && checkBoxBeeps.IsChecked == false)
			{
				outCommand = "";
			}
			else
			{
				outCommand = outCommand.Trim();
			}
			// A trailing placeholder and the space before it are dropped, at most twice, so "4 ?"
			// becomes "4". Placeholders before a real value stay, so later arguments keep their
			// position, as in "? 90".
			if (outCommand.Length > 0 && outCommand.Substring(outCommand.Length - 1, 1) == "?")
			{
				outCommand = outCommand.Substring(0, outCommand.Length - 2);
			}
			if (outCommand.Length > 0 && outCommand.Substring(outCommand.Length - 1, 1) == "?")
			{
				outCommand = outCommand.Substring(0, outCommand.Length - 2);
			}
			outCommand = outCommand.Trim();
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
