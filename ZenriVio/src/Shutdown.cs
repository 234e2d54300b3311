/*
 * Ends the application, optionally after a yes/no prompt. ExitApplication logs the shutdown, saves
 * the caller window's layout through UserRunConfig and clears any cursor override. It then writes
 * the end-of-log record with the exit code and hides the window before exiting.
 */
using System.Windows;
using System.Windows.Input;
using System;

using MMLibL;
using MMLibD;

namespace ZenriVio
{
    public static class Shutdown
    {
        //-----------------------------------------------------------------------------------------
        private const string myClass = "Shutdown";

        //-----------------------------------------------------------------------------------------
        public static bool ExitWithConfirmation(Window caller, int exitCode = 0)
        {
            // Declining returns false and the application keeps running. In silent mode the prompt
            // answers Yes by itself.
            if (!MessageBox.Show(caller, "Exit Application?",
                    Messages.Msg_Exit, true))
                return false;
            else
                return ExitApplication(caller, exitCode);
        }

        //-----------------------------------------------------------------------------------------
        public static bool ExitApplication(Window caller, int exitCode = 0)
        {
            LogToFile.LogActivity("Preparing to shut down the application");
            LogToFile.LogActivity("");

            new UserRunConfig().Save(caller);

            LogToFile.LogActivity("Session configuration is saved");

            Mouse.OverrideCursor = null;

            LogToFile.LogEnd(exitCode);

            caller.Hide();

            System.Environment.ExitCode = exitCode;
            // If a Windows Forms message loop runs on this thread, that loop is asked to exit.
            // Otherwise Environment.Exit ends the process at once and the return below is never
            // reached.
            if (System.Windows.Forms.Application.MessageLoop)
            {
                System.Windows.Forms.Application.Exit();
            }
            else System.Environment.Exit(exitCode);

            return true;
        }
    }
}
