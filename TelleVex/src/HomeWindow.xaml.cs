/*
 * Runs a home window that launches, stops and explains a fixed set of helper apps, each picked by
 * a keyword string and all sharing one parameter text box. Each Launch handler passes the trimmed
 * box text to a new SpinOffs. That SpinOffs is remembered together with its keyword only if it
 * starts. Each Kill handler looks the keyword up in those two lists, stops the first match and
 * drops it. Assist handlers open a modal dialog that may rewrite the box, Help handlers open
 * Instructions, and all feedback goes through ShowMessage into one status label.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using MMLibD;
using MMLibIdle;
using ZenriVio;
using MMLibL;
using System.Threading;

namespace TelleVex
{
	/// <summary>
	/// Idle Setups - Home Window UI
	/// </summary>
	public partial class HomeWindow : WindowBase
	{
		private const string introduction =
"These applications are displayed below. From this panel, you may run them, stop their run, see instructions and more.\r\n" +
"Apps require command parameters. You can assist in parameter creation; copy, paste and test them for used elsewhere.";
		/// <summary>
		/// Shown by the aldetro and telsalor launch handlers, which refuse to start with an empty
		/// parameter box.
		/// </summary>
		private const string appRequiresParameterMsg = "This app requires a parameter!";

		/// <summary>
		/// spins and tasks are parallel lists: entry i of tasks is the keyword that started entry i
		/// of spins, so every add and remove must touch both at the same index.
		/// </summary>
		private List<SpinOffs> spins = new List<SpinOffs>();
		private List<string> tasks = new List<string>();

		/// <summary>
		/// Constructor
		/// </summary>
		public HomeWindow()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			// Both handlers are hooked before InitializeComponent, so failures while building the
			// window are still reported. The Windows Forms event only covers Windows Forms message
			// loops, so the AppDomain event is added for other threads.
			System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			InitializeComponent();
			ZenriVio.Variables.traceLocale = "HomeWindow";
			MMLibD.Variables.clientIsWindowsApp = true;

			labelLegal1.Content = MMLibIdle.Constants.copyright + "  -  All Rights Reserved";
			labelLegal2.Content = "'Brightfield', 'Idle Apps' and above apps are trademarks of Brightfield LLC";

			labelInstructions.Content = introduction;

			// Start-up
			StartupApplicationSimpleDriver startup = new StartupApplicationSimpleDriver();
			// On failure the message shows FailedLocation, or a fixed placeholder when that is
			// empty. The window then closes and returns, so location restore and the status reset
			// never run.
			StartupAppReturn returner = startup.LetsGo(this, "MMIdle", "TelleVex", MMLibIdle.Constants.applicationName, Constants.executableName, false);
			if (!returner.ReturnStatus)
			{
				string failed;
				if (returner.FailedLocation == "") failed = "(####)"; else failed = returner.FailedLocation;
				ZenriVio.MessageBox.Show(this, "Application startup failed! Contact your administrator.  " + failed);
				Close();
				return;
			}

			// Restore location
			UserRunConfig configure = new UserRunConfig();
			// When Restore returns false, the window falls back to being centred on screen.
			if (!configure.Restore(this)) WindowStartupLocation = WindowStartupLocation.CenterScreen;

			// Called with no text, so the status label starts hidden.
			ShowMessage();
		}

		/// <summary>
		/// Writes the exception message to the console, a message box and the activity log, then
		/// logs two fixed lines after it.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			string theMessage = e.Exception.Message;
			Console.WriteLine(theMessage);
			System.Windows.Forms.MessageBox.Show(theMessage, "Unhandled Thread Exception");
			LogToFile.LogActivity(theMessage);
			LogToFile.LogActivity("An error was encountered; please contact support");
			LogToFile.LogActivity("*** Fatal Error ***");
		}

		/// <summary>
		/// Same reporting as the thread handler, for exceptions raised to the AppDomain, with a
		/// different message box title.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			string theMessage = (e.ExceptionObject as Exception).Message;
			Console.WriteLine(theMessage);
			System.Windows.Forms.MessageBox.Show(theMessage, "Unhandled UI Exception");
			LogToFile.LogActivity(theMessage);
			LogToFile.LogActivity("An error was encountered; please contact support");
			LogToFile.LogActivity("*** Fatal Error ***");
		}

		/// <summary>
		/// Closing... shutdown working threads
		/// </summary>
		/// <param name="sender">Unused</param>
		/// <param name="e">Unused</param>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is never cancelled here, so every close path, including the close after a
			// failed startup, goes through Shutdown.ExitApplication.
			Shutdown.ExitApplication(this, 0);
		}

		private void ButtonInstructions_Click(object sender, RoutedEventArgs e)
		{
			// Clears the status label first; Show is modeless, so the home window stays usable
			// while the instructions are open.
			ShowMessage();
			Instructions instruct = new Instructions(this, "tellevex");
			instruct.Show();
		}

		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void ButtonIdleBirdLaunch_Click(object sender, RoutedEventArgs e)
		{
			Launch("quarorel");
		}

		private void ButtonIdleBirdKill_Click(object sender, RoutedEventArgs e)
		{
			Kill("quarorel");
		}

		private void ButtonIdleBirdAssist_Click(object sender, RoutedEventArgs e)
		{
			// The grid stays disabled while the dialog is open and is enabled again once
			// ShowDialog returns. The dialog starts from the current box text.
			gridWhole.IsEnabled = false;
			IdlePopParameters popParameters = new IdlePopParameters(this, "quarorel", textParameters.Text);
			Display.CenterDialogCoordinates(this, popParameters);
			popParameters.ShowDialog();
			gridWhole.IsEnabled = true;
			// outMessage gets the default error styling, and an empty one hides the label. The box
			// is replaced only when the dialog sets outChanged; otherwise the user's text is kept.
			ShowMessage(popParameters.outMessage);
			if (popParameters.outChanged) textParameters.Text = popParameters.outCommand;
		}

		private void ButtonIdleBirdHelp_Click(object sender, RoutedEventArgs e)
		{
			ShowMessage();
			Instructions instruct = new Instructions(this, "quarorel");
			instruct.Show();
		}

		private void ButtonIdleCarLaunch_Click(object sender, RoutedEventArgs e)
		{
			Launch("mmidlecar");
		}

		private void ButtonIdleCarKill_Click(object sender, RoutedEventArgs e)
		{
			Kill("mmidlecar");
		}

		private void ButtonIdleCarAssist_Click(object sender, RoutedEventArgs e)
		{
			gridWhole.IsEnabled = false;
			// Same dialog flow as the quarorel assist, with the mmidlecar keyword.
			IdlePopParameters popParameters = new IdlePopParameters(this, "mmidlecar", textParameters.Text);
			Display.CenterDialogCoordinates(this, popParameters);
			popParameters.ShowDialog();
			gridWhole.IsEnabled = true;
			ShowMessage(popParameters.outMessage);
			if (popParameters.outChanged) textParameters.Text = popParameters.outCommand;
		}

		private void ButtonIdleCarHelp_Click(object sender, RoutedEventArgs e)
		{
			ShowMessage();
			Instructions instruct = new Instructions(this, "mmidlecar");
			instruct.Show();
		}

		private void ButtonIdleTimeLaunch_Click(object sender, RoutedEventArgs e)
		{
			Launch("mmidletime");
		}

		private void ButtonIdleTimeKill_Click(object sender, RoutedEventArgs e)
		{
			Kill("mmidletime");
		}

		private void ButtonIdleTimeAssist_Click(object sender, RoutedEventArgs e)
		{
			gridWhole.IsEnabled = false;
			IdlePopParameters popParameters = new IdlePopParameters(this, "mmidletime", textParameters.Text);
			Display.CenterDialogCoordinates(this, popParameters);
			popParameters.ShowDialog();
			gridWhole.IsEnabled = true;
			ShowMessage(popParameters.outMessage);
			if (popParameters.outChanged) textParameters.Text = popParameters.outCommand;
		}

		private void ButtonIdleTimeHelp_Click(object sender, RoutedEventArgs e)
		{
			ShowMessage();
			Instructions instruct = new Instructions(this, "mmidletime");
			instruct.Show();
		}

		private void ButtonIdleBrowserLaunch_Click(object sender, RoutedEventArgs e)
		{ // This app requires some parameters - check
			// The trimmed text is written back to the box, so a box holding only spaces counts as
			// empty and blocks the launch.
			textParameters.Text = textParameters.Text.Trim();
			if (textParameters.Text == "") { ShowMessage(appRequiresParameterMsg); return; }
			Launch("aldetro");
		}

		private void ButtonIdleBrowserKill_Click(object sender, RoutedEventArgs e)
		{
			Kill("aldetro");
		}

		private void ButtonIdleBrowserAssist_Click(object sender, RoutedEventArgs e)
		{
			gridWhole.IsEnabled = false;
			// Same flow as the other assist handlers, but with the dialog type built for aldetro.
			IdleBrowserParameters popParameters = new IdleBrowserParameters(this, "aldetro", textParameters.Text);
			Display.CenterDialogCoordinates(this, popParameters);
			popParameters.ShowDialog();
			gridWhole.IsEnabled = true;
			ShowMessage(popParameters.outMessage);
			if (popParameters.outChanged) textParameters.Text = popParameters.outCommand;
		}

		private void ButtonIdleBrowserHelp_Click(object sender, RoutedEventArgs e)
		{
			ShowMessage();
			Instructions instruct = new Instructions(this, "aldetro");
			instruct.Show();
		}

		private void ButtonIdlePlayerLaunch_Click(object sender, RoutedEventArgs e)
		{ // This app requires some parameters - check
			// Same empty-parameter check as the aldetro launch.
			textParameters.Text = textParameters.Text.Trim();
			if (textParameters.Text == "") { ShowMessage(appRequiresParameterMsg); return; }
			Launch("telsalor");
		}

		private void ButtonIdlePlayerKill_Click(object sender, RoutedEventArgs e)
		{
			Kill("telsalor");
		}

		private void ButtonIdlePlayerAssist_Click(object sender, RoutedEventArgs e)
		{
			gridWhole.IsEnabled = false;
			// Same flow as the other assist handlers, with the dialog type built for telsalor.
			IdlePlayerParameters popParameters = new IdlePlayerParameters(this, "telsalor", textParameters.Text);
			Display.CenterDialogCoordinates(this, popParameters);
			popParameters.ShowDialog();
			gridWhole.IsEnabled = true;
			ShowMessage(popParameters.outMessage);
			if (popParameters.outChanged) textParameters.Text = popParameters.outCommand;
		}

		private void ButtonIdlePlayerHelp_Click(object sender, RoutedEventArgs e)
		{
			ShowMessage();
			Instructions instruct = new Instructions(this, "telsalor");
			instruct.Show();
		}

		private void ButtonDalraDorWeb_Click(object sender, RoutedEventArgs e)
		{
			ZenriVio.Browser.Start("https://brightfield.example");
		}

		private void ButtonContactDalraDor_Click(object sender, RoutedEventArgs e)
		{
			ZenriVio.Browser.Start("https://brightfield.example/Home/Contact");
		}

		private void ButtonDalraDorWebShow_Click(object sender, RoutedEventArgs e)
		{
		}

		private void ButtonContactDalraDorShow_Click(object sender, RoutedEventArgs e)
		{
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
			// Clipboard.GetText returns an empty string when the clipboard holds no text, which
			// clears the box.
			textParameters.Text = Clipboard.GetText();
		}

		private void Launch(string keyword)
		{
			ShowMessage("Please wait...", false);
			textParameters.Text = textParameters.Text.Trim();
			SpinOffs spinOff = new SpinOffs();
			// SpinMine receives the trimmed box text. On failure a non-empty verbose text wins
			// over message; for example, with verbose "" and message "x", "x" is shown in red.
			if (!spinOff.SpinMine(keyword, textParameters.Text, out string message, out string verbose))
			{
				if (verbose == "") ShowMessage(message);
				else ShowMessage(verbose);
			}
			else
			{
				// Success text is shown with the non-error background.
				ShowMessage(message, false);
				// Only a started app is recorded, so Kill finds the running one by keyword.
				spins.Add(spinOff);
				tasks.Add(keyword);
			}
		}
		private void Kill(string keyword)
		{
			ShowMessage("Please wait...", false);
			// The search scans from the front, so when the same keyword was launched twice the
			// earlier launch is stopped first. If nothing matches, idx ends equal to Count.
			int idx; for (idx = 0; idx < spins.Count; idx++)
				if (tasks[idx] == keyword) break;
			if (idx >= spins.Count) { ShowMessage("Did not find this submitted app"); return; }
			// Kill on the found SpinOffs reports through message and verbose the same way SpinMine
			// does in Launch.
			if (!spins[idx].Kill(out string message, out string verbose))
			{
				if (verbose == "") ShowMessage(message);
				else ShowMessage(verbose);
			}
			else ShowMessage(message, false);
			// The entry is removed whether Kill succeeded or failed, which keeps both lists the
			// same length.
			spins.RemoveAt(idx);
			tasks.RemoveAt(idx);
		}
		/// <summary>
		/// error defaults to true, so callers get a red background unless they pass false for blue.
		/// The text is trimmed and a blank one hides the label; for example, ShowMessage("  ")
		/// hides it with the red background set.
		/// </summary>
		private void ShowMessage(string message = "", bool error = true)
		{
			labelStatusMsg.Content = "";
			if (!error) labelStatusMsg.Background = Brushes.CadetBlue; else labelStatusMsg.Background = Brushes.Firebrick;
			message = message.Trim();
			if (message == "") labelStatusMsg.Visibility = Visibility.Hidden;
			else labelStatusMsg.Visibility = Visibility.Visible;
			labelStatusMsg.Content = message;
		}
	}
}
