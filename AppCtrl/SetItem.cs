/*
 * Lists the colorimeters, opens the one the user picks and moves on to setTarget, or goes back to
 * the top menu through Program.backToTop. The constructor fills sensorList from sensors and
 * selects the sensor already stored in Program.mainCtrl.sensor_type. start_MouseUp closes any open
 * sensor, stores the new choice and opens it; only a successful open leaves the screen. click_flag
 * keeps a second click from acting once the screen has started to leave.
 */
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

        /// <summary>
        /// Set only when the screen is leaving: after a sensor opened, or on Back. A failed open
        /// leaves it false, so start can be pressed again.
        /// </summary>
        bool click_flag;

        private Label Title;
        private PictureBox topLine;
        private Label Wizard;
        private ListBox sensorList;
        private Icon_Library.Switch start;
        private Icon_Library.Switch Back;
        private Label warning_help;

        #region 初期化
        public SetItem()
        {
            InitializeComponent();
            click_flag = false;
            Title.Text = Program.mainCtrl.rm.GetString("str_title_setItem");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_setItem");
            foreach (AppControl.SensorType s in sensors)
            {
                // Items are added in array order, so a list index is also an index into sensors,
                // which start_MouseUp relies on.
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
            // The constructor always selects an item: Math.Max turns the -1 that IndexOf returns
            // for a sensor_type not in sensors into 0.
            Program.mainCtrl.sensor_type = sensors[sensorList.SelectedIndex];
            Program.mainCtrl.initSensor();
            if (!Program.mainCtrl.OkConnectSensor)
            {
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_4"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                return;
            }

            click_flag = true;
            setTarget form = new setTarget();
            // The next screen is shown before this one is hidden and closed, in the same order
            // topMenu.openSetItem uses.
            form.ShowInTaskbar = true;
            form.Visible = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.Close();
        }

        private void Back_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;
            click_flag = true;
            Program.backToTop(this);
        }

        private void Back_MouseEnter(object sender, EventArgs e)
        {
            //ツールチップ表示
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn5");
            // The help text is set on every enter but only shown when onFocusHelp is on. The leave
            // handler checks the same flag.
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
            this.Title = new Label();
            this.topLine = new PictureBox();
            this.Wizard = new Label();
            this.sensorList = new ListBox();
            this.start = new Icon_Library.Switch();
            this.Back = new Icon_Library.Switch();
            this.warning_help = new Label();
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

            this.sensorList.BackColor = Color.Black;
            this.sensorList.Font = new Font("Arial", 14F, FontStyle.Bold);
            this.sensorList.ForeColor = Color.DeepSkyBlue;
            this.sensorList.ItemHeight = 24;
            this.sensorList.Location = new Point(300, 200);
            this.sensorList.Size = new Size(200, 110);

            this.start.Cursor = Cursors.Hand;
            this.start.Language = 0;
            this.start.Location = new Point(657, 540);
            this.start.Size = new Size(113, 35);
            this.start.SwitchType = 3;
            this.start.MouseUp += new MouseEventHandler(this.start_MouseUp);

            this.Back.Cursor = Cursors.Hand;
            this.Back.Language = 0;
            this.Back.Location = new Point(32, 540);
            this.Back.Size = new Size(57, 35);
            this.Back.SwitchType = 2;
            this.Back.MouseEnter += new EventHandler(this.Back_MouseEnter);
            this.Back.MouseLeave += new EventHandler(this.Back_MouseLeave);
            this.Back.MouseUp += new MouseEventHandler(this.Back_MouseUp);

            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = Color.Transparent;
            this.warning_help.Font = new Font("Arial", 10F);
            this.warning_help.ForeColor = Color.FromArgb(224, 224, 224);
            this.warning_help.Location = new Point(185, 551);
            this.warning_help.Visible = false;

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.ClientSize = new Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.start);
            this.Controls.Add(this.sensorList);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SetItem";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
