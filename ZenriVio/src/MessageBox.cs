/*
 * Shows the application's own dialog in place of the WPF message box. Every Show overload fills in
 * an empty title or a false yesNo and passes the call to one of two Call methods, with or without
 * a parent window. Each returns true for OK or Yes and false for No.
 */
using M = MMLibD;

using System.Windows;

namespace ZenriVio
{
    /// <summary>
    /// Inside ZenriVio this class is what the bare name MessageBox refers to, instead of the WPF one.
    /// </summary>
    public static class MessageBox
    {
        private const string myClass = "MessageBox";

        public static bool Show(string title, string message, bool yesNo)
        {
            return Call(title, message, yesNo);
        }

        public static bool Show(string title, string message)
        {
            return Call(title, message, false);
        }

        public static bool Show(string message, bool yesNo)
        {
            return Call("", message, yesNo);
        }

        public static bool Show(string message)
        {
            return Call("", message, false);
        }

        public static bool Show(Window parent, string title, string message, bool yesNo)
        {
            return Call(parent, title, message, yesNo);
        }

        public static bool Show(Window parent, string title, string message)
        {
            return Call(parent, title, message, false);
        }

        public static bool Show(Window parent, string message, bool yesNo)
        {
            return Call(parent, "", message, yesNo);
        }

        public static bool Show(Window parent, string message)
        {
            return Call(parent, "", message, false);
        }

        /// <summary>
        /// In silent mode no dialog appears and true is returned, so a yes/no question is answered
        /// Yes without the user.
        /// </summary>
        private static bool Call(string title, string message, bool yesNo)
        {
            if (Variables.runSilentRunDeep)
                return true;

            MessageBoxDialog dialog = new MessageBoxDialog(title, message, yesNo);
            // ShowDialog blocks until the dialog closes. Closing it without a button leaves
            // DialogResult unset, which WPF reports as false.
            return dialog.ShowDialog().Value;
        }

        private static bool Call(Window parent, string title, string message, bool yesNo)
        {
            if (Variables.runSilentRunDeep)
                return true;

            // The parent is passed on so the dialog can center itself over it when loaded.
            MessageBoxDialog dialog = new MessageBoxDialog(parent, title, message, yesNo);
            return dialog.ShowDialog().Value;
        }
    }
}
