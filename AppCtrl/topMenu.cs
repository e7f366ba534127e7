using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AppCtrl
{
    /// <summary>
    /// Top menu. Calibration connects to the projector and identifies it (PJ_Type, OkVersionKai,
    /// which setTarget, doCalib and envResult branch on), then opens SetItem, or envResult for
    /// environment correction. The other screens show this form again when they end.
    /// </summary>
    public class topMenu : Form
    {
        private delegate void delegateOpenSetItem();

        /// <summary>
        /// Set on a click and cleared when the connect thread has finished, so a second click
        /// meanwhile is ignored.
        /// </summary>
        bool click_flag;
        bool toEnv;

        private Label Title;
        private PictureBox topLine;
        private Label Wizard;
        private Icon_Library.Switch calib;
        private Icon_Library.Switch env;
        private Label loading_label;

        #region 初期化
        public topMenu()
        {
            InitializeComponent();
            click_flag = false;
            Title.Text = Program.mainCtrl.rm.GetString("str_title_topMenu");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_topMenu");
        }
        #endregion

        #region 他スレッド
        /// <summary>
        /// Connects and identifies the projector. getModelType and getVersion wait on the replies,
        /// so this runs off the UI thread.
        /// </summary>
        private void doConnect()
        {
            Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
            if (!Program.mainCtrl.OkNetWork)
            {
                Program.mainCtrl.process_type = AppControl.ProcessType.RE_BOOT;
            }
            else
            {
                Program.mainCtrl.getModelType();
                // getVersion checks the version only for the model getModelType found.
                if (Program.mainCtrl.process_type == AppControl.ProcessType.DO)
                    Program.mainCtrl.getVersion();
            }
            this.Invoke(new delegateOpenSetItem(openSetItem));
        }

        /// <summary>
        /// Opens SetItem when the projector answered. Any other state closes the link and stays
        /// here, so Calibration can be tried again.
        /// </summary>
        private void openSetItem()
        {
            loading_label.Visible = false;
            click_flag = false;
            if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
            {
                Program.mainCtrl.shutDownNetwork();
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                return;
            }
            Form form = toEnv ? (Form)new envResult() : new SetItem();
            // ShowInTaskbar re-creates a shown window (Load runs again) and Mono shows a hidden
            // one again, so it comes first.
            form.ShowInTaskbar = true;
            form.Visible = true;
            this.ShowInTaskbar = false;
            this.Visible = false;
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Both buttons connect and identify the projector; env goes on to envResult.
        /// </summary>
        private void route_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;
            click_flag = true;
            toEnv = sender == env;
            loading_label.Visible = true;
            Thread connectThread = new Thread(new ThreadStart(this.doConnect));
            connectThread.IsBackground = true;
            connectThread.Start();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.Title = new Label();
            this.topLine = new PictureBox();
            this.Wizard = new Label();
            this.calib = new Icon_Library.Switch();
            this.env = new Icon_Library.Switch();
            this.loading_label = new Label();
            this.SuspendLayout();

            this.Title.AutoSize = true;
            this.Title.BackColor = Color.Transparent;
            this.Title.Font = new Font("Arial", 19F);
            this.Title.ForeColor = Color.WhiteSmoke;
            this.Title.Location = new Point(15, 20);

            this.topLine.BackColor = Color.LightGray;
            this.topLine.Location = new Point(0, 60);
            this.topLine.Size = new Size(800, 1);

            this.Wizard.AutoSize = true;
            this.Wizard.BackColor = Color.Transparent;
            this.Wizard.Font = new Font("Arial", 10F);
            this.Wizard.ForeColor = Color.Gainsboro;
            this.Wizard.Location = new Point(20, 70);
            this.Wizard.MaximumSize = new Size(760, 0);

            // SwitchType 0 is Calibration, 1 Environment correction.
            this.calib.Cursor = Cursors.Hand;
            this.calib.Language = 0;
            this.calib.Location = new Point(250, 230);
            this.calib.Size = new Size(300, 60);
            this.calib.SwitchType = 0;
            this.calib.MouseUp += new MouseEventHandler(this.route_MouseUp);

            this.env.Cursor = Cursors.Hand;
            this.env.Language = 0;
            this.env.Location = new Point(250, 330);
            this.env.Size = new Size(300, 60);
            this.env.SwitchType = 1;
            this.env.MouseUp += new MouseEventHandler(this.route_MouseUp);

            this.loading_label.BorderStyle = BorderStyle.FixedSingle;
            this.loading_label.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.loading_label.ForeColor = Color.FromArgb(224, 224, 224);
            this.loading_label.Location = new Point(310, 450);
            this.loading_label.Size = new Size(180, 50);
            this.loading_label.Text = "Loading . . .";
            this.loading_label.TextAlign = ContentAlignment.MiddleCenter;
            this.loading_label.Visible = false;

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.loading_label);
            this.Controls.Add(this.env);
            this.Controls.Add(this.calib);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            // Unlike the other screens it keeps its frame: closing it ends the program.
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "topMenu";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
