/*
 * Drives a small audio player window. The constructor installs process-wide exception handlers,
 * runs the startup driver and restores the saved window position. It also reads an optional media
 * name and a 0–100 volume from the command line. After the first render, one track or a playlist
 * is fetched through a web call into four parallel lists indexed by playIx, and a Windows Media
 * Player instance starts the first entry. Play-state events advance through the list with a fresh
 * player per track and close after the last; any fetch or media error goes through GiveError,
 * which sets a non-zero exit code before closing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Media;
using MMLibD;
using MMLibIdle;
using ZenriVio;
using WMPLib;

namespace TelsaLor
    {
    public partial class HomeWindow : WindowBase
        {
        public object SystemAudio { get; private set; }

        /// <summary>
        /// Zero means a normal run and GiveError sets 9. Window_Closing saves config and shows the
        /// final message only while this is zero, and ClosePlayer copies it to the process exit
        /// code.
        /// </summary>
        private uint exitCode = 0;
        /// <summary>
        /// Seconds elapsed in GiveError's wait loop. The Close and Stop buttons set it to 9999,
        /// which is not below 60, so the loop ends on its next check.
        /// </summary>
        private int sleepCounter = 0;
        /// <summary>
        /// Stays false until Window_Rendered has created the player. Until then
        /// SliderVolume_ValueChanged ignores changes, including the one raised when the slider is
        /// first set, so SetVolume never runs with no player.
        /// </summary>
        private bool started = false;
        private bool isFileName = false;
        private bool volumeShowing = false;

        /// <summary>
        /// Media or playlist name from the first command-line argument, passed unchanged to the web
        /// call; it stays empty when no argument is given.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// Volume percentage, defaulting to 50. A valid second argument overrides it, and SetVolume
        /// later reads it back from the slider.
        /// </summary>
        private int currentVolume = 50;
        private WMPLib.WindowsMediaPlayer player = null;
        // playlist, also for single play
        private int playIx = 0;
        /// <summary>
        /// These four lists are parallel: index i in each describes the same track, so they are
        /// always cleared and filled together, and playlistFile.Count serves as the track count.
        /// </summary>
        private List<string> playlistKey = new List<string>();
        private List<string> playlistName = new List<string>();
        private List<string> playlistFile = new List<string>();
        private List<string> playlistMin = new List<string>();
        private string playName = "";

        public HomeWindow()
            {
            // bullet-proof
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Both handlers report an unhandled exception's message on the console and in a
            // Windows Forms message box.
            System.Windows.Forms.Application.ThreadException +=
                new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            //set up window
            InitializeComponent();
            // trace
            ZenriVio.Variables.traceLocale = "HomeWindow";
            //start up stuff
            labelCopyright.Content = MMLibIdle.Constants.copyright + "  -  All Rights Reserved";
            labelTrademark.Content = "'DalraDor' and 'Idle Player' are trademarks of DalraDor LLC";
            // sound off during start-up
            buttonPlay.Visibility = Visibility.Hidden;
            labelVolume.Visibility = Visibility.Hidden;
            sliderVolume.Visibility = Visibility.Hidden;
            labelVolumePercent.Visibility = Visibility.Hidden;
            volumeShowing = false;

            // start the application
            StartupAppReturn sar = new StartupApplicationSimpleDriver().LetsGo(this, "PelleLio", "TelsaLor",
                MMLibIdle.Constants.applicationName, Constants.executableName, true);
            if(!sar.ReturnStatus)
                {
                string failedLocation = sar.FailedLocation;
                // An empty failed location is replaced with a fixed marker so the message always
                // ends with a location.
                if(failedLocation == "")
                    failedLocation = "(####)";
                ZenriVio.MessageBox.Show(this, $"Application startup failed! Contact your administrator.  {failedLocation}");
                Close();
                }
            else
                {
                // window size will be properly set after loaded from file
                double currentHeight = this.Height;
                double currentWidth = this.Width;
                if(!new UserRunConfig().Restore(this))
                    WindowStartupLocation = WindowStartupLocation.CenterScreen;
                this.Height = currentHeight;
                this.Width = currentWidth;

                // get optional parameters
                string[] commands = System.Environment.GetCommandLineArgs();
                // Element 0 is the executable, so index 1 is the first user argument, and "?" or
                // "/" in a slot skips that slot. For example, "jazz 75" gives fileName "jazz" and
                // volume 75; "? 30" leaves fileName empty with volume 30; "jazz 150" keeps volume
                // 50 because 150 is out of range.
                if(commands.Length > 1)
                    {
                    if((commands.Length > 1) && (commands[1] != "?") && (commands[1] != "/"))
                        {
                        fileName = commands[1].Trim();
                        }
                    if((commands.Length > 2) && (commands[2] != "?") && (commands[2] != "/")
                    && (int.TryParse(commands[2], out int volume) && volume >= 0 && volume <= 100))
                        {
                        currentVolume = volume;
                        }
                    }
                }
            }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
            string msg = e.Exception.Message;
            Console.WriteLine(msg);
            System.Windows.Forms.MessageBox.Show(msg, "Unhandled Thread Exception");
            }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
            {
            string msg = (e.ExceptionObject as Exception).Message;
            Console.WriteLine(msg);
            System.Windows.Forms.MessageBox.Show(msg, "Unhandled UI Exception");
            }

        /// <summary>
        /// On a normal exit, DoEvents lets the final message repaint before Sleep blocks the UI
        /// thread. After an error, shutdown follows at once with the error code.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
            {
            if(exitCode == 0)
                {
                // save config if not quick error exit
                new UserRunConfig().Save(this);
                // display final message
                labelStatusMsg.Content = MMLibIdle.Constants.finalMessage;
                labelStatusMsg.Foreground = System.Windows.Media.Brushes.DarkOrange;
                System.Windows.Forms.Application.DoEvents();
                // wait a few seconds before leaving
                System.Threading.Thread.Sleep(MMLibIdle.Constants.finalWait);
                }
            Shutdown.ExitApplication(this, (int)exitCode);
            }

        /// <summary>
        /// Runs once the window is visible, so the web call and any error countdown happen on
        /// screen. When no track was read, no player is created. Setting the slider while started
        /// is false is ignored, and the explicit SetVolume then applies currentVolume.
        /// </summary>
        private void Window_Rendered(object sender, EventArgs e)
            {
            ReadDalraDorMusic();
            if(playlistFile.Count == 0)
                return;
            player = new WMPLib.WindowsMediaPlayer();
            player.PlayStateChange += Player_PlayStateChange;
            player.MediaError += Player_MediaError;
            sliderVolume.Value = currentVolume;
            started = true;
            SetVolume();
            PlayPlaylist(0);
            }

        /// <summary>
        /// Clearing first means a repeat call never appends to an old list. A single item fills one
        /// entry from Music, while a playlist copies each MusicList entry in order. Only a
        /// non-empty playlist gets the name header with a colon, and the window grows 25 units to
        /// fit it.
        /// </summary>
        private void ReadDalraDorMusic()
            {
            playlistKey.Clear();
            playlistName.Clear();
            playlistFile.Clear();
            playlistMin.Clear();
            labelPlaylistName.Content = playName = "";
            playIx = 0;
            // read via web service
            WebServiceMusicReturnModel wsmrm = new WebServiceMusicReturnModel();
            if(!new WebCall().MusicService(fileName, ref wsmrm))
                {
                GiveError("The media file to play is not available!");
                return;
                }
            if(!wsmrm.Music.PlaylistInd)
                {
                playlistKey.Add(wsmrm.Music.MusicKeyword);
                playlistName.Add(wsmrm.Music.MusicName);
                playlistFile.Add(wsmrm.Music.FileOrURL);
                playlistMin.Add(wsmrm.Music.PlayTime.ToString());
                }
            else
                {
                foreach(SetupMusicModel smm in wsmrm.MusicList)
                    {
                    playlistKey.Add(smm.MusicKeyword);
                    playlistName.Add(smm.MusicName);
                    playlistFile.Add(smm.FileOrURL);
                    playlistMin.Add(smm.PlayTime.ToString());
                    }
                }
            if(wsmrm.Music.PlaylistInd && playlistFile.Count > 0)
                {
                playName = wsmrm.Music.MusicName + ":";
                labelPlaylistName.Content = playName;
                this.Height += 25;
                }
            }

        /// <summary>
        /// Moves playIx by change (+1 next, -1 back) and resets any out-of-range index to 0. With 3
        /// tracks, Next from index 2 gives 3, which becomes 0, and Back from 0 gives -1, which also
        /// becomes 0 rather than the last track.
        /// </summary>
        private void PlayPlaylist(int change)
            {
            playIx += change;
            if(playIx < 0 || playIx >= playlistFile.Count)
                playIx = 0;
            labelStatusMsg.Content = playlistName[playIx];
            player.URL = playlistFile[playIx];
            player.controls.play();
            }

        /// <summary>
        /// State 1 is the player's Stopped state, reached when a track ends. If another track
        /// follows, a new player with the same handlers and current volume plays it; after the last
        /// track the application closes.
        /// </summary>
        private void Player_PlayStateChange(int NewState)
            {
            if(NewState == 1)
                {
                if(playIx + 1 < playlistFile.Count)
                    {
                    player = new WMPLib.WindowsMediaPlayer();
                    player.PlayStateChange += Player_PlayStateChange;
                    player.MediaError += Player_MediaError;
                    SetVolume();
                    PlayPlaylist(1);
                    }
                else
                    ClosePlayer();
                }
            }

        /// <summary>
        /// Any media error ends the run through GiveError, with its countdown and exit code 9.
        /// </summary>
        private void Player_MediaError(object pMediaObject)
            {
            GiveError("Cannot play media file!");
            }

        /// <summary>
        /// Acts only after an error: pushing sleepCounter past 60 stops GiveError's loop before
        /// closing. During normal play this handler does nothing.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
            {
            if(exitCode != 0)
                {
                sleepCounter = 9999;
                ClosePlayer();
                }
            }

        private void ButtonStop_Click(object sender, RoutedEventArgs e)
            {
            player.controls.stop();
            // Raising the counter also ends any GiveError wait that is in progress.
            sleepCounter = 9999;
            ClosePlayer();
            }

        private void ButtonPlay_Click(object sender, RoutedEventArgs e)
            {
            // Play and Pause swap visibility, so only the button for the next action is shown.
            buttonPlay.Visibility = Visibility.Hidden;
            buttonPause.Visibility = Visibility.Visible;
            player.controls.play();
            }

        private void ButtonPause_Click(object sender, RoutedEventArgs e)
            {
            buttonPlay.Visibility = Visibility.Visible;
            buttonPause.Visibility = Visibility.Hidden;
            player.controls.pause();
            }

        private void ButtonNext_Click(object sender, RoutedEventArgs e)
            {
            PlayPlaylist(1);
            }

        private void ButtonBack_Click(object sender, RoutedEventArgs e)
            {
            PlayPlaylist(-1);
            }

        private void ButtonSound_Click(object sender, RoutedEventArgs e)
            {
            // The label, slider and percent label are shown or hidden together, and volumeShowing
            // records which.
            if(volumeShowing)
                {
                labelVolume.Visibility = Visibility.Hidden;
                sliderVolume.Visibility = Visibility.Hidden;
                labelVolumePercent.Visibility = Visibility.Hidden;
                volumeShowing = false;
                }
            else
                {
                labelVolume.Visibility = Visibility.Visible;
                sliderVolume.Visibility = Visibility.Visible;
                labelVolumePercent.Visibility = Visibility.Visible;
                volumeShowing = true;
                }
            }

        private void SliderVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
            {
            if(!started)
                return;
            SetVolume();
            }

        private void SetVolume()
            {
            // The slider value is truncated, so 42.7 becomes 42. The same integer goes to the
            // player's 0–100 volume and to the percent label.
            currentVolume = (int)sliderVolume.Value;
            player.settings.volume = currentVolume;
            labelVolumePercent.Content =  currentVolume.ToString() + "%";
            }

        private void GiveError(string message)
            {
            // end with an error
            exitCode = 9;
            // Only the close button stays active, dimmed and with a new tooltip. Every other
            // control is disabled, so playback can no longer be driven.
            buttonClose.Opacity = 0.65;
            buttonClose.ToolTip = "Stop and close the player";
            buttonStop.IsEnabled = false;
            buttonBack.IsEnabled = false;
            buttonPlay.IsEnabled = false;
            buttonPause.IsEnabled = false;
            buttonNext.IsEnabled = false;
            buttonSound.IsEnabled = false;
            labelStatusMsg.Content = message + " Click the image to close...";
            labelStatusMsg.Foreground = Brushes.DarkRed;
            // DoEvents is pumped once a second so clicks still arrive and Close or Stop can raise
            // sleepCounter. Otherwise the loop times out after about sixty seconds, counted from
            // the current value.
            while(sleepCounter < 60)
                {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
                ++sleepCounter;
                }
            ClosePlayer();
            }

        private void ClosePlayer()
            {
            // notice of exit event happening, sent back to scripts
            System.Environment.ExitCode = (int)exitCode;
            System.Windows.Forms.Application.Exit();
            Close();
            }

        }
    }
