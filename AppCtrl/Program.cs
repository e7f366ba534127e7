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

        /// <summary>
        /// Closes the link and the sensor, shows the top menu again and closes the screen.
        /// </summary>
        public static void backToTop(Form from)
        {
            if (mainCtrl.OkNetWork)
            {
                mainCtrl.shutDownNetwork();
            }
            if (mainCtrl.OkConnectSensor)
            {
                mainCtrl.shutDownSensor();
            }
            mainCtrl.focusForm = 0;
            topMenu.Visible = true;
            topMenu.ShowInTaskbar = true;
            from.Visible = false;
            from.ShowInTaskbar = false;
            from.Close();
        }
    }
}
