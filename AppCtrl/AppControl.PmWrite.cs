/*
 * Builds picture-adjustment commands for a projector and sends them through the LAN controller.
 * Each command joins a fixed PmCommand header, a sub-command byte array chosen by a lookup, and a
 * parameter byte array read from stored environment settings. setPM4 covers five picture items
 * chosen by a number from 0 to 4, and the caller picks either the calculated values in
 * envCalcParam or the starting values in envOriginParam. setPM2 maps an EnvCmdType value to a
 * CmdParam_PM entry and an envParam field. Both methods act only when the controller's command
 * mode compares equal to CEDIA; they then overwrite the shared ctrlCmd, set ParamNum, call
 * SendCommand and record the outcome in rcv_flag.
 */
using System;
using AppSetingInfoFile;
using Network_Library;
using Sensor_Library;

namespace AppCtrl
{
    /// <summary>
    /// プロジェクター制御を行うクラス
    /// </summary>
    public partial class AppControl
    {

        #region メソッド

        #region EnvPM

        /// <summary>
        /// Pictureの変更(4Param)
        /// </summary>
        /// <param name="paramType">変更するもの</param>          
        /// <param name="sw">true:calc値 false:初期値</param>  
        /// <returns>送信成功or送信失敗</returns>
        bool setPM4(byte paramType, bool sw)
        {
            // The send happens only when GetCommandMode() compares equal to CEDIA through
            // CompareTo. In any other mode nothing is built or sent, rcv_flag is cleared and false
            // is returned, so the return value tells the caller whether a picture command was
            // handed on, not whether the device replied.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {//制御モードCEDIAであれば

                // _cmd becomes param1 of the outgoing command and names which of the five picture
                // items is changed; this switch only picks the sub-command, and the value to send
                // comes from the second switch.
                byte[] _cmd;
                // paramType 0 to 4 selects PmCommand, FwCommand, KwCommand, RwCommand and
                // CoCommand in that order, matching the pictureMode, pictureTone, darkLevel,
                // brightLevel and color fields that the second switch picks for the same number.
                switch (paramType)
                {//メソッド呼び出し時にparamTypeで指定した コマンドを_cmdに格納
                    case 0:
                        // For paramType 0 the same PmCommand array ends up both as ctrlCmd.cmd and
                        // as param1, because the header set below is always PmCommand.
                        _cmd = PmCommand;
                        break;
                    case 1:
                        _cmd = FwCommand;
                        break;
                    case 2:
                        _cmd = KwCommand;
                        break;
                    case 3:
                        _cmd = RwCommand;
                        break;
                    case 4:
                        _cmd = CoCommand;
                        break;
                    default:
                        // Values above 4 leave _cmd null. The second switch also gives null for
                        // them, and the code below passes both into ctrlCmd unchanged.
                        _cmd = null;
                        break;
                }

                // _param becomes param2. sw chooses its source: true takes the calculated values
                // in envCalcParam and false takes the starting values in envOriginParam.
                byte[] _param;
                // The case labels here must stay in step with the first switch, since one
                // paramType picks both the sub-command and its value; adding a sixth item needs a
                // case in each switch.
                switch (paramType)
                {//メソッド呼び出し時にsw(calc or origin)で指定した param(メソッド呼び出し時にparamTypeで指定したの格納されてる方）を_paramに格納
                    case 0:
                        // Worked case: setPM4(0, true) gives _cmd = PmCommand and _param =
                        // envCalcParam.pictureMode, while setPM4(0, false) sends the same
                        // sub-command with envOriginParam.pictureMode instead.
                        if (sw == true)//calcをSendする
                        {
                            _param = envCalcParam.pictureMode;
                        }
                        else//initをSendする
                        {
                            _param = envOriginParam.pictureMode;
                        }

                        break;
                    // paramType 1 pairs FwCommand from the first switch with pictureTone from the
                    // source sw selects.
                    case 1:
                        if (sw == true)//calcをSendする
                        {
                            _param = envCalcParam.pictureTone;
                        }
                        else//initをSendする
                        {
                            _param = envOriginParam.pictureTone;
                        }
                        break;
                    // Example: setPM4(2, true) sends header PmCommand, param1 KwCommand and param2
                    // envCalcParam.darkLevel; with sw false, param2 becomes
                    // envOriginParam.darkLevel and everything else stays the same.
                    case 2:
                        if (sw == true)//calcをSendする
                        {
                            _param = envCalcParam.darkLevel;
                        }
                        else//initをSendする
                        {
                            _param = envOriginParam.darkLevel;
                        }

                        break;

                    // paramType 3 pairs RwCommand with brightLevel from the chosen source.
                    case 3:
                        if (sw == true)//calcをSendする
                        {
                            _param = envCalcParam.brightLevel;
                        }
                        else//initをSendする
                        {
                            _param = envOriginParam.brightLevel;
                        }

                        break;

                    // paramType 4 pairs CoCommand with color; it is the last value with a mapping,
                    // so 4 is the top of the accepted range.
                    case 4:
                        if (sw == true)//calcをSendする
                        {
                            _param = envCalcParam.color;
                        }
                        else//initをSendする
                        {
                            _param = envOriginParam.color;
                        }

                        break;

                    // sw is not read for values outside 0 to 4; _param is null whatever sw says.
                    default:
                        _param = null;
                        break;

                }


                // ctrlCmd is a shared member overwritten here field by field on every call, so
                // these fields describe only the current send. The header is always PmCommand, and
                // the chosen sub-command and value travel as param1 and param2.
                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = _cmd;
                ctrlCmd.param2 = _param;
                // b_set is true, and data_transmit_times and receive_data_length both start at 0,
                // the same settings setPM2 uses.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The PJ_PROCESSING timeout type goes along with the command for SendCommand to
                // use.
                ctrlCmd.timeout = CmdProc.TimeOutType.PJ_PROCESSING;

                // ParamNum is assigned on the controller before SendCommand is called; both
                // methods set it to 1 for their sends.
                lanController.ParamNum = (byte)1;
                // No result from SendCommand is inspected; once this call returns, the method
                // treats the send as done.
                lanController.SendCommand(ctrlCmd);
                // rcv_flag is set only after the send, so it is true only when a command was
                // actually handed to the controller in this call.
                rcv_flag = true;
                return true;
            }
            else
            {//制御モードCEDIAでなければ
                // The mode was not CEDIA. rcv_flag is cleared so a true left from an earlier send
                // does not remain, and false tells the caller nothing was sent.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Pictureの変更(2Param)
        /// </summary>
        /// <param name="paramType">変更するもの</param>
        /// <returns>送信成功or送信失敗</returns>
        bool setPM2(byte paramType)
        {
            // The same CEDIA guard as in setPM4. This variant takes no sw flag and always reads
            // its value from envParam, so there is no choice between calculated and starting
            // values here.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {//制御モードCEDIAであれば
                // paramType is compared against EnvCmdType members cast to byte, so callers pass
                // the enum value cast to byte; any byte with no matching member falls through to
                // default.
                byte[] _cmd;
                switch (paramType)
                {//メソッド呼び出し時にparamTypeで指定した コマンドを_cmdに格納
                    // PM and PR are the two cases whose CmdParam_PM names differ from the enum
                    // name, mapping to PowerMode and PresetMode; every other case uses the
                    // CmdParam_PM member with the same two letters.
                    case (byte)EnvCmdType.PM:
                        _cmd = CmdParam_PM.PowerMode;
                        break;
                    case (byte)EnvCmdType.PR:
                        _cmd = CmdParam_PM.PresetMode;
                        break;
                    case (byte)EnvCmdType.CL:
                        _cmd = CmdParam_PM.CL;
                        break;
                    case (byte)EnvCmdType.CC:
                        _cmd = CmdParam_PM.CC;
                        break;
                    case (byte)EnvCmdType.GR:
                        _cmd = CmdParam_PM.GR;
                        break;
                    case (byte)EnvCmdType.GG:
                        _cmd = CmdParam_PM.GG;
                        break;
                    case (byte)EnvCmdType.GB:
                        _cmd = CmdParam_PM.GB;
                        break;
                    case (byte)EnvCmdType.OR:
                        _cmd = CmdParam_PM.OR;
                        break;
                    case (byte)EnvCmdType.OG:
                        _cmd = CmdParam_PM.OG;
                        break;
                    case (byte)EnvCmdType.OB:
                        _cmd = CmdParam_PM.OB;
                        break;
                    // Example: setPM2((byte)EnvCmdType.FW) takes CmdParam_PM.FW here and
                    // envParam.PMFW in the second switch, then sends header PmCommand with those
                    // two as param1 and param2.
                    case (byte)EnvCmdType.FW:
                        _cmd = CmdParam_PM.FW;
                        break;
                    case (byte)EnvCmdType.FR:
                        _cmd = CmdParam_PM.FR;
                        break;
                    case (byte)EnvCmdType.FG:
                        _cmd = CmdParam_PM.FG;
                        break;
                    case (byte)EnvCmdType.FB:
                        _cmd = CmdParam_PM.FB;
                        break;
                    case (byte)EnvCmdType.CN:
                        _cmd = CmdParam_PM.CN;
                        break;
                    case (byte)EnvCmdType.BR:
                        _cmd = CmdParam_PM.BR;
                        break;
                    case (byte)EnvCmdType.CO:
                        _cmd = CmdParam_PM.CO;
                        break;
                    case (byte)EnvCmdType.TI:
                        _cmd = CmdParam_PM.TI;
                        break;
                    case (byte)EnvCmdType.RN:
                        _cmd = CmdParam_PM.RN;
                        break;
                    case (byte)EnvCmdType.MN:
                        _cmd = CmdParam_PM.MN;
                        break;
                    case (byte)EnvCmdType.GC:
                        _cmd = CmdParam_PM.GC;
                        break;
                    case (byte)EnvCmdType.GF:
                        _cmd = CmdParam_PM.GF;
                        break;
                    case (byte)EnvCmdType.DR:
                        _cmd = CmdParam_PM.DR;
                        break;
                    case (byte)EnvCmdType.DG:
                        _cmd = CmdParam_PM.DG;
                        break;
                    case (byte)EnvCmdType.DB:
                        _cmd = CmdParam_PM.DB;
                        break;
                    case (byte)EnvCmdType.RW:
                        _cmd = CmdParam_PM.RW;
                        break;
                    case (byte)EnvCmdType.RR:
                        _cmd = CmdParam_PM.RR;
                        break;
                    case (byte)EnvCmdType.RG:
                        _cmd = CmdParam_PM.RG;
                        break;
                    case (byte)EnvCmdType.RB:
                        _cmd = CmdParam_PM.RB;
                        break;
                    case (byte)EnvCmdType.KW:
                        _cmd = CmdParam_PM.KW;
                        break;
                    case (byte)EnvCmdType.KR:
                        _cmd = CmdParam_PM.KR;
                        break;
                    case (byte)EnvCmdType.KG:
                        _cmd = CmdParam_PM.KG;
                        break;
                    case (byte)EnvCmdType.KB:
                        _cmd = CmdParam_PM.KB;
                        break;
                    case (byte)EnvCmdType.AR:
                        _cmd = CmdParam_PM.AR;
                        break;
                    case (byte)EnvCmdType.AO:
                        _cmd = CmdParam_PM.AO;
                        break;
                    case (byte)EnvCmdType.AY:
                        _cmd = CmdParam_PM.AY;
                        break;
                    case (byte)EnvCmdType.AG:
                        _cmd = CmdParam_PM.AG;
                        break;
                    case (byte)EnvCmdType.AC:
                        _cmd = CmdParam_PM.AC;
                        break;
                    case (byte)EnvCmdType.AB:
                        _cmd = CmdParam_PM.AB;
                        break;
                    case (byte)EnvCmdType.AM:
                        _cmd = CmdParam_PM.AM;
                        break;
                    case (byte)EnvCmdType.HR:
                        _cmd = CmdParam_PM.HR;
                        break;
                    case (byte)EnvCmdType.HO:
                        _cmd = CmdParam_PM.HO;
                        break;
                    case (byte)EnvCmdType.HY:
                        _cmd = CmdParam_PM.HY;
                        break;
                    case (byte)EnvCmdType.HG:
                        _cmd = CmdParam_PM.HG;
                        break;
                    case (byte)EnvCmdType.HC:
                        _cmd = CmdParam_PM.HC;
                        break;
                    case (byte)EnvCmdType.HB:
                        _cmd = CmdParam_PM.HB;
                        break;
                    case (byte)EnvCmdType.HM:
                        _cmd = CmdParam_PM.HM;
                        break;
                    case (byte)EnvCmdType.SR:
                        _cmd = CmdParam_PM.SR;
                        break;
                    case (byte)EnvCmdType.SO:
                        _cmd = CmdParam_PM.SO;
                        break;
                    case (byte)EnvCmdType.SY:
                        _cmd = CmdParam_PM.SY;
                        break;
                    case (byte)EnvCmdType.SG:
                        _cmd = CmdParam_PM.SG;
                        break;
                    case (byte)EnvCmdType.SC:
                        _cmd = CmdParam_PM.SC;
                        break;
                    case (byte)EnvCmdType.SB:
                        _cmd = CmdParam_PM.SB;
                        break;
                    case (byte)EnvCmdType.SM:
                        _cmd = CmdParam_PM.SM;
                        break;
                    case (byte)EnvCmdType.LR:
                        _cmd = CmdParam_PM.LR;
                        break;
                    case (byte)EnvCmdType.LO:
                        _cmd = CmdParam_PM.LO;
                        break;
                    case (byte)EnvCmdType.LY:
                        _cmd = CmdParam_PM.LY;
                        break;
                    case (byte)EnvCmdType.LG:
                        _cmd = CmdParam_PM.LG;
                        break;
                    case (byte)EnvCmdType.LC:
                        _cmd = CmdParam_PM.LC;
                        break;
                    case (byte)EnvCmdType.LB:
                        _cmd = CmdParam_PM.LB;
                        break;
                    case (byte)EnvCmdType.LM:
                        _cmd = CmdParam_PM.LM;
                        break;
                    case (byte)EnvCmdType.CM:
                        _cmd = CmdParam_PM.CM;
                        break;
                    case (byte)EnvCmdType.LA:
                        _cmd = CmdParam_PM.LA;
                        break;
                    case (byte)EnvCmdType.LP:
                        _cmd = CmdParam_PM.LP;
                        break;
                    case (byte)EnvCmdType.RP:
                        _cmd = CmdParam_PM.RP;
                        break;
                    case (byte)EnvCmdType.EN:
                        _cmd = CmdParam_PM.EN;
                        break;
                    case (byte)EnvCmdType.DY:
                        _cmd = CmdParam_PM.DY;
                        break;
                    case (byte)EnvCmdType.ST:
                        _cmd = CmdParam_PM.ST;
                        break;
                    case (byte)EnvCmdType.ME:
                        _cmd = CmdParam_PM.ME;
                        break;
                    case (byte)EnvCmdType.GM:
                        _cmd = CmdParam_PM.GM;
                        break;
                    case (byte)EnvCmdType.LL:
                        _cmd = CmdParam_PM.LL;
                        break;
                    case (byte)EnvCmdType.TM:
                        _cmd = CmdParam_PM.TM;
                        break;
                    case (byte)EnvCmdType.TL:
                        _cmd = CmdParam_PM.TL;
                        break;
                    // Unlisted values leave _cmd null, and the second switch gives null for the
                    // same values.
                    default:
                        _cmd = null;
                        break;
                }

                // The second switch must list exactly the same EnvCmdType members as the first,
                // each pointing at the envParam field named PM followed by the same two letters; a
                // member added to only one switch would pair a sub-command with null or a value
                // with null.
                byte[] _param;
                switch (paramType)
                {//メソッド呼び出し時にparamTypeで指定したparamTypeを選択
                    // For PM the value comes from envParam.PMPM, pairing with the
                    // CmdParam_PM.PowerMode chosen above.
                    case (byte)EnvCmdType.PM:
                        _param = envParam.PMPM;
                        break;
                    case (byte)EnvCmdType.PR:
                        _param = envParam.PMPR;
                        break;
                    case (byte)EnvCmdType.CL:
                        _param = envParam.PMCL;
                        break;
                    case (byte)EnvCmdType.CC:
                        _param = envParam.PMCC;
                        break;
                    case (byte)EnvCmdType.GR:
                        _param = envParam.PMGR;
                        break;
                    case (byte)EnvCmdType.GG:
                        _param = envParam.PMGG;
                        break;
                    case (byte)EnvCmdType.GB:
                        _param = envParam.PMGB;
                        break;
                    case (byte)EnvCmdType.OR:
                        _param = envParam.PMOR;
                        break;
                    case (byte)EnvCmdType.OG:
                        _param = envParam.PMOG;
                        break;
                    case (byte)EnvCmdType.OB:
                        _param = envParam.PMOB;
                        break;
                    case (byte)EnvCmdType.FW:
                        _param = envParam.PMFW;
                        break;
                    case (byte)EnvCmdType.FR:
                        _param = envParam.PMFR;
                        break;
                    case (byte)EnvCmdType.FG:
                        _param = envParam.PMFG;
                        break;
                    case (byte)EnvCmdType.FB:
                        _param = envParam.PMFB;
                        break;
                    case (byte)EnvCmdType.CN:
                        _param = envParam.PMCN;
                        break;
                    case (byte)EnvCmdType.BR:
                        _param = envParam.PMBR;
                        break;
                    case (byte)EnvCmdType.CO:
                        _param = envParam.PMCO;
                        break;
                    case (byte)EnvCmdType.TI:
                        _param = envParam.PMTI;
                        break;
                    case (byte)EnvCmdType.RN:
                        _param = envParam.PMRN;
                        break;
                    case (byte)EnvCmdType.MN:
                        _param = envParam.PMMN;
                        break;
                    case (byte)EnvCmdType.GC:
                        _param = envParam.PMGC;
                        break;
                    case (byte)EnvCmdType.GF:
                        _param = envParam.PMGF;
                        break;
                    case (byte)EnvCmdType.DR:
                        _param = envParam.PMDR;
                        break;
                    case (byte)EnvCmdType.DG:
                        _param = envParam.PMDG;
                        break;
                    case (byte)EnvCmdType.DB:
                        _param = envParam.PMDB;
                        break;
                    // Example: setPM2((byte)EnvCmdType.RW) pairs CmdParam_PM.RW from the first
                    // switch with envParam.PMRW here.
                    case (byte)EnvCmdType.RW:
                        _param = envParam.PMRW;
                        break;
                    case (byte)EnvCmdType.RR:
                        _param = envParam.PMRR;
                        break;
                    case (byte)EnvCmdType.RG:
                        _param = envParam.PMRG;
                        break;
                    case (byte)EnvCmdType.RB:
                        _param = envParam.PMRB;
                        break;
                    case (byte)EnvCmdType.KW:
                        _param = envParam.PMKW;
                        break;
                    case (byte)EnvCmdType.KR:
                        _param = envParam.PMKR;
                        break;
                    case (byte)EnvCmdType.KG:
                        _param = envParam.PMKG;
                        break;
                    case (byte)EnvCmdType.KB:
                        _param = envParam.PMKB;
                        break;
                    case (byte)EnvCmdType.AR:
                        _param = envParam.PMAR;
                        break;
                    case (byte)EnvCmdType.AO:
                        _param = envParam.PMAO;
                        break;
                    case (byte)EnvCmdType.AY:
                        _param = envParam.PMAY;
                        break;
                    case (byte)EnvCmdType.AG:
                        _param = envParam.PMAG;
                        break;
                    case (byte)EnvCmdType.AC:
                        _param = envParam.PMAC;
                        break;
                    case (byte)EnvCmdType.AB:
                        _param = envParam.PMAB;
                        break;
                    case (byte)EnvCmdType.AM:
                        _param = envParam.PMAM;
                        break;
                    case (byte)EnvCmdType.HR:
                        _param = envParam.PMHR;
                        break;
                    case (byte)EnvCmdType.HO:
                        _param = envParam.PMHO;
                        break;
                    case (byte)EnvCmdType.HY:
                        _param = envParam.PMHY;
                        break;
                    case (byte)EnvCmdType.HG:
                        _param = envParam.PMHG;
                        break;
                    case (byte)EnvCmdType.HC:
                        _param = envParam.PMHC;
                        break;
                    case (byte)EnvCmdType.HB:
                        _param = envParam.PMHB;
                        break;
                    case (byte)EnvCmdType.HM:
                        _param = envParam.PMHM;
                        break;
                    case (byte)EnvCmdType.SR:
                        _param = envParam.PMSR;
                        break;
                    case (byte)EnvCmdType.SO:
                        _param = envParam.PMSO;
                        break;
                    case (byte)EnvCmdType.SY:
                        _param = envParam.PMSY;
                        break;
                    case (byte)EnvCmdType.SG:
                        _param = envParam.PMSG;
                        break;
                    case (byte)EnvCmdType.SC:
                        _param = envParam.PMSC;
                        break;
                    case (byte)EnvCmdType.SB:
                        _param = envParam.PMSB;
                        break;
                    case (byte)EnvCmdType.SM:
                        _param = envParam.PMSM;
                        break;
                    case (byte)EnvCmdType.LR:
                        _param = envParam.PMLR;
                        break;
                    case (byte)EnvCmdType.LO:
                        _param = envParam.PMLO;
                        break;
                    case (byte)EnvCmdType.LY:
                        _param = envParam.PMLY;
                        break;
                    case (byte)EnvCmdType.LG:
                        _param = envParam.PMLG;
                        break;
                    case (byte)EnvCmdType.LC:
                        _param = envParam.PMLC;
                        break;
                    case (byte)EnvCmdType.LB:
                        _param = envParam.PMLB;
                        break;
                    case (byte)EnvCmdType.LM:
                        _param = envParam.PMLM;
                        break;
                    case (byte)EnvCmdType.CM:
                        _param = envParam.PMCM;
                        break;
                    case (byte)EnvCmdType.LA:
                        _param = envParam.PMLA;
                        break;
                    case (byte)EnvCmdType.LP:
                        _param = envParam.PMLP;
                        break;
                    case (byte)EnvCmdType.RP:
                        _param = envParam.PMRP;
                        break;
                    case (byte)EnvCmdType.EN:
                        _param = envParam.PMEN;
                        break;
                    case (byte)EnvCmdType.DY:
                        _param = envParam.PMDY;
                        break;
                    case (byte)EnvCmdType.ST:
                        _param = envParam.PMST;
                        break;
                    case (byte)EnvCmdType.ME:
                        _param = envParam.PMME;
                        break;
                    case (byte)EnvCmdType.GM:
                        _param = envParam.PMGM;
                        break;
                    case (byte)EnvCmdType.LL:
                        _param = envParam.PMLL;
                        break;
                    case (byte)EnvCmdType.TM:
                        _param = envParam.PMTM;
                        break;
                    case (byte)EnvCmdType.TL:
                        _param = envParam.PMTL;
                        break;
                    // Reached for any byte not among the listed EnvCmdType values; _param stays
                    // null.
                    default:
                        _param = null;
                        break;

                }


                // From here the send is built the same way as in setPM4: the fixed PmCommand
                // header, the chosen sub-command as param1 and the envParam value as param2, all
                // written into the shared ctrlCmd.
                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = _cmd;
                ctrlCmd.param2 = _param;
                // b_set is true and data_transmit_times and receive_data_length are both 0,
                // matching setPM4.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The timeout type is again PJ_PROCESSING, the same as in setPM4.
                ctrlCmd.timeout = CmdProc.TimeOutType.PJ_PROCESSING;

                // ParamNum is set to 1 before the send, in the same order as in setPM4.
                lanController.ParamNum = (byte)1;
                // As in setPM4, nothing returned from SendCommand is checked before the method
                // reports success.
                lanController.SendCommand(ctrlCmd);
                // rcv_flag becomes true only after the command has been given to SendCommand.
                rcv_flag = true;
                return true;
            }
            else
            {//制御モードCEDIAでなければ
                // Outside CEDIA mode rcv_flag is cleared and false is returned, so the flag and
                // the return value agree.
                rcv_flag = false;
                return false;
            }
        }

        #endregion

        #endregion


    }
}
