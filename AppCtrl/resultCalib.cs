/*
 * Draws the before and after calibration charts. The constructor builds every point once: it has
 * Program.mainCtrl convert the two measurement logs with logToPointF and the reference curves with
 * doubleToPointF, all with the same origin and scale constants so that they share one pixel grid.
 * The three Paint handlers then only draw these cached arrays, with index 0 as before and 1 as
 * after throughout. The single button returns to the top menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppCtrl
{
    /// <summary>
    /// Calibration result, opened by doCalib at the end. Three charts show log_before (silver)
    /// and log_after (orange) as logToPointF computes them, over the references doubleToPointF
    /// gives: gamma against the 2.2 line, the six colour patches against the spectral locus and
    /// the Rec.709, DCI and Adobe RGB gamuts, and the grey steps against the colour temperature
    /// targets and the black body curve.
    /// </summary>
    public class resultCalib : Form
    {
        #region declare
        /// <summary>
        /// One origin for all three charts, at the bottom left of each 240 x 240 box. Gamma spans
        /// 220 pixels; x,y from 0 to 0.85 fit the colour space chart; the colour temperature
        /// chart shows x,y from 0.25 (ct_originX/Y) to 0.47.
        /// </summary>
        const float ORG_X = 10F;
        /// <summary>
        /// Screen Y grows downward, so the origin sits near the bottom of each box.
        /// </summary>
        const float ORG_Y = 230F;
        const float SCALE_GM = 220F;
        /// <summary>
        /// As a worked number, x = 0.85 times 260 gives 221 pixels, so the chart ends at pixel 231
        /// of the 240-pixel box.
        /// </summary>
        const float SCALE_CS = 260F;
        /// <summary>
        /// As a worked number, (0.47 - 0.25) times 1000 gives 220 pixels, the same span as the
        /// gamma chart.
        /// </summary>
        const float SCALE_CT = 1000F;

        // [0] before, [1] after
        PointF[][] gamma = { new PointF[9], new PointF[9] };
        PointF[][] cspace = { new PointF[6], new PointF[6] };
        PointF[][] ctemp = { new PointF[8], new PointF[8] };
        /// <summary>
        /// Holds one white point per log, drawn as a dot in the colour space chart.
        /// </summary>
        PointF[] wpoint = new PointF[2];
        /// <summary>
        /// The pen colours also give the brush colours for the legend, the white point dots and the
        /// grey step marks.
        /// </summary>
        Pen[] logPen = { new Pen(Color.Silver, 2), new Pen(Color.FromArgb(240, 154, 0), 2) };

        /// <summary>
        /// Each length equals the count passed to the matching doubleToPointF call in the
        /// constructor.
        /// </summary>
        PointF[] refGamma = new PointF[17];
        PointF[] refCIE = new PointF[81];
        PointF[] refTemp = new PointF[9];
        PointF[] refBlack = new PointF[39];
        /// <summary>
        /// These four arrays share one index (0 Rec.709, 1 DCI, 2 Adobe RGB), so their order must
        /// stay aligned.
        /// </summary>
        AppControl.CalcType[] gamutType = { AppControl.CalcType.REC709, AppControl.CalcType.DCI, AppControl.CalcType.ADOBERGB };
        PointF[][] refGamut = { new PointF[4], new PointF[4], new PointF[4] };
        Color[] gamutColor = { Color.SeaGreen, Color.SteelBlue, Color.MediumPurple };
        string[] gamutName = { "Rec.709", "DCI", "Adobe RGB" };

        bool click_flag;

        private Label Title;
        private PictureBox topLine;
        private Label Wizard;
        private Icon_Library.Switch totop;
        private Label warning_help;
        private PictureBox gammaChart;
        private PictureBox cspaceChart;
        private PictureBox ctempChart;
        #endregion

        #region 初期化
        public resultCalib()
        {
            InitializeComponent();
            click_flag = false;
            Title.Text = Program.mainCtrl.rm.GetString("str_title_resultCalib");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_resultCalib");

            for (int i = 0; i < 2; i++)
            {
                // i == 1 selects the after log. Both logs use the origin and scale constants that
                // the reference curves below use.
                Program.mainCtrl.logToPointF(i == 1, ORG_X, ORG_Y, SCALE_GM, SCALE_CT, SCALE_CS, SCALE_CS,
                    ref gamma[i], ref cspace[i], ref ctemp[i], ref wpoint[i]);
            }
            // The reference points are computed once here. Painting never recomputes them.
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.GAMMA22, 17, SCALE_GM, SCALE_GM, ref refGamma, ORG_X, ORG_Y);
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.CIE_XY, 81, SCALE_CS, SCALE_CS, ref refCIE, ORG_X, ORG_Y);
            for (int i = 0; i < 3; i++)
            {
                Program.mainCtrl.doubleToPointF(gamutType[i], 4, SCALE_CS, SCALE_CS, ref refGamut[i], ORG_X, ORG_Y);
            }
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.COLORTEMP, 9, SCALE_CT, SCALE_CT, ref refTemp, ORG_X, ORG_Y);
            Program.mainCtrl.doubleToPointF(AppControl.CalcType.BLACK_BODY_RADIATION, 39, SCALE_CT, SCALE_CT, ref refBlack, ORG_X, ORG_Y);
        }
        #endregion

        #region Paint
        private void gammaChart_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLines(Pens.DimGray, refGamma);
            for (int i = 0; i < 2; i++)
            {
                e.Graphics.DrawLines(logPen[i], gamma[i]);
                using (Brush b = new SolidBrush(logPen[i].Color))
                    e.Graphics.DrawString(i == 0 ? "Before" : "After", this.Font, b, 15, 10 + 16 * i);
            }
        }

        private void cspaceChart_Paint(object sender, PaintEventArgs e)
        {
            // DrawPolygon closes the shape, which joins the two ends of the spectral locus.
            e.Graphics.DrawPolygon(Pens.DimGray, refCIE);
            // Rows 0 to 2 of a gamut are red, green and blue; row 3 is its white point.
            for (int i = 0; i < 3; i++)
            {
                using (Pen p = new Pen(gamutColor[i]))
                    e.Graphics.DrawPolygon(p, new PointF[] { refGamut[i][0], refGamut[i][1], refGamut[i][2] });
                using (Brush b = new SolidBrush(gamutColor[i]))
                    e.Graphics.DrawString(gamutName[i], this.Font, b, 170, 10 + 16 * i);
            }
            // Patches 0 to 5 are red, green, blue, cyan, magenta and yellow: drawn round the hue
            // circle, with the white point as a dot.
            for (int i = 0; i < 2; i++)
            {
                PointF[] c = cspace[i];
                // The order 0,5,1,3,2,4 gives red, yellow, green, cyan, blue, magenta. Following
                // the hue circle keeps the outline from crossing itself.
                e.Graphics.DrawPolygon(logPen[i], new PointF[] { c[0], c[5], c[1], c[3], c[2], c[4] });
                using (Brush b = new SolidBrush(logPen[i].Color))
                    e.Graphics.FillEllipse(b, wpoint[i].X - 3, wpoint[i].Y - 3, 6, 6);
            }
        }

        private void ctempChart_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLines(Pens.DimGray, refBlack);
            foreach (PointF p in refTemp)
            {
                // The targets are drawn as hollow circles, and the measured steps as filled dots.
                e.Graphics.DrawEllipse(Pens.Gray, p.X - 3, p.Y - 3, 6, 6);
            }
            // Grey steps of one colour lie close together, so each is also marked.
            for (int i = 0; i < 2; i++)
            {
                e.Graphics.DrawLines(logPen[i], ctemp[i]);
                using (Brush b = new SolidBrush(logPen[i].Color))
                    foreach (PointF p in ctemp[i]) e.Graphics.FillEllipse(b, p.X - 3, p.Y - 3, 6, 6);
            }
        }
        #endregion

        #region Form Events
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            // This stops a second click from calling backToTop on a form that is already closing.
            if (click_flag) return;
            click_flag = true;
            Program.backToTop(this);
        }

        private void totop_MouseEnter(object sender, EventArgs e)
        {
            //ツールチップ表示
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn14");
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = true;
        }

        private void totop_MouseLeave(object sender, EventArgs e)
        {
            //ツールチップ非表示
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = false;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// A chart box and the name above it.
        /// </summary>
        private PictureBox addChart(string name, int x, PaintEventHandler paint)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.BackColor = Color.Transparent;
            l.Font = new Font("Arial", 11F, FontStyle.Bold);
            l.ForeColor = Color.Silver;
            l.Location = new Point(x, 125);
            l.Text = name;
            PictureBox b = new PictureBox();
            b.BackColor = Color.FromArgb(24, 24, 24);
            b.Location = new Point(x, 150);
            b.Size = new Size(240, 240);
            b.Paint += paint;
            this.Controls.Add(l);
            this.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// The charts are placed at x 30, 280 and 530, which is 250 pixels apart and leaves a
        /// 10-pixel gap between the boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.Title = new Label();
            this.topLine = new PictureBox();
            this.Wizard = new Label();
            this.totop = new Icon_Library.Switch();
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

            this.gammaChart = addChart("Gamma", 30, this.gammaChart_Paint);
            this.cspaceChart = addChart("Color Space", 280, this.cspaceChart_Paint);
            this.ctempChart = addChart("Color Temperature", 530, this.ctempChart_Paint);

            this.totop.Cursor = Cursors.Hand;
            this.totop.Language = 0;
            this.totop.Location = new Point(32, 540);
            this.totop.Size = new Size(57, 35);
            this.totop.SwitchType = 5;
            this.totop.MouseEnter += new EventHandler(this.totop_MouseEnter);
            this.totop.MouseLeave += new EventHandler(this.totop_MouseLeave);
            this.totop.MouseUp += new MouseEventHandler(this.totop_MouseUp);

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
            this.Controls.Add(this.totop);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "resultCalib";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
