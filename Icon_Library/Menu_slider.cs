/*
 * A slider control for one integer setting. The MenuType value selects its label and its min and
 * max from parallel static tables. The knob position and the value are mapped to each other
 * linearly across a track drawn between left and right. A left-button press starts a drag, mouse
 * moves update sliderNum with clamping, and the release raises slider_Up once. Setting MenuType or
 * sliderNum repaints the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    //-------------------------------------------------------------------------
    // Menu_slider: one numeric setting (sliderNum) with its name (MenuType).
    // Dragging the knob changes sliderNum; letting go raises slider_Up.
    //-------------------------------------------------------------------------
    public class Menu_slider : UserControl
    {
        /// <summary>
        /// The enum value indexes names, min and max, so all four must keep the same order.
        /// </summary>
        public enum MenuName { PictureTone, DarkLevel, BrightLevel, Color, CINEMA_DEGREE }
        static readonly string[] names = { "Picture Tone", "Dark Level", "Bright Level", "Color", "Lens Aperture" };
        //--- ranges: envResult's clamp limits; the aperture bands of AppControl.M2Banks.cs ---
        static readonly int[] min = { -16, -7, -7, -50, -15 };
        /// <summary>
        /// The spans (max minus min) are 32, 14, 14, 100 and 15. None is zero, so the divisions in
        /// knobX and moveTo are well defined.
        /// </summary>
        static readonly int[] max = { 16, 7, 7, 50, 0 };

        MenuName menu;
        int num;
        bool drag;

        public event EventHandler slider_Up;

        public MenuName MenuType { get { return menu; } set { menu = value; Invalidate(); } }
        public int sliderNum { get { return num; } set { num = value; Invalidate(); } }
        public int selectIndex { get; set; }

        /// <summary>
        /// The label fills the left 3/8 of the width, and the number takes the last 45 pixels.
        /// </summary>
        int left { get { return Width * 3 / 8; } }
        int right { get { return Width - 45; } }

        int knobX()
        {
            int n = Math.Max(min[(int)menu], Math.Min(max[(int)menu], num));
            // As an example, at width 400 the track runs from 150 to 355. For DarkLevel with num
            // 0, the knob is at 150 + 7*205/14 = 252, using integer division.
            return left + (n - min[(int)menu]) * (right - left) / (max[(int)menu] - min[(int)menu]);
        }

        void moveTo(int x)
        {
            int span = max[(int)menu] - min[(int)menu];
            // This is the inverse of knobX, with rounding. At x = 355 for DarkLevel it gives -7 +
            // round(205*14/205) = 7. Points outside the track are clamped below.
            int n = min[(int)menu] + (int)Math.Round((double)(x - left) * span / (right - left));
            // The setter invalidates, so the knob redraws on every move. Listeners only hear about
            // the change on release.
            sliderNum = Math.Max(min[(int)menu], Math.Min(max[(int)menu], n));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            drag = true;
            moveTo(e.X);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drag) moveTo(e.X);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // drag is set only by a left-button press on this control, so other releases raise
            // nothing.
            if (!drag) return;
            drag = false;
            if (slider_Up != null) slider_Up(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color fore = Enabled ? System.Drawing.Color.LightGray : System.Drawing.Color.DimGray;
            int mid = Height / 2;
            TextRenderer.DrawText(e.Graphics, names[(int)menu], Font, new Rectangle(0, 0, left - 5, Height), fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            using (Pen p = new Pen(fore, 2)) e.Graphics.DrawLine(p, left, mid, right, mid);
            using (SolidBrush b = new SolidBrush(Enabled ? System.Drawing.Color.Orange : System.Drawing.Color.DimGray))
                e.Graphics.FillRectangle(b, knobX() - 3, mid - 7, 7, 14);
            TextRenderer.DrawText(e.Graphics, num.ToString(), Font, new Rectangle(right + 5, 0, Width - right - 5, Height), fore,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
    }
}
