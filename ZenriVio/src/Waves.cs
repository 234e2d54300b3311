/*
 * Shows a small topmost window with a message and an endless progress bar while a long step runs,
 * and Kill closes it. Nothing shows while the silent run flag is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenriVio
{
    /// <summary>
    /// A small progress window with a message, shown while a long step runs; nothing shows in
    /// silent mode.
    /// </summary>
    public class Waves
    {
        /// <summary>
        /// Holds the one window currently shown; a second Pop replaces the reference without
        /// closing the first window.
        /// </summary>
        private Window wave = null;

        public void Pop(string message)
        {
            // In silent mode no window is made, so a later Kill finds nothing to close.
            if (Variables.runSilentRunDeep) return;
            wave = new Window
            {
                Width = 320,
                Height = 90,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowInTaskbar = false,
                Topmost = true,
                Content = new StackPanel
                {
                    Margin = new Thickness(10),
                    Children = { new TextBlock { Text = message }, new ProgressBar { IsIndeterminate = true, Height = 14 } }
                }
            };
            wave.Show();
        }

        public void Kill()
        {
            // The null check lets Kill run after a silent Pop or twice in a row.
            wave?.Close();
            wave = null;
        }
    }
}
