/*
 * Persists per-user window layout and free-form settings as key=value lines in a DalraDor\Config
 * folder under the user's Documents folder. Save writes the given window's state and bounds, the
 * instructions values from Variables, FileDialogPath and the entries of RunConfig.otherUserConfig.
 * Restore reads the keys back, checks them against the screen and the window's size limits, and
 * applies them. Unknown keys go back into otherUserConfig, which StoreOther adds to or updates
 * between the two calls. Shutdown.ExitApplication calls Save.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows;

using MMLibD;

namespace ZenriVio
{
    public class UserRunConfig
    {
        //-----------------------------------------------------------------------------------------
        private const string myClass = "UserRunConfig";
        private const string configExtenssion = ".config";

        //-----------------------------------------------------------------------------------------
        public bool Restore(Window parent)
        {
            // Counts of main-window and instructions keys seen. A key counts each time it appears,
            // so a duplicated key adds twice.
            int
                    variableCount = 0;
            string  windowState = "";
            // Coordinates start at RunConfig.apiNullValue and keep it when a key is missing, empty
            // or unparsable.
            double  windowTop = RunConfig.apiNullValue,
                    windowLeft = RunConfig.apiNullValue,
                    windowWidth = RunConfig.apiNullValue,
                    windowHeight = RunConfig.apiNullValue;

            int
                    neededApi2VariableCount = 0;
            string  instructionsState = "";
            double  instructionsTop = RunConfig.apiNullValue,
                    instructionsLeft = RunConfig.apiNullValue,
                    instructionsWidth = RunConfig.apiNullValue,
                    instructionsHeight = RunConfig.apiNullValue;

            // Cleared first so that extra entries come only from the file being read, even when
            // the file turns out to be missing or incomplete.
            RunConfig.otherUserConfig.Clear();

            string fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                              + @"\DalraDor\Config\"
                              + Constants.applicationFileOnly
                              + configExtenssion;

            // With no file, nothing is restored and the window keeps its current layout.
            if (!File.Exists(fileName)) return false;

            try
            {
                string      l;
                using StreamReader file = new StreamReader(fileName);
                while ((l = file.ReadLine()) != null)
                {
                    // Splits at the first =, so a value may itself contain =. A line without =
                    // makes Substring throw, and the catch returns false; values stored from
                    // earlier lines remain.
                    int
                            split = l.IndexOf("=", 0);
                    string  variable = l.Substring(0, split);
                    split++;
                    string  value = l.Substring(split);

                    switch (variable)
                    {
                        case "WindowState":
                            variableCount++;
                            windowState = value;
                            break;
                        case "WindowTop":
                            variableCount++;
                            // continue moves to the next line with the default left in place. It
                            // acts like break here because nothing follows the switch.
                            if (value == "") continue;
                            // Parsing uses the current culture, matching the ToString calls in
                            // Save.
                            if (!double.TryParse(value, out windowTop)) windowTop = RunConfig.apiNullValue;
                            break;
                        case "WindowLeft":
                            variableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out windowLeft)) windowLeft = RunConfig.apiNullValue;
                            break;
                        case "WindowWidth":
                            variableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out windowWidth)) windowWidth = RunConfig.apiNullValue;
                            break;
                        case "WindowHeight":
                            variableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out windowHeight)) windowHeight = RunConfig.apiNullValue;
                            break;

                        case "InstructionsState":
                            neededApi2VariableCount++;
                            instructionsState = value;
                            break;
                        case "InstructionsTop":
                            neededApi2VariableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out instructionsTop)) instructionsTop = RunConfig.apiNullValue;
                            break;
                        case "InstructionsLeft":
                            neededApi2VariableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out instructionsLeft)) instructionsLeft = RunConfig.apiNullValue;
                            break;
                        case "InstructionsWidth":
                            neededApi2VariableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out instructionsWidth)) instructionsWidth = RunConfig.apiNullValue;
                            break;
                        case "InstructionsHeight":
                            neededApi2VariableCount++;
                            if (value == "") continue;
                            if (!double.TryParse(value, out instructionsHeight)) instructionsHeight = RunConfig.apiNullValue;
                            break;

                        case "FileDialogPath":
                            RunConfig.fileDialogPath = value;
                            break;
                        // Any other key is kept in file order in otherUserConfig. Save writes back
                        // those with a non-empty keyword.
                        default:
                            RunConfigModel configModel = new RunConfigModel();
                            configModel.Keyword = variable;
                            configModel.Value = value;
                            RunConfig.otherUserConfig.Add(configModel);
                            break;
                    }
                }
                file.Close();

                // Instructions values are applied when at least five of their keys were seen. This
                // happens before the main-window check, so they are restored even when the return
                // below reports failure. Because no window is passed, only their position is
                // checked.
                if (neededApi2VariableCount >= 5)
                {
                    ReviewWindowCoordinates(ref instructionsTop, ref instructionsLeft, ref instructionsWidth, ref instructionsHeight);
                    Variables.instructionsState = instructionsState;
                    Variables.instructionsTop = instructionsTop;
                    Variables.instructionsLeft = instructionsLeft;
                    Variables.instructionsWidth = instructionsWidth;
                    Variables.instructionsHeight = instructionsHeight;
                };

                // Fewer than five main-window keys leaves the window untouched and reports
                // failure.
                if (variableCount < 5) return false;

                // Positions near or past the far edge reset to 0, and out-of-range sizes fall back
                // to the window's current size.
                ReviewWindowCoordinates(ref windowTop, ref windowLeft, ref windowWidth, ref windowHeight, parent);

                if (windowTop < 0 || windowTop >= SystemParameters.VirtualScreenHeight - 300) windowTop = 0;
                if (windowLeft < 0 || windowLeft >= SystemParameters.VirtualScreenWidth - 300) windowLeft = 0;
                // Clamped again because the window's current size, used as the fallback, may
                // itself lie outside its limits.
                if (windowWidth < parent.MinWidth) windowWidth = parent.MinWidth;
                if (windowWidth > parent.MaxWidth) windowWidth = parent.MaxWidth;
                if (windowHeight < parent.MinHeight) windowHeight = parent.MinHeight;
                if (windowHeight > parent.MaxHeight) windowHeight = parent.MaxHeight;

                parent.Top = windowTop;
                parent.Left = windowLeft;
                parent.Width = windowWidth;
                parent.Height = windowHeight;

                // The state is applied after the bounds. An empty or unrecognized state leaves the
                // window's state as it is.
                if (windowState == "Maximized") parent.WindowState = WindowState.Maximized;
                else if (windowState == "Minimized") parent.WindowState = WindowState.Minimized;
                else if (windowState == "Normal") parent.WindowState = WindowState.Normal;

                return true;
            }
            catch (Exception error)
            {
                // Any read or parse error reports failure, and values assigned before the error
                // stay in place.
                return false;
            }
        }

        //-----------------------------------------------------------------------------------------
        private void ReviewWindowCoordinates(ref double top, ref double left, ref double width, ref double height, Window parent = null)
        {
            // Keeps the origin at least 300 units inside the virtual screen. With a virtual height
            // of 1080, a top of 900 is at or past 780 and becomes 0. Negative values also become
            // 0.
            if (top < 0 || top >= SystemParameters.VirtualScreenHeight - 300) top = 0;
            if (left < 0 || left >= SystemParameters.VirtualScreenWidth - 300) left = 0;
            if (parent == null) return;
            // Only when a window is given: a size outside its Min/Max limits is replaced by its
            // current size. For example, width 50 under a MinWidth of 400 takes the window's
            // present Width.
            if (width < parent.MinWidth || width > parent.MaxWidth) width = parent.Width;
            if (height < parent.MinHeight || height > parent.MaxHeight) height = parent.Height;
        }

        //-----------------------------------------------------------------------------------------
        public void Save(Window parent)
        {
            // The fixed keys are written first in a set order, then FileDialogPath only when it is
            // set, then the extra entries.
            List<string> Source = new List<string>();

            string windowState;
            // Any state other than the three named ones is written as an empty value, which
            // Restore then ignores.
            if (parent.WindowState == WindowState.Maximized) windowState = "Maximized";
            else if (parent.WindowState == WindowState.Minimized) windowState = "Minimized";
            else if (parent.WindowState == WindowState.Normal) windowState = "Normal";
            else windowState = "";

            Source.Add("WindowState=" + windowState);
            // Numbers use the current culture's format, which Restore parses with the same
            // culture.
            Source.Add("WindowTop=" + parent.Top.ToString());
            Source.Add("WindowLeft=" + parent.Left.ToString());
            Source.Add("WindowWidth=" + parent.Width.ToString());
            Source.Add("WindowHeight=" + parent.Height.ToString());

            Source.Add("InstructionsState=" + Variables.instructionsState);
            Source.Add("InstructionsTop=" + Variables.instructionsTop.ToString());
            Source.Add("InstructionsLeft=" + Variables.instructionsLeft.ToString());
            Source.Add("InstructionsWidth=" + Variables.instructionsWidth.ToString());
            Source.Add("InstructionsHeight=" + Variables.instructionsHeight.ToString());

            if (RunConfig.fileDialogPath != "") Source.Add("FileDialogPath=" + RunConfig.fileDialogPath);

            foreach (RunConfigModel w in RunConfig.otherUserConfig)
                if (w.Keyword != "") Source.Add(w.Keyword + "=" + w.Value);

            try
            {
                // The folder is created on first save. Any failure creating it or writing the file
                // is swallowed, so shutdown proceeds without saved settings.
                string fileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                              + @"\DalraDor\Config";

                if (!System.IO.Directory.Exists(fileName))
                    System.IO.Directory.CreateDirectory(fileName);

                fileName = fileName + "\\" + Constants.applicationFileOnly + configExtenssion;

                // WriteAllLines replaces the whole file each time.
                System.IO.File.WriteAllLines(fileName, Source);
            }
            catch (Exception error)
            {
            }
        }

        //-----------------------------------------------------------------------------------------
        public void StoreOther(string keyword, string value)
        {
            // Blank keywords and the names Save writes itself are ignored, so extra entries do not
            // duplicate those keys in the file.
            keyword = keyword.Trim();
            if (keyword == "") return;

            if (keyword == "WindowState" ||
                keyword == "WindowTop" ||
                keyword == "WindowLeft" ||
                keyword == "WindowWidth" ||
                keyword == "WindowHeight" ||

                keyword == "InstructionsState" ||
                keyword == "InstructionsTop" ||
                keyword == "InstructionsLeft" ||
                keyword == "InstructionsWidth" ||
                keyword == "InstructionsHeight" ||
                keyword == "FileDialogPath")
                return;

            // An existing keyword has its value replaced at the first match. Otherwise a new entry
            // is appended, and the next Save writes it.
            for (int u = 0; u < RunConfig.otherUserConfig.Count; u++)
            {
                if (RunConfig.otherUserConfig[u].Keyword == keyword)
                {
                    RunConfig.otherUserConfig[u].Value = value;
                    return;
                }
            }

            RunConfigModel configModel = new RunConfigModel();
            configModel.Keyword = keyword;
            configModel.Value = value;
            RunConfig.otherUserConfig.Add(configModel);
        }
    }
}
