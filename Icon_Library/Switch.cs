/*
 * Draws a button-like control by hand: OnPaint fills and outlines the client area and centres a
 * caption picked from SwitchType and Language. The property setters and changeImageType each call
 * Invalidate, so every change repaints. The mouse enter and leave handlers flip the image state,
 * which picks the colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Icon_Library
{
    //-------------------------------------------------------------------------
    // Switch: a button. The caption follows SwitchType and Language (0 English,
    // 1 Japanese); the look follows ImageType (SW_UPON while the pointer is on it).
    //-------------------------------------------------------------------------
    public class Switch : UserControl
    {
        public enum ImageType { NORMAL, SW_UPON }

        int swType;
        int lang;
        ImageType image = ImageType.NORMAL;

        /// <summary>
        /// Setting either property queues a repaint, so the caption shown always follows the latest
        /// values.
        /// </summary>
        public int SwitchType { get { return swType; } set { swType = value; Invalidate(); } }
        public int Language { get { return lang; } set { lang = value; Invalidate(); } }

        public void changeImageType(ImageType type)
        {
            image = type;
            Invalidate();
        }

        /// <summary>
        /// Both handlers go through changeImageType, so the hover state and its repaint change
        /// together.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) { changeImageType(ImageType.SW_UPON); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { changeImageType(ImageType.NORMAL); base.OnMouseLeave(e); }

        //--- 0 Calibration, 1 Environment, 2 Back, 3/7 Start, 5 Top, 6 Stop, 16 Cancel, 17 OK ---
        string caption()
        {
            // Only a Language of exactly 1 picks the second caption of each pair; 0 and every
            // other value give English.
            bool ja = (lang == 1);
            switch (swType)
            {
                case 0: return ja ? "キャリブレーション" : "Calibration";
                case 1: return ja ? "環境光補正" : "Environment";
                case 2: return ja ? "戻る" : "Back";
                case 3: case 7: return ja ? "スタート" : "Start";
                case 5: return ja ? "トップ" : "Top";
                case 6: return ja ? "ストップ" : "Stop";
                case 16: return ja ? "キャンセル" : "Cancel";
                case 17: return "OK";
            }
            // Values with no case, such as 4 or 8 to 15, give an empty caption, so the button
            // paints with no text.
            return "";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            bool on = (image == ImageType.SW_UPON);
            // Width - 1 and Height - 1 keep the outline's right and bottom edges inside the
            // control: a 100x30 control is outlined from (0,0) to (99,29).
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            using (SolidBrush b = new SolidBrush(on ? Color.DimGray : Color.FromArgb(48, 48, 48)))
                e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawRectangle(on ? Pens.White : Pens.Gray, r);
            TextRenderer.DrawText(e.Graphics, caption(), Font, r, on ? Color.White : Color.Silver,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
