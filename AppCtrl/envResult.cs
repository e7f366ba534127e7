/*
 * Shows the outcome of an ambient-light (flare) measurement and lets the user apply or withdraw
 * the resulting picture offsets on the projector. On load it gets the flare level and four offsets
 * from Program.mainCtrl.calcEnvParam and displays them, then a worker thread reads the current
 * settings into envOriginParam and shows them on read-only sliders. The OK/Cancel button toggles
 * onCalc, computes offset-applied values into envCalcParam, and starts a second worker that sends
 * either set in five setEnvParam calls. Choosing a picture mode from the pop-up list writes
 * envOriginParam and reads the values again. The workers reach the controls only through Invoke,
 * and click_flag keeps a second action from starting while one is running.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace AppCtrl
{
    /// <summary>
    /// Full-screen result form with no border. Its state lives partly in these fields and partly in
    /// the shared envOriginParam and envCalcParam objects on Program.mainCtrl.
    /// </summary>
    public class envResult : Form
    {

        #region delegate
        /// <summary>
        /// Delegate types that let the worker threads call the UI methods through Control.Invoke.
        /// Invoke blocks until each call has run on the UI thread, so the steps of a worker happen
        /// in the order they are written.
        /// </summary>
        private delegate void delegateGetOSDVal(bool sw);
        private delegate void delegateSetOSDVal(bool sw);

        private delegate void delegateOnEnabled(bool sw);

        private delegate void delegateSwLoading(bool sw);
        private delegate void delegateSwOK_Cancel();

        private delegate void delegateShowMessage();
        #endregion

        #region declare
        /// <summary>
        /// Position and size of the picture-mode pop-up list. The height is LIST_SIZEOFF per item.
        /// For example, 12 items give 15 × 12 = 180 pixels, which matches the list's ItemHeight of
        /// 15.
        /// </summary>
        const int LIST_LOCATE1X = 690;
        const int LIST_LOCATE1Y = 250;
        const int LIST_SIZEX = 75;
        const int LIST_SIZEOFF = 15;


        /// <summary>
        /// Inclusive ranges that offsetEnvParam clamps each sum to. For example, a picture tone
        /// origin of 14 plus an offset of 5 gives 19, which is stored as 16. A color sum of -60 is
        /// stored as -50.
        /// </summary>
        const short PT_LIMITP = 16;
        const short PT_LIMITM = -16;
        const short DL_LIMITP = 7;
        const short DL_LIMITM = -7;
        const short BL_LIMITP = 7;
        const short BL_LIMITM = -7;
        const short CL_LIMITP = 50;
        const short CL_LIMITM = -50;

        /// <summary>
        /// False while the origin values are in effect, true while the offset values are.
        /// OK_CANCEL_MouseUp flips it. It picks the button image in swOKCancel, the help text on
        /// hover, and which parameter set doSetEnvParam shows and sends.
        /// </summary>
        bool onCalc;
        /// <summary>
        /// Offsets from calcEnvParam, filled once in envResult_Load. offsetEnvParam adds them to
        /// the origin values.
        /// </summary>
        short offset_pt_val;
        short offset_dl_val;
        short offset_bl_val;
        short offset_cl_val;
        /// <summary>
        /// Flare as a fraction. Load multiplies it by 100 for display.
        /// </summary>
        double flare_val;
        /// <summary>
        /// Origin values parsed from envOriginParam. They are written only when setOSDVal runs with
        /// false, so showing the calculated set never replaces them. offsetEnvParam depends on them
        /// already being read.
        /// </summary>
        short ptOriginVal;
        short dlOriginVal;
        short blOriginVal;
        short clOriginVal;

        /// <summary>
        /// Set by a click on OK/Cancel or the top button, and cleared by the worker when its
        /// sequence completes. While it is set, further clicks on those buttons are ignored.
        /// </summary>
        bool click_flag;

        /// <summary>
        /// The workers are kept in fields so that envResult_FormClosing can abort them if the
        /// screen closes mid-operation.
        /// </summary>
        Thread getEnvParamThread;
        Thread setEnvParamThread;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.PictureBox topLine;
        private System.Windows.Forms.Label Wizard;
        private Icon_Library.Switch totop;
        private System.Windows.Forms.PictureBox help_icon;
        private System.Windows.Forms.Label warning_help;
        private Icon_Library.Switch OK_CANCEL;
        private System.Windows.Forms.Label env_flare_name;
        private System.Windows.Forms.Label pt_offset_name;
        private System.Windows.Forms.Label dl_offset_name;
        private System.Windows.Forms.Label bl_offset_name;
        private System.Windows.Forms.Label color_offset_name;
        private Icon_Library.Menu_slider sldr_darkLevel;
        private Icon_Library.Menu_slider sldr_brightLevel;
        private Icon_Library.Menu_slider sldr_color;
        private Icon_Library.Menu_slider sldr_pictureToneW;
        private Icon_Library.Menu_text pictureMode;
        private System.Windows.Forms.Label offset_pt;
        private System.Windows.Forms.Label offset_dl;
        private System.Windows.Forms.Label offset_bl;
        private System.Windows.Forms.Label offset_cl;
        private System.Windows.Forms.Label flare_level;
        private System.Windows.Forms.PictureBox er_line2;
        private System.Windows.Forms.Label offset_name;
        private System.Windows.Forms.ListBox menuList;
        private System.Windows.Forms.Label loading_label;

        /// <summary>
        /// Two-byte picture-mode codes. They are the same two-character strings that setOSDVal's
        /// switch compares after ASCII decoding. getOSDVal and menuList_SelectedIndexChanged store
        /// these arrays directly into the shared parameter objects.
        /// </summary>
        byte[] param00 = { 0x30, 0x30 }; //"Film"
        byte[] param01 = { 0x30, 0x31 }; //"Cinema"
        byte[] param02 = { 0x30, 0x32 }; //"Animation"
        byte[] param03 = { 0x30, 0x33 }; //"Natural
        byte[] param04 = { 0x30, 0x34 }; //"Stage
        byte[] param05 = { 0x30, 0x35 }; //"-"
        byte[] param06 = { 0x30, 0x36 }; //"THX"
        byte[] param07 = { 0x30, 0x37 }; //"isf-Day"
        byte[] param08 = { 0x30, 0x38 }; //"isf-Night"
        byte[] param09 = { 0x30, 0x39 }; //"THX-Bright"
        byte[] param0A = { 0x30, 0x41 }; //"THX-Dark"
        byte[] param0B = { 0x30, 0x42 }; //"3D"
        byte[] param0C = { 0x30, 0x43 }; //"User1"
        byte[] param0D = { 0x30, 0x44 }; //"User2"
        byte[] param0E = { 0x30, 0x45 }; //"User3"
        byte[] param0F = { 0x30, 0x46 }; //"User4"
        byte[] param10 = { 0x31, 0x30 }; //"User5"
        byte[] param11 = { 0x31, 0x31 }; //"User6"
        byte[] param12 = { 0x31, 0x32 }; //"Photo"
        byte[] param13 = { 0x31, 0x33 }; //"HDR"
        byte[] param14 = { 0x31, 0x34 }; //"HLG"
        byte[] param15 = { 0x31, 0x35 }; //"HDR10"
        byte[] param0 = { 0x30 };
        byte[] param1 = { 0x31 };
        byte[] param2 = { 0x32 };
        byte[] param3 = { 0x33 };
        byte[] param4 = { 0x34 };
        byte[] param5 = { 0x35 };
        byte[] param6 = { 0x36 };
        byte[] param7 = { 0x37 };
        byte[] param8 = { 0x38 };
        byte[] param9 = { 0x39 };
        byte[] paramA = { 0x41 };
        byte[] paramB = { 0x42 };
        byte[] paramC = { 0x43 };
        byte[] paramD = { 0x44 };
        byte[] paramE = { 0x45 };
        byte[] paramF = { 0x46 };

        #endregion

        #region 初期化
        /// <summary>
        /// InitializeComponent must run first, because the localized texts from mainCtrl.rm are
        /// written into the labels it creates. The flags start false, so the origin values are in
        /// effect and clicks are accepted.
        /// </summary>
        public envResult()
        {
            InitializeComponent();
            onCalc = false;
            click_flag = false;
            Title.Text = Program.mainCtrl.rm.GetString("str_title_envResult");
            Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_envResult");
            env_flare_name.Text = Program.mainCtrl.rm.GetString("str_envResult_0");
            pt_offset_name.Text = Program.mainCtrl.rm.GetString("str_envResult_1");
            dl_offset_name.Text = Program.mainCtrl.rm.GetString("str_envResult_2");
            bl_offset_name.Text = Program.mainCtrl.rm.GetString("str_envResult_3");
            color_offset_name.Text = Program.mainCtrl.rm.GetString("str_envResult_4");
            offset_name.Text = Program.mainCtrl.rm.GetString("str_envResult_5");

        }
        #endregion

        #region 個別メソッド
        /// <summary>
        /// OSD値操作可否の切替え
        /// </summary>
        /// <param name="sw">操作可(true) or 操作不可(false)</param>
        private void onEnabled(bool sw)
        {
            // In both branches all four sliders stay disabled, so they only display values. When
            // true, only the mode selector and the OK/Cancel button accept input.
            if (sw == true)
            {
                pictureMode.Enabled = true;
                sldr_pictureToneW.Enabled = false;
                sldr_darkLevel.Enabled = false;
                sldr_brightLevel.Enabled = false;
                sldr_color.Enabled = false;
                OK_CANCEL.Enabled = true;
                this.Invalidate();
            }
            else
            {
                pictureMode.Enabled = false;
                sldr_pictureToneW.Enabled = false;
                sldr_darkLevel.Enabled = false;
                sldr_brightLevel.Enabled = false;
                sldr_color.Enabled = false;
                OK_CANCEL.Enabled = false;

            }

        }
        /// <summary>
        /// Loading Mark表示切替
        /// </summary>
        /// <param name="sw">true:表示</param>
        private void swLoadingLabel(bool sw)
        {
            // Shows or hides the "Loading" box that covers the controls while a worker is talking
            // to the projector.
            if (sw)
            {
                loading_label.Visible = true;
            }
            else
            {
                loading_label.Visible = false;
            }
        }
        /// <summary>
        /// ボタン画像、ツールチップ切替
        /// </summary>
        private void swOKCancel()
        {
            // Type 17 is the designer's initial type, used while the origin values are active.
            // Type 16 is used once the offsets have been applied. changeImageType then redraws the
            // button for the new type.
            if (onCalc == false)
            {
                OK_CANCEL.SwitchType = 17;
            }
            else
            {
                OK_CANCEL.SwitchType = 16;
            }

            //画像変更
            OK_CANCEL.changeImageType(Icon_Library.Switch.ImageType.SW_UPON);
        }
        /// <summary>
        /// OSD値表示
        /// </summary>
        private void setOSDVal(bool sw)
        {
            // Shows one parameter set on the controls. false reads envOriginParam and true reads
            // envCalcParam. A null field becomes an empty string, so its mode falls to "-" and its
            // slider shows 0.
            string picMode;
            string picTone;
            string darkLevel;
            string brightLevel;
            string color;

            #region 値のdecode, 画像表示

            if (sw == false)
            {
                if (Program.mainCtrl.envOriginParam.pictureMode != null)
                {
                    picMode = Encoding.ASCII.GetString(Program.mainCtrl.envOriginParam.pictureMode);
                }
                else
                {
                    picMode = "";
                }
                if (Program.mainCtrl.envOriginParam.pictureTone != null)
                {
                    picTone = Encoding.ASCII.GetString(Program.mainCtrl.envOriginParam.pictureTone);
                }
                else
                {
                    picTone = "";
                }
                if (Program.mainCtrl.envOriginParam.darkLevel != null)
                {
                    darkLevel = Encoding.ASCII.GetString(Program.mainCtrl.envOriginParam.darkLevel);
                }
                else
                {
                    darkLevel = "";
                }
                if (Program.mainCtrl.envOriginParam.brightLevel != null)
                {
                    brightLevel = Encoding.ASCII.GetString(Program.mainCtrl.envOriginParam.brightLevel);
                }
                else
                {
                    brightLevel = "";
                }
                if (Program.mainCtrl.envOriginParam.color != null)
                {
                    color = Encoding.ASCII.GetString(Program.mainCtrl.envOriginParam.color);
                }
                else
                {
                    color = "";
                }
            }

            else
            {
                if (Program.mainCtrl.envCalcParam.pictureMode != null)
                {
                    picMode = Encoding.ASCII.GetString(Program.mainCtrl.envCalcParam.pictureMode);
                }
                else
                {
                    picMode = "";
                }
                if (Program.mainCtrl.envCalcParam.pictureTone != null)
                {
                    picTone = Encoding.ASCII.GetString(Program.mainCtrl.envCalcParam.pictureTone);
                }
                else
                {
                    picTone = "";
                }
                if (Program.mainCtrl.envCalcParam.darkLevel != null)
                {
                    darkLevel = Encoding.ASCII.GetString(Program.mainCtrl.envCalcParam.darkLevel);
                }
                else
                {
                    darkLevel = "";
                }
                if (Program.mainCtrl.envCalcParam.brightLevel != null)
                {
                    brightLevel = Encoding.ASCII.GetString(Program.mainCtrl.envCalcParam.brightLevel);
                }
                else
                {
                    brightLevel = "";
                }
                if (Program.mainCtrl.envCalcParam.color != null)
                {
                    color = Encoding.ASCII.GetString(Program.mainCtrl.envCalcParam.color);
                }
                else
                {
                    color = "";
                }
            }

            // Maps the two-character mode code to its display label. Codes "04" and "0B" depend on
            // PJ_Type. For a type that no "0B" branch lists, the final break leaves WindowText as
            // it was. Codes "13", "15" and any unknown code show "-".
            switch (picMode)
            {
                case "00": pictureMode.WindowText = "Film"; break;
                case "01": pictureMode.WindowText = "Cinema"; break;
                case "02": pictureMode.WindowText = "Animation"; break;
                case "03": pictureMode.WindowText = "Natural"; break;
                case "04":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        pictureMode.WindowText = "HDR"; break;
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        pictureMode.WindowText = "HDR10"; break;
                    }
                    else
                    {
                        pictureMode.WindowText = "Stage"; break;
                    }

                case "05": pictureMode.WindowText = "-"; break;
                case "06": pictureMode.WindowText = "THX"; break;
                case "07": pictureMode.WindowText = "-"; break;
                case "08": pictureMode.WindowText = "-"; break;
                case "09": pictureMode.WindowText = "-"; break;
                case "0A": pictureMode.WindowText = "-"; break;
                case "0B":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    { pictureMode.WindowText = "3D"; break; }
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                    { pictureMode.WindowText = "4K 50/60p"; break; }
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    { pictureMode.WindowText = "-"; break; }
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7
                        || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5
                        )
                    { pictureMode.WindowText = "-"; break; }
                    break;
                case "0C": pictureMode.WindowText = "User1"; break;
                case "0D": pictureMode.WindowText = "User2"; break;
                case "0E": pictureMode.WindowText = "User3"; break;
                case "0F": pictureMode.WindowText = "User4"; break;
                case "10": pictureMode.WindowText = "User5"; break;
                case "11": pictureMode.WindowText = "User6"; break;
                case "12": pictureMode.WindowText = "Photo"; break;
                case "14":
                    pictureMode.WindowText = "HLG"; break;
                
                default: pictureMode.WindowText = "-"; break;
            }


            // Each value is four hex digits in two's complement. For example, "0003" parses to 3
            // and "FFFE" to -2. Text that fails to parse, including the empty string from a null
            // field, sets the slider to 0, and the origin to 0 when sw is false.
            short val;
            if (Int16.TryParse(picTone, System.Globalization.NumberStyles.HexNumber, null, out val))
            {
                sldr_pictureToneW.sliderNum = (int)val; //実際はここでOSDの値をセット
                if (sw == false) ptOriginVal = val;
            }
            else
            {
                sldr_pictureToneW.sliderNum = 0;
                if (sw == false) ptOriginVal = 0;
            }

            if (Int16.TryParse(darkLevel, System.Globalization.NumberStyles.HexNumber, null, out val))
            {
                sldr_darkLevel.sliderNum = (int)val;
                if (sw == false) dlOriginVal = val;
            }
            else
            {
                sldr_darkLevel.sliderNum = 0;
                if (sw == false) dlOriginVal = 0;
            }

            if (Int16.TryParse(brightLevel, System.Globalization.NumberStyles.HexNumber, null, out val))
            {
                sldr_brightLevel.sliderNum = (int)val;
                if (sw == false) blOriginVal = val;
            }
            else
            {
                sldr_brightLevel.sliderNum = 0;
                if (sw == false) blOriginVal = 0;
            }

            if (Int16.TryParse(color, System.Globalization.NumberStyles.HexNumber, null, out val))
            {
                sldr_color.sliderNum = (int)val;
                if (sw == false) clOriginVal = val;
            }
            else
            {
                sldr_color.sliderNum = 0;
                if (sw == false) clOriginVal = 0;
            }

            #endregion

        }
        /// <summary>
        /// OSD値取得
        /// </summary>
        private void getOSDVal(bool sw)
        {
            #region create Param

            // Converts the displayed mode label back to its code for the set chosen by sw. "3D"
            // and "4K 50/60p" share one code. Any label not listed, including "HDR", "HDR10" and
            // "HLG", is stored as the User1 code.
            string picMode = pictureMode.WindowText;
            switch (picMode)
            {
                case "Film":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param00;
                    else Program.mainCtrl.envCalcParam.pictureMode = param00;
                    break;

                case "Cinema":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param01;
                    else Program.mainCtrl.envCalcParam.pictureMode = param01;
                    break;

                case "Animation":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param02;
                    else Program.mainCtrl.envCalcParam.pictureMode = param02;
                    break;

                case "Natural":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param03;
                    else Program.mainCtrl.envCalcParam.pictureMode = param03;
                    break;

                case "Stage":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param04;
                    else Program.mainCtrl.envCalcParam.pictureMode = param04;
                    break;

                case "-":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param05;
                    else Program.mainCtrl.envCalcParam.pictureMode = param05;
                    break;

                case "THX":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param06;
                    else Program.mainCtrl.envCalcParam.pictureMode = param06;
                    break;

                case "isf-Day":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param07;
                    else Program.mainCtrl.envCalcParam.pictureMode = param07;
                    break;

                case "isf-Night":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param08;
                    else Program.mainCtrl.envCalcParam.pictureMode = param08;
                    break;

                case "THX-Bright":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param09;
                    else Program.mainCtrl.envCalcParam.pictureMode = param09;
                    break;

                case "THX-Dark":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0A;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0A;
                    break;

                case "3D":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0B;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0B;
                    break;

                case "4K 50/60p":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0B;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0B;
                    break;

                case "User1":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0C;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0C;
                    break;

                case "User2":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0D;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0D;
                    break;

                case "User3":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0E;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0E;
                    break;

                case "User4":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0F;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0F;
                    break;

                case "User5":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param10;
                    else Program.mainCtrl.envCalcParam.pictureMode = param10;
                    break;

                case "User6":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param11;
                    else Program.mainCtrl.envCalcParam.pictureMode = param11;
                    break;

                case "Photo":
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param12;
                    else Program.mainCtrl.envCalcParam.pictureMode = param12;
                    break;

                default:
                    if (sw == false) Program.mainCtrl.envOriginParam.pictureMode = param0C;
                    else Program.mainCtrl.envCalcParam.pictureMode = param0C;
                    break;
            }

            int val;
            string sParam;
            byte[] bParam;

            //PictureTone -W
            val = sldr_pictureToneW.sliderNum;
            // Formats the slider value as four uppercase hex digits of a short, then takes the
            // ASCII bytes. For example, 3 becomes "0003" and -3 becomes "FFFD", the form setOSDVal
            // parses back.
            sParam = (string.Format("{0, 0:X4}", (short)val));
            bParam = Encoding.ASCII.GetBytes(sParam);
            if (sw == false)
            {
                Program.mainCtrl.envOriginParam.pictureTone = bParam;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = bParam;
            }

            //Dark Level
            val = sldr_darkLevel.sliderNum;
            sParam = (string.Format("{0, 0:X4}", (short)val));
            bParam = Encoding.ASCII.GetBytes(sParam);
            if (sw == false)
            {
                Program.mainCtrl.envOriginParam.pictureTone = bParam;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = bParam;
            }

            //Bright Level
            val = sldr_brightLevel.sliderNum;
            sParam = (string.Format("{0, 0:X4}", (short)val));
            bParam = Encoding.ASCII.GetBytes(sParam);
            if (sw == false)
            {
                Program.mainCtrl.envOriginParam.pictureTone = bParam;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = bParam;
            }

            //Color
            val = sldr_color.sliderNum;
            sParam = (string.Format("{0, 0:X4}", (short)val));
            bParam = Encoding.ASCII.GetBytes(sParam);
            if (sw == false)
            {
                Program.mainCtrl.envOriginParam.pictureTone = bParam;
            }
            else
            {
                Program.mainCtrl.envCalcParam.pictureTone = bParam;
            }

            #endregion

        }
        /// <summary>
        /// Offset計算
        /// </summary>
        private void offsetEnvParam()
        {
            // Builds envCalcParam from the origin values plus the measured offsets. The mode is
            // copied by reference from envOriginParam, so both sets point at the same array.
            short tmp;
            string sParam;
            byte[] bParam;

            Program.mainCtrl.envCalcParam.pictureMode = Program.mainCtrl.envOriginParam.pictureMode;

            // The sum is clamped to the picture tone range and encoded like the other fields. For
            // example, an origin of -10 plus an offset of -8 gives -18, which is clamped to -16
            // and sent as "FFF0".
            tmp = (short)(offset_pt_val + ptOriginVal);
            if (tmp > PT_LIMITP) tmp = PT_LIMITP;
            if (tmp < PT_LIMITM) tmp = PT_LIMITM;
            sParam = (string.Format("{0, 0:X4}", (short)tmp));
            bParam = Encoding.ASCII.GetBytes(sParam);
            Program.mainCtrl.envCalcParam.pictureTone = bParam;

            // Dark level works the same way within ±7. An origin of 5 plus an offset of 4 gives 9,
            // which is stored as 7, or "0007".
            tmp = (short)(offset_dl_val + dlOriginVal);
            if (tmp > DL_LIMITP) tmp = DL_LIMITP;
            if (tmp < DL_LIMITM) tmp = DL_LIMITM;
            sParam = (string.Format("{0, 0:X4}", (short)tmp));
            bParam = Encoding.ASCII.GetBytes(sParam);
            Program.mainCtrl.envCalcParam.darkLevel = bParam;

            tmp = (short)(offset_bl_val + blOriginVal);
            if (tmp > BL_LIMITP) tmp = BL_LIMITP;
            if (tmp < BL_LIMITM) tmp = BL_LIMITM;
            sParam = (string.Format("{0, 0:X4}", (short)tmp));
            bParam = Encoding.ASCII.GetBytes(sParam);
            Program.mainCtrl.envCalcParam.brightLevel = bParam;

            tmp = (short)(offset_cl_val + clOriginVal);
            if (tmp > CL_LIMITP) tmp = CL_LIMITP;
            if (tmp < CL_LIMITM) tmp = CL_LIMITM;
            sParam = (string.Format("{0, 0:X4}", (short)tmp));
            bParam = Encoding.ASCII.GetBytes(sParam);
            Program.mainCtrl.envCalcParam.color = bParam;
        }

        #endregion

        #region 他スレッド
        /// <summary>
        /// 環境光パラメータ取得
        /// </summary>
        private void doGetEnvParam()
        {
            //delegate宣言
            delegateOnEnabled onEnabled_delegate = new delegateOnEnabled(onEnabled);
            // Runs on a worker thread, so every control access goes through Invoke. It locks the
            // controls and shows the loading box, makes sure the network is up, reads the
            // parameters, then displays the origin set and unlocks the controls.
            delegateSetOSDVal setOSDVal_delegate = new delegateSetOSDVal(setOSDVal);
            delegateShowMessage showMessage_delegate = new delegateShowMessage(showMessage);
            delegateSwLoading swLoadingLabel_delegate = new delegateSwLoading(swLoadingLabel);
            
            //スレッドの処理
            this.Invoke(onEnabled_delegate, new object[] { false });
            
            this.Invoke(swLoadingLabel_delegate, new object[] { true });

            // If the connection is down, one attempt is made to open it in CEDIA mode. If it is
            // still down, process_type is set to RE_BOOT, and showMessage then shows the error and
            // closes the screen before the worker returns.
            if (!Program.mainCtrl.OkNetWork)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                if (!Program.mainCtrl.OkNetWork)
                {
                    Program.mainCtrl.process_type = AppCtrl.AppControl.ProcessType.RE_BOOT;
                    this.Invoke(showMessage_delegate ); //ネットワーク初期化に失敗->再起動促し
                    return;
                }
            }
            // After the read, showMessage checks process_type. Unless it is still DO, the error is
            // shown and the screen closes.
            Program.mainCtrl.getEnvParam(false);
            this.Invoke(showMessage_delegate); 

            // setOSDVal(false) also captures ptOriginVal and the other origin values that the next
            // offsetEnvParam call adds to.
            this.Invoke(setOSDVal_delegate, new object[] { false }); 
            this.Invoke(swLoadingLabel_delegate, new object[] { false });
            this.Invoke(onEnabled_delegate, new object[] { true });

            click_flag = false;
        }

        private void doSetEnvParam()
        {
            // Snapshot of onCalc, so that the displayed set and all five sends use one value even
            // if onCalc changes while this runs.
            bool env_sw;
            //delegate宣言
            delegateOnEnabled onEnabled_delegate = new delegateOnEnabled(onEnabled);
            delegateSetOSDVal setOSDVal_delegate = new delegateSetOSDVal(setOSDVal);
            delegateSwOK_Cancel swOKCancel_delegate = new delegateSwOK_Cancel(swOKCancel);
            delegateSwLoading swLoadingLabel_delegate = new delegateSwLoading(swLoadingLabel);
            delegateShowMessage showMessage_delegate = new delegateShowMessage(showMessage);

            //スレッドの処理
            env_sw = onCalc;
            this.Invoke(onEnabled_delegate, new object[] { false }); //OSD操作不可
            this.Invoke(swLoadingLabel_delegate, new object[] { true });
            // Displays the set about to be sent: the calculated values when onCalc is true, the
            // origin values when it is false.
            this.Invoke(setOSDVal_delegate, new object[] { env_sw });
            if (!Program.mainCtrl.OkNetWork)
            {
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                if (!Program.mainCtrl.OkNetWork)
                {
                    Program.mainCtrl.process_type = AppCtrl.AppControl.ProcessType.RE_BOOT;
                    this.Invoke(showMessage_delegate); //ネットワーク初期化に失敗->再起動促し
                    return;
                }
            }
            //各コマンドごとに設定
            for (byte i = 0; i < 5; i++)
            {
                // Indices 0 to 4 give five calls. showMessage runs after each one, so a call that
                // leaves process_type other than DO ends the screen.
                Program.mainCtrl.setEnvParam(i, env_sw);     //OKボタンが押されたら環境光を有効に設定
                this.Invoke(showMessage_delegate); //送信不可->再起動促し(setEnvPirture-internal)
            }

            // Updates the button image to match the onCalc value that was just applied.
            this.Invoke(swOKCancel_delegate);

            this.Invoke(swLoadingLabel_delegate, new object[] { false });
            this.Invoke(onEnabled_delegate, new object[] { true });
            click_flag = false;
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private void showMessage()
        {
            // Nothing happens while the state is DO. Any other state ends the screen and returns
            // to the top menu.
            if (Program.mainCtrl.process_type != AppControl.ProcessType.DO)
            {
                // Reached through Invoke from the workers, so the dialog is owned by this form on
                // the UI thread. The return-to-top steps are the same as in totop_MouseUp, and
                // closing then runs envResult_FormClosing.
                MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_1"), Program.mainCtrl.rm.GetString("str_title_message1"), MessageBoxButtons.OK);
                Program.mainCtrl.focusForm = 0;
                Program.topMenu.Visible = true;
                Program.topMenu.ShowInTaskbar = true;
                this.Visible = false;
                this.ShowInTaskbar = false;
                this.Close();
            }
        }

        #endregion

        #region ピクチャメニューを押されたら選択
        /// <summary>
        /// メニューリスト Valiable
        /// </summary>
        private void setMenulistVal()
        {
            // The list is cleared first, so opening it again does not append a second copy. Each
            // projector type gets its own order and set of labels. Any type not listed gets only
            // "-".
            menuList.Items.Clear();

            //機種ごとに表示するメニューリストを変更する
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                menuList.Items.AddRange(new object[] { "Film", "Cinema", "Animation", "Natural", "Stage", "3D", "THX", "User1", "User2", "User3", "User4", "User5" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
            {
                menuList.Items.AddRange(new object[] { "Cinema", "Animation", "Natural", "Stage", "User1", "User2", "User3", "User4" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
            {
                menuList.Items.AddRange(new object[] { "Film", "Cinema", "Animation", "Natural", "Photo", "Stage", "THX", "User1", "User2", "User3", "User4"});
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
            {
                menuList.Items.AddRange(new object[] { "Cinema", "Animation", "Natural", "User1", "User2", "User3", "User4", "User5", "User6" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
            {
                menuList.Items.AddRange(new object[] { "Film", "Cinema", "Animation", "Natural", "THX", "User1", "User2", "User3", "User4", "User5", "User6" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
            {
                menuList.Items.AddRange(new object[] { "Film", "Cinema", "Natural", "HDR", "THX", "User1", "User2", "User3", "User4", "User5", "User6" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
            {
                menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR10", "HLG", "Film", "THX", "User1", "User2", "User3", "User4", "User5", "User6" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
            {
                menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR10", "HLG", "Film", "User1", "User2", "User3", "User4", "User5", "User6" });
            }
            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                menuList.Items.AddRange(new object[] { "Natural", "Cinema", "HDR10", "HLG", "User1", "User2", "User3", "User4", "User5", "User6" });
            }
            else
            {
                menuList.Items.AddRange(new object[] { "-" });
            }
        }

        /// <summary>
        /// メニューリストで選択した値をOSDに表示し、リストを閉じる
        /// </summary>
        private void setOSDValue()
        {
            // Copies the chosen label into the mode selector and hides the list. A null selection
            // becomes a null label, which the caller's switch treats as its default case.
            object value = menuList.SelectedItem;
            this.pictureMode.WindowText = (string)value;
            menuList.Visible = false;
        }
        #endregion

        #region Form Events
        private void envResult_Load(object sender, EventArgs e)
        {
            // calcEnvParam returns the flare fraction and fills the four offset fields through out
            // parameters.
            this.flare_val = Program.mainCtrl.calcEnvParam(out this.offset_pt_val, out this.offset_dl_val, out this.offset_bl_val, out this.offset_cl_val);

            #region フレア量表示
            // Only an exact 0 shows " < 0.1% ". Otherwise the fraction is scaled to a percent with
            // two decimals, so 0.0067 shows "0.67%".
            if (this.flare_val == 0)
            {
                this.flare_level.Text = " < 0.1% ";
            }
            else
            {
                this.flare_level.Text = String.Format("{0,0:F2}%", flare_val * 100);
            }
            #endregion

            #region オフセット量表示
            // The sign is written separately from the magnitude. For example, -3 shows "- 3", 4
            // shows "+ 4" and 0 shows "  0".
            if (this.offset_pt_val > 0)
            {
                this.offset_pt.Text = String.Format("+ {0,0:D}", this.offset_pt_val);
            }
            else if (this.offset_pt_val < 0)
            {
                this.offset_pt.Text = String.Format("- {0,0:D}", (this.offset_pt_val * -1));
            }
            else
            {
                this.offset_pt.Text = String.Format("  {0,0:D}", this.offset_pt_val);
            }

            if (this.offset_dl_val > 0)
            {
                this.offset_dl.Text = String.Format("+ {0,0:D}", this.offset_dl_val);
            }
            else if (this.offset_dl_val < 0)
            {
                this.offset_dl.Text = String.Format("- {0,0:D}", (this.offset_dl_val * -1));
            }
            else
            {
                this.offset_dl.Text = String.Format("  {0,0:D}", this.offset_dl_val);
            }

            if (this.offset_bl_val > 0)
            {
                this.offset_bl.Text = String.Format("+ {0,0:D}", this.offset_bl_val);
            }
            else if (this.offset_bl_val < 0)
            {
                this.offset_bl.Text = String.Format("- {0,0:D}", (this.offset_bl_val * -1));
            }
            else
            {
                this.offset_bl.Text = String.Format("  {0,0:D}", this.offset_bl_val);
            }

            if (this.offset_cl_val > 0)
            {
                this.offset_cl.Text = String.Format("+ {0,0:D}", this.offset_cl_val);
            }
            else if (this.offset_cl_val < 0)
            {
                this.offset_cl.Text = String.Format("- {0,0:D}", (this.offset_cl_val * -1));
            }
            else
            {
                this.offset_cl.Text = String.Format("  {0,0:D}", this.offset_cl_val);
            }
            #endregion
           
            // The projector is read on a worker, so the form can appear and show the loading box
            // while the read runs.
            getEnvParamThread = new Thread(new ThreadStart(this.doGetEnvParam));
            getEnvParamThread.Start();
        }

        /// <summary>
        /// Aborts any worker that is still running, then shuts down the network and sensor
        /// connections that are open. This also runs when the screen closes from showMessage or the
        /// top button.
        /// </summary>
        private void envResult_FormClosing(object sender, FormClosingEventArgs e)
        {
            // スレッドを中止
            if (getEnvParamThread != null)
            {
                getEnvParamThread.Abort();
            }

            if (setEnvParamThread != null)
            {
                setEnvParamThread.Abort();
            }

            if (Program.mainCtrl.OkNetWork)
            {
                Program.mainCtrl.shutDownNetwork();
            }

            if (Program.mainCtrl.OkConnectSensor)
            {
                Program.mainCtrl.shutDownSensor();
            }
        }

        /// <summary>
        /// Toggling onCalc decides the direction. true sends the offset values and false sends the
        /// origin values again. offsetEnvParam runs here on the UI thread before the worker starts,
        /// so envCalcParam is ready when doSetEnvParam reads onCalc.
        /// </summary>
        private void OK_CANCEL_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;

            click_flag = true;

            if (onCalc)
                onCalc = false;
            else
                onCalc = true;

            offsetEnvParam();
            setEnvParamThread = new Thread(new ThreadStart(this.doSetEnvParam));
            setEnvParamThread.Start();
        }

        /// <summary>
        /// The help text tells the user what the next click will do, based on onCalc. The text and
        /// the icon are shown only when mainCtrl.onFocusHelp is on.
        /// </summary>
        private void OK_CANCEL_MouseEnter(object sender, EventArgs e)
        {
            //ツールチップ表示
            if (onCalc) warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn15_2");
            else warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn15_1");
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = true;

            //ボタン画像変更
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp) this.help_icon.Visible = true;
        }

        /// <summary>
        /// Hides the hover help again, under the same onFocusHelp condition that showed it.
        /// </summary>
        private void OK_CANCEL_MouseLeave(object sender, EventArgs e)
        {
            //ツールチップ非表示
            if (Program.mainCtrl.onFocusHelp) warning_help.Visible = false;

            //ボタン画像非表示
            if (Program.mainCtrl.onFocusHelp) help_icon.Visible = false;
        }

        /// <summary>
        /// Ignored while a worker holds click_flag. The flag is left set, because the form is
        /// closing and shows the top menu again.
        /// </summary>
        private void totop_MouseUp(object sender, MouseEventArgs e)
        {
            if (click_flag) return;

            click_flag = true;

            Program.mainCtrl.focusForm = 0;
            Program.topMenu.Visible = true;
            Program.topMenu.ShowInTaskbar = true;
            this.Visible = false;
            this.ShowInTaskbar = false;
            this.Close();    
        }

        /// <summary>
        /// Same hover help as the OK/Cancel button, with a fixed text.
        /// </summary>
        private void totop_MouseEnter(object sender, EventArgs e)
        {
            //ツールチップ表示
            warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn14");
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = true;
            }

            //ボタン画像変更
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp)
            {
                this.help_icon.Visible = true;
            }
        }


        /// <summary>
        /// Hides the hover help again, under the same onFocusHelp condition that showed it.
        /// </summary>
        private void totop_MouseLeave(object sender, EventArgs e)
        {
            //ツールチップ非表示
            if (Program.mainCtrl.onFocusHelp)
            {
                warning_help.Visible = false;
            }

            //ボタン画像非表示
            if (Program.mainCtrl.onFocusHelp)
            {
                help_icon.Visible = false;
            }
        }
        #endregion


        /// <summary>
        /// pixcher Menu Select
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private
        void pictureMode_textBase_DClk(object sender, EventArgs e)
        {
            // Rebuilds the list for the current projector type and sizes it to one row per item.
            // For example, 11 items give 165 pixels. All controls stay locked until a selection
            // starts doGetEnvParam, which unlocks them when it finishes.
            setMenulistVal();           //機種ごとにメニューリスト作成
            int listcnt = menuList.Items.Count;
            this.menuList.Location = new Point(LIST_LOCATE1X, LIST_LOCATE1Y);
            this.menuList.Size = new Size(LIST_SIZEX, LIST_SIZEOFF * listcnt);           //要素数分の高さにする
            menuList.Visible = true;                                //メニューリスト表示
            onEnabled(false);                                       //全OSDに対する操作の無効化
        }


        /// <summary>
        /// pixcher Menu Select ichange
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private
        void menuList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen label is turned into a code in envOriginParam. "HDR" and "HDR10" share
            // the "Stage" code, which setOSDVal shows by projector type. "HLG" uses the code that
            // setOSDVal maps to "HLG".
            setOSDValue();                                              //選択値をOSDに反映
            switch (pictureMode.WindowText)
            {
                case "Film": Program.mainCtrl.envOriginParam.pictureMode = param00; break;
                case "Cinema": Program.mainCtrl.envOriginParam.pictureMode = param01; break;
                case "Animation": Program.mainCtrl.envOriginParam.pictureMode = param02; break;
                case "Natural": Program.mainCtrl.envOriginParam.pictureMode = param03; break;
                case "Stage": Program.mainCtrl.envOriginParam.pictureMode = param04; break;
                case "-": Program.mainCtrl.envOriginParam.pictureMode = param05; break;
                case "THX": Program.mainCtrl.envOriginParam.pictureMode = param06; break;
                case "isf-Day": Program.mainCtrl.envOriginParam.pictureMode = param07; break;
                case "isf-Night": Program.mainCtrl.envOriginParam.pictureMode = param08; break;
                case "THX-Bright": Program.mainCtrl.envOriginParam.pictureMode = param09; break;
                case "THX-Dark": Program.mainCtrl.envOriginParam.pictureMode = param0A; break;
                case "3D": Program.mainCtrl.envOriginParam.pictureMode = param0B; break;
                case "4K 50/60p": Program.mainCtrl.envOriginParam.pictureMode = param0B; break;
                case "User1": Program.mainCtrl.envOriginParam.pictureMode = param0C; break;
                case "User2": Program.mainCtrl.envOriginParam.pictureMode = param0D; break;
                case "User3": Program.mainCtrl.envOriginParam.pictureMode = param0E; break;
                case "User4": Program.mainCtrl.envOriginParam.pictureMode = param0F; break;
                case "User5": Program.mainCtrl.envOriginParam.pictureMode = param10; break;
                case "User6": Program.mainCtrl.envOriginParam.pictureMode = param11; break;
                case "Photo": Program.mainCtrl.envOriginParam.pictureMode = param12; break;
                case "HDR": Program.mainCtrl.envOriginParam.pictureMode = param04; break;
                case "HDR10": Program.mainCtrl.envOriginParam.pictureMode = param04; break;
                case "HLG": Program.mainCtrl.envOriginParam.pictureMode = param14; break;
                default: Program.mainCtrl.envOriginParam.pictureMode = param0C; break;
            }

            // Same call as the first pass of doSetEnvParam's loop, with index 0 and the origin
            // flag, but made on the UI thread.
            Program.mainCtrl.setEnvParam(0, false);

            // A mode change drops back to the origin state. The button is reset, and a fresh read
            // refreshes the sliders and origin values for the new mode.
            onCalc = false;
            swOKCancel();
            getEnvParamThread = new Thread(new ThreadStart(this.doGetEnvParam));
            getEnvParamThread.Start();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the component container when one exists, then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and hooks their events, including Load and FormClosing.
        /// OK_CANCEL starts at type 17, matching onCalc false. The sliders start disabled, and
        /// menuList starts hidden with an ItemHeight equal to LIST_SIZEOFF.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(envResult));
            this.Title = new System.Windows.Forms.Label();
            this.topLine = new System.Windows.Forms.PictureBox();
            this.Wizard = new System.Windows.Forms.Label();
            this.totop = new Icon_Library.Switch();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.OK_CANCEL = new Icon_Library.Switch();
            this.env_flare_name = new System.Windows.Forms.Label();
            this.pt_offset_name = new System.Windows.Forms.Label();
            this.dl_offset_name = new System.Windows.Forms.Label();
            this.bl_offset_name = new System.Windows.Forms.Label();
            this.color_offset_name = new System.Windows.Forms.Label();
            this.sldr_darkLevel = new Icon_Library.Menu_slider();
            this.sldr_brightLevel = new Icon_Library.Menu_slider();
            this.sldr_color = new Icon_Library.Menu_slider();
            this.sldr_pictureToneW = new Icon_Library.Menu_slider();
            this.pictureMode = new Icon_Library.Menu_text();
            this.offset_pt = new System.Windows.Forms.Label();
            this.offset_dl = new System.Windows.Forms.Label();
            this.offset_bl = new System.Windows.Forms.Label();
            this.offset_cl = new System.Windows.Forms.Label();
            this.flare_level = new System.Windows.Forms.Label();
            this.er_line2 = new System.Windows.Forms.PictureBox();
            this.offset_name = new System.Windows.Forms.Label();
            this.menuList = new System.Windows.Forms.ListBox();
            this.loading_label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.er_line2)).BeginInit();
            this.SuspendLayout();
            // 
            // Title
            // 
            this.Title.AutoSize = true;
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.Font = new System.Drawing.Font("Arial", 19F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Title.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Title.Location = new System.Drawing.Point(15, 20);
            this.Title.Name = "Title";
            this.Title.Size = new System.Drawing.Size(59, 26);
            this.Title.TabIndex = 16;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 17;
            this.topLine.TabStop = false;
            // 
            // Wizard
            // 
            this.Wizard.AutoSize = true;
            this.Wizard.BackColor = System.Drawing.Color.Transparent;
            this.Wizard.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Wizard.ForeColor = System.Drawing.Color.Gainsboro;
            this.Wizard.Location = new System.Drawing.Point(20, 70);
            this.Wizard.Name = "Wizard";
            this.Wizard.Size = new System.Drawing.Size(45, 14);
            this.Wizard.TabIndex = 18;
            this.Wizard.Text = "Wizard";
            // 
            // totop
            // 
            this.totop.BackColor = System.Drawing.Color.Transparent;
            this.totop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("totop.BackgroundImage")));
            this.totop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.totop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.totop.Language = 0;
            this.totop.Location = new System.Drawing.Point(32, 540);
            this.totop.Name = "totop";
            this.totop.Size = new System.Drawing.Size(57, 35);
            this.totop.SwitchType = 5;
            this.totop.TabIndex = 64;
            this.totop.TabStop = false;
            this.totop.MouseEnter += new System.EventHandler(this.totop_MouseEnter);
            this.totop.MouseLeave += new System.EventHandler(this.totop_MouseLeave);
            this.totop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.totop_MouseUp);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 65;
            this.help_icon.TabStop = false;
            this.help_icon.Visible = false;
            // 
            // warning_help
            // 
            this.warning_help.AutoSize = true;
            this.warning_help.BackColor = System.Drawing.Color.Transparent;
            this.warning_help.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.warning_help.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.warning_help.Location = new System.Drawing.Point(185, 551);
            this.warning_help.Name = "warning_help";
            this.warning_help.Size = new System.Drawing.Size(83, 14);
            this.warning_help.TabIndex = 66;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
            // 
            // OK_CANCEL
            // 
            this.OK_CANCEL.BackColor = System.Drawing.Color.Transparent;
            this.OK_CANCEL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OK_CANCEL.BackgroundImage")));
            this.OK_CANCEL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.OK_CANCEL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OK_CANCEL.Language = 0;
            this.OK_CANCEL.Location = new System.Drawing.Point(657, 540);
            this.OK_CANCEL.Name = "OK_CANCEL";
            this.OK_CANCEL.Size = new System.Drawing.Size(113, 35);
            this.OK_CANCEL.SwitchType = 17;
            this.OK_CANCEL.TabIndex = 67;
            this.OK_CANCEL.MouseEnter += new System.EventHandler(this.OK_CANCEL_MouseEnter);
            this.OK_CANCEL.MouseLeave += new System.EventHandler(this.OK_CANCEL_MouseLeave);
            this.OK_CANCEL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OK_CANCEL_MouseUp);
            // 
            // env_flare_name
            // 
            this.env_flare_name.BackColor = System.Drawing.Color.Transparent;
            this.env_flare_name.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.env_flare_name.ForeColor = System.Drawing.Color.Silver;
            this.env_flare_name.Location = new System.Drawing.Point(53, 167);
            this.env_flare_name.Name = "env_flare_name";
            this.env_flare_name.Size = new System.Drawing.Size(226, 23);
            this.env_flare_name.TabIndex = 68;
            this.env_flare_name.Text = "環境光 (フレア) レベル";
            this.env_flare_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pt_offset_name
            // 
            this.pt_offset_name.BackColor = System.Drawing.Color.Transparent;
            this.pt_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pt_offset_name.ForeColor = System.Drawing.Color.Silver;
            this.pt_offset_name.Location = new System.Drawing.Point(32, 300);
            this.pt_offset_name.Name = "pt_offset_name";
            this.pt_offset_name.Size = new System.Drawing.Size(231, 23);
            this.pt_offset_name.TabIndex = 69;
            this.pt_offset_name.Text = "Picture Tone -W";
            this.pt_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dl_offset_name
            // 
            this.dl_offset_name.BackColor = System.Drawing.Color.Transparent;
            this.dl_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dl_offset_name.ForeColor = System.Drawing.Color.Silver;
            this.dl_offset_name.Location = new System.Drawing.Point(32, 350);
            this.dl_offset_name.Name = "dl_offset_name";
            this.dl_offset_name.Size = new System.Drawing.Size(231, 23);
            this.dl_offset_name.TabIndex = 70;
            this.dl_offset_name.Text = "Dark Level ";
            this.dl_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bl_offset_name
            // 
            this.bl_offset_name.BackColor = System.Drawing.Color.Transparent;
            this.bl_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.bl_offset_name.ForeColor = System.Drawing.Color.Silver;
            this.bl_offset_name.Location = new System.Drawing.Point(32, 400);
            this.bl_offset_name.Name = "bl_offset_name";
            this.bl_offset_name.Size = new System.Drawing.Size(231, 23);
            this.bl_offset_name.TabIndex = 71;
            this.bl_offset_name.Text = "Bright Level ";
            this.bl_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // color_offset_name
            // 
            this.color_offset_name.BackColor = System.Drawing.Color.Transparent;
            this.color_offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.color_offset_name.ForeColor = System.Drawing.Color.Silver;
            this.color_offset_name.Location = new System.Drawing.Point(32, 450);
            this.color_offset_name.Name = "color_offset_name";
            this.color_offset_name.Size = new System.Drawing.Size(231, 23);
            this.color_offset_name.TabIndex = 72;
            this.color_offset_name.Text = "Color";
            this.color_offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sldr_darkLevel
            // 
            this.sldr_darkLevel.BackColor = System.Drawing.Color.Transparent;
            this.sldr_darkLevel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_darkLevel.BackgroundImage")));
            this.sldr_darkLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sldr_darkLevel.Enabled = false;
            this.sldr_darkLevel.Location = new System.Drawing.Point(439, 350);
            this.sldr_darkLevel.MenuType = Icon_Library.Menu_slider.MenuName.DarkLevel;
            this.sldr_darkLevel.Name = "sldr_darkLevel";
            this.sldr_darkLevel.selectIndex = 0;
            this.sldr_darkLevel.Size = new System.Drawing.Size(320, 25);
            this.sldr_darkLevel.sliderNum = 0;
            this.sldr_darkLevel.TabIndex = 73;
            // 
            // sldr_brightLevel
            // 
            this.sldr_brightLevel.BackColor = System.Drawing.Color.Transparent;
            this.sldr_brightLevel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_brightLevel.BackgroundImage")));
            this.sldr_brightLevel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sldr_brightLevel.Enabled = false;
            this.sldr_brightLevel.Location = new System.Drawing.Point(439, 400);
            this.sldr_brightLevel.MenuType = Icon_Library.Menu_slider.MenuName.BrightLevel;
            this.sldr_brightLevel.Name = "sldr_brightLevel";
            this.sldr_brightLevel.selectIndex = 0;
            this.sldr_brightLevel.Size = new System.Drawing.Size(320, 25);
            this.sldr_brightLevel.sliderNum = 0;
            this.sldr_brightLevel.TabIndex = 74;
            // 
            // sldr_color
            // 
            this.sldr_color.BackColor = System.Drawing.Color.Transparent;
            this.sldr_color.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_color.BackgroundImage")));
            this.sldr_color.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sldr_color.Enabled = false;
            this.sldr_color.Location = new System.Drawing.Point(439, 450);
            this.sldr_color.MenuType = Icon_Library.Menu_slider.MenuName.Color;
            this.sldr_color.Name = "sldr_color";
            this.sldr_color.selectIndex = 0;
            this.sldr_color.Size = new System.Drawing.Size(320, 25);
            this.sldr_color.sliderNum = 0;
            this.sldr_color.TabIndex = 75;
            // 
            // sldr_pictureToneW
            // 
            this.sldr_pictureToneW.BackColor = System.Drawing.Color.Transparent;
            this.sldr_pictureToneW.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sldr_pictureToneW.BackgroundImage")));
            this.sldr_pictureToneW.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.sldr_pictureToneW.Enabled = false;
            this.sldr_pictureToneW.Location = new System.Drawing.Point(439, 300);
            this.sldr_pictureToneW.MenuType = Icon_Library.Menu_slider.MenuName.PictureTone;
            this.sldr_pictureToneW.Name = "sldr_pictureToneW";
            this.sldr_pictureToneW.selectIndex = 0;
            this.sldr_pictureToneW.Size = new System.Drawing.Size(320, 25);
            this.sldr_pictureToneW.sliderNum = 0;
            this.sldr_pictureToneW.TabIndex = 76;
            // 
            // pictureMode
            // 
            this.pictureMode.BackColor = System.Drawing.Color.Transparent;
            this.pictureMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureMode.BackgroundImage")));
            this.pictureMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureMode.Location = new System.Drawing.Point(439, 236);
            this.pictureMode.MenuType = Icon_Library.Menu_text.MenuName.PICTURE_MODE;
            this.pictureMode.Name = "pictureMode";
            this.pictureMode.selectIndex = 0;
            this.pictureMode.Size = new System.Drawing.Size(320, 25);
            this.pictureMode.TabIndex = 77;
            this.pictureMode.WindowText = null;
            this.pictureMode.textBase_DClk += new System.EventHandler(this.pictureMode_textBase_DClk);
            // 
            // offset_pt
            // 
            this.offset_pt.BackColor = System.Drawing.Color.Transparent;
            this.offset_pt.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.offset_pt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
            this.offset_pt.Location = new System.Drawing.Point(269, 300);
            this.offset_pt.Name = "offset_pt";
            this.offset_pt.Size = new System.Drawing.Size(76, 23);
            this.offset_pt.TabIndex = 78;
            this.offset_pt.Text = " + 3";
            this.offset_pt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // offset_dl
            // 
            this.offset_dl.BackColor = System.Drawing.Color.Transparent;
            this.offset_dl.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.offset_dl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
            this.offset_dl.Location = new System.Drawing.Point(269, 350);
            this.offset_dl.Name = "offset_dl";
            this.offset_dl.Size = new System.Drawing.Size(76, 23);
            this.offset_dl.TabIndex = 79;
            this.offset_dl.Text = " + 3";
            this.offset_dl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // offset_bl
            // 
            this.offset_bl.BackColor = System.Drawing.Color.Transparent;
            this.offset_bl.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.offset_bl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
            this.offset_bl.Location = new System.Drawing.Point(269, 400);
            this.offset_bl.Name = "offset_bl";
            this.offset_bl.Size = new System.Drawing.Size(76, 23);
            this.offset_bl.TabIndex = 80;
            this.offset_bl.Text = " + 3";
            this.offset_bl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // offset_cl
            // 
            this.offset_cl.BackColor = System.Drawing.Color.Transparent;
            this.offset_cl.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.offset_cl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
            this.offset_cl.Location = new System.Drawing.Point(269, 450);
            this.offset_cl.Name = "offset_cl";
            this.offset_cl.Size = new System.Drawing.Size(76, 23);
            this.offset_cl.TabIndex = 81;
            this.offset_cl.Text = " + 3";
            this.offset_cl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // flare_level
            // 
            this.flare_level.BackColor = System.Drawing.Color.Transparent;
            this.flare_level.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.flare_level.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.flare_level.Location = new System.Drawing.Point(274, 159);
            this.flare_level.Name = "flare_level";
            this.flare_level.Size = new System.Drawing.Size(117, 36);
            this.flare_level.TabIndex = 82;
            this.flare_level.Text = "0.67%";
            this.flare_level.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // er_line2
            // 
            this.er_line2.BackColor = System.Drawing.Color.Gray;
            this.er_line2.Location = new System.Drawing.Point(32, 205);
            this.er_line2.Name = "er_line2";
            this.er_line2.Size = new System.Drawing.Size(736, 1);
            this.er_line2.TabIndex = 83;
            this.er_line2.TabStop = false;
            // 
            // offset_name
            // 
            this.offset_name.BackColor = System.Drawing.Color.Transparent;
            this.offset_name.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.offset_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.offset_name.Location = new System.Drawing.Point(294, 263);
            this.offset_name.Name = "offset_name";
            this.offset_name.Size = new System.Drawing.Size(74, 23);
            this.offset_name.TabIndex = 84;
            this.offset_name.Text = "オフセット";
            this.offset_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menuList
            // 
            this.menuList.BackColor = System.Drawing.Color.Black;
            this.menuList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.menuList.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.menuList.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.menuList.FormattingEnabled = true;
            this.menuList.ItemHeight = 15;
            this.menuList.Items.AddRange(new object[] {
            "list"});
            this.menuList.Location = new System.Drawing.Point(690, 250);
            this.menuList.Name = "menuList";
            this.menuList.Size = new System.Drawing.Size(78, 30);
            this.menuList.TabIndex = 91;
            this.menuList.Visible = false;
            this.menuList.SelectedIndexChanged += new System.EventHandler(this.menuList_SelectedIndexChanged);
            // 
            // loading_label
            // 
            this.loading_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.loading_label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.loading_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.loading_label.Location = new System.Drawing.Point(310, 350);
            this.loading_label.Name = "loading_label";
            this.loading_label.Size = new System.Drawing.Size(180, 50);
            this.loading_label.TabIndex = 92;
            this.loading_label.Text = "Loading . . .";
            this.loading_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.loading_label.Visible = false;
            // 
            // envResult
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::AppCtrl.Properties.Resources.back;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.loading_label);
            this.Controls.Add(this.menuList);
            this.Controls.Add(this.offset_name);
            this.Controls.Add(this.er_line2);
            this.Controls.Add(this.flare_level);
            this.Controls.Add(this.offset_cl);
            this.Controls.Add(this.offset_bl);
            this.Controls.Add(this.offset_dl);
            this.Controls.Add(this.offset_pt);
            this.Controls.Add(this.pictureMode);
            this.Controls.Add(this.sldr_pictureToneW);
            this.Controls.Add(this.sldr_color);
            this.Controls.Add(this.sldr_brightLevel);
            this.Controls.Add(this.sldr_darkLevel);
            this.Controls.Add(this.color_offset_name);
            this.Controls.Add(this.bl_offset_name);
            this.Controls.Add(this.dl_offset_name);
            this.Controls.Add(this.pt_offset_name);
            this.Controls.Add(this.env_flare_name);
            this.Controls.Add(this.OK_CANCEL);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.totop);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.topLine);
            this.Controls.Add(this.Title);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "envResult";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.envResult_FormClosing);
            this.Load += new System.EventHandler(this.envResult_Load);
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.er_line2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
