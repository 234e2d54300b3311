/*
 * Lets the user pick a playlist or a song, or type a free-text argument, and returns the chosen
 * value as a command string for the caller. After the window renders, both picklists are filled
 * from webCall.MusicService, and each entry's keyword is stored in a list kept in step with the
 * combo box items. The started flag gates the change handlers, so choosing in one control clears
 * the other two without the resets triggering further handlers. Save gives a selected playlist
 * priority over a selected song, and either one over the typed text, which is quote-checked as in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MMLibD;
using ZenriVio;

namespace MMLibIdle
{
	public partial class IdlePlayerParameters : WindowBase
	{
		Window inParent;
		const string myName = "IdlePlayerParameters";
		/// <summary>
		/// Stays false until both picklists are populated and is briefly reset inside each change
		/// handler; while it is false, the change handlers do nothing.
		/// </summary>
		bool started;
		public bool outChanged = false;
		const string songsFailedMsg = "Could not list the music and songs!";
		const string playlistsFailedMsg = "Could not list the music and songs!";
		/// <summary>
		/// These keyword lists run parallel to the playlist and song combo box items, since both
		/// are filled in the same order. That lets Save map a SelectedIndex straight to its
		/// keyword.
		/// </summary>
		List<string> playlistKeywords = new List<string>();
		List<string> songKeywords = new List<string>();
		WebCall webCall = new WebCall();
		public string outMessage = "";
		public string outCommand = "";

		public IdlePlayerParameters(Window parent, string keyword, string parameters)
		{
			InitializeComponent();
			ZenriVio.Variables.traceLocale = myName;
			ShowMessage("", true);
			inParent = parent;
			parameters = parameters.Trim();
			if (parameters == "")
				return;
			bool doubleQuoteArg = false;
			if (parameters.IndexOf(" ") >= 0)
				doubleQuoteArg = true;
			// Uses the same quoting rule as at save time: a spaced argument without quotes is
			// wrapped, and a quote at only one end is reported. The text box receives the result
			// while started is still false, so no selection gets cleared.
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
		 *   - Rendered
		 * - Button
		 *   - Cancel
		 *   - Clear
		 *   - Lookup
		 *   - Paste
		 *   - Save
		 * - ComboBox
		 *   - SelectionChanged
		 * - TextBox
		 *   - TextChanged
		 */

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			ShowInTaskbar = false;
		}

		private void Window_Rendered(object sender, EventArgs e)
		{
			// Both lists are filled before started turns true, so adding items and resetting
			// SelectedIndex to -1 does not run the clearing logic.
			PopulatePlaylists();
			comboboxPlaylists.SelectedIndex = -1;
			PopulateSongs();
			comboboxSongs.SelectedIndex = -1;
			started = true;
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
		private void ButtonLookupParameters_Click(object sender, RoutedEventArgs e)
		{
		}
		private void ButtonPasteParameters_Click(object sender, RoutedEventArgs e)
		{
			textParameters.Text = Clipboard.GetText();
		}
		private void ComboboxPlaylists_Changed(object sender, SelectionChangedEventArgs e)
		{
			// Choosing a playlist clears the song choice and the typed text. Meanwhile started is
			// dropped, so the SelectionChanged and TextChanged events this causes return at once.
			if (!started)
				return;
			started = false;
			comboboxSongs.SelectedIndex = -1;
			textParameters.Text = "";
			started = true;
		}
		private void ComboboxSongs_Changed(object sender, SelectionChangedEventArgs e)
		{
			if (!started)
				return;
			started = false;
			comboboxPlaylists.SelectedIndex = -1;
			textParameters.Text = "";
			started = true;
		}
		private void TextBoxParameters_Changed(object sender, TextChangedEventArgs e)
		{
			if (!started)
				return;
			started = false;
			comboboxPlaylists.SelectedIndex = -1;
			comboboxSongs.SelectedIndex = -1;
			started = true;
		}

		private void PopulatePlaylists()
		{
			WebServiceMusicReturnModel webServiceMusicReturn = new WebServiceMusicReturnModel();
			// On failure the list stays empty and the error is shown. The songs list is still
			// requested afterwards, and its own failure message would replace this one.
			if (!webCall.MusicService("Playlists", ref webServiceMusicReturn))
			{
				ShowMessage(playlistsFailedMsg);
				return;
			}
			foreach (var list in webServiceMusicReturn.MusicList)
			{
				comboboxPlaylists.Items.Add(list.MusicName);
				playlistKeywords.Add(list.MusicKeyword);
			}
		}
		private void PopulateSongs()
		{
			WebServiceMusicReturnModel webServiceMusicReturn = new WebServiceMusicReturnModel();
			if (!webCall.MusicService("Songs", ref webServiceMusicReturn))
			{
				ShowMessage(songsFailedMsg);
				return;
			}
			foreach (var list in webServiceMusicReturn.MusicList)
			{
				comboboxSongs.Items.Add(list.MusicName);
				songKeywords.Add(list.MusicKeyword);
			}
		}

		private void ButtonSave_Click(object sender, RoutedEventArgs e)
		{
			/*
			 * Priority of items, picklists override outer parameters.
			 */
			if (comboboxPlaylists.SelectedIndex >= 0)
			{
				outCommand = playlistKeywords[comboboxPlaylists.SelectedIndex];
			}
			else if(comboboxSongs.SelectedIndex >= 0)
			{
				outCommand = songKeywords[comboboxSongs.SelectedIndex];
			}
			else
			{
				// Invalid quoting keeps the dialog open with an error, and text that passes may
				// have been rewritten by ValidateText first.
				if (!ValidateText())
					return;
				outCommand = textParameters.Text;
			}
			outChanged = true;
			outMessage = "";
			DialogResult = true;
			Close();
		}

		/*
		 * Private methods:
		 * - ValidateText
		 * - ShowMessage
		 */

		private bool ValidateText()
		{
			// Returns false only when quotes appear at just one end. A lone "" becomes empty,
			// fully quoted text passes, spaced unquoted text is wrapped in quotes and accepted,
			// and text shorter than two characters is accepted unchecked.
			textParameters.Text = textParameters.Text.Trim();
			bool doubleQuoteArg = false;
			if (textParameters.Text.IndexOf(" ") >= 0)
				doubleQuoteArg = true;
			if (textParameters.Text.Length >= 2)
			{
				if (textParameters.Text == "\"\"")
				{
					textParameters.Text = "";
					return true;
				}
				else if (
					textParameters.Text.Length > 1 && textParameters.Text.Substring(0, 1) == "\""
					&&
					textParameters.Text.Substring(textParameters.Text.Length - 1, 1) == "\""
				)
				{
					return true;
				}

				else if (doubleQuoteArg && textParameters.Text.Substring(0, 1) != "\"" && textParameters.Text.Substring(textParameters.Text.Length - 1, 1) != "\"")
				{
					textParameters.Text = "\"" + textParameters.Text + "\"";
				}
				else if (textParameters.Text.Substring(0, 1) == "\"" || textParameters.Text.Substring(textParameters.Text.Length - 1, 1) == "\"")
				{
					ShowMessage("Parameter quotes are inbalanced", true);
					return false;
				}
			}
			return true;
		}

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
