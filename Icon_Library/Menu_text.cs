/*
 * A settings row that shows a fixed label, chosen by MenuType, beside a framed box holding
 * WindowText. Setting either property repaints the row. A double-click raises textBase_DClk, and
 * focus changes raise onFocus and offFocus. A mouse press takes focus, so clicking a row fires
 * those focus events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    //-------------------------------------------------------------------------
    // Menu_text: one setting row, its name (MenuType) and its current value
    // (WindowText). A double-click raises textBase_DClk so the screen opens its list.
    //-------------------------------------------------------------------------
    public class Menu_text : UserControl
    {
        /// <summary>
        /// The enum value indexes names, so both must keep the same order.
        /// </summary>
        public enum MenuName { PICTURE_MODE, COLOR_PROF, COLOR_TEMP, GAMMAMODE, GAMMAMODE_HDR, CM_DRIVE,
            LAMP_POWER, CINEMA_FILTER, GAMMACAL, CONTENTS_ALLBIT, CONTENTS_ONLYSDR }
        static readonly string[] names = { "Picture Mode", "Color Profile", "Color Temp.", "Gamma", "Gamma (HDR)",
            "C.M.D.", "Lamp Power", "Cinema Filter", "Gamma Calib.", "All Contents", "Content Type" };

        MenuName menu;
        string winText;

        public event EventHandler textBase_DClk;
        public event EventHandler onFocus;
        public event EventHandler offFocus;

        public MenuName MenuType { get { return menu; } set { menu = value; Invalidate(); } }
        public string WindowText { get { return winText; } set { winText = value; Invalidate(); } }
        public int selectIndex { get; set; }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (textBase_DClk != null) textBase_DClk(this, e);
        }
        /// <summary>
        /// Taking focus on a press makes a click raise Enter, and therefore onFocus, on this row
        /// and Leave on the previous row.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) { Focus(); base.OnMouseDown(e); }
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); if (onFocus != null) onFocus(this, e); }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); if (offFocus != null) offFocus(this, e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color fore = Enabled ? Color.LightGray : Color.DimGray;
            // The label takes the left half and the value box takes the right half.
            int half = Width / 2;
            TextRenderer.DrawText(e.Graphics, names[(int)menu], Font, new Rectangle(0, 0, half, Height), fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            // A one-pixel pen draws Width+1 by Height+1 pixels, so the 1-pixel reduction keeps the
            // right and bottom edges inside the control.
            Rectangle box = new Rectangle(half, 0, Width - half - 1, Height - 1);
            using (Pen p = new Pen(fore)) e.Graphics.DrawRectangle(p, box);
            TextRenderer.DrawText(e.Graphics, winText, Font, box, Enabled ? Color.White : Color.DimGray,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
