/*
 * Runs an application startup check, then launches a browser on a URL taken from the first
 * command-line argument and ends the process with an exit code. The constructor first hooks
 * process-wide exception handlers and then calls the startup driver; if the check fails, it shows
 * a message and closes the window. Otherwise the window starts minimized and stores the URL in a
 * field that Window_Rendered later reads. If no URL was given, the window shows a notice and sets
 * exit code 9.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using MMLibIdle;
using ZenriVio;
using Timer = System.Threading.Timer;

namespace AldeTro
{
    /// <summary>
    /// Interaction logic for HomeWindow.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
    public partial class HomeWindow : WindowBase
    {
        /// <summary>
        /// Stays empty when there is no argument or when the first argument is "?" or "/".
        /// Window_Rendered treats an empty value as a missing URL.
        /// </summary>
        private string url = "";

        public HomeWindow()
        {
            // ReSharper disable once LocalizableElement
            System.Windows.Forms.Application.EnableVisualStyles();
            // ReSharper disable once LocalizableElement
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

            // Both handlers are hooked before InitializeComponent, so failures while the window is
            // being built are still shown to the user.
            System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            InitializeComponent();
            Variables.traceLocale = "HomeWindow";
            labelCopyright.Content = MMLibIdle.Constants.copyright + "  -  All Rights Reserved";
            labelTrademark.Content = "'Northwind' and 'Idle Browser' are trademarks of Northwind LLC";
            var startupReturn = new StartupApplicationSimpleDriver().LetsGo(this, "PelleLio", "AldeTro", MMLibIdle.Constants.applicationName, Constants.executableName, true);
            if (startupReturn.ReturnStatus == false)
            {
                string fail;
                // An empty FailedLocation is replaced by a fixed placeholder so the message always
                // ends with some location text.
                if (startupReturn.FailedLocation == "")
                    fail = "(####)";
                else
                    fail = startupReturn.FailedLocation;

                ZenriVio.MessageBox.Show(this, "Application startup failed! Contact your administrator.  " + fail);
                Close();
                // Returning here skips the window setup and the argument parsing.
                return;
            }

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            WindowState = System.Windows.WindowState.Minimized;

            var argsc = Environment.GetCommandLineArgs();
            // argsc[0] is the executable path, so the URL is argsc[1]; an argument " page "
            // becomes "page".
            if (argsc.Length < 2)
                return;
            if (argsc[1] != "?" && argsc[1] != "/")
            {
                url = argsc[1].Trim();
            }
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string errorMsg = e.Exception.Message;
            Console.WriteLine(errorMsg);
            System.Windows.Forms.MessageBox.Show(errorMsg, "Unhandled Thread Exception");
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var ex = e.ExceptionObject as Exception;
            var errorMsg = ex.Message;
            Console.WriteLine(errorMsg);
            System.Windows.Forms.MessageBox.Show(errorMsg, "Unhandled UI Exception");
        }

        private uint exitCode = 0;
        private void Window_Rendered(object sender, EventArgs e)
        {
            // The browser is started even when url is empty.
            ZenriVio.Browser.Start(url);
            System.Windows.Forms.Application.DoEvents();
            Thread.Sleep(MMLibIdle.Constants.finalWait);
            if (url == "")
            {
                labelStatusMsg.Content = "Browser URL was not passed";
                WindowState = System.Windows.WindowState.Normal;
                System.Windows.Forms.Application.DoEvents();
                // The window stays on screen for 30 seconds so the notice can be read before the
                // process exits.
                Thread.Sleep(30000);
                exitCode = 9;
            }

            // The exit code is 0 unless it was set to 9 above.
            Environment.ExitCode = (int) exitCode;
            System.Windows.Forms.Application.Exit();
            Close();
        }
    }
}
