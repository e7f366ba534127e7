using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AppCtrl
{
    /// <summary>
    /// Top menu. Calibration connects to the projector and identifies it (PJ_Type, OkVersionKai,
    /// which setTarget and doCalib branch on), then opens SetItem. Environment correction opens
    /// envResult, which connects on its own. The other screens show this form again when they end.
    /// </summary>
    public class topMenu : Form
    {
        private delegate void delegateOpenSetItem();

        /// <summary>
        /// Set on a Calibration click and cleared when the connect thread has finished, so a
        /// second click meanwhile is ignored.
        /// </summary>
        bool click_flag;
        Thread connectThread;

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.Label Wizard;
        private Icon_Library.Switch calib;
        private Icon_Library.Switch env;
        private System.Windows.Forms.Label loading_label;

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
            SetItem form = new SetItem();
            form.Visible = true;
            form.ShowInTaskbar = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
        }
        #endregion

        #region Form Events
        private void calib_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;
            click_flag = true;
            loading_label.Visible = true;
            connectThread = new Thread(new ThreadStart(this.doConnect));
            connectThread.IsBackground = true;
            connectThread.Start();
        }

        private void env_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;
            envResult form = new envResult();
            form.Visible = true;
            form.ShowInTaskbar = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Wizard = new System.Windows.Forms.Label();
            this.calib = new Icon_Library.Switch();
            this.env = new Icon_Library.Switch();
            this.loading_label = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.Title.AutoSize = true;
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.Font = new System.Drawing.Font("Arial", 19F);
            this.Title.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Title.Location = new System.Drawing.Point(15, 20);

            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Size = new System.Drawing.Size(800, 1);

            this.Wizard.AutoSize = true;
            this.Wizard.BackColor = System.Drawing.Color.Transparent;
            this.Wizard.Font = new System.Drawing.Font("Arial", 10F);
            this.Wizard.ForeColor = System.Drawing.Color.Gainsboro;
            this.Wizard.Location = new System.Drawing.Point(20, 70);
            this.Wizard.MaximumSize = new System.Drawing.Size(760, 0);

            // SwitchType 0 is Calibration, 1 Environment correction.
            this.calib.Cursor = System.Windows.Forms.Cursors.Hand;
            this.calib.Language = 0;
            this.calib.Location = new System.Drawing.Point(250, 230);
            this.calib.Size = new System.Drawing.Size(300, 60);
            this.calib.SwitchType = 0;
            this.calib.MouseUp += new System.Windows.Forms.MouseEventHandler(this.calib_MouseUp);

            this.env.Cursor = System.Windows.Forms.Cursors.Hand;
            this.env.Language = 0;
            this.env.Location = new System.Drawing.Point(250, 330);
            this.env.Size = new System.Drawing.Size(300, 60);
            this.env.SwitchType = 1;
            this.env.MouseUp += new System.Windows.Forms.MouseEventHandler(this.env_MouseUp);

            this.loading_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.loading_label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.loading_label.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.loading_label.Location = new System.Drawing.Point(310, 450);
            this.loading_label.Size = new System.Drawing.Size(180, 50);
            this.loading_label.Text = "Loading . . .";
            this.loading_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.loading_label.Visible = false;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.loading_label);
            this.Controls.Add(this.env);
            this.Controls.Add(this.calib);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            // Unlike the other screens it keeps its frame: closing it ends the program.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "topMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
