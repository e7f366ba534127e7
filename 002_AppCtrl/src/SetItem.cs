using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppCtrl
{
    /// <summary>
    /// Item menu between the top menu and setTarget. The user picks the colorimeter, which
    /// becomes AppControl.sensor_type and is opened here; doCalib then measures through it.
    /// </summary>
    public class SetItem : Form
    {
        /// <summary>
        /// The colorimeters initSensor can open, in the order of sensorList.
        /// </summary>
        AppControl.SensorType[] sensors = {
            AppControl.SensorType.SPYDER4, AppControl.SensorType.SPYDER5,
            AppControl.SensorType.SPYDERX, AppControl.SensorType.I1PRO };

        bool click_flag;

        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.Label Wizard;
        private System.Windows.Forms.ListBox sensorList;
        private Icon_Library.Switch start;
        private Icon_Library.Switch Back;
        private System.Windows.Forms.Label warning_help;

        #region 初期化
        public SetItem()
        {
            InitializeComponent();
            click_flag = false;
            Title.Text = Program.mainCtrl.rm.GetString("str_title_SetItem");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_SetItem");
            foreach (AppControl.SensorType s in sensors)
            {
                sensorList.Items.Add(s.ToString());
            }
            // Coming back from setTarget, the sensor picked before is selected again.
            sensorList.SelectedIndex = Math.Max(0, Array.IndexOf(sensors, Program.mainCtrl.sensor_type));
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Opens the picked colorimeter and goes on to setTarget. A sensor that does not open
        /// leaves the user here to pick again.
        /// </summary>
        private void start_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;

            // initSensor opens nothing while a sensor is connected, so the one in use is closed
            // first.
            if (Program.mainCtrl.OkConnectSensor)
            {
                Program.mainCtrl.shutDownSensor();
            }
            Program.mainCtrl.sensor_type = sensors[sensorList.SelectedIndex];
            Program.mainCtrl.initSensor();
            if (!Program.mainCtrl.OkConnectSensor)
            {
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                return;
            }

            click_flag = true;
            setTarget form = new setTarget();
            form.Visible = true;
            form.ShowInTaskbar = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.Close();
        }

        private void Back_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;
            click_flag = true;

            if (Program.mainCtrl.OkNetWork)
            {
                Program.mainCtrl.shutDownNetwork();
            }
            if (Program.mainCtrl.OkConnectSensor)
            {
                Program.mainCtrl.shutDownSensor();
            }
            Program.mainCtrl.focusForm = 0;
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.Close();
        }

        private void Back_MouseEnter(object sender, EventArgs e)
        {
            //ツールチップ表示
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn5");
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = true;
        }

        private void Back_MouseLeave(object sender, EventArgs e)
        {
            //ツールチップ非表示
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = false;
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.Title = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Wizard = new System.Windows.Forms.Label();
            this.sensorList = new System.Windows.Forms.ListBox();
            this.start = new Icon_Library.Switch();
            this.Back = new Icon_Library.Switch();
            this.warning_help = new System.Windows.Forms.Label();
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

            this.sensorList.BackColor = System.Drawing.Color.Black;
            this.sensorList.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.sensorList.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.sensorList.ItemHeight = 24;
            this.sensorList.Location = new System.Drawing.Point(300, 200);
            this.sensorList.Size = new System.Drawing.Size(200, 110);

            this.start.Cursor = System.Windows.Forms.Cursors.Hand;
            this.start.Language = 0;
            this.start.Location = new System.Drawing.Point(657, 540);
            this.start.Size = new System.Drawing.Size(113, 35);
            this.start.SwitchType = 3;
            this.start.MouseUp += new System.Windows.Forms.MouseEventHandler(this.start_MouseUp);

            this.Back.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Back.Language = 0;
            this.Back.Location = new System.Drawing.Point(32, 540);
            this.Back.Size = new System.Drawing.Size(57, 35);
            this.Back.SwitchType = 2;
            this.Back.MouseEnter += new System.EventHandler(this.Back_MouseEnter);
            this.Back.MouseLeave += new System.EventHandler(this.Back_MouseLeave);
            this.Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Back_MouseUp);

            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = System.Drawing.Color.Transparent;
            this.warning_help.Font = new System.Drawing.Font("Arial", 10F);
            this.warning_help.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.warning_help.Location = new System.Drawing.Point(185, 551);
            this.warning_help.Visible = false;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.start);
            this.Controls.Add(this.sensorList);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SetItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
