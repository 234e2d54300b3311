/*
 * Static entry points for menu commands, each taking the parent window. About and LicenseAgreement
 * show modal dialogs centered on that parent. ContactDalraDor, DalraDorWebsite and one branch of
 * LicenseAgreement open a web page through Browser.Start. The remaining methods have empty bodies,
 * so they return without any effect.
 */
using MMLibL;
using System.Windows;

namespace ZenriVio
{
    public static class Menu
    {
        private const string myClass = "Menu";

        public static void About(Window parent, MMLibD.AboutBoxModel model)
        {
            AboutBoxDialog ad = new AboutBoxDialog(parent, model);
            // Centering has to happen before ShowDialog, because ShowDialog blocks until the user
            // closes the dialog.
            Display.CenterDialogCoordinates(parent, ad);
            ad.ShowDialog();
        }

        public static void ContactDalraDor(Window parent)
        {
            Browser.Start("https://vendor.example/Home/Contact");
        }

        public static void ExperienceImprovement(Window parent)
        {
        }

        public static void Help(Window parent)
        {
        }

        public static void LearningCenter(Window parent)
        {
        }

        public static void Legal(Window parent)
        {
        }

        public static void LicenseAgreement(Window parent)
        {
            // The dialog is built before the check, so its constructor has already run by the time
            // LicenseReadOK is read.
            LicenseAgreementDialog ad = new LicenseAgreementDialog(parent);

            // When LicenseReadOK is false, a web page opens instead and the dialog is never shown.
            if (!ad.LicenseReadOK)
            {
                Browser.Start("https://vendor.example");
            }
            else
            {
                Display.CenterDialogCoordinates(parent, ad);
                ad.ShowDialog();
            }
        }

        public static void DalraDorWebsite(Window parent)
        {
            Browser.Start("https://vendor.example");
        }

        public static void MessagePrefer(Window parent)
        {
        }

        public static void Messages(Window parent)
        {
        }

        public static void News(Window parent)
        {
        }

        public static void Preferences(Window parent)
        {
        }

        public static void Privacy(Window parent)
        {
        }

        public static void ReportProblem(Window parent)
        {
        }

        public static void Support(Window parent)
        {
        }

        public static void System(Window parent)
        {
        }

        public static void Updates(Window parent)
        {
        }
    }
}
