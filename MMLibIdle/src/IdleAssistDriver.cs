/*
 * Routes an assist request to a modal parameter dialog chosen by the keyword and, when the user
 * saves, writes the dialog's new command back through the ref parameters. Three keywords share the
 * pop dialog, one opens the browser dialog and one opens the player dialog. Each helper creates
 * its dialog, centres it on the parent and shows it modally, then reads the dialog's outChanged
 * and outCommand fields.
 */
using System.Windows;

namespace MMLibIdle
{
	public class IdleAssistDriver
    {
		public bool Drive(Window parent, string keyword, ref string parameters, out string message)
        {
			switch (keyword)
			{
				case "quarorel":
					{
						return IdlePop(parent, keyword, ref parameters, out message);
					}
				case "mmidlecar":
					{
						return IdlePop(parent, keyword, ref parameters, out message);
					}
				case "mmidletime":
					{
						return IdlePop(parent, keyword, ref parameters, out message);
					}
				case "aldetro":
					{
						return IdleBrowser(parent, keyword, ref parameters, out message);
					}
				case "telsalor":
					{
						return IdlePlayer(parent, keyword, ref parameters, out message);
					}
			}
			// Unknown keywords fall through the switch, so parameters stays untouched and the
			// caller gets false plus this message.
			message = "Assist is not available for this App!";
			return false;
		}

		/*
		 * Driver programs.
		 */

		private bool IdlePop(Window parent, string keyword, ref string parameters, out string message)
		{
			message = "";
			var assist = new IdlePopParameters(parent, keyword, parameters);
			ZenriVio.Display.CenterDialogCoordinates(parent, assist);
			assist.ShowDialog();
			// Cancelling or closing the window leaves outChanged false, so parameters keeps the
			// caller's value and false means nothing changed.
			if (!assist.outChanged)
				return false;
			parameters = assist.outCommand;
			return true;
		}

		private bool IdleBrowser(Window parent, string keyword, ref string parameters, out string message)
        {
			message = "";
			var assist = new IdleBrowserParameters(parent, keyword, parameters);
			ZenriVio.Display.CenterDialogCoordinates(parent, assist);
			assist.ShowDialog();
			if (!assist.outChanged)
				return false;
			parameters = assist.outCommand;
			return true;
		}

		private bool IdlePlayer(Window parent, string keyword, ref string parameters, out string message)
		{
			message = "";
			var assist = new IdlePlayerParameters(parent, keyword, parameters);
			ZenriVio.Display.CenterDialogCoordinates(parent, assist);
			assist.ShowDialog();
			if (!assist.outChanged)
				return false;
			parameters = assist.outCommand;
			return true;
		}

	}
}
