/*
 * Shows a list of extra documentation entries attached to one instruction and opens the one the
 * user picks. The constructor stores the parent window, instruction id and title, then
 * PopulateScreen loads the entries into moreInstructions through InstructionFunctions.GetMoreAll.
 * It adds one ReportFields row per entry to reportResult, in the same order. Select_Click depends
 * on that shared order: it uses the list's selected index to pick the matching entry, then either
 * opens an Instructions window or passes the entry's Location to Process.Start. Two checkboxes
 * toggle Topmost and a frozen flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SqlClient;
using MMLibD;
using System.Windows.Interop;

namespace ZenriVio {
    public partial class InstructionsMoreMenu : WindowBase {

        const string myName = "InstructionsMoreMenu";

        /// <summary>
        /// Becomes true only at the end of the constructor, so the on-top handlers change
        /// ShowInTaskbar only after construction and not for any checkbox change raised while the
        /// window is being built.
        /// </summary>
        private bool started = false;
        /// <summary>
        /// Mirrors the freeze checkbox; this class only sets it and never reads it.
        /// </summary>
        public bool isFrozen = false;

        private int inInstructionsId;
        private string inInstructionTitle;
        public Window inParent;

        /// <summary>
        /// Filled by PopulateScreen; entry i here matches row i of reportResult, which is what lets
        /// Select_Click map a selected row back to its entry.
        /// </summary>
        private List<SetupInstructionsMoreModel> moreInstructions = [];

        /// <summary>
        /// Values for one row added to reportResult: an icon column is switched on with width 16
        /// and Visible, or off with width 0 and Hidden, next to the button text, colour, sequence
        /// and display name.
        /// </summary>
        public struct ReportFields {
            public int InstructionsWidth { get; set; }
            public int YouTubeWidth { get; set; }
            public Visibility InstructionsVisibility { get; set; }
            public Visibility YouTubeVisibility { get; set; }
            public string ButtonText { get; set; }
            public Brush ButtonColor { get; set; }
            public int Sequence { get; set; }
            public string Name { get; set; }
        }

        public InstructionsMoreMenu(Window parent, int instructionsId, string instructionTitle) {

            InitializeComponent();

            inParent = parent;
            inInstructionsId = instructionsId;
            inInstructionTitle = instructionTitle;

            // Load here, but should call if refresh is needed
            sourceData.Content = "";
            sourceName.Content = myName;
            Topmost = false;

            // Rows are only appended here and never cleared first, so the list is built once per
            // window.
            PopulateScreen();

            buttonClose.Focus();
            started = true;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e) {
            Close();
        }
        private void Select_Click(object sender, RoutedEventArgs e) {
            // The index is read before the selection is cleared; it indexes moreInstructions too,
            // because both lists were filled in the same order.
            int n = reportResult.SelectedIndex;
            reportResult.SelectedIndex = -1;
            switch (moreInstructions[n].GroupKeyword) {
                case "GroupInstruction":
                    // On-top is switched off first so this menu does not stay above the
                    // Instructions window opened next.
                    checkBoxOnTop.IsChecked = false;
                    Instructions myChild = new(this, moreInstructions[n].MoreKeyword, moreInstructions[n].ApplicationId, moreInstructions[n].ExecutableId, true);
                    Display.CenterDialogCoordinates(this, myChild);
                    myChild.Show();
                    break;
                // Video, figure and browser entries all hand their Location to Process.Start;
                // reference entries and any other group keyword do nothing.
                case "GroupVideo":
                    System.Diagnostics.Process.Start(moreInstructions[n].Location);
                    break;
                case "GroupFigure":
                    System.Diagnostics.Process.Start(moreInstructions[n].Location);
                    break;
                case "GroupBrowser":
                    System.Diagnostics.Process.Start(moreInstructions[n].Location);
                    break;
                case "GroupReference":
                    break;
            }
        }

        private void CheckBoxOnTop_Checked(object sender, RoutedEventArgs e) {
            Topmost = true;
            // Once started, checking on-top applies the configured taskbar setting, while
            // unchecking always restores the taskbar button.
            if (started) ShowInTaskbar = Variables.instructionsShowInTaskbar;
        }

        private void CheckBoxOnTop_Unchecked(object sender, RoutedEventArgs e) {
            Topmost = false;
            if (started) ShowInTaskbar = true;
        }
        private void CheckBoxFreeze_Checked(object sender, RoutedEventArgs e) {
            isFrozen = true;
        }

        private void CheckBoxFreeze_Unchecked(object sender, RoutedEventArgs e) {
            isFrozen = false;
        }

        private void PopulateScreen() {
            InstructionFunctions myFunctions = new();
            // A failed load and an empty result both show the same message; with no entries the
            // loop below adds no rows.
            if (!myFunctions.GetMoreAll(inInstructionsId, ref moreInstructions, out _) || moreInstructions.Count == 0)
                labelCenterMessage.Content = "There are no documentation and references at this time";

            // The window grows by one row height per entry above MinHeight, e.g. MinHeight 200
            // with 3 entries and RowHeight 24 gives 272.
            Height = MinHeight + (moreInstructions.Count * reportResult.RowHeight);

            foreach (SetupInstructionsMoreModel row in moreInstructions) {

                // Instructions or YouTube
                int instructionsWidth = 0;
                Visibility instructionsVisibility = Visibility.Hidden;
                int youTubeWidth = 0;
                Visibility youTubeVisibility = Visibility.Hidden;
                string buttonText = "";
                Brush buttonColor = new SolidColorBrush(Color.FromArgb(255, 85, 68, 170)); // blue purple

                // YouTube rows show the YouTube column; the listed video, reference, browser,
                // image, PDF and flowchart keywords keep both columns hidden and the button text
                // empty; any other keyword is shown as an Instruction.
                switch (row.WhatIsKeyword) {
                    case "WhatIsYouTube":
                        buttonText = "  YouTube  ";
                        youTubeWidth = 16;
                        youTubeVisibility = Visibility.Visible;
                        break;
                    case "WhatIsVideo":
                        break;
                    case "WhatIsReference":
                        break;
                    case "WhatIsBrowser":
                        break;
                    case "WhatIsImage":
                        break;
                    case "WhatIsPDF":
                        break;
                    case "WhatIsFlowchart":
                        break;
                    default:
                        buttonText = "Instruction";
                        instructionsWidth = 16;
                        instructionsVisibility = Visibility.Visible;
                        break;
                }

                // The display name falls back from Name to Title to ShortName; otherwise a
                // non-empty ShortName is appended in parentheses, e.g. Name Setup with ShortName
                // S1 gives Setup (S1).
                string n = row.Name;
                if (n == "") n = row.Title;
                if (row.ShortName != "")
                    if (n == "") n = row.ShortName;
                    else n += " (" + row.ShortName + ")";

                string r = row.WhatIsKeyword.Replace("WhatIs", "");

                reportResult.Items.Add(new ReportFields { InstructionsWidth = instructionsWidth, InstructionsVisibility = instructionsVisibility,
                    YouTubeWidth = youTubeWidth, YouTubeVisibility = youTubeVisibility,
                    ButtonText = buttonText, ButtonColor = buttonColor, Sequence = row.Sequence, Name = n });
            }
        }

    }
}
