/*
 * Shows the projector's picture settings before calibration and lets the user change them. On
 * load, initOSD reads the settings on a worker thread. Through Invoke, setOSDVal then turns the
 * byte codes in Program.mainCtrl.adjParam into text on the osdItem controls; that text varies with
 * PJ_Type, source_type and OkVersionKai. Double-clicking an item fills menuList through
 * setMenulistVal. A pick, or a slider release, runs setupOSD on another worker: it writes the
 * choice into its control, encodes every control with getOSDVal, sends one parameter, reads all of
 * them back and redisplays them. swOSDEnable locks the controls for each round trip, and Start and
 * Back open the next or previous form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace AppCtrl
{
    /// <summary>
    /// A borderless 800 by 600 form with no control box, so the user leaves it only through the
    /// Start and Back switches, each of which opens another form and closes this one. Its fields
    /// fall into three groups: per-screen state (item_index, click_flag and the decoded str_
    /// codes), fixed code arrays that getOSDVal stores, and the designer controls. Only setOSDVal
    /// writes the str_ fields, so until its first run they are null, and afterwards they hold the
    /// codes from the last read-back.
    /// </summary>
    public class setTarget : System.Windows.Forms.Form
    {
        /// <summary>
        /// Worker that runs setupOSD. A new Thread is created and stored here on every list pick,
        /// and on every slider release while OkVersionKai is false, so only the newest one is
        /// reachable. setTarget_FormClosing aborts that one if it has started and not yet stopped.
        /// </summary>
        System.Threading.Thread osdThread;
        /// <summary>
        /// Worker that runs initOSD, started once from setTarget_Load. setTarget_FormClosing aborts
        /// it if the form closes before it finishes, for example during its three-second wait on
        /// ZEUS_Z1 and the NX types.
        /// </summary>
        System.Threading.Thread initOSDThread;
        /// <summary>
        /// Which setting menuList is currently open for. The double-click handlers set 1 to 7 and
        /// 9, and osdItem8_slider_Up sets 8. setMenulistVal picks the list contents from it,
        /// setOSDValue picks the control that receives the chosen text, and setupOSD turns it into
        /// the code passed to setPctAdjParam. It must keep its value from the double-click until
        /// setupOSD has read it.
        /// </summary>
        int item_index;
        /// <summary>
        /// Same value as the x coordinate 330 at which the handlers for osdItem1 to osdItem4 open
        /// menuList.
        /// </summary>
        const int LIST_LOCATE1X = 330;
        /// <summary>
        /// Same value as the x coordinate 665 at which the handlers for osdItem5, osdItem6,
        /// osdItem7 and osdItem9 open menuList.
        /// </summary>
        const int LIST_LOCATE2X = 665;
        /// <summary>
        /// Same value as the base list width 95 used by most handlers. osdItem2 adds an offset to
        /// it, and the osdItem4, osdItem5 and osdItem9 handlers use widths of 125, 145 and 125.
        /// </summary>
        const int LIST_SIZEX = 95;
        /// <summary>
        /// Same value as menuList.ItemHeight in InitializeComponent. The handlers make the list 15
        /// pixels tall per entry, so a list of 8 entries is 120 pixels high with room for every
        /// row.
        /// </summary>
        const int LIST_SIZEOFF = 15;

        /// <summary>
        /// Set to true by the first MouseUp on Start or Back and never reset in this class. A
        /// second click while the next form is opening therefore returns early and cannot create a
        /// second doCalib or SetItem form.
        /// </summary>
        bool click_flag;

        /// <summary>
        /// Picture-mode code that setOSDVal decodes as ASCII from adjParam.pictureMode, or "" when
        /// that field is null. Besides giving osdItem1 its text, it decides which lists
        /// setMenulistVal offers for items 2 to 4 and which controls swOSDEnable enables, so it
        /// must be refreshed before either runs.
        /// </summary>
        string str_pm;
        /// <summary>
        /// Colour-profile code from adjParam.colorProfile. Besides giving osdItem2 its text, it
        /// forces a fixed colour temperature and gamma on some types and narrows their lists in
        /// setMenulistVal. With "00" or "09" it also keeps the Start switch disabled in
        /// swOSDEnable.
        /// </summary>
        string str_cp;
        /// <summary>
        /// Colour-temperature code from adjParam.colorTemp. It may be one or two characters wide,
        /// depending on which array getOSDVal stored for the projector type, and setOSDVal's switch
        /// accepts both widths.
        /// </summary>
        string str_ct;
        /// <summary>
        /// Gamma code from adjParam.gamma. Like str_ct it may be one or two characters wide, and
        /// setOSDVal accepts both.
        /// </summary>
        string str_gm;
        /// <summary>
        /// Code from adjParam.cmdrive. osdItem5 shows it only when setOSDVal's isEnableCmd test
        /// allows; otherwise osdItem5 reads "Off" whatever this holds.
        /// </summary>
        string str_cmd;
        /// <summary>
        /// Text from adjParam.lensAperture, parsed as a signed 16-bit hexadecimal number for the
        /// osdItem8 slider. osdItem8_slider_Up parses it again to put the slider back when
        /// OkVersionKai is true.
        /// </summary>
        string str_la;
        /// <summary>
        /// Code from adjParam.lampPower. A value with no case shows "Normal" rather than "-".
        /// </summary>
        string str_lp;
        /// <summary>
        /// Code from adjParam.cineFilter, shown by osdItem7.
        /// </summary>
        string str_cf;
        /// <summary>
        /// Code from adjParam.gammaCalibResult, shown by osdItem9. It is decoded on every projector
        /// type, even where the constructor hides osdItem9.
        /// </summary>
        string str_gdt;
        /// <summary>
        /// Code from adjParam.contentType. setOSDVal refreshes it only when OkVersionKai is true;
        /// otherwise it keeps its previous value, null at first. Every read of it in setMenulistVal
        /// sits inside an OkVersionKai branch.
        /// </summary>
        string str_cttp;

        #region param
        /// <summary>
        /// Two-character codes that getOSDVal stores into adjParam. The suffix of each name is the
        /// code that setOSDVal's cases compare against: getOSDVal stores param0C for "User1", and
        /// setOSDVal shows "User1" for "0C". Picture mode, colour profile and cine filter use only
        /// these, and colour temperature and gamma use them mainly on ZEUS_Z1 and the NX types.
        /// </summary>
        byte[] param00 = {0x30, 0x30};
        byte[] param01 = {0x30, 0x31};
        byte[] param02 = {0x30, 0x32};
        byte[] param03 = {0x30, 0x33};
        byte[] param04 = {0x30, 0x34};
        byte[] param05 = {0x30, 0x35};
        byte[] param06 = {0x30, 0x36};
        byte[] param07 = {0x30, 0x37};
        byte[] param08 = {0x30, 0x38};
        byte[] param09 = {0x30, 0x39};
        byte[] param0A = {0x30, 0x41};
        byte[] param0B = {0x30, 0x42};
        byte[] param0C = {0x30, 0x43};
        byte[] param0D = {0x30, 0x44};
        byte[] param0E = {0x30, 0x45};
        byte[] param0F = {0x30, 0x46};
        /// <summary>
        /// param10 and param15 are also stored for two gamma texts without any type check, so those
        /// gamma settings get a two-character code even on types whose other gamma codes are one
        /// character.
        /// </summary>
        byte[] param10 = {0x31, 0x30};
        byte[] param11 = {0x31, 0x31};
        byte[] param12 = {0x31, 0x32};
        byte[] param13 = {0x31, 0x33};
        byte[] param14 = {0x31, 0x34};
        byte[] param15 = {0x31, 0x35};
        byte[] param16 = {0x31, 0x36};
        byte[] param17 = {0x31, 0x37};
        byte[] param18 = {0x31, 0x38};
        byte[] param19 = {0x31, 0x39};
        byte[] param1A = {0x31, 0x41};
        byte[] param1B = {0x31, 0x42};
        byte[] param1C = {0x31, 0x43};
        byte[] param1D = {0x31, 0x44};
        byte[] param1E = {0x31, 0x45};
        byte[] param1F = {0x31, 0x46};
        byte[] param20 = {0x32, 0x30};
        byte[] param21 = {0x32, 0x31};
        byte[] param22 = {0x32, 0x32};
        byte[] param24 = {0x32, 0x34};
        byte[] param25 = {0x32, 0x35};
        byte[] param26 = {0x32, 0x36};
        /// <summary>
        /// One-character codes. getOSDVal uses them for cmdrive, lampPower, gammaCalibResult and
        /// contentType, and for colour temperature and gamma on types other than ZEUS_Z1 and NX.
        /// setOSDVal's colour-temperature and gamma switches list both widths, for example "0" and
        /// "00", so either width shows the same text.
        /// </summary>
        byte[] param0 = {0x30};
        byte[] param1 = {0x31};
        byte[] param2 = {0x32};
        byte[] param3 = {0x33};
        byte[] param4 = {0x34};
        byte[] param5 = {0x35};
        byte[] param6 = {0x36};
        byte[] param7 = {0x37};
        byte[] param8 = {0x38};
        byte[] param9 = {0x39};
        byte[] paramA = {0x41};
        byte[] paramB = {0x42};
        byte[] paramC = {0x43};
        byte[] paramD = {0x44};
        byte[] paramE = {0x45};
        byte[] paramF = {0x46};


        #endregion

        /// <summary>
        /// Signature of the parameterless UI methods, setOSDValue and setOSDVal, that the worker
        /// threads run on the UI thread through Control.Invoke. Invoke waits until the delegate has
        /// returned, so each step finishes before the worker moves on.
        /// </summary>
        delegate void setOSD();
        /// <summary>
        /// Signature used to invoke swOSDEnable from a worker thread with the lock or unlock flag.
        /// </summary>
        delegate void onOSDEnable(bool sw);
        /// <summary>
        /// Signature used to invoke swLoadingLabel from a worker thread, so the loading label is
        /// shown and hidden on the UI thread.
        /// </summary>
        delegate void delegateSwLoading(bool sw);

        /// <summary>
        /// Picture-mode item. setOSDVal fills it from str_pm, getOSDVal encodes its text into
        /// adjParam.pictureMode, and item_index 1 routes list picks to it.
        /// </summary>
        Icon_Library.Menu_text osdItem1;
        System.Windows.Forms.PictureBox topLine;
        /// <summary>
        /// Back switch. Its MouseUp opens SetItem and closes this form. swOSDEnable enables it even
        /// for picture modes its switch does not list, and disables it only in the "0B" branch for
        /// X700 and X500 and when locking for a round trip.
        /// </summary>
        private Icon_Library.Switch Back;
        System.Windows.Forms.PictureBox boxLine1;
        System.Windows.Forms.PictureBox boxLine2;
        /// <summary>
        /// Colour-profile item, filled from str_cp and encoded into adjParam.colorProfile;
        /// item_index 2 routes list picks to it.
        /// </summary>
        Icon_Library.Menu_text osdItem2;
        /// <summary>
        /// Colour-temperature item, filled from str_ct and encoded into adjParam.colorTemp. Some
        /// picture modes and profiles force its text to "6500K", and on X75 its EnabledChanged
        /// handler replaces the text with "-" when it is disabled.
        /// </summary>
        Icon_Library.Menu_text osdItem3;
        /// <summary>
        /// Gamma item, filled from str_gm and encoded into adjParam.gamma. When OkVersionKai is
        /// true, setOSDVal also switches its MenuType between GAMMAMODE and GAMMAMODE_HDR according
        /// to the content type.
        /// </summary>
        Icon_Library.Menu_text osdItem4;
        /// <summary>
        /// Item filled from str_cmd and encoded into adjParam.cmdrive. Its double-click is refused
        /// while low latency is on for ZEUS_Z1 and the NX types.
        /// </summary>
        Icon_Library.Menu_text osdItem5;
        /// <summary>
        /// Lamp-power item, filled from str_lp and encoded into adjParam.lampPower. Its focus and
        /// hover events also show the help text under the key "str_focus1".
        /// </summary>
        Icon_Library.Menu_text osdItem6;
        /// <summary>
        /// Cine-filter item, filled from str_cf and encoded into adjParam.cineFilter. Every branch
        /// of swOSDEnable that sets it sets it to false.
        /// </summary>
        Icon_Library.Menu_text osdItem7;
        /// <summary>
        /// Slider for the lens aperture. It has no drop-down list: releasing it sets item_index 8,
        /// and getOSDVal encodes its integer value as four hex characters.
        /// </summary>
        Icon_Library.Menu_slider osdItem8;
        /// <summary>
        /// Caption enabled and disabled with the items. The constructor blanks its text on every
        /// projector type it lists, which excludes X75.
        /// </summary>
        System.Windows.Forms.Label advance_name;
        System.Windows.Forms.PictureBox boxLine3;
        /// <summary>
        /// One drop-down reused for every item. setMenulistVal refills it, each double-click
        /// handler moves and resizes it next to its item, and setOSDValue hides it again after a
        /// pick.
        /// </summary>
        System.Windows.Forms.ListBox menuList;
        /// <summary>
        /// Icon beside the help text. Hover handlers change its image, and show or hide it only
        /// when Program.mainCtrl.onFocusHelp is true.
        /// </summary>
        private System.Windows.Forms.PictureBox help_icon;
        /// <summary>
        /// Help text shown on hover and focus. Its text is set on every enter, but it is made
        /// visible or hidden only when onFocusHelp is true.
        /// </summary>
        private System.Windows.Forms.Label warning_help;
        /// <summary>
        /// Switch that moves on to the doCalib form. swOSDEnable keeps it disabled while the
        /// colour-profile code is "00" or "09".
        /// </summary>
        private Icon_Library.Switch start;
        /// <summary>
        /// Heading; the constructor loads its text from the string resource "str_title_setTarget".
        /// </summary>
        private System.Windows.Forms.Label Title;
        /// <summary>
        /// Instruction text; the constructor picks one of two resource strings depending on
        /// OkVersionKai.
        /// </summary>
        private System.Windows.Forms.Label Wizard;
        /// <summary>
        /// Caption enabled and disabled together with the items by swOSDEnable.
        /// </summary>
        private System.Windows.Forms.Label ref_name;
        /// <summary>
        /// Label shown by swLoadingLabel for the length of each network read or write.
        /// </summary>
        private System.Windows.Forms.Label loading_label;
        /// <summary>
        /// Gamma-calibration-result item. The constructor shows it only on the NX types, and it is
        /// the one item whose double-click works regardless of OkVersionKai.
        /// </summary>
        Icon_Library.Menu_text osdItem9;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Caption of osdItem9, shown and hidden together with it by the constructor.
        /// </summary>
        private System.Windows.Forms.Label GammaCalibResult_name;
        /// <summary>
        /// Content-type item. It is hidden by the designer and shown by the constructor only on NX
        /// types with OkVersionKai true, and setOSDVal fills it only then.
        /// </summary>
        Icon_Library.Menu_text osdItem10;
        /// <summary>
        /// Image that the constructor hides on NX types with OkVersionKai true. Its designer bounds
        /// overlap osdItem10, which is shown in that case.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureAdjust;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds the controls, then adapts them to Program.mainCtrl.PJ_Type and OkVersionKai. It
        /// reads nothing from the projector; that happens in initOSD after Load. Until that thread
        /// has run setOSDVal, the items show their designer WindowText of null.
        /// </summary>
        public setTarget()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // For the eight types tested here the "Advanced" caption from the designer is cleared;
            // X75, and any type not named, keep it.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                this.advance_name.Text = "";
            }

            // Only the NX types show the gamma-calibration item and its caption. When OkVersionKai
            // is also true, osdItem10 is shown, osdItem9 gets the CONTENTS_ALLBIT menu type, and
            // pictureAdjust is hidden.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
            {
                if (Program.mainCtrl.OkVersionKai == true)
                {
                    pictureAdjust.Visible = false;
                    this.osdItem10.Visible = true;
                    this.osdItem9.MenuType = Icon_Library.Menu_text.MenuName.CONTENTS_ALLBIT;
                }
                this.osdItem9.Visible = true;
                this.GammaCalibResult_name.Visible = true;
            }
            else
            {
                // On every other type both stay hidden, so osdItem9 cannot be double-clicked
                // there.
                this.osdItem9.Visible = false;
                this.GammaCalibResult_name.Visible = false;
            }
            // Both texts come from string resources looked up by key; OkVersionKai chooses between
            // the two wizard texts.
            this.Title.Text = Program.mainCtrl.rm.GetString("str_title_setTarget");
            if (Program.mainCtrl.OkVersionKai == true)
            {
                this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_setTarget_leokai2");
            }
            else
            {
                this.Wizard.Text = Program.mainCtrl.rm.GetString("str_wizard_setTarget");
            }
            // Lets the first click on Start or Back through; the MouseUp handlers set the flag on
            // that click.
            this.click_flag = false;
        }

        /// <summary>
        /// Turns the raw parameter bytes in Program.mainCtrl.adjParam into the text each osdItem
        /// shows, then publishes that text in Program.mainCtrl.osdName. Both callers in this class,
        /// initOSD and setupOSD, run it on the UI thread through Invoke after reading the
        /// parameters back, so its message boxes hold the calling worker until they are dismissed.
        /// Each field is decoded into its str_ field, then a switch maps the code to text, often
        /// differently per PJ_Type. getOSDVal encodes exactly this text, so any new text here needs
        /// a matching case there.
        /// </summary>
        public void setOSDVal()
        {
            // A null field becomes an empty string, which matches no case below. Most items then
            // show "-", lamp power shows "Normal", and the slider falls back to 0.
            if (Program.mainCtrl.adjParam.pictureMode != null)
            {
                // ASCII GetString turns each byte into one character, so a two-byte field yields a
                // two-character code such as "0C" and a one-byte field a one-character code.
                this.str_pm = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.pictureMode);
            }
            else
            {
                this.str_pm = "";
            }
            if (Program.mainCtrl.adjParam.colorProfile != null)
            {
                this.str_cp = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
            }
            else
            {
                this.str_cp = "";
            }
            if (Program.mainCtrl.adjParam.colorTemp != null)
            {
                this.str_ct = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorTemp);
            }
            else
            {
                this.str_ct = "";
            }
            if (Program.mainCtrl.adjParam.gamma != null)
            {
                this.str_gm = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gamma);
            }
            else
            {
                this.str_gm = "";
            }
            if (Program.mainCtrl.adjParam.cmdrive != null)
            {
                this.str_cmd = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cmdrive);
            }
            else
            {
                this.str_cmd = "";
            }
            if (Program.mainCtrl.adjParam.lensAperture != null)
            {
                this.str_la = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            }
            else
            {
                this.str_la = "";
            }
            if (Program.mainCtrl.adjParam.lampPower != null)
            {
                this.str_lp = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            }
            else
            {
                this.str_lp = "";
            }
            if (Program.mainCtrl.adjParam.cineFilter != null)
            {
                this.str_cf = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            }
            else
            {
                this.str_cf = "";
            }
            if (Program.mainCtrl.adjParam.gammaCalibResult != null)
            {
                this.str_gdt = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.gammaCalibResult);
            }
            else
            {
                this.str_gdt = "";
            }
            // The content type is decoded only when OkVersionKai is true, so str_cttp is not
            // overwritten otherwise.
            if (Program.mainCtrl.OkVersionKai == true)
            {
                if (Program.mainCtrl.adjParam.contentType != null)
                {
                    this.str_cttp = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.contentType);
                }
                else
                {
                    this.str_cttp = "";
                }
            }
            // Codes are compared as exact strings, so a code of another width or a lower-case hex
            // digit such as "0c" falls to the default and shows "-".
            switch (this.str_pm)
            {
                case "00":
                    osdItem1.WindowText = "Film";
                    break;
                case "01":
                    osdItem1.WindowText = "Cinema";
                    break;
                case "02":
                    osdItem1.WindowText = "Animation";
                    break;
                case "03":
                    osdItem1.WindowText = "Natural";
                    break;
                case "04":
                    // Code "04" has three names by type: "HDR" on ZEUS_Z1, "HDR10" on the NX types
                    // and "Stage" elsewhere. getOSDVal maps all three back to param04, so this
                    // code keeps its value through a round trip on every type.
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem1.WindowText = "HDR";
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem1.WindowText = "HDR10";
                    }
                    else
                    {
                        osdItem1.WindowText = "Stage";
                    }
                    break;
                case "05":
                    // Codes "05" and "07" to "0A" have no name and show "-". getOSDVal encodes "-"
                    // as param05, so a mode read as "08" is stored as param05 the next time
                    // getOSDVal runs.
                    osdItem1.WindowText = "-";
                    break;
                case "06":
                    osdItem1.WindowText = "THX";
                    break;
                case "07":
                    osdItem1.WindowText = "-";
                    break;
                case "08":
                    osdItem1.WindowText = "-";
                    break;
                case "09":
                    osdItem1.WindowText = "-";
                    break;
                case "0A":
                    osdItem1.WindowText = "-";
                    break;
                // Only X75 names code "0B" ("3D"); every other branch shows "-", and getOSDVal
                // stores param0B only for the text "3D".
                case "0B":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        osdItem1.WindowText = "3D";
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                    {
                        osdItem1.WindowText = "-";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem1.WindowText = "-";
                    }
                    else
                    {
                        osdItem1.WindowText = "-";
                    }
                    break;
                // Codes "0C" to "11" are the six user modes. setMenulistVal and swOSDEnable treat
                // this whole range as one group.
                case "0C":
                    osdItem1.WindowText = "User1";
                    break;
                case "0D":
                    osdItem1.WindowText = "User2";
                    break;
                case "0E":
                    osdItem1.WindowText = "User3";
                    break;
                case "0F":
                    osdItem1.WindowText = "User4";
                    break;
                case "10":
                    osdItem1.WindowText = "User5";
                    break;
                case "11":
                    osdItem1.WindowText = "User6";
                    break;
                // Codes "12", "14" and "16" are named on every type here, although setMenulistVal
                // offers "Photo" only on X700 and "HLG" only on the NX types.
                case "12":
                    osdItem1.WindowText = "Photo";
                    break;
                case "14":
                    osdItem1.WindowText = "HLG";
                    break;
                case "16":
                    osdItem1.WindowText = "Pana_PQ";
                    break;
                // Unknown codes and the empty string from a null field show "-". getOSDVal encodes
                // that as param05, not as the code that was read.
                default:
                    osdItem1.WindowText = "-";
                    break;
            }
            // WindowText belongs to the library control; Invalidate after each change makes the
            // control repaint with the new text.
            osdItem1.Invalidate();
            // Colour-profile names differ most between types. The same code can read "Cinema1" on
            // X75 and "Cinema" on X500, and getOSDVal accepts each alias for the same code.
            switch (this.str_cp)
            {
                // Code "00" reads "Off(Normal)" on NX9 and NX7 and "Off" on other types; getOSDVal
                // encodes both as param00.
                case "00":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) || (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                    {
                        osdItem2.WindowText = "Off(Normal)";
                    }
                    else
                    {
                        osdItem2.WindowText = "Off";
                    }
                    // This runs on the UI thread inside Invoke, so the worker that called
                    // setOSDVal waits until the user closes the box. For this code, swOSDEnable
                    // later keeps Start disabled.
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_6"), Program.mainCtrl.rm.GetString("str_title_message2"), MessageBoxButtons.OK);
                    break;
                case "01":
                    osdItem2.WindowText = "Film1";
                    break;
                case "02":
                    osdItem2.WindowText = "Film2";
                    break;
                case "03":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem2.WindowText = "BT.709";
                    }
                    else
                    {
                        osdItem2.WindowText = "Standard";
                    }
                    break;
                // Code "04" reads "Cinema1" on X75, X700, X750 and unlisted types, and "Cinema" on
                // the rest; getOSDVal maps both to param04.
                case "04":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                    {
                        osdItem2.WindowText = "Cinema1";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem2.WindowText = "Cinema";
                    }
                    else
                    {
                        osdItem2.WindowText = "Cinema1";
                    }
                    break;
                case "05":
                    osdItem2.WindowText = "Cinema2";
                    break;
                // Code "06" has three names depending on type, and getOSDVal maps each of them,
                // together with "Anime" from the NX lists, to param06.
                case "06":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                    {
                        osdItem2.WindowText = "Anime1";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                    {
                        osdItem2.WindowText = "Animation";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem2.WindowText = "Anime.";
                    }
                    else
                    {
                        osdItem2.WindowText = "Anime1";
                    }
                    break;
                case "07":
                    osdItem2.WindowText = "Anime2";
                    break;
                // Code "08" reads "Natural" only on X500 and X550 and "Video" elsewhere; both
                // return as param08.
                case "08":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                        Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem2.WindowText = "Video";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                    {
                        osdItem2.WindowText = "Natural";
                    }
                    else
                    {
                        osdItem2.WindowText = "Video";
                    }
                    break;
                // On every type except X75 this code also raises the "str_error_12" warning, and
                // swOSDEnable later keeps Start disabled for it.
                case "09":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        osdItem2.WindowText = "Vivid";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem2.WindowText = "x.v.Color";
                        MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_12"), Program.mainCtrl.rm.GetString("str_title_message2"), MessageBoxButtons.OK);
                    }
                    else
                    {
                        osdItem2.WindowText = "x.v.Color";
                        MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_12"), Program.mainCtrl.rm.GetString("str_title_message2"), MessageBoxButtons.OK);
                    }
                    break;
                // Code "0A" reads "HDR" on ZEUS_Z1 and the NX types and has another name
                // elsewhere; getOSDVal maps both names to param0A.
                case "0A":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem2.WindowText = "HDR";
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem2.WindowText = "HDR";
                    }
                    else
                    {
                        osdItem2.WindowText = "AdobeRGB";
                    }
                    break;
                // On NX9 and NX7 the name of code "0B" depends on OkVersionKai; NX5 is not listed
                // here and gets the else-branch name "Stage".
                case "0B":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem2.WindowText = "BT.2020";
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                    {
                        if (Program.mainCtrl.OkVersionKai == true)
                        {
                            osdItem2.WindowText = "BT.2020（Wide）";
                        }
                        else
                        {
                            osdItem2.WindowText = "BT.2020";
                        }
                    }
                    else
                    {
                        osdItem2.WindowText = "Stage";
                    }
                    break;
                case "0C":
                    osdItem2.WindowText = "3D Cinema";
                    break;
                case "0D":
                    osdItem2.WindowText = "THX";
                    break;
                case "0E":
                    osdItem2.WindowText = "Custom1";
                    break;
                case "0F":
                    osdItem2.WindowText = "Custom2";
                    break;
                case "10":
                    osdItem2.WindowText = "Custom3";
                    break;
                case "11":
                    osdItem2.WindowText = "Custom4";
                    break;
                case "12":
                    osdItem2.WindowText = "Pana_PQ_HL";
                    break;
                case "13":
                    osdItem2.WindowText = "Film3";
                    break;
                case "14":
                    osdItem2.WindowText = "3D Video";
                    break;
                // Code "15" first gets "3D Anime". The checks below keep that only on X75 and
                // replace it with "3D Animation" on every other type; getOSDVal maps both to
                // param15.
                case "15":
                    osdItem2.WindowText = "3D Anime";
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        osdItem2.WindowText = "3D Anime";
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                            Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem2.WindowText = "3D Animation";
                    }
                    else
                    {
                        osdItem2.WindowText = "3D Animation";
                    }
                    break;
                case "16":
                    osdItem2.WindowText = "3D Photo";
                    break;
                case "1E":
                    osdItem2.WindowText = "3D Film";
                    break;
                case "1F":
                    osdItem2.WindowText = "3D Stage";
                    break;
                case "20":
                    osdItem2.WindowText = "3D THX";
                    break;
                // Code "21" reads "DCI" on ZEUS_Z1 and the NX types and "Reference" elsewhere;
                // both return as param21.
                case "21":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        osdItem2.WindowText = "DCI";
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem2.WindowText = "DCI";
                    }
                    else
                    {
                        osdItem2.WindowText = "Reference";
                    }
                    break;
                case "22":
                    osdItem2.WindowText = "Pana_PQ_BL";
                    break;
                case "24":
                    osdItem2.WindowText = "BT.2020（Normal）";
                    break;
                case "25":
                    osdItem2.WindowText = "Off（Wide）";
                    MessageBox.Show(this, Program.mainCtrl.rm.GetString("str_error_6"), Program.mainCtrl.rm.GetString("str_title_message2"), MessageBoxButtons.OK);
                    break;
                case "26":
                    osdItem2.WindowText = "Auto";
                    break;
                // Unknown codes show "-", which getOSDVal encodes as param00, the same code as
                // "Off".
                default:
                    osdItem2.WindowText = "-";
                    break;
            }
            osdItem2.Invalidate();

            // When the picture-mode code is "06", colour temperature always shows "6500K",
            // whatever str_ct holds, and setMenulistVal offers only that entry for item 3.
            // swOSDEnable also disables osdItem3 in this mode.
            if (str_pm != "06")
            {
                // On X75, colour-profile codes "0E" to "12" force "6500K" as well. swOSDEnable
                // disables osdItem3 for the same profiles on X75 when the picture mode is a user
                // mode.
                if (((str_cp == "0E") ||
                     (str_cp == "0F") ||
                     (str_cp == "10") ||
                     (str_cp == "11") ||
                     (str_cp == "12")) &&
                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75))
                {
                    osdItem3.WindowText = "6500K";
                }
                else
                {
                    // Each value has a one-character and a two-character case, so the same text
                    // shows whichever width getOSDVal stored for this projector type.
                    switch (this.str_ct)
                    {
                        case "0":
                        case "00":
                            osdItem3.WindowText = "5500K";
                            break;
                        case "1":
                        case "01":
                            osdItem3.WindowText = "6000K";
                            break;
                        case "2":
                        case "02":
                            osdItem3.WindowText = "6500K";
                            break;
                        case "3":
                        case "03":
                            osdItem3.WindowText = "7000K";
                            break;
                        case "4":
                        case "04":
                            osdItem3.WindowText = "7500K";
                            break;
                        case "5":
                        case "05":
                            osdItem3.WindowText = "8000K";
                            break;
                        case "6":
                        case "06":
                            osdItem3.WindowText = "8500K";
                            break;
                        case "7":
                        case "07":
                            osdItem3.WindowText = "9000K";
                            break;
                        case "8":
                        // Code "8" reads "9300K" on X750, X550, ZEUS_Z1 and the NX types, and
                        // "9500K" elsewhere; getOSDVal maps both names back to the same code.
                        case "08":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem3.WindowText = "9300K";
                            }
                            else
                            {
                                osdItem3.WindowText = "9500K";
                            }
                            break;
                        case "9":
                        case "09":
                            osdItem3.WindowText = "High Bright";
                            break;
                        case "A":
                        case "0A":
                            osdItem3.WindowText = "Custom1";
                            break;
                        case "B":
                        case "0B":
                            osdItem3.WindowText = "Custom2";
                            break;
                        case "C":
                        case "0C":
                            // Code C is an HDR setting on ZEUS_Z1 and NX, and "Custom3" elsewhere.
                            // getOSDVal maps "Custom3", "HDR10" and "HDR" to C.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                osdItem3.WindowText = "HDR";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem3.WindowText = "HDR10";
                            }
                            else
                            {
                                osdItem3.WindowText = "Custom3";
                            }
                            break;
                        case "D":
                        case "0D":
                            osdItem3.WindowText = "Xenon1";
                            break;
                        case "E":
                        case "0E":
                            osdItem3.WindowText = "Xenon2";
                            break;
                        case "F":
                        case "0F":
                            osdItem3.WindowText = "Xenon3";
                            break;
                        // Code "14" is listed only in its two-character form; getOSDVal stores it
                        // only on the NX types and leaves colorTemp unchanged on other types.
                        case "14":
                            osdItem3.WindowText = "HLG";
                            break;
                        default:
                            osdItem3.WindowText = "-";
                            break;
                    }
                }
            }
            else
            {
                // Picture-mode code "06" skips the switch entirely.
                osdItem3.WindowText = "6500K";
            }

            // This override runs after the switch. With colour-profile code "09" on X700, X500,
            // X750 and X550 it replaces whatever the switch chose with "6500K", matching the
            // single "6500K" entry setMenulistVal offers there.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
               (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
               (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
               (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
            {
                if (str_cp == "09")
                {
                    this.osdItem3.WindowText = "6500K";
                }
            }
            // Repaints osdItem3 once, after both the switch and the override have set its text.
            osdItem3.Invalidate();
            // Gamma follows the same pattern as colour temperature: picture mode "06" and the X75
            // custom profiles force "Normal", and everything else goes through the switch.
            if (str_pm != "06")
            {
                if (((str_cp == "0E") ||
                     (str_cp == "0F") ||
                     (str_cp == "10") ||
                     (str_cp == "11") ||
                     (str_cp == "12")) &&
                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75))
                {
                    osdItem4.WindowText = "Normal";
                }
                else
                {
                    // The same code has up to three naming schemes. Code "01" reads "A" on X75,
                    // X750 and X550, "Bright Priority" on X700 and X500, and "Cinema1" on ZEUS_Z1
                    // and NX; getOSDVal maps all three names to one code, choosing the width by
                    // type.
                    switch (this.str_gm)
                    {
                        case "0":
                        case "00":
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem4.WindowText = "2.2";
                            }
                            else
                            {
                                osdItem4.WindowText = "Normal";
                            }
                            break;
                        case "1":
                        case "01":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "A";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem4.WindowText = "Bright Priority";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                osdItem4.WindowText = "A";
                            }
                            else
                            {
                                if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                                {
                                    osdItem4.WindowText = "Cinema1";
                                }
                                else
                                {
                                    osdItem4.WindowText = "Bright Priority";
                                }
                            }
                            break;
                        case "2":
                        case "02":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "B";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem4.WindowText = "Cont Priority";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                osdItem4.WindowText = "B";
                            }
                            else
                            {
                                if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                                {
                                    osdItem4.WindowText = "Cinema2";
                                }
                                else
                                {
                                    osdItem4.WindowText = "Cont Priority";
                                }
                            }
                            break;
                        case "3":
                        case "03":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "C";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem4.WindowText = "Grad Priority";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1))
                            {
                                osdItem4.WindowText = "C";
                            }
                            else
                            {
                                osdItem4.WindowText = "Grad Priority";
                            }
                            break;
                        case "4":
                        case "04":
                            osdItem4.WindowText = "Custom1";
                            break;
                        case "5":
                        case "05":
                            osdItem4.WindowText = "Custom2";
                            break;
                        case "6":
                        case "06":
                            osdItem4.WindowText = "Custom3";
                            break;
                        // Code "7" reads "D" on X75, X750 and X550, and "-" on X700 and X500. On
                        // ZEUS_Z1 and the NX types it gets two differently worded HLG names, which
                        // getOSDVal maps back to the same code.
                        case "7":
                        case "07":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75 ||
                                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                osdItem4.WindowText = "D";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem4.WindowText = "-";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                osdItem4.WindowText = "HDR(Hybrid Log)";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem4.WindowText = "HDR(HLG)";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        // On ZEUS_Z1 and the NX types, codes "8" and "9" are the numeric gammas
                        // "2.4" and "2.6"; the X700 to X550 types show "-" for them.
                        case "8":
                        case "08":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "E";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                osdItem4.WindowText = "-";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem4.WindowText = "2.4";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        case "9":
                        case "09":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "F";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                osdItem4.WindowText = "-";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem4.WindowText = "2.6";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        case "A":
                        case "0A":
                            osdItem4.WindowText = "Film1";
                            break;
                        case "B":
                        case "0B":
                            osdItem4.WindowText = "Film2";
                            break;
                        // Code "C" is "Film3" on X75 and a PQ name on ZEUS_Z1 and the NX types,
                        // with different wording for each; getOSDVal maps every one of them back
                        // to code C.
                        case "C":
                        case "0C":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "Film3";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                osdItem4.WindowText = "-";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                osdItem4.WindowText = "HDR(ST.2084)";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem4.WindowText = "HDR(PQ)";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        // On the NX types, code "D" has a name only when OkVersionKai is true;
                        // otherwise it shows "-".
                        case "D":
                        case "0D":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "Film4";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                osdItem4.WindowText = "-";
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    osdItem4.WindowText = "Pana_PQ";
                                }
                                else
                                {
                                    osdItem4.WindowText = "-";
                                }
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        // Codes "E" and "F" have names ("G" and "H") only on X75; every branch for
                        // other types shows "-".
                        case "E":
                        case "0E":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "G";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                osdItem4.WindowText = "-";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        case "F":
                        case "0F":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem4.WindowText = "H";
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                osdItem4.WindowText = "-";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        // Code "10" is named only on NX9; getOSDVal stores param10 for that name
                        // without checking the type.
                        case "10":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
                            {
                                osdItem4.WindowText = "THX";
                            }
                            else
                            {
                                osdItem4.WindowText = "-";
                            }
                            break;
                        // Code "15" is named on every type, and getOSDVal stores param15 for it.
                        case "15":
                            osdItem4.WindowText = "HDR(Auto)";
                            break;
                        default:
                            osdItem4.WindowText = "-";
                            break;
                    }
                }
            }
            else
            {
                osdItem4.WindowText = "Normal";
            }
            // The same override as for colour temperature: colour-profile code "09" on X700, X500,
            // X750 and X550 forces "Normal" after the switch.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
            {
                if (str_cp == "09")
                {
                    this.osdItem4.WindowText = "Normal";
                }
            }
            osdItem4.Invalidate();

            bool isEnableCmd = false;   // CMD機能無効
            // isEnableCmd stays true only for sources other than the two 3D rates; the low-latency
            // check below can turn it back off.
            if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
            {
                isEnableCmd = true;   // CMD機能有効
            }

            // Zeus系機種は低遅延＝ONの時はCMD機能無効
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                // If lowLatency is null, the source-type result stands.
                if (Program.mainCtrl.adjParam.lowLatency != null)
                {
                    string st_low_latency = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency);

                    if (st_low_latency == "1")  // 低遅延＝ON
                    {
                        isEnableCmd = false;   // CMD機能無効
                    }
                }
            }

            // When disabled, the stored code is ignored and "Off" is shown. getOSDVal encodes that
            // as param0, so on the next round trip cmdrive is stored as param0, whatever the
            // projector reported.
            if (isEnableCmd)
            {   // CMD機能有効
                // Codes "1" and "2" show "-", which getOSDVal also encodes as param0, the same as
                // "Off".
                switch (this.str_cmd)
                {
                    case "0":
                        osdItem5.WindowText = "Off";
                        break;
                    case "1":
                        osdItem5.WindowText = "-";
                        break;
                    case "2":
                        osdItem5.WindowText = "-";
                        break;
                    case "3":
                        osdItem5.WindowText = "Low";
                        break;
                    case "4":
                        osdItem5.WindowText = "High";
                        break;
                    case "5":
                        osdItem5.WindowText = "Inverse Telecine";
                        break;
                    default:
                        osdItem5.WindowText = "-";
                        break;
                }
            }
            else
            {
                osdItem5.WindowText = "Off";
            }
            osdItem5.Invalidate();

            // Code "0" reads "Normal" on X75 and "Low" on every other branch; getOSDVal encodes
            // both names as param0, so the code returns unchanged on every type.
            switch (this.str_lp)
            {
                case "0":
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        osdItem6.WindowText = "Normal";
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                            (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        osdItem6.WindowText = "Low";
                    }
                    else
                    {
                        osdItem6.WindowText = "Low";
                    }
                    break;
                case "1":
                    osdItem6.WindowText = "High";
                    break;
                case "2":
                    osdItem6.WindowText = "Mid";
                    break;
                default:
                    osdItem6.WindowText = "Normal";
                    break;
            }
            osdItem6.Invalidate();
            short sTemp;
            // The text is parsed as signed 16-bit hex: "0005" gives 5, "00FF" gives 255 and "FFFD"
            // gives -3. An empty string or text that is not hex fails, and the slider shows 0.
            if (Int16.TryParse(str_la, System.Globalization.NumberStyles.HexNumber, null, out sTemp))
            {
                osdItem8.sliderNum = (int)sTemp;
            }
            else
            {
                osdItem8.sliderNum = 0;
            }
            osdItem8.Invalidate();
            // Cine filter has only two named codes; anything else shows "-", which getOSDVal
            // encodes as param00, like "Normal".
            switch (this.str_cf)
            {
                case "00":
                    osdItem7.WindowText = "Normal";
                    break;
                case "01":
                    osdItem7.WindowText = "Wide";
                    break;
                default:
                    osdItem7.WindowText = "-";
                    break;
            }
            osdItem7.Invalidate();
            // The gamma-calibration result uses one-character codes; an unknown code shows "-" and
            // returns as param0.
            switch (this.str_gdt)
            {
                case "0":
                    osdItem9.WindowText = "Individual";
                    break;
                case "1":
                    osdItem9.WindowText = "Reflect to All";
                    break;
                default:
                    osdItem9.WindowText = "-";
                    break;
            }
            osdItem9.Invalidate();

            // When OkVersionKai is true, the content type also switches the gamma item's MenuType:
            // code "1" selects GAMMAMODE, and codes "3" and "4" select GAMMAMODE_HDR. Code "0" and
            // unknown codes leave the previous MenuType in place.
            if (Program.mainCtrl.OkVersionKai == true)
            {
                switch (this.str_cttp)
                {
                    case "0":
                        this.osdItem10.WindowText = "Auto";
                        break;
                    case "1":
                        this.osdItem10.WindowText = "SDR";
                        this.osdItem4.MenuType = Icon_Library.Menu_text.MenuName.GAMMAMODE;
                        break;
                    case "3":
                        this.osdItem10.WindowText = "HDR";
                        this.osdItem4.MenuType = Icon_Library.Menu_text.MenuName.GAMMAMODE_HDR;
                        break;
                    case "4":
                        this.osdItem10.WindowText = "HLG";
                        this.osdItem4.MenuType = Icon_Library.Menu_text.MenuName.GAMMAMODE_HDR;
                        break;
                    default:
                        this.osdItem10.WindowText = "-";
                        break;
                }
                this.osdItem10.Invalidate();
            }

            // Copies the final texts and the slider value to Program.mainCtrl.osdName, including
            // "-" placeholders. osdItem10's text stays at the designer value null when
            // OkVersionKai is false, so contentType is then null.
            Program.mainCtrl.osdName.pictureMode = osdItem1.WindowText;
            Program.mainCtrl.osdName.colorProfile = osdItem2.WindowText;
            Program.mainCtrl.osdName.colorTemp = osdItem3.WindowText;
            Program.mainCtrl.osdName.gamma = osdItem4.WindowText;
            Program.mainCtrl.osdName.cmdrive = osdItem5.WindowText;
            Program.mainCtrl.osdName.lampPower = osdItem6.WindowText;
            Program.mainCtrl.osdName.cineFilter = osdItem7.WindowText;
            Program.mainCtrl.osdName.lensAperture = osdItem8.sliderNum;
            Program.mainCtrl.osdName.gammaCalibResult = osdItem9.WindowText;
            Program.mainCtrl.osdName.contentType = osdItem10.WindowText;
        }

        /// <summary>
        /// Reverse of setOSDVal: reads the text of every osdItem and the slider value, and
        /// overwrites the matching Program.mainCtrl.adjParam fields with code arrays. setupOSD
        /// calls it on its worker right after setOSDValue has written the new pick, so both the
        /// changed setting and all unchanged ones are rebuilt from the screen. Texts without a
        /// case, including "-" and null, go to each switch's default. For colour temperature and
        /// gamma, PJ_Type decides between the one- and two-character arrays.
        /// </summary>
        public void getOSDVal()
        {
            /*************************************/
            /*picutureMode*/
            /*************************************/
            switch (osdItem1.WindowText)
            {
                // Picture-mode names map one-to-one onto two-character codes, except for the
                // aliases grouped below.
                case "Film":
                    Program.mainCtrl.adjParam.pictureMode = param00;
                    break;
                case "Cinema":
                    Program.mainCtrl.adjParam.pictureMode = param01;
                    break;
                case "Animation":
                    Program.mainCtrl.adjParam.pictureMode = param02;
                    break;
                case "Natural":
                    Program.mainCtrl.adjParam.pictureMode = param03;
                    break;
                // Three type-specific names for one code, matching the three names setOSDVal gives
                // code "04".
                case "Stage":
                case "HDR":
                case "HDR10":
                    Program.mainCtrl.adjParam.pictureMode = param04;
                    break;
                // Every unnamed picture mode that setOSDVal displayed as "-" is stored as this one
                // code.
                case "-":
                    Program.mainCtrl.adjParam.pictureMode = param05;
                    break;
                case "THX":
                    Program.mainCtrl.adjParam.pictureMode = param06;
                    break;
                case "isf-Day":
                    Program.mainCtrl.adjParam.pictureMode = param07;
                    break;
                case "isf-Night":
                    Program.mainCtrl.adjParam.pictureMode = param08;
                    break;
                case "THX-Bright":
                    Program.mainCtrl.adjParam.pictureMode = param09;
                    break;
                case "THX-Dark":
                    Program.mainCtrl.adjParam.pictureMode = param0A;
                    break;
                case "3D":
                    Program.mainCtrl.adjParam.pictureMode = param0B;
                    break;
                case "User1":
                    Program.mainCtrl.adjParam.pictureMode = param0C;
                    break;
                case "User2":
                    Program.mainCtrl.adjParam.pictureMode = param0D;
                    break;
                case "User3":
                    Program.mainCtrl.adjParam.pictureMode = param0E;
                    break;
                case "User4":
                    Program.mainCtrl.adjParam.pictureMode = param0F;
                    break;
                case "User5":
                    Program.mainCtrl.adjParam.pictureMode = param10;
                    break;
                case "User6":
                    Program.mainCtrl.adjParam.pictureMode = param11;
                    break;
                case "Photo":
                    Program.mainCtrl.adjParam.pictureMode = param12;
                    break;
                case "HLG":
                    Program.mainCtrl.adjParam.pictureMode = param14;
                    break;
                case "Pana_PQ":
                    Program.mainCtrl.adjParam.pictureMode = param16;
                    break;
                // Any other text, including null from an empty list pick, is stored as param0C,
                // the code of "User1".
                default:
                    Program.mainCtrl.adjParam.pictureMode = param0C;
                    break;
            }
            /*************************************/
            /*colorProfile*/
            /*************************************/
            switch (osdItem2.WindowText)
            {
                // Both names setOSDVal gives code "00" return to param00.
                case "Off":
                case "Off(Normal)":
                    Program.mainCtrl.adjParam.colorProfile = param00;
                    break;
                case "Film1":
                    Program.mainCtrl.adjParam.colorProfile = param01;
                    break;
                case "Film2":
                    Program.mainCtrl.adjParam.colorProfile = param02;
                    break;
                // "Standard" and "BT.709" are two types' names for the same profile code.
                case "Standard":
                case "BT.709":
                    Program.mainCtrl.adjParam.colorProfile = param03;
                    break;
                case "Cinema1":
                case "Cinema":
                    Program.mainCtrl.adjParam.colorProfile = param04;
                    break;
                case "Cinema2":
                    Program.mainCtrl.adjParam.colorProfile = param05;
                    break;
                // Four aliases share param06: the three setOSDVal produces, plus "Anime" from the
                // NX lists in setMenulistVal.
                case "Anime1":
                case "Animation":
                case "Anime":
                case "Anime.":
                    Program.mainCtrl.adjParam.colorProfile = param06;
                    break;
                case "Anime2":
                    Program.mainCtrl.adjParam.colorProfile = param07;
                    break;
                case "Video":
                case "Natural":
                    Program.mainCtrl.adjParam.colorProfile = param08;
                    break;
                case "Vivid":
                case "x.v.Color":
                    Program.mainCtrl.adjParam.colorProfile = param09;
                    break;
                case "AdobeRGB":
                case "HDR":
                    Program.mainCtrl.adjParam.colorProfile = param0A;
                    break;
                case "Stage":
                case "BT.2020":
                case "BT.2020(Wide)":
                    Program.mainCtrl.adjParam.colorProfile = param0B;
                    break;
                case "3D Cinema":
                    Program.mainCtrl.adjParam.colorProfile = param0C;
                    break;
                case "THX":
                    Program.mainCtrl.adjParam.colorProfile = param0D;
                    break;
                case "Custom1":
                    Program.mainCtrl.adjParam.colorProfile = param0E;
                    break;
                case "Custom2":
                    Program.mainCtrl.adjParam.colorProfile = param0F;
                    break;
                case "Custom3":
                    Program.mainCtrl.adjParam.colorProfile = param10;
                    break;
                case "Custom4":
                    Program.mainCtrl.adjParam.colorProfile = param11;
                    break;
                // "Custom5", from the X-series lists, shares param12 with the name setOSDVal shows
                // for code "12".
                case "Custom5":
                case "Pana_PQ_HL":
                    Program.mainCtrl.adjParam.colorProfile = param12;
                    break;
                case "Film3":
                    Program.mainCtrl.adjParam.colorProfile = param13;
                    break;
                case "3D Video":
                    Program.mainCtrl.adjParam.colorProfile = param14;
                    break;
                case "3D Anime":
                case "3D Animation":
                    Program.mainCtrl.adjParam.colorProfile = param15;
                    break;
                case "3D Photo":
                    Program.mainCtrl.adjParam.colorProfile = param16;
                    break;
                case "3D Film":
                    Program.mainCtrl.adjParam.colorProfile = param1E;
                    break;
                case "3D Stage":
                    Program.mainCtrl.adjParam.colorProfile = param1F;
                    break;
                case "3D THX":
                    Program.mainCtrl.adjParam.colorProfile = param20;
                    break;
                case "Reference":
                case "DCI":
                    Program.mainCtrl.adjParam.colorProfile = param21;
                    break;
                // "Custom6", from the X750, X550 and ZEUS_Z1 lists, shares param22 with the name
                // setOSDVal shows for code "22".
                case "Custom6":
                case "Pana_PQ_BL":
                    Program.mainCtrl.adjParam.colorProfile = param22;
                    break;
                case "BT.2020(Normal)":
                    Program.mainCtrl.adjParam.colorProfile = param24;
                    break;
                case "Off(Wide)":
                    Program.mainCtrl.adjParam.colorProfile = param25;
                    break;
                case "Auto":
                    Program.mainCtrl.adjParam.colorProfile = param26;
                    break;
                // Unknown text, "-" and null are all stored as param00, the "Off" code.
                default:
                    Program.mainCtrl.adjParam.colorProfile = param00;
                    break;
            }
            /*************************************/
            /*colorTemp*/
            /*************************************/
            switch (osdItem3.WindowText)
            {
                // Every colour-temperature case picks its width by type. "7000K" on X700 stores
                // param3 (one byte), and on NX9 it stores param03 (two bytes); setOSDVal reads
                // either width back as "7000K".
                case "5500K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0;
                    }
                    break;
                case "6000K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param01;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param1;
                    }
                    break;
                case "6500K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param02;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param2;
                    }
                    break;
                case "7000K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param03;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param3;
                    }
                    break;
                case "7500K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param04;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param4;
                    }
                    break;
                case "8000K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param05;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param5;
                    }
                    break;
                case "8500K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param06;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param6;
                    }
                    break;
                case "9000K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param07;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param7;
                    }
                    break;
                // Both names setOSDVal gives code "8" return to the same code.
                case "9300K":
                case "9500K":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param08;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param8;
                    }
                    break;
                case "High Bright":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param09;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param9;
                    }
                    break;
                case "Custom1":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0A;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramA;
                    }
                    break;
                case "Custom2":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0B;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramB;
                    }
                    break;
                case "Custom3":
                case "HDR10":
                case "HDR":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0C;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramC;
                    }
                    break;
                case "Xenon1":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0D;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramD;
                    }
                    break;
                case "Xenon2":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0E;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramE;
                    }
                    break;
                case "Xenon3":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param0F;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = paramF;
                    }
                    break;
                // This case assigns only on the NX types; on any other type colorTemp keeps
                // whatever array it held before this call.
                case "HLG":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param14;
                    }
                    break;
                // Any other text falls back to the same code as "6500K", in the width for the
                // type.
                default:
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.colorTemp = param02;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.colorTemp = param2;
                    }
                    break;
            }
            /*************************************/
            /*gamma*/
            /*************************************/
            switch (osdItem4.WindowText)
            {
                // "Normal" and "2.2" are the names setOSDVal gives gamma code "0" on different
                // types; both return to that code.
                case "Normal":
                case "2.2":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param0;
                    }
                    break;
                // Each gamma group lists the X75, ZEUS/NX and X700/X500 names for one code, so a
                // name from any type's list is encoded to the same value.
                case "A":
                case "Cinema1":
                case "Bright Priority":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param01;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param1;
                    }
                    break;
                case "B":
                case "Cinema2":
                case "Cont Priority":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param02;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param2;
                    }
                    break;
                case "C":
                case "Grad Priority":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param03;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param3;
                    }
                    break;
                case "Custom1":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param04;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param4;
                    }
                    break;
                case "Custom2":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param05;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param5;
                    }
                    break;
                case "Custom3":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param06;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param6;
                    }
                    break;
                // "D" and the two HLG names share one code, matching setOSDVal's case "7".
                case "D":
                case "HDR(Hybrid Log)":
                case "HDR(HLG)":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param07;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param7;
                    }
                    break;
                case "E":
                case "2.4":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param08;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param8;
                    }
                    break;
                case "F":
                case "2.6":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param09;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param9;
                    }
                    break;
                case "Film1":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param0A;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramA;
                    }
                    break;
                case "Film2":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param0B;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramB;
                    }
                    break;
                // "Film3" and the two PQ names share one code, matching setOSDVal's case "C".
                case "Film3":
                case "HDR(ST.2084)":
                case "HDR(PQ)":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param0C;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramC;
                    }
                    break;
                // "Film4", and the name NX types show for code "0D" when OkVersionKai is true,
                // share one code.
                case "Film4":
                case "Pana_PQ":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param0D;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramD;
                    }
                    break;
                case "G":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param0E;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramE;
                    }
                    break;
                case "H":
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param0F;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = paramF;
                    }
                    break;
                // Stored as the two-character param10 on every type, without the type check the
                // other gamma cases make.
                case "THX":
                    Program.mainCtrl.adjParam.gamma = param10;
                    break;
                // Also stored in two-character form on every type.
                case "HDR(Auto)":
                    Program.mainCtrl.adjParam.gamma = param15;
                    break;
                // Any other text, including "-" shown for unnamed codes, falls back to the
                // "Normal" code in the width for the type.
                default:
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        Program.mainCtrl.adjParam.gamma = param00;
                    }
                    else
                    {
                        Program.mainCtrl.adjParam.gamma = param0;
                    }
                    break;
            }
            /*************************************/
            /*cmdrive*/
            /*************************************/
            switch (osdItem5.WindowText)
            {
                // Only the four texts that setMenulistVal lists for item 5 have cases; "-" and
                // anything else store param0, the same as "Off".
                case "Off":
                    Program.mainCtrl.adjParam.cmdrive = param0;
                    break;
                case "Low":
                    Program.mainCtrl.adjParam.cmdrive = param3;
                    break;
                case "High":
                    Program.mainCtrl.adjParam.cmdrive = param4;
                    break;
                case "Inverse Telecine":
                    Program.mainCtrl.adjParam.cmdrive = param5;
                    break;
                default:
                    Program.mainCtrl.adjParam.cmdrive = param0;
                    break;
            }
            /*************************************/
            /*lampPower*/
            /*************************************/
            switch (osdItem6.WindowText)
            {
                // Both names for lamp code "0" store param0, matching setOSDVal, which names it
                // "Normal" on X75 and "Low" elsewhere.
                case "Normal":
                case "Low":
                    Program.mainCtrl.adjParam.lampPower = param0;
                    break;
                case "High":
                    Program.mainCtrl.adjParam.lampPower = param1;
                    break;
                case "Mid":
                    Program.mainCtrl.adjParam.lampPower = param2;
                    break;
                default:
                    Program.mainCtrl.adjParam.lampPower = param0;
                    break;
            }

            /*************************************/
            /*lensAperture*/
            /*************************************/
            int sampleCalc = osdItem8.sliderNum;
            // The slider value is cast to short, then written as at least four upper-case hex
            // digits. 5 gives "0005" and -3 gives "FFFD"; 40000 wraps to -25536 and gives "9C40".
            // setOSDVal parses this text back as a signed 16-bit value.
            string st_sampleCalc = string.Format("{0, 0:X4}", (short)sampleCalc);
            // ASCII turns each hex character into one byte, so lensAperture is normally four bytes
            // long.
            byte[] calcSampleLA = System.Text.Encoding.ASCII.GetBytes(st_sampleCalc);
            Program.mainCtrl.adjParam.lensAperture = calcSampleLA;


            /*************************************/
            /*cinema filter*/
            /*************************************/
            switch (osdItem7.WindowText)
            {
                // "Normal" and unknown text both store param00, so "-" becomes "Normal" on the
                // next read-back.
                case "Normal":
                    Program.mainCtrl.adjParam.cineFilter = param00;
                    break;
                case "Wide":
                    Program.mainCtrl.adjParam.cineFilter = param01;
                    break;
                default:
                    Program.mainCtrl.adjParam.cineFilter = param00;
                    break;
            }
            /*************************************/
            /*gamma calibration result*/
            /*************************************/
            switch (osdItem9.WindowText)
            {
                // One-character codes, as in setOSDVal; "-" stores the same code as "Individual".
                case "Individual":
                    Program.mainCtrl.adjParam.gammaCalibResult = param0;
                    break;
                case "Reflect to All":
                    Program.mainCtrl.adjParam.gammaCalibResult = param1;
                    break;
                default:
                    Program.mainCtrl.adjParam.gammaCalibResult = param0;
                    break;
            }

            /*************************************/
            /*content Type*/
            /*************************************/
            switch (osdItem10.WindowText)
            {
                // "Auto", "SDR" and "HLG" store the codes setOSDVal reads as those names; "HDR10"
                // has its own case, and any other text stores the "Auto" code.
                case "Auto":
                    Program.mainCtrl.adjParam.contentType = param0;
                    break;
                case "SDR":
                    Program.mainCtrl.adjParam.contentType = param1;
                    break;
                case "HDR10":
                    Program.mainCtrl.adjParam.contentType = param3;
                    break;
                case "HLG":
                    Program.mainCtrl.adjParam.contentType = param4;
                    break;
                default:
                    Program.mainCtrl.adjParam.contentType = param0;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds menuList's entries for the item in item_index. It chooses them from PJ_Type
        /// and, for items 2 to 4, from the current picture mode in str_pm; some lists also depend
        /// on source_type, str_cp, OkVersionKai or str_cttp. setOSDValue copies the chosen entry
        /// straight into the control, so every entry must be a text getOSDVal can encode. The
        /// callers size the list from Items.Count afterwards, so a branch that adds nothing leaves
        /// the list zero pixels high.
        /// </summary>
        private void setMenulistVal()
        {
            // Clearing first keeps entries from the previously opened item out of the new list.
            this.menuList.Items.Clear();

            // Item 8, the slider, has an empty case, and any index not listed adds nothing, so the
            // list stays empty.
            switch (item_index)
            {
                // The picture-mode list depends only on the projector type; each type gets the
                // modes its model offers, in that model's order.
                case 1:
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Film",
                            "Cinema",
                            "Animation",
                            "Natural",
                            "Stage",
                            "3D",
                            "THX",
                            "User1",
                            "User2",
                            "User3",
                            "User4",
                            "User5"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Cinema",
                            "Animation",
                            "Natural",
                            "Stage",
                            "User1",
                            "User2",
                            "User3",
                            "User4"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Film",
                            "Cinema",
                            "Animation",
                            "Natural",
                            "Photo",
                            "Stage",
                            "THX",
                            "User1",
                            "User2",
                            "User3",
                            "User4"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Cinema",
                            "Animation",
                            "Natural",
                            "User1",
                            "User2",
                            "User3",
                            "User4",
                            "User5",
                            "User6"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Film",
                            "Cinema",
                            "Animation",
                            "Natural",
                            "THX",
                            "User1",
                            "User2",
                            "User3",
                            "User4",
                            "User5",
                            "User6"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Natural",
                            "Cinema",
                            "HDR",
                            "Film",
                            "THX",
                            "User1",
                            "User2",
                            "User3",
                            "User4",
                            "User5",
                            "User6"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
                    {
                        // With OkVersionKai true, the NX lists are split by content type: SDR,
                        // HDR10 and HLG content each get their own subset of picture modes.
                        if (Program.mainCtrl.OkVersionKai == true)
                        {
                            switch (this.str_cttp)
                            {
                                // Content-type code "0" adds a single empty-string entry, which
                                // setOSDValue would copy into osdItem1 as "". A code with no case
                                // adds nothing, and the list height becomes zero.
                                case "0":
                                    this.menuList.Items.AddRange(new object[] {
                                        ""});
                                    break;
                                case "1":
                                    this.menuList.Items.AddRange(new object[] {
                                        "Natural",
                                        "Cinema",
                                        "Film",
                                        "THX",
                                        "User1",
                                        "User2",
                                        "User3"});
                                    break;
                                case "3":
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR10",
                                        "User4",
                                        "User5",
                                        "User6",
                                        "Pana_PQ"});
                                    break;
                                case "4":
                                    this.menuList.Items.AddRange(new object[] {
                                        "HLG",
                                        "User4",
                                        "User5",
                                        "User6"});
                                    break;
                            }
                        }
                        else
                        {
                            this.menuList.Items.AddRange(new object[] {
                                "Natural",
                                "Cinema",
                                "HDR10",
                                "HLG",
                                "Film",
                                "THX",
                                "User1",
                                "User2",
                                "User3",
                                "User4",
                                "User5",
                                "User6"});
                        }
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                    {
                        if (Program.mainCtrl.OkVersionKai == true)
                        {
                            switch (this.str_cttp)
                            {
                                case "0":
                                    this.menuList.Items.AddRange(new object[] {
                                        ""});
                                    break;
                                case "1":
                                    this.menuList.Items.AddRange(new object[] {
                                        "Natural",
                                        "Cinema",
                                        "Film",
                                        "THX",
                                        "User1",
                                        "User2",
                                        "User3"});
                                    break;
                                case "3":
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR10",
                                        "User4",
                                        "User5",
                                        "User6",
                                        "Pana_PQ"});
                                    break;
                                case "4":
                                    this.menuList.Items.AddRange(new object[] {
                                        "HLG",
                                        "User4",
                                        "User5",
                                        "User6"});
                                    break;
                            }
                        }
                        else
                        {
                            this.menuList.Items.AddRange(new object[] {
                                "Natural",
                                "Cinema",
                                "HDR10",
                                "HLG",
                                "Film",
                                "User1",
                                "User2",
                                "User3",
                                "User4",
                                "User5",
                                "User6"});
                        }
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                    {
                        if (Program.mainCtrl.OkVersionKai == true)
                        {
                            switch (this.str_cttp)
                            {
                                case "0":
                                    this.menuList.Items.AddRange(new object[] {
                                        ""});
                                    break;
                                case "1":
                                    this.menuList.Items.AddRange(new object[] {
                                        "Natural",
                                        "Cinema",
                                        "Film",
                                        "THX",
                                        "User1",
                                        "User2",
                                        "User3"});
                                    break;
                                case "3":
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR10",
                                        "User4",
                                        "User5",
                                        "User6",
                                        "Pana_PQ"});
                                    break;
                                case "4":
                                    this.menuList.Items.AddRange(new object[] {
                                        "HLG",
                                        "User4",
                                        "User5",
                                        "User6"});
                                    break;
                            }
                        }
                        else
                        {
                            this.menuList.Items.AddRange(new object[] {
                                "Natural",
                                "Cinema",
                                "HDR10",
                                "HLG",
                                "User1",
                                "User2",
                                "User3",
                                "User4",
                                "User5",
                                "User6"});
                        }
                    }
                    else
                    {
                        // Types not named above get a single "-" entry; picking it stores param05.
                        this.menuList.Items.AddRange(new object[] {
                            "-"});
                    }
                    break;
                // The colour-profile list depends on the current picture mode in str_pm, as last
                // read back, and then on the type.
                case 2:
                    switch (this.str_pm)
                    {
                        case "00":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Film1",
                                    "Film2",
                                    "Film3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                // For the two 3D source types, the 2D profiles are replaced by
                                // their "3D" variants; setMenulistVal repeats this source test for
                                // most picture modes below.
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Film1",
                                        "Film2",
                                        "Film3"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "3D Film"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Film1",
                                    "Film2"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "01":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Cinema1",
                                    "Cinema2",
                                    "Standard"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750))
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Cinema1",
                                        "Cinema2"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Cinema"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Cinema"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Cinema"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "BT.709",
                                    "BT.2020",
                                    "Cinema",
                                    "DCI",
                                    "HDR"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020(Wide)",
                                        "BT.2020(Normal)",
                                        "DCI",
                                        "Video",
                                        "Anime",
                                        "Cinema"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "Video",
                                        "Cinema",
                                        "HDR"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "Video",
                                        "Cinema"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "DCI",
                                        "Video",
                                        "Cinema",
                                        "HDR"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "02":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Anime1",
                                    "Anime2",
                                    "Standard"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750))
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Anime1",
                                        "Anime2"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Animation"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Animation"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Animation"});
                                }
                            }
                            // This is a separate if, not part of the chain above, and both of its
                            // branches add "-". So for picture mode "02", every type's list ends
                            // with a "-" entry, after the X-series profiles where there are any.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "03":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Video",
                                    "Vivid",
                                    "AdobeRGB",
                                    "Standard"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Video"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Video"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Natural"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Video"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Video",
                                        "Reference"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Video"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Video",
                                        "Standard"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Video"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "BT.709",
                                    "BT.2020",
                                    "DCI",
                                    "Anime.",
                                    "HDR"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020(Wide)",
                                        "BT.2020(Normal)",
                                        "DCI",
                                        "Video",
                                        "Anime",
                                        "Cinema"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "Video",
                                        "Anime.",
                                        "HDR"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "Video",
                                        "Cinema"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "DCI",
                                        "Video",
                                        "HDR"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "04":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Stage",
                                    "Standard"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "Stage"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Standard",
                                        "3D Stage"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "HDR",
                                    "BT.2020",
                                    "BT.709",
                                    "DCI"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020(Wide)",
                                        "BT.2020(Normal)",
                                        "DCI"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "HDR"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020",
                                        "DCI"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "DCI",
                                        "HDR"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "06":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "THX"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750))
                            {
                                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "THX"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "3D THX"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "THX"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "THX"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        // Picture mode "0B" has profiles only on X75; every other type gets "-".
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "3D Cinema",
                                    "3D Video",
                                    "3D Anime"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        // The user modes "0C" to "11" share one list per type, which includes
                        // every profile that type offers, custom ones included.
                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "AdobeRGB",
                                    "Video",
                                    "Vivid",
                                    "Stage",
                                    "Anime1",
                                    "Anime2",
                                    "Cinema1",
                                    "Cinema2",
                                    "3D Cinema",
                                    "3D Video",
                                    "3D Anime",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3",
                                    "Custom4",
                                    "Custom5"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "Cinema1",
                                    "Cinema2",
                                    "Anime1",
                                    "Anime2",
                                    "Video",
                                    "AdobeRGB",
                                    "Stage",
                                    "3D Cinema",
                                    "3D Video",
                                    "3D Animation",
                                    "3D Stage",
                                    "3D Photo",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3",
                                    "Custom4",
                                    "Custom5"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "Cinema",
                                    "Animation",
                                    "Natural",
                                    "Stage",
                                    "3D Cinema",
                                    "3D Video",
                                    "3D Animation",
                                    "3D Stage",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3",
                                    "Custom4",
                                    "Custom5"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "Cinema1",
                                    "Cinema2",
                                    "Anime1",
                                    "Anime2",
                                    "Video",
                                    "Reference",
                                    "3D Cinema",
                                    "3D Video",
                                    "3D Animation",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3",
                                    "Custom4",
                                    "Custom5",
                                    "Custom6"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "Cinema",
                                    "Animation",
                                    "Video",
                                    "3D Cinema",
                                    "3D Video",
                                    "3D Animation",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3",
                                    "Custom4",
                                    "Custom5",
                                    "Custom6"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "BT.709",
                                    "BT.2020",
                                    "DCI",
                                    "Anime.",
                                    "Cinema",
                                    "HDR",
                                    "Off",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3",
                                    "Custom4",
                                    "Custom5",
                                    "Custom6"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    // With OkVersionKai true, NX9 and NX7 split the user modes:
                                    // "0C" to "0E" get the SDR profiles, and "0F" to "11" get the
                                    // PQ-related ones.
                                    if ((str_pm == "0C") || (str_pm == "0D") || (str_pm == "0E"))
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "Auto",
                                            "BT.709",
                                            "BT.2020(Wide)",
                                            "BT.2020(Normal)",
                                            "DCI",
                                            "Video",
                                            "Anime.",
                                            "Cinema",
                                            "Off(Wide)",
                                            "Off(Normal)",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3",
                                            "Custom4"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "Auto",
                                            "BT.709",
                                            "BT.2020(Wide)",
                                            "BT.2020(Normal)",
                                            "DCI",
                                            "Pana_PQ_HL",
                                            "Pana_PQ_BL",
                                            "Off(Wide)",
                                            "Off(Normal)",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3",
                                            "Custom4"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "Video",
                                        "Anime.",
                                        "Cinema",
                                        "HDR",
                                        "Off",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3",
                                        "Custom4",
                                        "Pana_PQ_HL",
                                        "Pana_PQ_BL"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    if ((str_pm == "0C") || (str_pm == "0D") || (str_pm == "0E"))
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "Auto",
                                            "BT.709",
                                            "BT.2020",
                                            "DCI",
                                            "Video",
                                            "Cinema",
                                            "Off",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3",
                                            "Custom4"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "Auto",
                                            "BT.709",
                                            "BT.2020",
                                            "DCI",
                                            "Pana_PQ_HL",
                                            "Pana_PQ_BL",
                                            "Off(Wide)",
                                            "Off(Normal)",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3",
                                            "Custom4"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "DCI",
                                        "Video",
                                        "Cinema",
                                        "HDR",
                                        "Off",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3",
                                        "Custom4",
                                        "Pana_PQ_HL",
                                        "Pana_PQ_BL"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        // Picture mode "12" checks only the source type, not the projector type.
                        case "12":
                            if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "AdobeRGB"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Standard",
                                    "3D Photo"});
                            }
                            break;
                        case "14":
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020(Wide)",
                                        "BT.2020(Normal)",
                                        "DCI"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "BT.2020",
                                        "DCI",
                                        "HDR"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Auto",
                                        "BT.709",
                                        "BT.2020",
                                        "DCI"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "BT.709",
                                        "DCI",
                                        "HDR"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        // Picture mode "16" has the same two entries on every projector type.
                        case "16":
                            this.menuList.Items.AddRange(new object[] {
                                "Pana_PQ_HL",
                                "Pana_PQ_BL"});
                            break;
                        // Picture modes with no case, including "" when the field was null, get a
                        // single "-".
                        default:
                            this.menuList.Items.AddRange(new object[] {
                                "-"});
                            break;
                    }
                    break;
                // The colour-temperature list also depends on str_pm first and the type second.
                case 3:
                    switch (this.str_pm)
                    {
                        // Picture mode "00" offers only Xenon and custom entries; ZEUS_Z1, NX9 and
                        // NX7 get four and every other type six.
                        case "00":
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Xenon1",
                                    "Xenon2",
                                    "Custom1",
                                    "Custom2"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Xenon1",
                                    "Xenon2",
                                    "Xenon3",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            break;
                        case "01":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "Xenon1",
                                    "Xenon2",
                                    "Xenon3",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "High Bright",
                                    "Xenon1",
                                    "Xenon2",
                                    "Xenon3",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "High Bright",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Xenon1",
                                    "Xenon2",
                                    "Xenon3",
                                    "5500K",
                                    "6500K",
                                    "7500K",
                                    "9300K",
                                    "High Bright",
                                    "Xenon1",
                                    "Xenon2",
                                    "Xenon3",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6500K",
                                    "7500K",
                                    "9300K",
                                    "High Bright",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6500K",
                                    "7500K",
                                    "9300K",
                                    "Xenon1",
                                    "Xenon2",
                                    "High Bright",
                                    "HDR",
                                    "Custom1",
                                    "Custom2"});
                            }

                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 ||
                                    Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "Xenon1",
                                        "Xenon2",
                                        "High Bright",
                                        "Custom1",
                                        "Custom2"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "Xenon1",
                                        "Xenon2",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }

                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "Custom1",
                                        "Custom2"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "02":
                        case "03":
                        case "04":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "High Bright",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6500K",
                                    "7500K",
                                    "9300K",
                                    "High Bright",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6500K",
                                    "7500K",
                                    "9300K",
                                    "High Bright",
                                    "HDR",
                                    "Custom1",
                                    "Custom2"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    // With OkVersionKai true, the NX types add "HDR10" only for
                                    // picture mode "04".
                                    if (this.str_pm == "04")
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "HDR10",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }

                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    if (this.str_pm == "04")
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "HDR10",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        // Picture mode "06" offers only "6500K", matching the fixed text setOSDVal
                        // shows for that mode.
                        case "06":
                            this.menuList.Items.AddRange(new object[] {
                                "6500K"});
                            break;
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "High Bright",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                // On X700 and X500, profile "09" leaves only "6500K" and profile
                                // "00" only "High Bright", narrowing the choice in line with
                                // setOSDVal's override for "09".
                                if (this.str_cp == "09")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "6500K"});
                                }
                                else if (this.str_cp == "00")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "High Bright"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6000K",
                                        "6500K",
                                        "7000K",
                                        "7500K",
                                        "8000K",
                                        "8500K",
                                        "9000K",
                                        "9500K",
                                        "High Bright",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                if (str_cp == "09")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "6500K"});
                                }
                                else if (this.str_cp == "00")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "High Bright"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6500K",
                                    "7500K",
                                    "9300K",
                                    "High Bright",
                                    "HDR",
                                    "Custom1",
                                    "Custom2"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    if ((this.str_pm == "0C") || (this.str_pm == "0D") || (this.str_pm == "0E"))
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "HLG",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }

                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    if ((str_pm == "0C") || (str_pm == "0D") || (str_pm == "0E"))
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "5500K",
                                            "6500K",
                                            "7500K",
                                            "9300K",
                                            "High Bright",
                                            "HLG",
                                            "Custom1",
                                            "Custom2"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        // Picture mode "12" has a list only on X700, the one type whose picture
                        // list includes it.
                        case "12":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "5500K",
                                    "6000K",
                                    "6500K",
                                    "7000K",
                                    "7500K",
                                    "8000K",
                                    "8500K",
                                    "9000K",
                                    "9500K",
                                    "High Bright",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "14":
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }

                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "5500K",
                                        "6500K",
                                        "7500K",
                                        "9300K",
                                        "High Bright",
                                        "HDR10",
                                        "HLG",
                                        "Custom1",
                                        "Custom2"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "16":
                            this.menuList.Items.AddRange(new object[] {
                                "5500K",
                                "6500K",
                                "7500K",
                                "9300K",
                                "High Bright",
                                "HDR10",
                                "Custom1",
                                "Custom2"});
                            break;
                        default:
                            this.menuList.Items.AddRange(new object[] {
                                "-"});
                            break;
                    }
                    break;
                // The gamma list depends on str_pm and the type in the same way.
                case 4:
                    switch (this.str_pm)
                    {
                        case "00":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Film1",
                                    "Film2",
                                    "Film3",
                                    "Film4",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 ||
                                     Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Film1",
                                    "Film2",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Film1",
                                    "Film2",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Film1",
                                    "Film2",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Normal",
                                    "A",
                                    "B",
                                    "C",
                                    "D",
                                    "E",
                                    "F",
                                    "G",
                                    "H",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Normal",
                                    "Bright Priority",
                                    "Cont Priority",
                                    "Grad Priority",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Normal",
                                    "A",
                                    "B",
                                    "C",
                                    "D",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                // On ZEUS_Z1, picture mode "04" lists the two HDR gammas first;
                                // other modes list the numeric gammas first. Both lists hold the
                                // same ten entries.
                                if (this.str_pm == "04")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR(ST.2084)",
                                        "HDR(Hybrid Log)",
                                        "2.2",
                                        "2.4",
                                        "2.6",
                                        "Cinema1",
                                        "Cinema2",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "2.2",
                                        "2.4",
                                        "2.6",
                                        "Cinema1",
                                        "Cinema2",
                                        "HDR(ST.2084)",
                                        "HDR(Hybrid Log)",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    if (this.str_pm == "04")
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "HDR(Auto)",
                                            "HDR(PQ)",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "2.2",
                                            "2.4",
                                            "2.6",
                                            "Cinema1",
                                            "Cinema2",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3"});
                                    }
                                }
                                else
                                {
                                    if (this.str_pm == "04")
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "HDR(PQ)",
                                            "2.2",
                                            "2.4",
                                            "2.6",
                                            "Cinema1",
                                            "Cinema2",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "HDR(PQ)",
                                            "HDR(HLG)",
                                            "2.2",
                                            "2.4",
                                            "2.6",
                                            "Cinema1",
                                            "Cinema2",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3"});
                                    }
                                }
                            }
                            // This chain has no else, so a type not named above gets an empty list
                            // for picture modes "01" to "04".
                            break;
                        case "06":
                            this.menuList.Items.AddRange(new object[] {
                                "THX"});
                            break;
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Normal",
                                    "A",
                                    "B",
                                    "C",
                                    "D",
                                    "E",
                                    "F",
                                    "G",
                                    "H",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "Normal",
                                    "A",
                                    "B",
                                    "C",
                                    "D",
                                    "E",
                                    "F",
                                    "G",
                                    "H",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                // Profile "09" on X700 and X500 leaves only "Normal", matching
                                // setOSDVal's override for that profile.
                                if (this.str_cp == "09")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Normal"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Normal",
                                        "Bright Priority",
                                        "Cont Priority",
                                        "Grad Priority",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                            {
                                if (this.str_cp == "09")
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Normal"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "Normal",
                                        "A",
                                        "B",
                                        "C",
                                        "D",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }
                            else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "2.2",
                                    "2.4",
                                    "2.6",
                                    "Cinema1",
                                    "Cinema2",
                                    "HDR(ST.2084)",
                                    "HDR(Hybrid Log)",
                                    "Custom1",
                                    "Custom2",
                                    "Custom3"});
                            }

                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    if ((this.str_pm == "0C") || (this.str_pm == "0D") || (this.str_pm == "0E"))
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "2.2",
                                            "2.4",
                                            "2.6",
                                            "Cinema1",
                                            "Cinema2",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3"});
                                    }
                                    else
                                    {
                                        this.menuList.Items.AddRange(new object[] {
                                            "HDR(Auto)",
                                            "HDR(PQ)",
                                            "HDR(HLG)",
                                            "Custom1",
                                            "Custom2",
                                            "Custom3"});
                                    }
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR(PQ)",
                                        "HDR(HLG)",
                                        "2.2",
                                        "2.4",
                                        "2.6",
                                        "Cinema1",
                                        "Cinema2",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "14":
                            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                if (Program.mainCtrl.OkVersionKai == true)
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR(HLG)",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                                else
                                {
                                    this.menuList.Items.AddRange(new object[] {
                                        "HDR(HLG)",
                                        "2.2",
                                        "2.4",
                                        "2.6",
                                        "Cinema1",
                                        "Cinema2",
                                        "Custom1",
                                        "Custom2",
                                        "Custom3"});
                                }
                            }
                            else
                            {
                                this.menuList.Items.AddRange(new object[] {
                                    "-"});
                            }
                            break;
                        case "16":
                            this.menuList.Items.AddRange(new object[] {
                                "Pana_PQ"});
                            break;
                        default:
                            this.menuList.Items.AddRange(new object[] {
                                "-"});
                            break;
                    }
                    break;
                // The same four texts on every type, and exactly the four that getOSDVal's cmdrive
                // switch encodes.
                case 5:
                    this.menuList.Items.AddRange(new object[] {
                        "Off",
                        "Low",
                        "High",
                        "Inverse Telecine"});
                    break;
                // X75 offers "Normal" and "High", and the other named types offer "Low" and
                // "High"; getOSDVal encodes "Normal" and "Low" identically.
                case 6:
                    if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Normal",
                            "High"});
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                             (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                             (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                             (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550))
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Low",
                            "High"});
                    }
                    else if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1)
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Low",
                            "Mid",
                            "High"});
                    }
                    else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                             (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                             (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "Low",
                            "High"});
                    }
                    else
                    {
                        this.menuList.Items.AddRange(new object[] {
                            "-"});
                    }
                    break;
                case 7:
                    this.menuList.Items.AddRange(new object[] {
                        "Normal",
                        "Wide"});
                    break;
                // Gamma-calibration result choices; getOSDVal encodes both texts.
                case 9:
                    this.menuList.Items.AddRange(new object[] {
                        "Individual",
                        "Reflect to All"});
                    break;

                // The slider has no list, so setMenulistVal leaves menuList empty for index 8.
                case 8:
                    break;
                // Content-type choices. In the shown code the osdItem10 double-click handler is
                // empty, so nothing sets item_index to 10.
                case 10:
                    this.menuList.Items.AddRange(new object[] {
                        "Auto",
                        "SDR",
                        "HDR10",
                        "HLG"});
                    break;
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke at the start of setupOSD, before getOSDVal reads
        /// the controls, so the pick is part of what gets encoded. A null SelectedItem casts to a
        /// null string, which getOSDVal's switches send to their defaults.
        /// </summary>
        private void setOSDValue()
        {
            // MenuListで選択された値をOSDに設定する。
            switch (item_index)
            {
                case 1:
                    this.osdItem1.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 2:
                    this.osdItem2.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 3:
                    this.osdItem3.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 4:
                    this.osdItem4.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 5:
                    this.osdItem5.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 6:
                    this.osdItem6.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 7:
                    this.osdItem7.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 9:
                    this.osdItem9.WindowText = (string)this.menuList.SelectedItem;
                    break;
                case 10:
                    this.osdItem10.WindowText = (string)this.menuList.SelectedItem;
                    break;
                // Index 8 arrives here: the slider already holds its new value, so no text is
                // copied.
                default:
                    break;
            }
            // Hides the list after every pick, including the slider path, where the list was not
            // shown.
            this.menuList.Visible = false;
        }

        /// <summary>
        /// With sw false it disables every item and both switches. With sw true it enables controls
        /// selectively from str_pm, str_cp, PJ_Type and the source type. Callers pass false before
        /// a round trip and true after setOSDVal has refreshed the str_ fields, so the enable state
        /// follows the values just read back. For picture modes with no case, only Back is enabled;
        /// the rest stay as the earlier false call left them.
        /// </summary>
        private void swOSDEnable(bool sw)
        {
            // 設定したOSDが格納されている内部格納領域がINVALID場合、
            // 次のSTEPへ進めないようガードをかける。
            if (sw)
            {
                // osdItem10 is enabled only here, so with OkVersionKai false it keeps the disabled
                // state it has from the designer.
                if (Program.mainCtrl.OkVersionKai == true)
                {
                    this.osdItem10.Enabled = true;
                }
                // 2D sources: the cases below mirror the 3D branch, except that osdItem5 is
                // enabled here.
                if ((Program.mainCtrl.source_type != AppControl.SourceType._3D24Hz) && (Program.mainCtrl.source_type != AppControl.SourceType._3D60Hz))
                {
                    switch (this.str_pm)
                    {
                        case "00":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            // Every branch that sets osdItem7 sets it to false, so the cine-filter
                            // item stays locked on this screen.
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        // Picture mode "06" disables colour temperature and gamma, whose texts
                        // setOSDVal fixes to "6500K" and "Normal" for that mode.
                        case "06":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = false;
                            osdItem4.Enabled = false;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        // On X75, everything except osdItem5 and osdItem7 is enabled. On X700 and
                        // X500, every control including Back is disabled. Other types assign
                        // nothing here, so they keep the state from the earlier false call.
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                advance_name.Enabled = true;
                                start.Enabled = true;
                                Back.Enabled = true;
                                ref_name.Enabled = true;
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem1.Enabled = false;
                                osdItem2.Enabled = false;
                                osdItem3.Enabled = false;
                                osdItem4.Enabled = false;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = false;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = false;
                                advance_name.Enabled = false;
                                start.Enabled = false;
                                Back.Enabled = false;
                                ref_name.Enabled = false;
                            }
                            break;
                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            // On X75, profiles "00" and "0E" to "12" disable colour temperature
                            // and gamma; for "0E" to "12", setOSDVal shows fixed values for those
                            // two.
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                if ((this.str_cp == "00") ||
                                    (this.str_cp == "0E") ||
                                    (this.str_cp == "0F") ||
                                    (this.str_cp == "10") ||
                                    (this.str_cp == "11") ||
                                    (this.str_cp == "12"))
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = false;
                                    osdItem4.Enabled = false;
                                    osdItem5.Enabled = true;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = false;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                                else
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = true;
                                    osdItem4.Enabled = true;
                                    osdItem5.Enabled = true;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = true;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = true;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                osdItem9.Enabled = true;
                                advance_name.Enabled = true;
                                start.Enabled = true;
                                Back.Enabled = true;
                                ref_name.Enabled = true;
                            }
                            break;
                        case "12":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "14":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "16":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = true;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        // Unknown picture modes, including "" when the field was null, enable only
                        // Back.
                        default:
                            Back.Enabled = true;
                            break;
                    }
                    // COLOR PROFILEがOFFの時は決定なし
                    if ((str_cp == "00") || (str_cp == "09"))
                    {
                        // This runs after the switch, so it overrides any enabling of Start above
                        // whenever the profile code is "00" or "09", the same codes for which
                        // setOSDVal shows its warnings.
                        start.Enabled = false;
                    }
                }
                else
                {
                    // 3D sources: the same cases as the 2D branch, but osdItem5 is always
                    // disabled, matching setOSDVal showing "Off" for it on 3D sources.
                    switch (this.str_pm)
                    {
                        case "00":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "01":
                        case "02":
                        case "03":
                        case "04":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "06":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = false;
                            osdItem4.Enabled = false;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "0B":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                osdItem9.Enabled = true;
                                advance_name.Enabled = true;
                                ref_name.Enabled = true;
                                Back.Enabled = true;
                                start.Enabled = true;
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500))
                            {
                                osdItem1.Enabled = false;
                                osdItem2.Enabled = false;
                                osdItem3.Enabled = false;
                                osdItem4.Enabled = false;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = false;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = false;
                                osdItem9.Enabled = false;
                                advance_name.Enabled = false;
                                start.Enabled = false;
                                Back.Enabled = false;
                                ref_name.Enabled = false;
                            }
                            break;
                        case "0C":
                        case "0D":
                        case "0E":
                        case "0F":
                        case "10":
                        case "11":
                            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
                            {
                                if ((this.str_cp == "00") ||
                                    (this.str_cp == "0E") ||
                                    (this.str_cp == "0F") ||
                                    (this.str_cp == "10") ||
                                    (this.str_cp == "11") ||
                                    (this.str_cp == "12"))
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = false;
                                    osdItem4.Enabled = false;
                                    osdItem5.Enabled = false;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = true;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                                else
                                {
                                    osdItem1.Enabled = true;
                                    osdItem2.Enabled = true;
                                    osdItem3.Enabled = true;
                                    osdItem4.Enabled = true;
                                    osdItem5.Enabled = false;
                                    osdItem6.Enabled = true;
                                    osdItem7.Enabled = false;
                                    osdItem8.Enabled = true;
                                    osdItem9.Enabled = true;
                                    advance_name.Enabled = true;
                                    start.Enabled = true;
                                    Back.Enabled = true;
                                    ref_name.Enabled = true;
                                }
                            }
                            else if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                                     (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                            {
                                osdItem1.Enabled = true;
                                osdItem2.Enabled = true;
                                osdItem3.Enabled = true;
                                osdItem4.Enabled = true;
                                osdItem5.Enabled = false;
                                osdItem6.Enabled = true;
                                osdItem7.Enabled = false;
                                osdItem8.Enabled = true;
                                osdItem9.Enabled = true;
                                advance_name.Enabled = true;
                                start.Enabled = true;
                                Back.Enabled = true;
                                ref_name.Enabled = true;
                            }
                            break;
                        case "12":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "14":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        case "16":
                            osdItem1.Enabled = true;
                            osdItem2.Enabled = true;
                            osdItem3.Enabled = true;
                            osdItem4.Enabled = true;
                            osdItem5.Enabled = false;
                            osdItem6.Enabled = true;
                            osdItem7.Enabled = false;
                            osdItem8.Enabled = true;
                            osdItem9.Enabled = true;
                            advance_name.Enabled = true;
                            start.Enabled = true;
                            Back.Enabled = true;
                            ref_name.Enabled = true;
                            break;
                        default:
                            Back.Enabled = true;
                            break;
                    }
                    // COLOR PROFILEがOFFの時は決定なし
                    if ((str_cp == "00") || (str_cp == "09"))
                    {
                        start.Enabled = false;
                    }
                }
            }
            else
            {
                // The locked state used during every round trip. On X75, the EnabledChanged
                // handlers fire for items that were enabled, which replaces the texts of osdItem3
                // and osdItem4 with "-" and of osdItem5 with "Off".
                osdItem1.Enabled = false;
                osdItem2.Enabled = false;
                osdItem3.Enabled = false;
                osdItem4.Enabled = false;
                osdItem5.Enabled = false;
                osdItem6.Enabled = false;
                osdItem7.Enabled = false;
                osdItem8.Enabled = false;
                osdItem9.Enabled = false;
                osdItem10.Enabled = false;
                advance_name.Enabled = false;
                ref_name.Enabled = false;
                start.Enabled = false;
                Back.Enabled = false;
            }
        }

        /// <summary>
        /// Invoked from the worker threads before and after each network exchange.
        /// </summary>
        private void swLoadingLabel(bool sw)
        {
            if (sw)
            {
                this.loading_label.Visible = true;
            }
            else
            {
                this.loading_label.Visible = false;
            }
        }

        private void osdItem1_textBase_DClk(object sender, System.EventArgs e)
        {
            // With OkVersionKai true, double-clicking picture mode does nothing, so the setting
            // can only be viewed here.
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 1;
                setMenulistVal();
                // The list height is 15 pixels per entry: the X700 picture list has 11 entries, so
                // the list is 165 pixels high.
                int iTemp = this.menuList.Items.Count;
                this.menuList.Location = new Point(330, 165);    // Pictureのリスト(No.1)
                this.menuList.Size = new Size(95, 15 * iTemp);
                this.menuList.Visible = true;
                // Locks the other items while the list is open. They are unlocked again only at
                // the end of setupOSD, after a pick.
                swOSDEnable(false);
            }
        }

        private void osdItem2_textBase_DClk(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 2;
                setMenulistVal();
                int iTemp = this.menuList.Items.Count;
                this.menuList.Location = new Point(330, 220);    // ColorProfileのリスト(No.2)
                // The colour-profile list is 10 pixels wider than the others, 105 in all. The
                // 35-pixel case applies only to NX9 and NX7 with OkVersionKai true.
                int iOffset = 10;
                if (Program.mainCtrl.OkVersionKai == true)
                {
                    if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                        (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7))
                    {
                        iOffset = 35;
                    }
                    else
                    {
                        iOffset = 10;
                    }
                }
                else
                {
                    iOffset = 10;
                }
                this.menuList.Size = new Size(95 + iOffset, 15 * iTemp);
                this.menuList.Visible = true;
                swOSDEnable(false);
            }
        }

        private void osdItem3_textBase_DClk(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 3;
                setMenulistVal();
                int iTemp = this.menuList.Items.Count;
                // Opens the colour-temperature list under the left-hand column at y 270, next to
                // osdItem3 at y 260.
                this.menuList.Location = new Point(330, 270);
                this.menuList.Size = new Size(95, 15 * iTemp);
                this.menuList.Visible = true;
                swOSDEnable(false);
            }
        }

        private void osdItem4_textBase_DClk(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 4;
                setMenulistVal();
                int iTemp = this.menuList.Items.Count;
                this.menuList.Location = new Point(330, 320);  // Gammaのリスト(No.4)
                // The gamma list is 125 pixels wide, to fit its longer entries.
                this.menuList.Size = new Size(125, 15 * iTemp);
                this.menuList.Visible = true;
                swOSDEnable(false);
            }
        }

        private void osdItem5_textBase_DClk(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 5;

                // Zeus系機種（及びNXシリーズ）で低遅延＝ONの場合はOSDを変更できない
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 ||
                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                    (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
                {
                    // If lowLatency is null, the list opens as usual.
                    if (Program.mainCtrl.adjParam.lowLatency != null)
                    {
                        string st_low_latency = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.lowLatency);

                        if (st_low_latency == "1")  // 低遅延＝ON
                        {
                            // Returning before setMenulistVal leaves the list hidden and the
                            // controls unlocked; the check matches the one that makes setOSDVal
                            // show "Off" for this item.
                            return;
                        }
                    }
                }

                setMenulistVal();
                int iTemp = this.menuList.Items.Count;
                this.menuList.Location = new Point(665, 220);   // CineDriveのリスト(No.5)
                // This list is the widest, at 145 pixels, to fit its longest entry.
                this.menuList.Size = new Size(145, 15 * iTemp);
                this.menuList.Visible = true;
                swOSDEnable(false);
            }
        }

        private void osdItem6_textBase_DClk(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 6;
                setMenulistVal();
                int iTemp = this.menuList.Items.Count;
                // Lamp-power list in the right-hand column at y 320, next to osdItem6 at y 310.
                this.menuList.Location = new Point(665, 320);   // LampPowerのリスト(No.6)
                this.menuList.Size = new Size(95, 15 * iTemp);
                menuList.Visible = true;
                swOSDEnable(false);
            }
        }

        private void osdItem7_textBase_DClk(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 7;
                setMenulistVal();
                int iTemp = this.menuList.Items.Count;
                // Cine-filter list in the right-hand column at y 375.
                this.menuList.Location = new Point(665, 375);    // CineFilterのリスト(No.7)
                this.menuList.Size = new Size(95, 15 * iTemp);
                this.menuList.Visible = true;
                swOSDEnable(false);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one has no OkVersionKai test, so the gamma-calibration
        /// result can be changed in both modes.
        /// </summary>
        private void osdItem9_textBase_DClk(object sender, System.EventArgs e)
        {
            this.item_index = 9;
            setMenulistVal();
            int iTemp = this.menuList.Items.Count;
            this.menuList.Location = new Point(665, 506);   // GammaCalibのリスト(No.9)
            this.menuList.Size = new Size(125, 15 * iTemp);
            this.menuList.Visible = true;
            swOSDEnable(false);
        }

        private void osdItem10_textBase_DClk(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each selection change starts a separate worker, so the network round trip does not block
        /// the UI thread.
        /// </summary>
        private void menuList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.osdThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.setupOSD));
            this.osdThread.Start();
        }

        private void osdItem8_slider_Up(object sender, System.EventArgs e)
        {
            // With OkVersionKai false, a slider release counts as a pick for index 8 and sends the
            // new value through setupOSD.
            if (Program.mainCtrl.OkVersionKai == false)
            {
                this.item_index = 8;
                this.osdThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.setupOSD));
                this.osdThread.Start();
            }
            else
            {
                // With OkVersionKai true, the slider is snapped back to the value last read from
                // the projector, so it cannot be changed here.
                short sTemp;
                if (Int16.TryParse(str_la, System.Globalization.NumberStyles.HexNumber, null, out sTemp))
                {
                    osdItem8.sliderNum = (int)sTemp;
                }
                else
                {
                    osdItem8.sliderNum = 0;
                }
                this.osdItem8.Invalidate();
            }
        }

        /// <summary>
        /// Worker-thread round trip for one changed setting. It locks the screen and shows the
        /// loading label, copies the pick into its control, encodes all controls with getOSDVal,
        /// and makes sure the network is up. It then sends one parameter, waits, reads every
        /// parameter back, redisplays them with setOSDVal, and unlocks. UI work goes through
        /// Invoke, so the steps run in this order; the network calls run on this thread.
        /// </summary>
        private void setupOSD()
        {
            setOSD soEve = new setOSD(setOSDValue);
            setOSD gooEve = new setOSD(setOSDVal);
            onOSDEnable soeEve = new onOSDEnable(swOSDEnable);
            delegateSwLoading dswLoadEve = new delegateSwLoading(swLoadingLabel);

            // code_count is passed to setPctAdjParam. It follows item_index for items 1 to 5, but
            // the slider (8) sends 0x05 and lamp power (6) sends 0x06. Item 9 uses the separate
            // gamma-calibration call.
            byte code_count;
            switch (this.item_index)
            {
                case 1:
                    code_count = 0x00;
                    break;
                case 2:
                    code_count = 0x01;
                    break;
                case 3:
                    code_count = 0x02;
                    break;
                case 4:
                    code_count = 0x03;
                    break;
                case 5:
                    code_count = 0x04;
                    break;
                case 6:
                    code_count = 0x06;
                    break;
                case 7:
                    code_count = 0x07;
                    break;
                case 8:
                    code_count = 0x05;
                    break;
                case 9:
                    code_count = 0x09;
                    break;
                // Any other index, such as 10, sends 0x00, the same as picture mode.
                default:
                    code_count = 0x00;
                    break;
            }

            // LOADINGラベル表示
            this.Invoke(soeEve, new object[] { false });
            // The lock is applied first, so no control can be clicked while the loading label is
            // up.
            this.Invoke(dswLoadEve, new object[] { true });
            // setOSDValue must run before getOSDVal so the new pick is encoded. It also hides the
            // list.
            this.Invoke(soEve);
            // getOSDVal reads the control texts on this worker thread. On X75, items 3 to 5 may
            // already read "-" or "Off" here because disabling them fired their EnabledChanged
            // handlers, and getOSDVal encodes those texts with their defaults.
            getOSDVal();

            // If there is no network, one connection attempt is made here.
            if (Program.mainCtrl.OkNetWork == false)
            {
                // PJとネットワークを確立している状態にする。
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);

                // On failure, adjParam has already been rewritten by getOSDVal but nothing has
                // been sent or read back; only the label and the lock are undone, and the controls
                // keep the picked text.
                if (Program.mainCtrl.OkNetWork == false)
                {
                    // PJとネットワークを確立できなかった場合は画面操作のみ戻す
                    this.Invoke(dswLoadEve, new object[] { false });
                    this.Invoke(soeEve, new object[] { true });
                    return;
                }
            }

            // On ZEUS_Z1, before a picture-mode change, a dynamic-control status saved by an
            // earlier change is restored, and the sentinel -1 marks it as used. Example: the
            // status was 2; the first change saves 2 and sets 0; the next change restores 2, sends
            // the mode, then saves 2 and sets 0 again.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) && (code_count == 0x00) && (Program.mainCtrl.dynamic_ctrl_status_before != -1))
            {
                Program.mainCtrl.setDynamicCtrlStatus(Program.mainCtrl.dynamic_ctrl_status_before);
                Program.mainCtrl.dynamic_ctrl_status_before = -1;
                // Short pause after restoring the dynamic-control status, before the picture mode
                // is sent.
                System.Threading.Thread.Sleep(50);
            }

            // Every setting except the gamma-calibration result goes through setPctAdjParam with
            // its code_count.
            if (code_count != 0x09)
            {
                Program.mainCtrl.setPctAdjParam(code_count);
            }
            else
            {
                Program.mainCtrl.setGammaCalibResult();
            }
            // Half a second passes between the write and the read-back.
            System.Threading.Thread.Sleep(500);
            // Both reads refresh Program.mainCtrl.adjParam, which setOSDVal decodes next, so the
            // screen shows what was read back rather than what was picked.
            Program.mainCtrl.getPctAdjParam();
            Program.mainCtrl.getGammaCalibResult();

            // After a picture-mode change on ZEUS_Z1, a nonzero dynamic-control status is saved
            // and set to 0. A status that is already 0 is not saved, and the field stays -1.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) && (code_count == 0x00))
            {
                if (-1 == Program.mainCtrl.dynamic_ctrl_status_before)
                {
                    int status;
                    Program.mainCtrl.getDynamicCtrlStatus(out status);
                    if (0 != status)
                    {
                        Program.mainCtrl.setDynamicCtrlStatus(0);
                        Program.mainCtrl.dynamic_ctrl_status_before = status;
                    }
                }
            }

            // NXシリーズはAutoTransの設定が残っていると動作しない。
            // AutoTrans設定が単独で設定不可能な為、AutoTransのみOFFにする処理を
            // 追加する。
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                // Runs after the read-back and before the redisplay, and only when OkVersionKai is
                // false.
                if (Program.mainCtrl.OkVersionKai == false)
                {
                    Program.mainCtrl.NotAutoTrans();
                }
            }

            // Redisplays from the read-back values. This also refreshes the str_ fields that
            // swOSDEnable reads next.
            this.Invoke(gooEve);
            this.Invoke(dswLoadEve, new object[] { false });

            // The unlock comes last, so swOSDEnable sees the refreshed picture mode and profile.
            this.Invoke(soeEve, new object[] { true });
        }



        /// <summary>
        /// Started once from setTarget_Load on a worker thread. It locks the screen, connects if
        /// needed, reads all parameters and the gamma-calibration result, displays them through
        /// setOSDVal, then unlocks. Controls stay disabled, as set in the designer, until this
        /// finishes.
        /// </summary>
        private void initOSD()
        {
            setOSD gooEve = new setOSD(setOSDVal);
            onOSDEnable soeEve = new onOSDEnable(swOSDEnable);
            delegateSwLoading dswLoadEve = new delegateSwLoading(swLoadingLabel);

            // The lock is applied before the loading label is shown, as in setupOSD.
            this.Invoke(soeEve, new object[] { false });
            this.Invoke(dswLoadEve, new object[] { true });

            // 初期表示にてNetwork接続が確立されていない場合は
            // OSDの状態を獲得しない
            if (Program.mainCtrl.OkNetWork == false)
            {
                // A single connection attempt; there is no retry.
                Program.mainCtrl.initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);

                // If it fails, the screen is unlocked with no values read, so the items keep the
                // designer text null.
                if (Program.mainCtrl.OkNetWork == false)
                {
                    // PJとネットワークを確立できなかった場合は画面操作のみ戻す
                    this.Invoke(dswLoadEve, new object[] { false });
                    this.Invoke(soeEve, new object[] { true });
                    return;
                }
            }

            // ZeusからNXに変更された対策
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                // On ZEUS_Z1 and the NX types, a three-second wait on this worker precedes the
                // first read. The form stays responsive meanwhile, but locked, with the loading
                // label up.
                System.Threading.Thread.Sleep(3000);
            }
            // Fills Program.mainCtrl.adjParam, which setOSDVal decodes below.
            Program.mainCtrl.getPctAdjParam();

            // Gamma補正の値もメモリから取得し直し
            Program.mainCtrl.getGammaCalibResult();
            // Runs setOSDVal on the UI thread, so its message boxes for profile codes "00", "09"
            // and "25" appear here if the projector reports them.
            this.Invoke(gooEve);
            this.Invoke(dswLoadEve, new object[] { false });

            // The unlock runs after setOSDVal so that swOSDEnable uses the freshly decoded str_pm
            // and str_cp.
            this.Invoke(soeEve, new object[] { true });
        }

        private void start_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Ignores repeated clicks once a transition has started.
            if (click_flag == true)
            {
                return;
            }
            // Set before the new form is created, so a click during its construction already
            // returns early.
            click_flag = true;

            // The next form is created and shown before this one is hidden, so a window is on
            // screen throughout the switch.
            doCalib doCalib = new doCalib();
            doCalib.ShowInTaskbar = true;   // first: on Mono it re-creates a shown window, which runs Load again

            // Showing doCalib makes its own Load handler run.
            doCalib.Visible = true;

            // まだ数回に一度くらいはプラガド位置が崩れるので。。。
            this.Visible = false;
            ShowInTaskbar = false;
            // Closing raises setTarget_FormClosing, which aborts any worker still running, so a
            // round trip cut off here sends nothing further.
            this.Close();
        }

        private void start_MouseEnter(object sender, System.EventArgs e)
        {
            // The help text is set on every enter, even when onFocusHelp is false and it stays
            // hidden.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn6");
            // The help label and icon appear only when the onFocusHelp setting is on; the leave
            // handler hides them under the same test.
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = true;
            }
            // The icon image is switched on every enter, whether or not the icon is visible.
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = true;
            }
        }
        private void start_MouseLeave(object sender, System.EventArgs e)
        {
            // The help label and icon are hidden only when onFocusHelp is on, the same test that
            // showed them.
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = false;
            }
        }

        private void Back_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (click_flag == true)
            {
                return;
            }
            click_flag = true;
            // Back follows the same order as Start: the new SetItem form is shown, then this form
            // is hidden and closed.
            SetItem setMenu = new SetItem();
            setMenu.Visible = true;
            setMenu.ShowInTaskbar = true;

            // まだ数回に一度くらいはプラガド位置が崩れるので。。。
            this.Visible = false;
            ShowInTaskbar = false;
            // Triggers setTarget_FormClosing, which aborts any running worker.
            this.Close();
        }
        private void Back_MouseEnter(object sender, System.EventArgs e)
        {
            // Same pattern as start_MouseEnter, with the help text under "str_help_btn5".
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_help_btn5");
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = true;
            }
            this.help_icon.BackgroundImage = Properties.Resources.button50_a;
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = true;
            }
        }
        private void Back_MouseLeave(object sender, System.EventArgs e)
        {
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = false;
            }
        }

        private void osdItem6_onFocus(object sender, System.EventArgs e)
        {
            // Keyboard focus on the lamp-power item shows the same help as hovering over it.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_focus1");
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = true;
            }
            this.help_icon.BackgroundImage = Properties.Resources.button40_a;
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = true;
            }
        }
        private void osdItem6_offFocus(object sender, System.EventArgs e)
        {
            // Hides the lamp-power help when focus leaves, under the same onFocusHelp test.
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = false;
            }
        }
        private void osdItem6_MouseEnter(object sender, System.EventArgs e)
        {
            // Hovering over the lamp-power item shows the same text and icon as focusing it.
            this.warning_help.Text = Program.mainCtrl.rm.GetString("str_focus1");
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = true;
            }
            this.help_icon.BackgroundImage = Properties.Resources.button40_a;
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = true;
            }
        }
        private void osdItem6_MouseLeave(object sender, System.EventArgs e)
        {
            // Hides the lamp-power help when the pointer leaves, under the same onFocusHelp test.
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.warning_help.Visible = false;
            }
            if (Program.mainCtrl.onFocusHelp == true)
            {
                this.help_icon.Visible = false;
            }
        }

        private void setTarget_Load(object sender, System.EventArgs e)
        {
            // The initial read runs on a worker so the form can appear at once; initOSD reaches
            // the controls only through Invoke.
            this.initOSDThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.initOSD));
            this.initOSDThread.Start();
        }


        private void setTarget_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A worker is aborted only if it was created and is neither Unstarted nor Stopped; a
            // worker waiting inside Invoke or a network call is interrupted there.
            if (this.osdThread != null && (this.osdThread.ThreadState != System.Threading.ThreadState.Stopped && this.osdThread.ThreadState != System.Threading.ThreadState.Unstarted))
            {
                this.osdThread.Abort();
            }
            // The same test for the initial-read worker, which may still be in its three-second
            // wait.
            if (this.initOSDThread != null && (this.initOSDThread.ThreadState != System.Threading.ThreadState.Stopped && this.initOSDThread.ThreadState != System.Threading.ThreadState.Unstarted))
            {
                this.initOSDThread.Abort();
            }
        }

        // Xシリーズ専用
        private void osdItem3_EnabledChanged(object sender, System.EventArgs e)
        {
            // EnabledChanged fires only when Enabled actually changes. On X75, disabling osdItem3
            // replaces its text with "-", which getOSDVal then encodes with its default, the
            // "6500K" code.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                if (osdItem3.Enabled == false)
                {
                    this.osdItem3.WindowText = "-";
                }
            }
        }

        private void osdItem4_EnabledChanged(object sender, System.EventArgs e)
        {
            // The same rule for gamma: disabling it on X75 shows "-", which getOSDVal encodes as
            // the "Normal" code.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                if (osdItem4.Enabled == false)
                {
                    this.osdItem4.WindowText = "-";
                }
            }
        }

        private void osdItem5_EnabledChanged(object sender, System.EventArgs e)
        {
            // On X75, disabling osdItem5 shows "Off", which getOSDVal encodes as param0; this
            // covers 3D sources, where swOSDEnable always disables it.
            if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
            {
                if (osdItem5.Enabled == false)
                {
                    this.osdItem5.WindowText = "Off";
                }
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when it exists, then lets the base Form
            // dispose the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(setTarget));
            this.topLine = new System.Windows.Forms.PictureBox();
            this.boxLine1 = new System.Windows.Forms.PictureBox();
            this.boxLine2 = new System.Windows.Forms.PictureBox();
            this.advance_name = new System.Windows.Forms.Label();
            this.boxLine3 = new System.Windows.Forms.PictureBox();
            this.menuList = new System.Windows.Forms.ListBox();
            this.help_icon = new System.Windows.Forms.PictureBox();
            this.warning_help = new System.Windows.Forms.Label();
            this.Title = new System.Windows.Forms.Label();
            this.Wizard = new System.Windows.Forms.Label();
            this.ref_name = new System.Windows.Forms.Label();
            this.loading_label = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.GammaCalibResult_name = new System.Windows.Forms.Label();
            this.osdItem10 = new Icon_Library.Menu_text();
            this.start = new Icon_Library.Switch();
            this.osdItem8 = new Icon_Library.Menu_slider();
            this.osdItem9 = new Icon_Library.Menu_text();
            this.osdItem7 = new Icon_Library.Menu_text();
            this.osdItem6 = new Icon_Library.Menu_text();
            this.osdItem5 = new Icon_Library.Menu_text();
            this.osdItem4 = new Icon_Library.Menu_text();
            this.osdItem3 = new Icon_Library.Menu_text();
            this.osdItem2 = new Icon_Library.Menu_text();
            this.osdItem1 = new Icon_Library.Menu_text();
            this.Back = new Icon_Library.Switch();
            this.pictureAdjust = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxLine1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxLine2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxLine3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAdjust)).BeginInit();
            this.SuspendLayout();
            // 
            // topLine
            // 
            this.topLine.BackColor = System.Drawing.Color.LightGray;
            this.topLine.Location = new System.Drawing.Point(0, 60);
            this.topLine.Name = "topLine";
            this.topLine.Size = new System.Drawing.Size(800, 1);
            this.topLine.TabIndex = 14;
            this.topLine.TabStop = false;
            // 
            // boxLine1
            // 
            this.boxLine1.BackColor = System.Drawing.Color.DarkGray;
            this.boxLine1.Location = new System.Drawing.Point(40, 190);
            this.boxLine1.Name = "boxLine1";
            this.boxLine1.Size = new System.Drawing.Size(350, 1);
            this.boxLine1.TabIndex = 20;
            this.boxLine1.TabStop = false;
            // 
            // boxLine2
            // 
            this.boxLine2.BackColor = System.Drawing.Color.DarkGray;
            this.boxLine2.Location = new System.Drawing.Point(410, 190);
            this.boxLine2.Name = "boxLine2";
            this.boxLine2.Size = new System.Drawing.Size(350, 1);
            this.boxLine2.TabIndex = 21;
            this.boxLine2.TabStop = false;
            // 
            // advance_name
            // 
            this.advance_name.BackColor = System.Drawing.Color.Transparent;
            this.advance_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.advance_name.ForeColor = System.Drawing.Color.Gainsboro;
            this.advance_name.Location = new System.Drawing.Point(430, 161);
            this.advance_name.Name = "advance_name";
            this.advance_name.Size = new System.Drawing.Size(75, 19);
            this.advance_name.TabIndex = 29;
            this.advance_name.Text = "Advanced";
            this.advance_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // boxLine3
            // 
            this.boxLine3.BackColor = System.Drawing.Color.DimGray;
            this.boxLine3.Location = new System.Drawing.Point(410, 355);
            this.boxLine3.Name = "boxLine3";
            this.boxLine3.Size = new System.Drawing.Size(350, 1);
            this.boxLine3.TabIndex = 30;
            this.boxLine3.TabStop = false;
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
            this.menuList.Location = new System.Drawing.Point(277, 428);
            this.menuList.Name = "menuList";
            this.menuList.Size = new System.Drawing.Size(78, 30);
            this.menuList.TabIndex = 32;
            this.menuList.Visible = false;
            this.menuList.SelectedIndexChanged += new System.EventHandler(this.menuList_SelectedIndexChanged);
            // 
            // help_icon
            // 
            this.help_icon.BackColor = System.Drawing.Color.Transparent;
            this.help_icon.BackgroundImage = global::AppCtrl.Properties.Resources.button40_a;
            this.help_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.help_icon.Location = new System.Drawing.Point(147, 544);
            this.help_icon.Name = "help_icon";
            this.help_icon.Size = new System.Drawing.Size(30, 30);
            this.help_icon.TabIndex = 34;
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
            this.warning_help.TabIndex = 33;
            this.warning_help.Text = "help & warning";
            this.warning_help.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warning_help.Visible = false;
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
            this.Title.TabIndex = 36;
            this.Title.Text = "Title";
            this.Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.Wizard.TabIndex = 37;
            this.Wizard.Text = "Wizard";
            // 
            // ref_name
            // 
            this.ref_name.BackColor = System.Drawing.Color.Transparent;
            this.ref_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ref_name.ForeColor = System.Drawing.Color.LightGray;
            this.ref_name.Location = new System.Drawing.Point(429, 367);
            this.ref_name.Name = "ref_name";
            this.ref_name.Size = new System.Drawing.Size(86, 19);
            this.ref_name.TabIndex = 38;
            this.ref_name.Text = "Reference";
            this.ref_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // loading_label
            // 
            this.loading_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.loading_label.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.loading_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.loading_label.Location = new System.Drawing.Point(310, 285);
            this.loading_label.Name = "loading_label";
            this.loading_label.Size = new System.Drawing.Size(180, 50);
            this.loading_label.TabIndex = 39;
            this.loading_label.Text = "Loading . . .";
            this.loading_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.loading_label.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.DarkGray;
            this.pictureBox1.Location = new System.Drawing.Point(410, 440);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(350, 1);
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;
            // 
            // GammaCalibResult_name
            // 
            this.GammaCalibResult_name.BackColor = System.Drawing.Color.Transparent;
            this.GammaCalibResult_name.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.GammaCalibResult_name.ForeColor = System.Drawing.Color.LightGray;
            this.GammaCalibResult_name.Location = new System.Drawing.Point(429, 458);
            this.GammaCalibResult_name.Name = "GammaCalibResult_name";
            this.GammaCalibResult_name.Size = new System.Drawing.Size(284, 19);
            this.GammaCalibResult_name.TabIndex = 38;
            this.GammaCalibResult_name.Text = "Option";
            this.GammaCalibResult_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // osdItem10
            // 
            this.osdItem10.BackColor = System.Drawing.Color.Transparent;
            this.osdItem10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem10.BackgroundImage")));
            this.osdItem10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem10.Enabled = false;
            this.osdItem10.Location = new System.Drawing.Point(50, 124);
            this.osdItem10.MenuType = Icon_Library.Menu_text.MenuName.CONTENTS_ONLYSDR;
            this.osdItem10.Name = "osdItem10";
            this.osdItem10.selectIndex = 0;
            this.osdItem10.Size = new System.Drawing.Size(320, 25);
            this.osdItem10.TabIndex = 40;
            this.osdItem10.Visible = false;
            this.osdItem10.WindowText = null;
            // 
            // start
            // 
            this.start.BackColor = System.Drawing.Color.Transparent;
            this.start.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("start.BackgroundImage")));
            this.start.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.start.Cursor = System.Windows.Forms.Cursors.Hand;
            this.start.Language = 0;
            this.start.Location = new System.Drawing.Point(657, 540);
            this.start.Name = "start";
            this.start.Size = new System.Drawing.Size(113, 35);
            this.start.SwitchType = 3;
            this.start.TabIndex = 35;
            this.start.MouseEnter += new System.EventHandler(this.start_MouseEnter);
            this.start.MouseLeave += new System.EventHandler(this.start_MouseLeave);
            this.start.MouseUp += new System.Windows.Forms.MouseEventHandler(this.start_MouseUp);
            // 
            // osdItem8
            // 
            this.osdItem8.BackColor = System.Drawing.Color.Transparent;
            this.osdItem8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem8.BackgroundImage")));
            this.osdItem8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem8.Enabled = false;
            this.osdItem8.Location = new System.Drawing.Point(425, 260);
            this.osdItem8.MenuType = Icon_Library.Menu_slider.MenuName.CINEMA_DEGREE;
            this.osdItem8.Name = "osdItem8";
            this.osdItem8.selectIndex = 0;
            this.osdItem8.Size = new System.Drawing.Size(320, 25);
            this.osdItem8.sliderNum = 0;
            this.osdItem8.TabIndex = 28;
            this.osdItem8.slider_Up += new System.EventHandler(this.osdItem8_slider_Up);
            // 
            // osdItem9
            // 
            this.osdItem9.BackColor = System.Drawing.Color.Transparent;
            this.osdItem9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem9.BackgroundImage")));
            this.osdItem9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem9.Enabled = false;
            this.osdItem9.Location = new System.Drawing.Point(425, 486);
            this.osdItem9.MenuType = Icon_Library.Menu_text.MenuName.GAMMACAL;
            this.osdItem9.Name = "osdItem9";
            this.osdItem9.selectIndex = 0;
            this.osdItem9.Size = new System.Drawing.Size(320, 25);
            this.osdItem9.TabIndex = 27;
            this.osdItem9.WindowText = null;
            this.osdItem9.textBase_DClk += new System.EventHandler(this.osdItem9_textBase_DClk);
            // 
            // osdItem7
            // 
            this.osdItem7.BackColor = System.Drawing.Color.Transparent;
            this.osdItem7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem7.BackgroundImage")));
            this.osdItem7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem7.Enabled = false;
            this.osdItem7.Location = new System.Drawing.Point(425, 394);
            this.osdItem7.MenuType = Icon_Library.Menu_text.MenuName.CINEMA_FILTER;
            this.osdItem7.Name = "osdItem7";
            this.osdItem7.selectIndex = 0;
            this.osdItem7.Size = new System.Drawing.Size(320, 25);
            this.osdItem7.TabIndex = 27;
            this.osdItem7.WindowText = null;
            this.osdItem7.textBase_DClk += new System.EventHandler(this.osdItem7_textBase_DClk);
            // 
            // osdItem6
            // 
            this.osdItem6.BackColor = System.Drawing.Color.Transparent;
            this.osdItem6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem6.BackgroundImage")));
            this.osdItem6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem6.Enabled = false;
            this.osdItem6.Location = new System.Drawing.Point(425, 310);
            this.osdItem6.MenuType = Icon_Library.Menu_text.MenuName.LAMP_POWER;
            this.osdItem6.Name = "osdItem6";
            this.osdItem6.selectIndex = 0;
            this.osdItem6.Size = new System.Drawing.Size(320, 25);
            this.osdItem6.TabIndex = 26;
            this.osdItem6.WindowText = null;
            this.osdItem6.textBase_DClk += new System.EventHandler(this.osdItem6_textBase_DClk);
            this.osdItem6.onFocus += new System.EventHandler(this.osdItem6_onFocus);
            this.osdItem6.offFocus += new System.EventHandler(this.osdItem6_offFocus);
            this.osdItem6.MouseEnter += new System.EventHandler(this.osdItem6_MouseEnter);
            this.osdItem6.MouseLeave += new System.EventHandler(this.osdItem6_MouseLeave);
            // 
            // osdItem5
            // 
            this.osdItem5.BackColor = System.Drawing.Color.Transparent;
            this.osdItem5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem5.BackgroundImage")));
            this.osdItem5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem5.Enabled = false;
            this.osdItem5.Location = new System.Drawing.Point(425, 210);
            this.osdItem5.MenuType = Icon_Library.Menu_text.MenuName.CM_DRIVE;
            this.osdItem5.Name = "osdItem5";
            this.osdItem5.selectIndex = 0;
            this.osdItem5.Size = new System.Drawing.Size(320, 25);
            this.osdItem5.TabIndex = 25;
            this.osdItem5.WindowText = null;
            this.osdItem5.textBase_DClk += new System.EventHandler(this.osdItem5_textBase_DClk);
            this.osdItem5.EnabledChanged += new System.EventHandler(this.osdItem5_EnabledChanged);
            // 
            // osdItem4
            // 
            this.osdItem4.BackColor = System.Drawing.Color.Transparent;
            this.osdItem4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem4.BackgroundImage")));
            this.osdItem4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem4.Enabled = false;
            this.osdItem4.Location = new System.Drawing.Point(50, 310);
            this.osdItem4.MenuType = Icon_Library.Menu_text.MenuName.GAMMAMODE;
            this.osdItem4.Name = "osdItem4";
            this.osdItem4.selectIndex = 0;
            this.osdItem4.Size = new System.Drawing.Size(320, 25);
            this.osdItem4.TabIndex = 24;
            this.osdItem4.WindowText = null;
            this.osdItem4.textBase_DClk += new System.EventHandler(this.osdItem4_textBase_DClk);
            this.osdItem4.EnabledChanged += new System.EventHandler(this.osdItem4_EnabledChanged);
            // 
            // osdItem3
            // 
            this.osdItem3.BackColor = System.Drawing.Color.Transparent;
            this.osdItem3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem3.BackgroundImage")));
            this.osdItem3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem3.Enabled = false;
            this.osdItem3.Location = new System.Drawing.Point(50, 260);
            this.osdItem3.MenuType = Icon_Library.Menu_text.MenuName.COLOR_TEMP;
            this.osdItem3.Name = "osdItem3";
            this.osdItem3.selectIndex = 0;
            this.osdItem3.Size = new System.Drawing.Size(320, 25);
            this.osdItem3.TabIndex = 23;
            this.osdItem3.WindowText = null;
            this.osdItem3.textBase_DClk += new System.EventHandler(this.osdItem3_textBase_DClk);
            this.osdItem3.EnabledChanged += new System.EventHandler(this.osdItem3_EnabledChanged);
            // 
            // osdItem2
            // 
            this.osdItem2.BackColor = System.Drawing.Color.Transparent;
            this.osdItem2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem2.BackgroundImage")));
            this.osdItem2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem2.Enabled = false;
            this.osdItem2.Location = new System.Drawing.Point(50, 210);
            this.osdItem2.MenuType = Icon_Library.Menu_text.MenuName.COLOR_PROF;
            this.osdItem2.Name = "osdItem2";
            this.osdItem2.selectIndex = 0;
            this.osdItem2.Size = new System.Drawing.Size(320, 25);
            this.osdItem2.TabIndex = 22;
            this.osdItem2.WindowText = null;
            this.osdItem2.textBase_DClk += new System.EventHandler(this.osdItem2_textBase_DClk);
            // 
            // osdItem1
            // 
            this.osdItem1.BackColor = System.Drawing.Color.Transparent;
            this.osdItem1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("osdItem1.BackgroundImage")));
            this.osdItem1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.osdItem1.Enabled = false;
            this.osdItem1.Location = new System.Drawing.Point(50, 155);
            this.osdItem1.MenuType = Icon_Library.Menu_text.MenuName.PICTURE_MODE;
            this.osdItem1.Name = "osdItem1";
            this.osdItem1.selectIndex = 0;
            this.osdItem1.Size = new System.Drawing.Size(320, 25);
            this.osdItem1.TabIndex = 16;
            this.osdItem1.WindowText = null;
            this.osdItem1.textBase_DClk += new System.EventHandler(this.osdItem1_textBase_DClk);
            // 
            // Back
            // 
            this.Back.BackColor = System.Drawing.Color.Transparent;
            this.Back.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Back.BackgroundImage")));
            this.Back.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Back.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Back.Language = 0;
            this.Back.Location = new System.Drawing.Point(32, 540);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(57, 35);
            this.Back.SwitchType = 2;
            this.Back.TabIndex = 15;
            this.Back.MouseEnter += new System.EventHandler(this.Back_MouseEnter);
            this.Back.MouseLeave += new System.EventHandler(this.Back_MouseLeave);
            this.Back.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Back_MouseUp);
            // 
            // pictureAdjust
            // 
            this.pictureAdjust.BackColor = System.Drawing.Color.Transparent;
            this.pictureAdjust.BackgroundImage = global::AppCtrl.Properties.Resources.picture_adj;
            this.pictureAdjust.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureAdjust.Location = new System.Drawing.Point(40, 99);
            this.pictureAdjust.Name = "pictureAdjust";
            this.pictureAdjust.Size = new System.Drawing.Size(79, 50);
            this.pictureAdjust.TabIndex = 41;
            this.pictureAdjust.TabStop = false;
            // 
            // setTarget
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.ControlBox = false;
            this.Controls.Add(this.pictureAdjust);
            this.Controls.Add(this.osdItem10);
            this.Controls.Add(this.loading_label);
            this.Controls.Add(this.GammaCalibResult_name);
            this.Controls.Add(this.ref_name);
            this.Controls.Add(this.Wizard);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.start);
            this.Controls.Add(this.help_icon);
            this.Controls.Add(this.warning_help);
            this.Controls.Add(this.menuList);
            this.Controls.Add(this.boxLine3);
            this.Controls.Add(this.advance_name);
            this.Controls.Add(this.osdItem8);
            this.Controls.Add(this.osdItem9);
            this.Controls.Add(this.osdItem7);
            this.Controls.Add(this.osdItem6);
            this.Controls.Add(this.osdItem5);
            this.Controls.Add(this.osdItem4);
            this.Controls.Add(this.osdItem3);
            this.Controls.Add(this.osdItem2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.boxLine2);
            this.Controls.Add(this.boxLine1);
            this.Controls.Add(this.osdItem1);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.topLine);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "setTarget";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projector Calibration Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.setTarget_FormClosing);
            this.Load += new System.EventHandler(this.setTarget_Load);
            ((System.ComponentModel.ISupportInitialize)(this.topLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxLine1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxLine2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxLine3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.help_icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAdjust)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
