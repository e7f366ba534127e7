using System;
using System.Windows.Forms;

namespace AppCtrl
{
    /// <summary>
    /// Start of the program. mainCtrl is the one controller every screen reaches; topMenu is the
    /// main form, hidden while another screen is open. Closing it ends the program.
    /// </summary>
    public static class Program
    {
        public static AppControl mainCtrl;
        public static topMenu topMenu;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Reads the settings file and picks the language resources.
            mainCtrl = new AppControl();
            topMenu = new topMenu();
            Application.Run(topMenu);

            mainCtrl.saveInitParameter();
        }
    }
}
