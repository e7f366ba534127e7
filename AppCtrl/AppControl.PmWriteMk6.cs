/*
 * Builds projector commands in the shared ctrlCmd field, sends them through lanController, and
 * drives a two-phase exchange with retries and reconnects. setPM3_MK6 pairs a CmdParam_PM array
 * with the matching stored value in jpd_param, and adjusts the length of a few of those values by
 * projector model. setJPD_SSLD_MK6 first fetches a data block via getSSSV_MK6 and writes a 16-bit
 * value into its bytes 6 and 7. It then calls setSSLD_MK6 and confirms the result with checkSSLD.
 * Each sender raises rcv_flag after sending; callers sleep until it clears, then read rcv_status,
 * rcvData and returnCode, and report the outcome through process_type.
 */
using System;

namespace AppCtrl
{
    public partial class AppControl
    {
        #region ー 校正用 ー
        //=================================================================
        //  PM関連コマンド＆パラメータの設定
        //=================================================================
        private bool setPM3_MK6(AppControl.EnvCmdType paramType)
        {
            // Commands are built and sent only when the controller is in CEDIA mode. In any other
            // mode the method clears rcv_flag and returns false, so a caller polling rcv_flag does
            // not wait and can treat the command as not set.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                //=================================================================
                //  パラメータ1
                //=================================================================
                byte[] param_1 = new byte[2];
                // Each EnvCmdType selects the CmdParam_PM array of the same name, and every branch
                // assigns param_1. The value sent is therefore one of those arrays, or null for a
                // type not listed.
                switch (paramType)
                {
                    case EnvCmdType.PM:
                        param_1 = CmdParam_PM.PowerMode;
                        break;
                    case EnvCmdType.AN:
                        param_1 = CmdParam_PM.AnamorphicMode;
                        break;
                    case EnvCmdType.DI:
                        param_1 = CmdParam_PM.DimmerMode;
                        break;
                    case EnvCmdType.PR:
                        param_1 = CmdParam_PM.PresetMode;
                        break;
                    case EnvCmdType.CL:
                        param_1 = CmdParam_PM.CL;
                        break;
                    case EnvCmdType.CC:
                        param_1 = CmdParam_PM.CC;
                        break;
                    case EnvCmdType.GR:
                        param_1 = CmdParam_PM.GR;
                        break;
                    case EnvCmdType.GG:
                        param_1 = CmdParam_PM.GG;
                        break;
                    case EnvCmdType.GB:
                        param_1 = CmdParam_PM.GB;
                        break;
                    case EnvCmdType.OR:
                        param_1 = CmdParam_PM.OR;
                        break;
                    case EnvCmdType.OG:
                        param_1 = CmdParam_PM.OG;
                        break;
                    case EnvCmdType.OB:
                        param_1 = CmdParam_PM.OB;
                        break;
                    case EnvCmdType.GT:
                        param_1 = CmdParam_PM.GT;
                        break;
                    case EnvCmdType.FW:
                        param_1 = CmdParam_PM.FW;
                        break;
                    case EnvCmdType.FR:
                        param_1 = CmdParam_PM.FR;
                        break;
                    case EnvCmdType.FG:
                        param_1 = CmdParam_PM.FG;
                        break;
                    case EnvCmdType.FB:
                        param_1 = CmdParam_PM.FB;
                        break;
                    case EnvCmdType.CN:
                        param_1 = CmdParam_PM.CN;
                        break;
                    case EnvCmdType.BR:
                        param_1 = CmdParam_PM.BR;
                        break;
                    case EnvCmdType.CO:
                        param_1 = CmdParam_PM.CO;
                        break;
                    case EnvCmdType.TI:
                        param_1 = CmdParam_PM.TI;
                        break;
                    case EnvCmdType.RN:
                        param_1 = CmdParam_PM.RN;
                        break;
                    case EnvCmdType.MN:
                        param_1 = CmdParam_PM.MN;
                        break;
                    case EnvCmdType.GC:
                        param_1 = CmdParam_PM.GC;
                        break;
                    case EnvCmdType.DR:
                        param_1 = CmdParam_PM.DR;
                        break;
                    case EnvCmdType.DG:
                        param_1 = CmdParam_PM.DG;
                        break;
                    case EnvCmdType.DB:
                        param_1 = CmdParam_PM.DB;
                        break;
                    case EnvCmdType.RW:
                        param_1 = CmdParam_PM.RW;
                        break;
                    case EnvCmdType.RR:
                        param_1 = CmdParam_PM.RR;
                        break;
                    case EnvCmdType.RG:
                        param_1 = CmdParam_PM.RG;
                        break;
                    case EnvCmdType.RB:
                        param_1 = CmdParam_PM.RB;
                        break;
                    case EnvCmdType.KW:
                        param_1 = CmdParam_PM.KW;
                        break;
                    case EnvCmdType.KR:
                        param_1 = CmdParam_PM.KR;
                        break;
                    case EnvCmdType.KG:
                        param_1 = CmdParam_PM.KG;
                        break;
                    case EnvCmdType.KB:
                        param_1 = CmdParam_PM.KB;
                        break;
                    case EnvCmdType.CB:
                        param_1 = CmdParam_PM.CB;
                        break;
                    case EnvCmdType.AR:
                        param_1 = CmdParam_PM.AR;
                        break;
                    case EnvCmdType.AO:
                        param_1 = CmdParam_PM.AO;
                        break;
                    case EnvCmdType.AY:
                        param_1 = CmdParam_PM.AY;
                        break;
                    case EnvCmdType.AG:
                        param_1 = CmdParam_PM.AG;
                        break;
                    case EnvCmdType.AC:
                        param_1 = CmdParam_PM.AC;
                        break;
                    case EnvCmdType.AB:
                        param_1 = CmdParam_PM.AB;
                        break;
                    case EnvCmdType.AM:
                        param_1 = CmdParam_PM.AM;
                        break;
                    case EnvCmdType.HR:
                        param_1 = CmdParam_PM.HR;
                        break;
                    case EnvCmdType.HO:
                        param_1 = CmdParam_PM.HO;
                        break;
                    case EnvCmdType.HY:
                        param_1 = CmdParam_PM.HY;
                        break;
                    case EnvCmdType.HG:
                        param_1 = CmdParam_PM.HG;
                        break;
                    case EnvCmdType.HC:
                        param_1 = CmdParam_PM.HC;
                        break;
                    case EnvCmdType.HB:
                        param_1 = CmdParam_PM.HB;
                        break;
                    case EnvCmdType.HM:
                        param_1 = CmdParam_PM.HM;
                        break;
                    case EnvCmdType.SR:
                        param_1 = CmdParam_PM.SR;
                        break;
                    case EnvCmdType.SO:
                        param_1 = CmdParam_PM.SO;
                        break;
                    case EnvCmdType.SY:
                        param_1 = CmdParam_PM.SY;
                        break;
                    case EnvCmdType.SG:
                        param_1 = CmdParam_PM.SG;
                        break;
                    case EnvCmdType.SC:
                        param_1 = CmdParam_PM.SC;
                        break;
                    case EnvCmdType.SB:
                        param_1 = CmdParam_PM.SB;
                        break;
                    case EnvCmdType.SM:
                        param_1 = CmdParam_PM.SM;
                        break;
                    case EnvCmdType.LR:
                        param_1 = CmdParam_PM.LR;
                        break;
                    case EnvCmdType.LO:
                        param_1 = CmdParam_PM.LO;
                        break;
                    case EnvCmdType.LY:
                        param_1 = CmdParam_PM.LY;
                        break;
                    case EnvCmdType.LG:
                        param_1 = CmdParam_PM.LG;
                        break;
                    case EnvCmdType.LC:
                        param_1 = CmdParam_PM.LC;
                        break;
                    case EnvCmdType.LB:
                        param_1 = CmdParam_PM.LB;
                        break;
                    case EnvCmdType.LM:
                        param_1 = CmdParam_PM.LM;
                        break;
                    case EnvCmdType.CM:
                        param_1 = CmdParam_PM.CM;
                        break;
                    case EnvCmdType.LA:
                        param_1 = CmdParam_PM.LA;
                        break;
                    case EnvCmdType.LP:
                        param_1 = CmdParam_PM.LP;
                        break;
                    case EnvCmdType.MA:
                        param_1 = CmdParam_PM.MA;
                        break;
                    case EnvCmdType.US:
                        param_1 = CmdParam_PM.US;
                        break;
                    case EnvCmdType.RP:
                        param_1 = CmdParam_PM.RP;
                        break;
                    case EnvCmdType.EN:
                        param_1 = CmdParam_PM.EN;
                        break;
                    case EnvCmdType.DY:
                        param_1 = CmdParam_PM.DY;
                        break;
                    case EnvCmdType.ST:
                        param_1 = CmdParam_PM.ST;
                        break;
                    case EnvCmdType.ME:
                        param_1 = CmdParam_PM.ME;
                        break;
                    case EnvCmdType.GM:
                        param_1 = CmdParam_PM.GM;
                        break;
                    case EnvCmdType.LL:
                        param_1 = CmdParam_PM.LL;
                        break;
                    case EnvCmdType.TM:
                        param_1 = CmdParam_PM.TM;
                        break;
                    case EnvCmdType.TL:
                        param_1 = CmdParam_PM.TL;
                        break;
                    default:
                        // A type outside the listed cases is not rejected: it still reaches
                        // ctrlCmd and is sent with a null first parameter.
                        param_1 = null;
                        break;
                }
                //=================================================================
                //  パラメータ2
                //=================================================================
                byte[] param_2;
                // The second parameter is the value stored for the type in jpd_param, in the field
                // named pm plus the lowercase type, for example PR maps to pmpr. DR, DG and DB
                // carry no value and get null, because they are handled below as reads that
                // receive a data block.
                switch (paramType)
                {
                    case EnvCmdType.PM:
                        param_2 = jpd_param.pmpm;
                        break;
                    case EnvCmdType.AN:
                        param_2 = jpd_param.pman;
                        break;
                    case EnvCmdType.DI:
                        param_2 = jpd_param.pmdi;
                        break;
                    case EnvCmdType.PR:
                        param_2 = jpd_param.pmpr;
                        break;
                    case EnvCmdType.CL:
                        // For ZEUS_Z1, NX9, NX7 and NX5 the CL value is sent as two bytes, and for
                        // every other model as one. The array in jpd_param is replaced in place,
                        // so later readers of pmcl see the adjusted length.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            // A one-byte value is padded in front with 0x30 (ASCII '0'); for
                            // example {0x35} becomes {0x30, 0x35}. pmcl must be non-null and hold
                            // at least one byte, or indexing element 0 throws.
                            if (jpd_param.pmcl.Length < 2)
                            {
                                byte[] temp = new byte[2];
                                temp[0] = 0x30;
                                temp[1] = jpd_param.pmcl[0];
                                jpd_param.pmcl = temp;
                            }
                        }
                        else
                        {
                            // On other models a value of two or more bytes is cut down to its
                            // second byte; for example {0x30, 0x35} becomes {0x35}. Any bytes past
                            // index 1 are dropped as well.
                            if (jpd_param.pmcl.Length > 1)
                            {
                                byte[] temp = new byte[1];
                                temp[0] = jpd_param.pmcl[1];
                                jpd_param.pmcl = temp;
                            }
                        }
                        // The array is taken only after the length adjustment, so the bytes sent
                        // match the model's expected length.
                        param_2 = jpd_param.pmcl;
                        break;
                    case EnvCmdType.CC:
                        // CC follows the same model-dependent rule as CL: on the four listed
                        // models it is padded to two bytes with a leading 0x30, and elsewhere it
                        // is cut to its second byte.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            if (jpd_param.pmcc.Length < 2)
                            {
                                byte[] temp = new byte[2];
                                temp[0] = 0x30;
                                temp[1] = jpd_param.pmcc[0];
                                jpd_param.pmcc = temp;
                            }
                        }
                        else
                        {
                            if (jpd_param.pmcc.Length > 1)
                            {
                                byte[] temp = new byte[1];
                                temp[0] = jpd_param.pmcc[1];
                                jpd_param.pmcc = temp;
                            }
                        }
                        param_2 = jpd_param.pmcc;
                        break;
                    case EnvCmdType.GR:
                        param_2 = jpd_param.pmgr;
                        break;
                    case EnvCmdType.GG:
                        param_2 = jpd_param.pmgg;
                        break;
                    case EnvCmdType.GB:
                        param_2 = jpd_param.pmgb;
                        break;
                    case EnvCmdType.OR:
                        param_2 = jpd_param.pmor;
                        break;
                    case EnvCmdType.OG:
                        param_2 = jpd_param.pmog;
                        break;
                    case EnvCmdType.OB:
                        param_2 = jpd_param.pmob;
                        break;
                    case EnvCmdType.GT:
                        // GT uses the same two-byte or one-byte adjustment as CL and CC. The
                        // rewritten array is stored back into jpd_param.pmgt.
                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                            Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        {
                            if (jpd_param.pmgt.Length < 2)
                            {
                                byte[] temp = new byte[2];
                                temp[0] = 0x30;
                                temp[1] = jpd_param.pmgt[0];
                                jpd_param.pmgt = temp;
                            }
                        }
                        else
                        {
                            if (jpd_param.pmgt.Length > 1)
                            {
                                byte[] temp = new byte[1];
                                temp[0] = jpd_param.pmgt[1];
                                jpd_param.pmgt = temp;
                            }
                        }
                        param_2 = jpd_param.pmgt;
                        break;
                    case EnvCmdType.FW:
                        param_2 = jpd_param.pmfw;
                        break;
                    case EnvCmdType.FR:
                        param_2 = jpd_param.pmfr;
                        break;
                    case EnvCmdType.FG:
                        param_2 = jpd_param.pmfg;
                        break;
                    case EnvCmdType.FB:
                        param_2 = jpd_param.pmfb;
                        break;
                    case EnvCmdType.CN:
                        param_2 = jpd_param.pmcn;
                        break;
                    case EnvCmdType.BR:
                        param_2 = jpd_param.pmbr;
                        break;
                    case EnvCmdType.CO:
                        param_2 = jpd_param.pmco;
                        break;
                    case EnvCmdType.TI:
                        param_2 = jpd_param.pmti;
                        break;
                    case EnvCmdType.RN:
                        param_2 = jpd_param.pmrn;
                        break;
                    case EnvCmdType.MN:
                        param_2 = jpd_param.pmmn;
                        break;
                    case EnvCmdType.GC:
                        param_2 = jpd_param.pmgc;
                        break;
                    case EnvCmdType.DR:
                        // DR, DG and DB send no second parameter. Together with the receive
                        // settings applied after the switch, this makes them requests that return
                        // data.
                        param_2 = null;
                        break;
                    case EnvCmdType.DG:
                        param_2 = null;
                        break;
                    case EnvCmdType.DB:
                        param_2 = null;
                        break;
                    case EnvCmdType.RW:
                        param_2 = jpd_param.pmrw;
                        break;
                    case EnvCmdType.RR:
                        param_2 = jpd_param.pmrr;
                        break;
                    case EnvCmdType.RG:
                        param_2 = jpd_param.pmrg;
                        break;
                    case EnvCmdType.RB:
                        param_2 = jpd_param.pmrb;
                        break;
                    case EnvCmdType.KW:
                        param_2 = jpd_param.pmkw;
                        break;
                    case EnvCmdType.KR:
                        param_2 = jpd_param.pmkr;
                        break;
                    case EnvCmdType.KG:
                        param_2 = jpd_param.pmkg;
                        break;
                    case EnvCmdType.KB:
                        param_2 = jpd_param.pmkb;
                        break;
                    case EnvCmdType.CB:
                        param_2 = jpd_param.pmcb;
                        break;
                    case EnvCmdType.AR:
                        param_2 = jpd_param.pmar;
                        break;
                    case EnvCmdType.AO:
                        param_2 = jpd_param.pmao;
                        break;
                    case EnvCmdType.AY:
                        param_2 = jpd_param.pmay;
                        break;
                    case EnvCmdType.AG:
                        param_2 = jpd_param.pmag;
                        break;
                    case EnvCmdType.AC:
                        param_2 = jpd_param.pmac;
                        break;
                    case EnvCmdType.AB:
                        param_2 = jpd_param.pmab;
                        break;
                    case EnvCmdType.AM:
                        param_2 = jpd_param.pmam;
                        break;
                    case EnvCmdType.HR:
                        param_2 = jpd_param.pmhr;
                        break;
                    case EnvCmdType.HO:
                        param_2 = jpd_param.pmho;
                        break;
                    case EnvCmdType.HY:
                        param_2 = jpd_param.pmhy;
                        break;
                    case EnvCmdType.HG:
                        param_2 = jpd_param.pmhg;
                        break;
                    case EnvCmdType.HC:
                        param_2 = jpd_param.pmhc;
                        break;
                    case EnvCmdType.HB:
                        param_2 = jpd_param.pmhb;
                        break;
                    case EnvCmdType.HM:
                        param_2 = jpd_param.pmhm;
                        break;
                    case EnvCmdType.SR:
                        param_2 = jpd_param.pmsr;
                        break;
                    case EnvCmdType.SO:
                        param_2 = jpd_param.pmso;
                        break;
                    case EnvCmdType.SY:
                        param_2 = jpd_param.pmsy;
                        break;
                    case EnvCmdType.SG:
                        param_2 = jpd_param.pmsg;
                        break;
                    case EnvCmdType.SC:
                        param_2 = jpd_param.pmsc;
                        break;
                    case EnvCmdType.SB:
                        param_2 = jpd_param.pmsb;
                        break;
                    case EnvCmdType.SM:
                        param_2 = jpd_param.pmsm;
                        break;
                    case EnvCmdType.LR:
                        param_2 = jpd_param.pmlr;
                        break;
                    case EnvCmdType.LO:
                        param_2 = jpd_param.pmlo;
                        break;
                    case EnvCmdType.LY:
                        param_2 = jpd_param.pmly;
                        break;
                    case EnvCmdType.LG:
                        param_2 = jpd_param.pmlg;
                        break;
                    case EnvCmdType.LC:
                        param_2 = jpd_param.pmlc;
                        break;
                    case EnvCmdType.LB:
                        param_2 = jpd_param.pmlb;
                        break;
                    case EnvCmdType.LM:
                        param_2 = jpd_param.pmlm;
                        break;
                    case EnvCmdType.CM:
                        param_2 = jpd_param.pmcm;
                        break;
                    case EnvCmdType.LA:
                        param_2 = jpd_param.pmla;
                        break;
                    case EnvCmdType.LP:
                        param_2 = jpd_param.pmlp;
                        break;
                    case EnvCmdType.MA:
                        param_2 = jpd_param.pmma;
                        break;
                    case EnvCmdType.US:
                        param_2 = jpd_param.pmus;
                        break;
                    case EnvCmdType.RP:
                        param_2 = jpd_param.pmrp;
                        break;
                    case EnvCmdType.EN:
                        param_2 = jpd_param.pmen;
                        break;
                    case EnvCmdType.DY:
                        param_2 = jpd_param.pmdy;
                        break;
                    case EnvCmdType.ST:
                        param_2 = jpd_param.pmst;
                        break;
                    case EnvCmdType.ME:
                        param_2 = jpd_param.pmme;
                        break;
                    case EnvCmdType.GM:
                        param_2 = jpd_param.pmgm;
                        break;
                    case EnvCmdType.LL:
                        param_2 = jpd_param.pmll;
                        break;
                    case EnvCmdType.TM:
                        param_2 = jpd_param.pmtm;
                        break;
                    case EnvCmdType.TL:
                        param_2 = jpd_param.pmtl;
                        break;
                    default:
                        param_2 = null;
                        break;
                }

                //=================================================================
                //  コマンド設定
                //=================================================================
                ctrlCmd.cmd = PmCommand;
                // ctrlCmd is one shared field that every sender in this class reuses. Every member
                // that matters is reassigned here so that settings from the previous command
                // cannot carry over.
                ctrlCmd.param1 = param_1;
                ctrlCmd.param2 = param_2;
                // This sender uses b_set true, while getZ50 sends with b_set false.
                ctrlCmd.b_set = true;

                // These are the defaults for an ordinary PM command: no extra data transfer, no
                // bulk receive, and a 6000 ms timeout. The cast shows that TimeOutType carries the
                // millisecond count itself as its value.
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The cast turns 6 * 1000 into the TimeOutType enum value directly, so any
                // millisecond count can be passed, not only named members.
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)(6 * 1000);

                //  DR,DG,DB取得のためのコマンドパラメータ設定
                if (paramType == EnvCmdType.DR || paramType == EnvCmdType.DG
                    || paramType == EnvCmdType.DB)
                {
                    // DR, DG and DB override the defaults with one data transfer, a receive length
                    // of 0x200 and a longer timeout. The PM command then returns a block of data
                    // instead of only an acknowledgement.
                    ctrlCmd.data_transmit_times = 1;
                    ctrlCmd.receive_data_length = 0x200;//  512バイト
                    ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)(10 * 1000);        //  timeout10秒
                }

                // ParamNum is set to 1 immediately before SendCommand, in the same way as in every
                // sender in this file.
                lanController.ParamNum = 1;   //NO
                lanController.SendCommand(ctrlCmd);
                // rcv_flag is raised only after SendCommand returns. Callers such as
                // setJPD_SSLD_MK6 sleep in SN_NUM steps until it falls, then read rcv_status.
                rcv_flag = true;
                return true;
            }
            else
            {
                // Clearing the flag here lets a caller that polls rcv_flag stop waiting
                // immediately when nothing was sent.
                rcv_flag = false;
                return false;
            }

        }
        #endregion
        #region ー LD/SS関連 －
        //=================================================================
        //  JPDで指定したコマンドタイプに応じてDataを送信するs
        //=================================================================
        public void setJPD_SSLD_MK6(AppControl.EnvCmdType cmdType)
        {
            //  X75では本コマンドを実施するとプロジェクタの状態がおかしくなるため
            //  コマンドを実施しないようにする
            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                return;

            // sendData stays null unless the first phase gets a normal reply. The null check after
            // the loop then ends the method with TOP instead of indexing a missing block.
            byte[] sendData = null;
            // frq holds the 16-bit value that is later split into bytes 6 and 7 of the fetched
            // block. It stays 0 for every command type except LA.
            var frq = 0;

            //  ModeChange START
            rcv_status = -1;
            // The first phase allows at most TRIALNUM - 1 attempts, one fewer than the second
            // phase; with TRIALNUM 3 only trials 0 and 1 run. On success trial_num is forced to
            // TRIALNUM, which ends the loop.
            for (int trial_num = 0; trial_num < this.TRIALNUM - 1; trial_num++)
            {
                // The timer is started before each attempt. After the wait it is stopped only if
                // it is still enabled, so it cannot fire later into the next step.
                timeout_timer.Start();
                //モード切り替え中は処理が返ってこないので、最初だけwaitする
                System.Threading.Thread.Sleep(100);

                // When getSSSV_MK6 returns true, the thread polls every SN_NUM ms until rcv_flag
                // clears. The outcome is then read from rcv_status, which was reset to -1 before
                // the loop.
                if (this.getSSSV_MK6())
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    //  タイムアウトチェック
                    if (this.timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    // rcv_status is turned into an ErrorCode: 0 becomes SUCCESS, 1 GET_ERRORCODE,
                    // 2 TIMEOUT, 3 DISCONNECT, and any other value, including -1 if it was never
                    // set, NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case (0):   //  正常
                            // Only the first rcvLength bytes of rcvData are copied into a fresh
                            // array, so later receives into rcvData cannot change the block held
                            // in sendData. rcvLength must not exceed rcvData.Length, and it must
                            // be at least 8 for the byte patch below.
                            byte[] dataRcv = new byte[this.rcvLength];
                            for (var i = 0; i < this.rcvLength; i++)
                            {
                                dataRcv[i] = this.rcvData[i];
                            }
                            sendData = dataRcv;
                            error_code = ErrorCode.SUCCESS;

                            break;
                        case (1):   //  コマンドプロセス失敗
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case (2):   //  応答タイムアウト
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case (3):   //  通信エラー
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:    //  その他の受信エラー
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (this.timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    // getSSSV_MK6 returned false, so the request was never sent. No wait happens,
                    // and the code is mapped to NOT_SETCOMMAND.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                //  処理結果分岐
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting trial_num to TRIALNUM ends the loop after the increment. Phase two
                    // then runs with process_type DO.
                    trial_num = this.TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (
                    (error_code == ErrorCode.GET_ERRORCODE) ||
                    (error_code == ErrorCode.TIMEOUT)
                )
                {
                    // A command failure or a timeout is retried directly, without reconnecting,
                    // and uses up one trial.
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //  プロジェクタへの再接続を試行
                    for (var trial = 0; trial < this.CONNECT_TRIALNUM; trial++)
                    {
                        // The link is rebuilt with initNetwork(CEDIA) up to CONNECT_TRIALNUM
                        // times, pausing WAIT_TIME after each try. okNetWork decides whether the
                        // attempts stop early.
                        initNetwork(CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                            break;
                    }

                    //  再接続失敗
                    if (!okNetWork)
                    {
                        // If every reconnect fails, the method gives up with RE_BOOT and does not
                        // reach the second phase.
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    else
                    {
                        continue;
                    }
                }
                //  無応答
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // When there is no response, the network is shut down and the code waits
                    // WAIT_TIME before reconnecting. The reconnect starts from a closed link,
                    // unlike the DISCONNECT path.
                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    //  プロジェクタへの再接続を試行
                    for (var trial = 0; trial < this.CONNECT_TRIALNUM; trial++)
                    {
                        initNetwork(CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                            break;
                    }

                    //  再接続失敗
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // When the request could not be issued (NOT_SETCOMMAND), there is no retry:
                    // process_type becomes TOP and the method returns.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // The LA value is read from jpd_param.pmla as ASCII text in base 16; for example the
            // text "01F4" gives 500. Text that is not hexadecimal makes Convert.ToInt32 throw.
            if (cmdType == AppControl.EnvCmdType.LA)
            {
                frq = Convert.ToInt32(System.Text.Encoding.ASCII.GetString(jpd_param.pmla), 16);
            }
            else
            {
                // Every other command type writes zero into both bytes.
                frq = 0;              //  端数00とする
            }

            // sendData is null if all first-phase attempts ended in retries. In that case the
            // method returns with TOP and skips the second phase.
            if (sendData == null)
            {
                process_type = ProcessType.TOP;
                return;
            }
            // frq is stored low byte first and any bits above 16 are dropped; for example 500
            // (0x01F4) puts 0xF4 in byte 6 and 0x01 in byte 7. The block must hold at least 8
            // bytes, or indexing byte 7 throws.
            sendData[6] = (byte)(frq & 0x00FF);
            sendData[7] = (byte)((frq & 0xFF00) >> 8);
            //  ModeChange end

            //  SetSS_LD
            rcv_status = -1;
            // The second phase allows up to TRIALNUM attempts. Terminal outcomes use break instead
            // of return, which has the same effect because nothing follows the loop.
            for (int trial_num = 0; trial_num < this.TRIALNUM; trial_num++)
            {
                // The timer restarts and the code waits 350 ms before each send, longer than the
                // 100 ms pause of the first phase.
                timeout_timer.Start();
                //モード切り替え中は処理が返ってこないので、最初だけwaitする
                System.Threading.Thread.Sleep(350);

                // A true result means the command was sent and rcv_flag is raised. The wait and
                // the rcv_status mapping follow the same pattern as in the first phase.
                if (this.setSSLD_MK6(sendData))
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    //  タイムアウトチェック
                    if (this.timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    // Here a normal reply (0) is mapped to NULL, not SUCCESS. NULL is the value
                    // that triggers the checkSSLD confirmation below.
                    switch (rcv_status)
                    {
                        case (0):   //  正常
                            error_code = ErrorCode.NULL;
                            break;

                        case (1):   //  異常
                            //Response ERRORの場合はもう一回送信する
                            if (this.returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT) == 0)
                            {
                                // When the reply is an error with return code E_EXE_PROTECT, the
                                // block is sent once more right away through setData with length
                                // 384. This matches the receive length used in setSSLD_MK6.
                                timeout_timer.Start();
                                byte[] data = sendData;
                                setData(data, 384);
                                do
                                {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag);
                                if (this.timeout_timer.Enabled)
                                {
                                    this.timeout_timer.Stop();
                                }
                                // The resend's status is mapped the same way, with one exception:
                                // an error whose return code is PARAM_VAL becomes SUCCESS. Every
                                // other error return code stays GET_ERRORCODE.
                                switch (rcv_status)
                                {
                                    case (0):   //  正常
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case (1):   //  異常
                                        if (this.returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.PARAM_VAL) == 0)
                                        {
                                            // SUCCESS matches none of the branches that handle
                                            // results below, so it reaches the final else, which
                                            // sets CLOSE and ends the loop.
                                            error_code = ErrorCode.SUCCESS;
                                            break;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
                                        break;

                                    case (2):   //  応答タイムアウト
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case (3):   //  通信エラー
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:    //  その他の受信エラー
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                // Any other error return code is treated as a command failure and
                                // retried.
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case (2):   //  応答タイムアウト
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case (3):   //  通信エラー
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:    //  その他の受信エラー
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (this.timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                //  処理結果分岐
                if (error_code == ErrorCode.NULL)
                {
                    // A normal reply is accepted only when checkSSLD(cmdType) returns true; only
                    // then does the loop end with DO. If it returns false, no other branch in the
                    // chain runs and the loop starts another attempt.
                    if (this.checkSSLD(cmdType))
                    {
                        trial_num = this.TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                }
                //  試行オーバー
                else if (
                    (error_code == ErrorCode.GET_ERRORCODE) ||
                    (error_code == ErrorCode.TIMEOUT)
                )
                {
                    // As in the first phase, a command failure or a timeout is retried without
                    // reconnecting.
                    continue;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    //  プロジェクタへの再接続を試行
                    for (var trial = 0; trial < this.CONNECT_TRIALNUM; trial++)
                    {
                        // The link is rebuilt with initNetwork(CEDIA) up to CONNECT_TRIALNUM
                        // times, pausing WAIT_TIME after each try. On success the send is retried;
                        // on failure the method ends with RE_BOOT.
                        initNetwork(CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                            break;
                    }

                    //  再接続失敗
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // When there is no response, the network is shut down, the code waits, and
                    // then reconnects as in the DISCONNECT branch.
                    this.shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (var trial = 0; trial < this.CONNECT_TRIALNUM; trial++)
                    {
                        initNetwork(CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                            break;
                    }

                    //  再接続失敗
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    break;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // If setSSLD_MK6 could not issue the command, the method ends with TOP and
                    // makes no further attempts.
                    process_type = ProcessType.TOP;
                    break;
                }
                else
                {
                    // This branch catches SUCCESS from the E_EXE_PROTECT resend path and ends the
                    // loop with CLOSE.
                    process_type = ProcessType.CLOSE;
                    break;
                }
            }
        }

        /// <summary>
        /// Sends SsldCommand with SsldParam in CEDIA mode, sets rcv_flag for the caller's wait
        /// loop, and returns true. In any other mode it clears the flag and returns false.
        /// </summary>
        private bool setSSLD_MK6(byte[] data)
        {
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // Every relevant member of the shared ctrlCmd is overwritten, so settings from the
                // previous PM or Z50 command do not carry over.
                this.ctrlCmd.cmd = SsldCommand;
                this.ctrlCmd.param1 = SsldParam;
                this.ctrlCmd.param2 = null;
                this.ctrlCmd.b_set = true;
                // The command is set up for one data transfer and a 384-byte receive. The
                // E_EXE_PROTECT resend in setJPD_SSLD_MK6 uses the same length.
                this.ctrlCmd.data_transmit_times = 1;
                this.ctrlCmd.receive_data_length = 384;
                // The 10 s timeout matches the one used for the DR, DG and DB reads.
                this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)(10 * 1000);  //  timeout10秒

                lanController.ParamNum = 1;   //NO
                lanController.SendCommand(ctrlCmd);
                // The flag is raised only after SendCommand returns. setJPD_SSLD_MK6 then polls it
                // in SN_NUM steps.
                rcv_flag = true;
                return true;
            }
            else
            {
                // In a mode other than CEDIA nothing is sent and the flag is cleared.
                // setJPD_SSLD_MK6 then maps the result to NOT_SETCOMMAND.
                rcv_flag = false;
                return false;
            }
        }
        #endregion

        #region ー 圧縮コマンド用 ー

        /// <summary>
        /// Sends Z50Command as a query, with b_set false, only when the controller is in COMPATIBLE
        /// mode, not CEDIA as the other senders require. The parameter array is chosen by the byte
        /// value.
        /// </summary>
        private bool getZ50(byte param)
        {
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                byte[] p1;
                // Values 0x00 to 0x16 and 0x1F to 0x22 select the field of the same name. Any
                // other byte, for example 0x17, gives a null p1 that is still sent.
                switch (param)
                {
                    case 0x00:
                        p1 = param00;
                        break;
                    case 0x01:
                        p1 = param01;
                        break;
                    case 0x02:
                        p1 = param02;
                        break;
                    case 0x03:
                        p1 = param03;
                        break;
                    case 0x04:
                        p1 = param04;
                        break;
                    case 0x05:
                        p1 = param05;
                        break;
                    case 0x06:
                        p1 = param06;
                        break;
                    case 0x07:
                        p1 = param07;
                        break;
                    case 0x08:
                        p1 = param08;
                        break;
                    case 0x09:
                        p1 = param09;
                        break;
                    case 0x0A:
                        p1 = param0A;
                        break;
                    case 0x0B:
                        p1 = param0B;
                        break;
                    case 0x0C:
                        p1 = param0C;
                        break;
                    case 0x0D:
                        p1 = param0D;
                        break;
                    case 0x0E:
                        p1 = param0E;
                        break;
                    case 0x0F:
                        p1 = param0F;
                        break;
                    case 0x10:
                        p1 = param10;
                        break;
                    case 0x11:
                        p1 = param11;
                        break;
                    case 0x12:
                        p1 = param12;
                        break;
                    case 0x13:
                        p1 = param13;
                        break;
                    case 0x14:
                        p1 = param14;
                        break;
                    case 0x15:
                        p1 = param15;
                        break;
                    case 0x16:
                        p1 = param16;
                        break;
                    case 0x1F:
                        p1 = param1F;
                        break;
                    case 0x20:
                        p1 = param20;
                        break;
                    case 0x21:
                        p1 = param21;
                        break;
                    case 0x22:
                        p1 = param22;
                        break;
                    default:
                        p1 = null;
                        break;
                }
                // The query carries no second parameter, so param2 is set to null.
                byte[] data = null;
                this.ctrlCmd.cmd = Z50Command;
                this.ctrlCmd.param1 = p1;
                this.ctrlCmd.param2 = data;
                // b_set false sets this command apart from the PM and SSLD commands, which both
                // use true.
                this.ctrlCmd.b_set = false;
                // There is no extra data transfer and no bulk receive, and the timeout is 6000 ms,
                // the same as an ordinary PM command.
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)(6 * 1000);  //  timeout6秒

                lanController.ParamNum = 1;   //NO
                lanController.SendCommand(ctrlCmd);
                // As with the other senders, the caller waits on rcv_flag and then reads the
                // result from the shared receive state.
                rcv_flag = true;
                return true;
            }
            else
            {
                // In a mode other than COMPATIBLE nothing is sent. The flag is cleared so that a
                // waiting caller does not block.
                rcv_flag = false;
                return false;
            }
        }
        #endregion
    }
}
