/*
 * Shows a countdown window that runs its whole timed progress loop on the UI thread as soon as the
 * window is rendered, then shows a final message, saves the window's placement and exits. Up to
 * three command-line positions are read. The first is the exit code, the second is the duration in
 * seconds, and the third is a beep flag; a "?" or "/" keeps the default for that position. The
 * constructor only stores these settings in fields, and Window_Rendered acts on them. The closeNow
 * flag is how Window_Rendered tells Window_Closing that closing is allowed.
 */
using System;
using System.Windows;
using System.Threading;
using System.Windows.Input;
using System.Windows.Forms;
using System.Windows.Controls;
using ZenriVio;
using MMLibIdle;

namespace QuaroRel
{
    public partial class HomeWindow : WindowBase
    {
        private bool closeNow;
        private bool doBeep;
        private uint exitCode;
        private int countdown = 100;
        private const int oneSecond = 1000;
        private const int interval = 100;
        private double timeSpanMilliseconds;
        private TimeSpan timeSpan = new TimeSpan(0, 0, 0);

        public HomeWindow()
        {
            // These WinForms settings and handlers are set up before the window is built because
            // the countdown later pumps messages and exits through
            // System.Windows.Forms.Application.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            InitializeComponent();
            Variables.traceLocale = "HomeWindow";
            // Restore returning false means no saved placement was applied, so the window falls
            // back to the screen centre.
            if (!new UserRunConfig().Restore(this))
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            labelCopyright.Content = MMLibIdle.Constants.copyright + "  -  All Rights Reserved";
            labelTrademark.Content = "'Cedar Loom' and 'Idle Bird' are trademarks of Cedar Loom LLC";
            // analyse the commandline
            string[] argv = Environment.GetCommandLineArgs();
            // With no arguments the defaults stay: exit code 0, 100 ticks and no beep.
            if (argv.Length < 2) return;
            if ((argv[1] != "?") && (argv[1] != "/"))
            {
                uint workExitCode;
                // A value that does not parse is ignored silently, and the default is kept.
                if (uint.TryParse(argv[1], out workExitCode))
                {
                    exitCode = workExitCode;
                }
            }
            if (argv.Length < 3) return;
            if ((argv[2] != "?") && (argv[2] != "/"))
            {
                int workCountdown;
                if (int.TryParse(argv[2], out workCountdown) && (workCountdown >= 1))
                {
                    // Durations are clamped to at most one hour, and values below 1 are ignored.
                    if (workCountdown > 3600)
                    {
                        workCountdown = 3600;
                    }
                    // The duration is converted into 100 ms ticks, so 90 seconds gives 90000 / 100
                    // = 900 ticks.
                    countdown = (workCountdown * oneSecond) / interval;
                    // set timeSpanMilliseconds
                    int seconds;
                    int minutes;
                    int hours;
                    // For 90 seconds this gives 0 h, 1 m and 30 s, or 90000 ms; this always equals
                    // the seconds times 1000.
                    hours = workCountdown / 3600;
                    workCountdown -= hours * 3600;
                    minutes = workCountdown / 60;
                    seconds = workCountdown - (minutes * 60);
                    TimeSpan wts = new TimeSpan(hours, minutes, seconds);
                    timeSpanMilliseconds = wts.TotalMilliseconds;
                }
            }
            if (argv.Length < 4)
            {
                return;
            }
            if ((argv[3] != "?") && (argv[3] != "/"))
            {
                string position3 = argv[3].ToLower();
                // The comparison ignores case because the argument was lowercased above.
                if ((position3 == "beep") || (position3 == "beeps") ||
                    (position3 == "/beep") || (position3 == "/beeps"))
                {
                    doBeep = true;
                }
                return;
            }
        }

        private static void Application_ThreadException(
            object sender,
            System.Threading.ThreadExceptionEventArgs e)
        {
            string messageError = e.Exception.Message;
            Console.WriteLine(messageError);
            System.Windows.Forms.MessageBox.Show(messageError, "Unhandled Thread Exception");
        }

        private static void CurrentDomain_UnhandledException(
            object sender,
            UnhandledExceptionEventArgs e)
        {
            string messageError = (e.ExceptionObject as Exception).Message;
            Console.WriteLine(messageError);
            System.Windows.Forms.MessageBox.Show(messageError, "Unhandled UI Exception");
        }

        private void Window_Rendered(object sender, EventArgs eventArgs)
        {
            if (doBeep)
            {
                SoundSongs.Bip();
            }
            DateTime start = DateTime.Now;
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            System.Windows.Forms.Application.DoEvents();
            // count down
            int countdown = 0;
            // The local counter shadows the field, which holds the tick limit. The loop ends once
            // the counter passes that limit or when closeNow is set.
            for (; countdown <= this.countdown; countdown++)
            {
                if (closeNow) break;
                TimeSpan elapsed = DateTime.Now - start;
                textLapseTime.Text = elapsed.ToString(@"mm\:ss");
                // When a duration was given, the counter is recomputed from wall-clock time, so
                // time spent in Sleep and DoEvents cannot stretch the run. For example, 45000 ms
                // into 90000 ms with 900 ticks gives 450.
                if (timeSpanMilliseconds > 0)
                {
                    double milliseconds = elapsed.TotalMilliseconds;
                    countdown = (int)((this.countdown * (milliseconds / timeSpanMilliseconds)) + 0.5);
                }
                // This scales the counter to a percentage, so 450 of 900 gives 50.
                jobStatus.Value = (countdown * interval) / this.countdown;
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(interval);
            }
            imageFinale.Visibility = Visibility.Visible;
            labelFinale.Content = MMLibIdle.Constants.finalMessage;
            // This is the normal finish, where the counter ran past the limit.
            if (countdown > this.countdown)
            {
                jobStatus.Value = 100;
            }
            System.Windows.Forms.Application.DoEvents();
            Thread.Sleep(MMLibIdle.Constants.finalWait);
            new UserRunConfig().Save(this);
            Mouse.OverrideCursor = null;
            if (doBeep)
            {
                SoundSongs.Waving();
            }
            // closeNow is set before Close so that Window_Closing lets the close through instead
            // of cancelling it.
            closeNow = true;
            Environment.ExitCode = (int)exitCode;
            System.Windows.Forms.Application.Exit();
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close request made before the countdown has finished is cancelled.
            if (!closeNow)
            {
                e.Cancel = true;
                return;
            }
            closeNow = true;
            Shutdown.ExitApplication(this, (int)exitCode);
        }
    }
}
