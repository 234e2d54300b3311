/*
 * Watches key presses for two Ctrl+M presses in a row and then shows a message box with build,
 * application and main database details. A static flag carries the state from one key event to the
 * next. The caller passes in the version, build date and debug text, and the event args from the
 * key handler.
 */
using System.Windows.Input;

namespace ZenriVio
{
    // *********************************************************************************
    static public class KeyCheck
    {
        private static string myClass = "KeyCheck";

        /// <summary>
        /// Set by the first Ctrl+M. Any other key clears it, so only two back-to-back Ctrl+M
        /// presses show the box.
        /// </summary>
        static bool keyMMHit = false;

        static public void DalraDor(string versionRelease, string appDate, string debugDisplay, KeyEventArgs e)
        {

            // Without Ctrl held, every key falls to the outer else and clears the flag.
            if (e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl))
            {
                switch (e.Key)
                {
                    case Key.M:
                        // Trace: Ctrl+M sets the flag, and a second Ctrl+M shows the box. Ctrl+M,
                        // Ctrl+K, Ctrl+M only sets the flag again.
                        if (keyMMHit)
                        {
                            // Reads databases[0], so the databases collection must already hold at
                            // least one entry when the box is requested.
                            System.Windows.Forms.MessageBox.Show("Run Stats:\n\r" +
                                                                 "Application:  " + MMLibW.Variables.applicationName + "\n\r" +
                                                                 "Executable:  " + MMLibW.Variables.executableName + "\n\r" +
                                                                 versionRelease +
                                                                 debugDisplay + "\n\r" +
                                                                 "Build Date/Time:  " + appDate + "\n\r" +
                                                                 "Database (main):  " + Variables.databases[0].DatabaseName + "\n\r" +
                                                                 "DB Server (main):  " + Variables.databases[0].DatabaseServer + "\n\r" +
                                                                 "DB Purpose (main):  " + Variables.databases[0].DatabasePurpose + "\n\r" +
                                                                 MMLibD.Constants.copyright + ". All Rights Reserved.\n\r" +
                                                                 "'DalraDor' and DalraDor Logos are trademarks of DalraDor LLC.\n\r",
                                                                 MMLibW.Variables.executableName, System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Asterisk);

                            // Clearing the flag here means a third Ctrl+M starts a new pair
                            // instead of showing the box again.
                            keyMMHit = false;
                        }
                        else
                            keyMMHit = true;

                        // Only the M case marks the event handled, so other Ctrl combinations
                        // still reach later handlers.
                        e.Handled = true;

                        break;

                    default:

                        keyMMHit = false;

                        break;
                }
            }
            else
                keyMMHit = false;
        }
    }
}
