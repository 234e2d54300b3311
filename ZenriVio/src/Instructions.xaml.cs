/*
 * Window that shows one instruction fetched through InstructionFunctions and offers its
 * documentation list through the More button. Each window adds itself to
 * Variables.instructionForms and its keyword to Variables.instructionKeywords at the same index,
 * and removes both on closing, so the two lists stay paired. Only a top-level window, not a child,
 * restores its placement on load and stores it on closing.
 */
using System.ComponentModel;
using System.Windows;
using MMLibD;

namespace ZenriVio {
    /// <summary>
    /// Shows one instruction from the instructions web service, with its documentation list a
    /// click away. Open windows are listed in Variables.instructionForms, and a top-level window
    /// keeps its placement in the Variables.instructions* values that UserRunConfig saves.
    /// </summary>
    public partial class Instructions : WindowBase {

        public Window inParent;
        public bool isFrozen = false;

        /// <summary>
        /// A child window neither restores nor saves the shared placement values.
        /// </summary>
        private readonly bool inChild;
        private SetupInstructionsModel instruction;

        public Instructions(Window parent, string keyword) : this(parent, keyword, -1, -1, false) {
        }

        public Instructions(Window parent, string keyword, int applicationId, int executableId, bool child) {
            InitializeComponent();
            inParent = parent;
            inChild = child;
            ShowInTaskbar = Variables.instructionsShowInTaskbar;

            // On failure the More button is disabled, so ButtonMore_Click never runs with no
            // instruction fetched.
            if (new InstructionFunctions().GetInstruction(keyword, applicationId, executableId, out instruction, out _)) {
                labelTitle.Content = instruction.InstructionsTitle;
                textInstructions.Text = instruction.InstructionsText;
            } else {
                textInstructions.Text = "There are no instructions at this time";
                buttonMore.IsEnabled = false;
            }

            // Both lists are appended together, so a window's index in instructionForms is also
            // its keyword's index.
            Variables.instructionForms.Add(this);
            Variables.instructionKeywords.Add(keyword);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // A child is placed by the window that opened it.
            if (inChild || Variables.instructionsWidth <= 0 || Variables.instructionsHeight <= 0) return;
            Top = Variables.instructionsTop;
            Left = Variables.instructionsLeft;
            Width = Variables.instructionsWidth;
            Height = Variables.instructionsHeight;
            if (Variables.instructionsState == "Maximized") WindowState = WindowState.Maximized;
        }

        private void Window_Closing(object sender, CancelEventArgs e) {
            // The pair is removed by the window's index, keeping the two lists aligned; a window
            // not found is skipped.
            int index = Variables.instructionForms.IndexOf(this);
            if (index >= 0) {
                Variables.instructionForms.RemoveAt(index);
                Variables.instructionKeywords.RemoveAt(index);
            }
            if (inChild) return;
            Variables.instructionsState = WindowState == WindowState.Maximized ? "Maximized" : "Normal";
            // Bounds are saved only from a normal window, so a maximized or minimized window keeps
            // the last normal bounds. A minimized window records its state as "Normal".
            if (WindowState != WindowState.Normal) return;
            Variables.instructionsTop = Top;
            Variables.instructionsLeft = Left;
            Variables.instructionsWidth = Width;
            Variables.instructionsHeight = Height;
        }

        private void ButtonMore_Click(object sender, RoutedEventArgs e) {
            InstructionsMoreMenu more = new InstructionsMoreMenu(this, instruction.InstructionsId, instruction.InstructionsTitle);
            // The documentation window is centered on this one before it is shown, and it is shown
            // modeless.
            Display.CenterDialogCoordinates(this, more);
            more.Show();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void CheckBoxOnTop_Checked(object sender, RoutedEventArgs e) {
            Topmost = true;
        }

        private void CheckBoxOnTop_Unchecked(object sender, RoutedEventArgs e) {
            Topmost = false;
        }

        private void CheckBoxFreeze_Checked(object sender, RoutedEventArgs e) {
            isFrozen = true;
        }

        private void CheckBoxFreeze_Unchecked(object sender, RoutedEventArgs e) {
            isFrozen = false;
        }
    }
}
