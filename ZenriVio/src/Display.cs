/*
 * Static helpers that place one WPF window relative to another and size a text block to fit a
 * message. The coordinate methods copy, cascade, center or restore a target window from a source
 * window's Top, Left, Width, Height and WindowState. AdaptWindowCoordinates and
 * NormalizeCoordinates also keep the result inside the screen bounds. CalculateTextBlock measures
 * a message with a throwaway TextBlock in the caller's font, clamps the width and the wrapped
 * height to given ranges and returns both. MessageBoxDialog uses that result to fit its window to
 * the text.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Globalization;

namespace ZenriVio
{
    public static class Display
    {
        //-----------------------------------------------------------------------------------------
        private const string myClass = "Display";

        /// <summary>
        /// Makes the target match the source's state, position and size exactly. Unlike
        /// RestoreWindowCoordinates, it neither shows the target nor delays setting the state.
        /// </summary>
        public static void CloneWindowCoordinates(Window source, Window target)
        {
            target.WindowState = source.WindowState;
            target.Top = source.Top;
            target.Left = source.Left;
            target.Width = source.Width;
            target.Height = source.Height;
        }

        //--------------------------------------------------------------------------
        public static void OffsetWindowCoordinates(Window source, Window target)
        {
            // Cascade step: the target lands 30 units right of and below the source, so a source
            // at (100, 50) puts the target at (130, 80). The target's size is left unchanged.
            double offset = 30;

            // Forced to Normal so that the new Top and Left become the visible position even when
            // the target was maximized or minimized.
            target.WindowState = WindowState.Normal;
            target.Top = source.Top + offset;
            target.Left = source.Left + offset;
        }

        //--------------------------------------------------------------------------
        public static void AdaptWindowCoordinates(Window source, Window target)
        {
            // Half the size difference centers the target over the source. An 800x600 source at
            // (100, 100) and a 400x200 target give offsets of 200 and 200, placing the target at
            // (300, 300). The offsets turn negative when the target is larger.
            double horizDiff = (source.Width - target.Width) / 2;
            double vertDiff = (source.Height - target.Height) / 2;

            target.WindowState = source.WindowState;
            target.Left = source.Left + horizDiff;
            target.Top = source.Top + vertDiff;

            // A target no larger than the source on both axes sits inside the source, so no screen
            // clamping is done.
            if (target.Width <= source.Width && target.Height <= source.Height) return;

            // With one monitor the bounds come from SystemParameters' primary screen size. With
            // several they come from the working area of the first entry in Screen.AllScreens.
            int monitors = System.Windows.Forms.Screen.AllScreens.Length;

            double
                    width = SystemParameters.PrimaryScreenWidth;
            if (monitors > 1)
                width = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Width;

            double
                    height = SystemParameters.PrimaryScreenHeight;
            if (monitors > 1)
                height = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Height;

            // First pulls the target back so its right edge fits within the screen width. Then
            // pins it at 0 if it is wider than the screen, so the left edge stays visible.
            if (target.Left + target.Width > width) target.Left = width - target.Width;
            if (target.Left < 0) target.Left = 0;

            // Same rule vertically: the bottom edge is brought inside the screen height first, and
            // the top edge is kept at no less than 0 last.
            if (target.Top + target.Height > height) target.Top = height - target.Height;
            if (target.Top < 0) target.Top = 0;
        }

        //--------------------------------------------------------------------------
        public static void RestoreWindowCoordinates(Window source, Window target)
        {
            // The bounds are set before showing, and the saved state is applied only after Show.
            // The window therefore appears with these bounds and then takes the source's state.
            target.Top = source.Top;
            target.Left = source.Left;
            target.Width = source.Width;
            target.Height = source.Height;
            target.Show();
            target.WindowState = source.WindowState;
        }

        //--------------------------------------------------------------------------
        public static void CenterDialogCoordinates(Window source, Window target)
        {
            // When the source is maximized, the dialog is centered on the screen instead.
            // WindowStartupLocation is read only when the target is first shown, so this must run
            // before Show.
            if (source.WindowState == WindowState.Maximized)
                target.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            else
            {
                // Centers over the source: a 1000x700 source at (0, 0) and a 400x300 dialog give
                // Top 200 and Left 300.
                target.Top = source.Top + ((source.Height - target.Height) / 2);
                target.Left = source.Left + ((source.Width - target.Width) / 2);
            }
        }

        //--------------------------------------------------------------------------
        public static void NormalizeCoordinates(Window target)
        {
            // Uses the same screen size as AdaptWindowCoordinates: the primary screen size for one
            // monitor, the first screen's working area for several.
            int monitors = System.Windows.Forms.Screen.AllScreens.Length;

            double width = SystemParameters.PrimaryScreenWidth;

            if (monitors > 1)
            {
                width = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Width;
            }

            double height = SystemParameters.PrimaryScreenHeight;

            if (monitors > 1)
            {
                height = System.Windows.Forms.Screen.AllScreens[0].WorkingArea.Height;
            }

            // Nothing changes when the window is strictly smaller than the screen on both axes. A
            // side exactly equal to the screen passes this check but is then left alone by the
            // tests below.
            if (target.Width < width && target.Height < height) return;

            // An oversized dimension is shrunk to the screen size and its edge moved to 0. For
            // example, a 2500-wide window on a 1920-wide screen becomes 1920 wide at Left 0. The
            // other dimension keeps its size and position unless it is oversized too.
            if (target.Width > width)
            {
                target.Left = 0;
                target.Width = width;
            }

            if (target.Height > height)
            {
                target.Top = 0;
                target.Height = height;
            }
        }

        //--------------------------------------------------------------------------
        public static bool CalculateTextBlock(string inMessage, TextBlock inTextBlock,
            double inHorizMin, double inHorizMax, double inVertMin, double inVertMax,
            out double outWidth, out double outHeight, out string outError)
        {
            // The outputs stay zero and empty on failure. The only failures are a negative limit
            // or a minimum above its maximum.
            outWidth = outHeight = 0;
            outError = "";

            if (inHorizMin < 0 || inHorizMax < 0 || inVertMin < 0 || inVertMax < 0)
            {
                outError = "Min/Max sizes must be positive";
                return (false);
            }

            if (inHorizMin > inHorizMax || inVertMin > inVertMax)
            {
                outError = "Min size bigger than max size";
                return (false);
            }

            // A throwaway TextBlock carries the caller's font, so measuring never touches the
            // displayed control. It wraps unless the caller's block uses some other wrapping mode
            // that is not NoWrap.
            TextBlock wTextBlock = new TextBlock() { Text = inMessage, TextWrapping = TextWrapping.Wrap };

            if (inTextBlock.TextWrapping != TextWrapping.NoWrap) wTextBlock.TextWrapping = inTextBlock.TextWrapping;
            wTextBlock.FontFamily = inTextBlock.FontFamily;
            wTextBlock.FontStyle = inTextBlock.FontStyle;
            wTextBlock.FontWeight = inTextBlock.FontWeight;
            wTextBlock.FontStretch = inTextBlock.FontStretch;
            wTextBlock.FontSize = inTextBlock.FontSize;

            // FormattedText gives the single-line width of the whole message at one pixel per DIP.
            // That width is the starting point before clamping.
            FormattedText textSize = new FormattedText(
                    inMessage,
                    CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface(wTextBlock.FontFamily, wTextBlock.FontStyle, wTextBlock.FontWeight, wTextBlock.FontStretch),
                    wTextBlock.FontSize,
                    Brushes.Black,
                    new NumberSubstitution(),
                    1);

            wTextBlock.Width = textSize.Width;

            // With limits of 200 to 580, a message 900 wide is narrowed to 580 and a 50-wide
            // message is widened to 200.
            if (wTextBlock.Width > inHorizMax) wTextBlock.Width = inHorizMax;
            if (wTextBlock.Width < inHorizMin) wTextBlock.Width = inHorizMin;

            // Measuring with the clamped width and unlimited height lets the text wrap to its
            // natural height. Arrange then sets ActualHeight, which is read next.
            wTextBlock.Measure(new Size(wTextBlock.Width, double.PositiveInfinity));
            wTextBlock.Arrange(new Rect(wTextBlock.DesiredSize));

            wTextBlock.Height = wTextBlock.ActualHeight;

            // The wrapped height is clamped the same way, so text taller than the vertical maximum
            // reports that maximum.
            if (wTextBlock.Height > inVertMax) wTextBlock.Height = inVertMax;
            if (wTextBlock.Height < inVertMin) wTextBlock.Height = inVertMin;

            outWidth = wTextBlock.Width;
            outHeight = wTextBlock.Height;

            return (true);
        }
    }
}
