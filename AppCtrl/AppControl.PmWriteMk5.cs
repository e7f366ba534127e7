/*
 * Builds one set request from an EnvCmdType value and hands it to the LAN controller. The method
 * first requires the controller's command mode to equal CEDIA; otherwise it sends nothing, clears
 * rcv_flag and returns false. Two switches on the same paramType pick the request's parameters:
 * the first from CmdParam_PM, the second from the matching jpd_param field. Both go into the
 * shared ctrlCmd field with PmCommand, transfer counts and a timeout, and ctrlCmd is passed to
 * lanController.SendCommand after ParamNum is set to 1. rcv_flag is class-wide state: true after a
 * send, false after a refusal.
 */
using System;
using Network_Library;
using System.Net.Sockets;
using FileIO_Library;
using System.Windows.Forms;

namespace AppCtrl
{
    public partial class AppControl
    {

        /// <summary>
        /// The result reports only whether the mode check passed and the request was handed to
        /// SendCommand; nothing from SendCommand is inspected, so true does not mean the value was
        /// accepted. The value written is whatever the matching jpd_param field holds at the moment
        /// of the call, so that field has to be filled before calling. paramType must be listed in
        /// both switches for the request to carry non-null parameters.
        /// </summary>
        private bool setPM3_MK5(EnvCmdType paramType)
        {
            // The whole send path depends on this equality. In any other command mode ctrlCmd and
            // ParamNum are not touched at all, so the shared command keeps whatever the previous
            // successful call left in it.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // The two-byte array is only an initial value: every branch of the switch below,
                // default included, assigns param1_pm. It therefore ends as whatever CmdParam_PM
                // yields for that member, or null.
                byte[] param1_pm = new byte[2];
                // No initializer is needed because the second switch assigns param2_pm in every
                // branch, default included. The compiler rejects the later read if a newly added
                // case forgets to assign it.
                byte[] param2_pm;
                // First lookup: each listed EnvCmdType member maps to the CmdParam_PM member of
                // the same name, and the result becomes ctrlCmd.param1. The two exceptions are PM
                // and PR, which map to PowerMode and PresetMode.
                switch (paramType)
                {
                    // Example: paramType PM yields param1 = CmdParam_PM.PowerMode here and param2
                    // = jpd_param.pmpm in the second switch, then takes the ordinary settings of
                    // 0, 0 and PJ_PROCESSING.
                    case EnvCmdType.PM:
                        param1_pm = CmdParam_PM.PowerMode;
                        break;

                    // PR is the other member whose CmdParam_PM counterpart has a different name.
                    // Every later case uses the enum member's own letters.
                    case EnvCmdType.PR:
                        param1_pm = CmdParam_PM.PresetMode;
                        break;

                    case EnvCmdType.CL:
                        param1_pm = CmdParam_PM.CL;
                        break;

                    case EnvCmdType.CC:
                        param1_pm = CmdParam_PM.CC;
                        break;

                    case EnvCmdType.GR:
                        param1_pm = CmdParam_PM.GR;
                        break;

                    case EnvCmdType.GG:
                        param1_pm = CmdParam_PM.GG;
                        break;

                    case EnvCmdType.GB:
                        param1_pm = CmdParam_PM.GB;
                        break;

                    case EnvCmdType.OR:
                        param1_pm = CmdParam_PM.OR;
                        break;

                    case EnvCmdType.OG:
                        param1_pm = CmdParam_PM.OG;
                        break;

                    case EnvCmdType.OB:
                        param1_pm = CmdParam_PM.OB;
                        break;

                    case EnvCmdType.GT:
                        param1_pm = CmdParam_PM.GT;
                        break;

                    case EnvCmdType.FW:
                        param1_pm = CmdParam_PM.FW;
                        break;

                    case EnvCmdType.FR:
                        param1_pm = CmdParam_PM.FR;
                        break;

                    case EnvCmdType.FG:
                        param1_pm = CmdParam_PM.FG;
                        break;

                    case EnvCmdType.FB:
                        param1_pm = CmdParam_PM.FB;
                        break;

                    case EnvCmdType.CN:
                        param1_pm = CmdParam_PM.CN;
                        break;

                    case EnvCmdType.BR:
                        param1_pm = CmdParam_PM.BR;
                        break;

                    case EnvCmdType.CO:
                        param1_pm = CmdParam_PM.CO;
                        break;

                    case EnvCmdType.TI:
                        param1_pm = CmdParam_PM.TI;
                        break;

                    case EnvCmdType.RN:
                        param1_pm = CmdParam_PM.RN;
                        break;

                    case EnvCmdType.MN:
                        param1_pm = CmdParam_PM.MN;
                        break;

                    case EnvCmdType.GC:
                        param1_pm = CmdParam_PM.GC;
                        break;

                    case EnvCmdType.GF:
                        param1_pm = CmdParam_PM.GF;
                        break;

                    // DR, DG and DB receive a first parameter here just like the other members.
                    // Their difference from the rest appears only in the second switch and in the
                    // block after it.
                    case EnvCmdType.DR:
                        param1_pm = CmdParam_PM.DR;
                        break;

                    case EnvCmdType.DG:
                        param1_pm = CmdParam_PM.DG;
                        break;

                    case EnvCmdType.DB:
                        param1_pm = CmdParam_PM.DB;
                        break;

                    case EnvCmdType.RW:
                        param1_pm = CmdParam_PM.RW;
                        break;

                    case EnvCmdType.RR:
                        param1_pm = CmdParam_PM.RR;
                        break;

                    case EnvCmdType.RG:
                        param1_pm = CmdParam_PM.RG;
                        break;

                    case EnvCmdType.RB:
                        param1_pm = CmdParam_PM.RB;
                        break;

                    case EnvCmdType.KW:
                        param1_pm = CmdParam_PM.KW;
                        break;

                    case EnvCmdType.KR:
                        param1_pm = CmdParam_PM.KR;
                        break;

                    case EnvCmdType.KG:
                        param1_pm = CmdParam_PM.KG;
                        break;

                    case EnvCmdType.KB:
                        param1_pm = CmdParam_PM.KB;
                        break;

                    case EnvCmdType.CB:
                        param1_pm = CmdParam_PM.CB;
                        break;

                    case EnvCmdType.AR:
                        param1_pm = CmdParam_PM.AR;
                        break;

                    case EnvCmdType.AO:
                        param1_pm = CmdParam_PM.AO;
                        break;

                    case EnvCmdType.AY:
                        param1_pm = CmdParam_PM.AY;
                        break;

                    case EnvCmdType.AG:
                        param1_pm = CmdParam_PM.AG;
                        break;

                    case EnvCmdType.AC:
                        param1_pm = CmdParam_PM.AC;
                        break;

                    case EnvCmdType.AB:
                        param1_pm = CmdParam_PM.AB;
                        break;

                    case EnvCmdType.AM:
                        param1_pm = CmdParam_PM.AM;
                        break;

                    case EnvCmdType.HR:
                        param1_pm = CmdParam_PM.HR;
                        break;

                    case EnvCmdType.HO:
                        param1_pm = CmdParam_PM.HO;
                        break;

                    case EnvCmdType.HY:
                        param1_pm = CmdParam_PM.HY;
                        break;

                    case EnvCmdType.HG:
                        param1_pm = CmdParam_PM.HG;
                        break;

                    case EnvCmdType.HC:
                        param1_pm = CmdParam_PM.HC;
                        break;

                    case EnvCmdType.HB:
                        param1_pm = CmdParam_PM.HB;
                        break;

                    case EnvCmdType.HM:
                        param1_pm = CmdParam_PM.HM;
                        break;

                    case EnvCmdType.SR:
                        param1_pm = CmdParam_PM.SR;
                        break;

                    case EnvCmdType.SO:
                        param1_pm = CmdParam_PM.SO;
                        break;

                    case EnvCmdType.SY:
                        param1_pm = CmdParam_PM.SY;
                        break;

                    case EnvCmdType.SG:
                        param1_pm = CmdParam_PM.SG;
                        break;

                    case EnvCmdType.SC:
                        param1_pm = CmdParam_PM.SC;
                        break;

                    case EnvCmdType.SB:
                        param1_pm = CmdParam_PM.SB;
                        break;

                    case EnvCmdType.SM:
                        param1_pm = CmdParam_PM.SM;
                        break;
                        
                    case EnvCmdType.LR:
                        param1_pm = CmdParam_PM.LR;
                        break;
                        
                    case EnvCmdType.LO:
                        param1_pm = CmdParam_PM.LO;
                        break;
                        
                    case EnvCmdType.LY:
                        param1_pm = CmdParam_PM.LY;
                        break;
                        
                    case EnvCmdType.LG:
                        param1_pm = CmdParam_PM.LG;
                        break;
                        
                    case EnvCmdType.LC:
                        param1_pm = CmdParam_PM.LC;
                        break;
                        
                    case EnvCmdType.LB:
                        param1_pm = CmdParam_PM.LB;
                        break;
                        
                    case EnvCmdType.LM:
                        param1_pm = CmdParam_PM.LM;
                        break;
                        
                    case EnvCmdType.CM:
                        param1_pm = CmdParam_PM.CM;
                        break;
                        
                    case EnvCmdType.LA:
                        param1_pm = CmdParam_PM.LA;
                        break;

                    case EnvCmdType.LP:
                        param1_pm = CmdParam_PM.LP;
                        break;

                    case EnvCmdType.RP:
                        param1_pm = CmdParam_PM.RP;
                        break;

                    case EnvCmdType.EN:
                        param1_pm = CmdParam_PM.EN;
                        break;

                    case EnvCmdType.DY:
                        param1_pm = CmdParam_PM.DY;
                        break;

                    case EnvCmdType.ST:
                        param1_pm = CmdParam_PM.ST;
                        break;

                    case EnvCmdType.ME:
                        param1_pm = CmdParam_PM.ME;
                        break;

                    case EnvCmdType.GM:
                        param1_pm = CmdParam_PM.GM;
                        break;
                        
                    case EnvCmdType.LL:
                        param1_pm = CmdParam_PM.LL;
                        break;    
                        
                    case EnvCmdType.TM:
                        param1_pm = CmdParam_PM.TM;
                        break;

                    case EnvCmdType.TL:
                        param1_pm = CmdParam_PM.TL;
                        break;

                    // An EnvCmdType with no case above leaves param1 null, but execution carries
                    // on. The request is still built and sent with a null first parameter.
                    default:
                        param1_pm = null;
                        break;
                }
                
                // Second lookup, keyed on the same paramType. The value comes from the jpd_param
                // field named pm followed by the member's letters in lower case; for example, GR
                // reads jpd_param.pmgr. The two switches have to be kept in step, because a member
                // listed in only one of them sends null in the other slot.
                switch (paramType)
                {
                    case EnvCmdType.PM:
                        param2_pm = jpd_param.pmpm;
                        break;

                    case EnvCmdType.PR:
                        param2_pm = jpd_param.pmpr;
                        break;

                    case EnvCmdType.CL:
                        param2_pm = jpd_param.pmcl;
                        break;

                    case EnvCmdType.CC:
                        param2_pm = jpd_param.pmcc;
                        break;

                    case EnvCmdType.GR:
                        param2_pm = jpd_param.pmgr;
                        break;

                    case EnvCmdType.GG:
                        param2_pm = jpd_param.pmgg;
                        break;

                    case EnvCmdType.GB:
                        param2_pm = jpd_param.pmgb;
                        break;

                    case EnvCmdType.OR:
                        param2_pm = jpd_param.pmor;
                        break;

                    case EnvCmdType.OG:
                        param2_pm = jpd_param.pmog;
                        break;

                    case EnvCmdType.OB:
                        param2_pm = jpd_param.pmob;
                        break;

                    case EnvCmdType.GT:
                        param2_pm = jpd_param.pmgt;
                        break;

                    case EnvCmdType.FW:
                        param2_pm = jpd_param.pmfw;
                        break;

                    case EnvCmdType.FR:
                        param2_pm = jpd_param.pmfr;
                        break;

                    case EnvCmdType.FG:
                        param2_pm = jpd_param.pmfg;
                        break;

                    case EnvCmdType.FB:
                        param2_pm = jpd_param.pmfb;
                        break;

                    case EnvCmdType.CN:
                        param2_pm = jpd_param.pmcn;
                        break;

                    case EnvCmdType.BR:
                        param2_pm = jpd_param.pmbr;
                        break;

                    case EnvCmdType.CO:
                        param2_pm = jpd_param.pmco;
                        break;

                    case EnvCmdType.TI:
                        param2_pm = jpd_param.pmti;
                        break;

                    case EnvCmdType.RN:
                        param2_pm = jpd_param.pmrn;
                        break;

                    case EnvCmdType.MN:
                        param2_pm = jpd_param.pmmn;
                        break;

                    case EnvCmdType.GC:
                        param2_pm = jpd_param.pmgc;
                        break;

                    case EnvCmdType.GF:
                        param2_pm = jpd_param.pmgf;
                        break;

                    // DR, DG and DB are the only listed members given a null second parameter. The
                    // block after this switch gives these same three a data transfer and a longer
                    // timeout.
                    case EnvCmdType.DR:
                        param2_pm = null;
                        break;

                    case EnvCmdType.DG:
                        param2_pm = null;
                        break;

                    case EnvCmdType.DB:
                        param2_pm = null;
                        break;

                    case EnvCmdType.RW:
                        param2_pm = jpd_param.pmrw;
                        break;

                    case EnvCmdType.RR:
                        param2_pm = jpd_param.pmrr;
                        break;

                    case EnvCmdType.RG:
                        param2_pm = jpd_param.pmrg;
                        break;

                    case EnvCmdType.RB:
                        param2_pm = jpd_param.pmrb;
                        break;

                    case EnvCmdType.KW:
                        param2_pm = jpd_param.pmkw;
                        break;

                    case EnvCmdType.KR:
                        param2_pm = jpd_param.pmkr;
                        break;

                    case EnvCmdType.KG:
                        param2_pm = jpd_param.pmkg;
                        break;

                    case EnvCmdType.KB:
                        param2_pm = jpd_param.pmkb;
                        break;

                    case EnvCmdType.CB:
                        param2_pm = jpd_param.pmcb;
                        break;

                    case EnvCmdType.AR:
                        param2_pm = jpd_param.pmar;
                        break;

                    case EnvCmdType.AO:
                        param2_pm = jpd_param.pmao;
                        break;

                    case EnvCmdType.AY:
                        param2_pm = jpd_param.pmay;
                        break;

                    case EnvCmdType.AG:
                        param2_pm = jpd_param.pmag;
                        break;

                    case EnvCmdType.AC:
                        param2_pm = jpd_param.pmac;
                        break;

                    case EnvCmdType.AB:
                        param2_pm = jpd_param.pmab;
                        break;

                    case EnvCmdType.AM:
                        param2_pm = jpd_param.pmam;
                        break;

                    case EnvCmdType.HR:
                        param2_pm = jpd_param.pmhr;
                        break;

                    case EnvCmdType.HO:
                        param2_pm = jpd_param.pmho;
                        break;

                    case EnvCmdType.HY:
                        param2_pm = jpd_param.pmhy;
                        break;

                    case EnvCmdType.HG:
                        param2_pm = jpd_param.pmhg;
                        break;

                    case EnvCmdType.HC:
                        param2_pm = jpd_param.pmhc;
                        break;

                    case EnvCmdType.HB:
                        param2_pm = jpd_param.pmhb;
                        break;

                    case EnvCmdType.HM:
                        param2_pm = jpd_param.pmhm;
                        break;

                    case EnvCmdType.SR:
                        param2_pm = jpd_param.pmsr;
                        break;

                    case EnvCmdType.SO:
                        param2_pm = jpd_param.pmso;
                        break;

                    case EnvCmdType.SY:
                        param2_pm = jpd_param.pmsy;
                        break;

                    case EnvCmdType.SG:
                        param2_pm = jpd_param.pmsg;
                        break;

                    case EnvCmdType.SC:
                        param2_pm = jpd_param.pmsc;
                        break;

                    case EnvCmdType.SB:
                        param2_pm = jpd_param.pmsb;
                        break;

                    case EnvCmdType.SM:
                        param2_pm = jpd_param.pmsm;
                        break;
                        
                    case EnvCmdType.LR:
                        param2_pm = jpd_param.pmlr;
                        break;
                        
                    case EnvCmdType.LO:
                        param2_pm = jpd_param.pmlo;
                        break;
                        
                    case EnvCmdType.LY:
                        param2_pm = jpd_param.pmly;
                        break;
                        
                    case EnvCmdType.LG:
                        param2_pm = jpd_param.pmlg;
                        break;
                        
                    case EnvCmdType.LC:
                        param2_pm = jpd_param.pmlc;
                        break;
                        
                    case EnvCmdType.LB:
                        param2_pm = jpd_param.pmlb;
                        break;
                        
                    case EnvCmdType.LM:
                        param2_pm = jpd_param.pmlm;
                        break;
                        
                    case EnvCmdType.CM:
                        param2_pm = jpd_param.pmcm;
                        break;
                        
                    case EnvCmdType.LA:
                        param2_pm = jpd_param.pmla;
                        break;

                    case EnvCmdType.LP:
                        param2_pm = jpd_param.pmlp;
                        break;

                    case EnvCmdType.RP:
                        param2_pm = jpd_param.pmrp;
                        break;

                    case EnvCmdType.EN:
                        param2_pm = jpd_param.pmen;
                        break;

                    case EnvCmdType.DY:
                        param2_pm = jpd_param.pmdy;
                        break;

                    case EnvCmdType.ST:
                        param2_pm = jpd_param.pmst;
                        break;

                    case EnvCmdType.ME:
                        param2_pm = jpd_param.pmme;
                        break;

                    case EnvCmdType.GM:
                        param2_pm = jpd_param.pmgm;
                        break;

                    case EnvCmdType.LL:
                        param2_pm = jpd_param.pmll;
                        break;
                        
                    case EnvCmdType.TM:
                        param2_pm = jpd_param.pmtm;
                        break;

                    // TL is the last listed member. A member added to EnvCmdType needs a case here
                    // and one in the first switch.
                    case EnvCmdType.TL:
                        param2_pm = jpd_param.pmtl;
                        break;

                    // Unlisted members also get a null param2. An unknown paramType therefore
                    // sends PmCommand with both parameters null and the ordinary transfer
                    // settings.
                    default:
                        param2_pm = null;
                        break;
                }

                // ctrlCmd is a field of the partial class, not a local, so each property used here
                // is assigned on every successful call. A property left out would keep the value
                // from the previous command sent through ctrlCmd.
                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = param1_pm;
                ctrlCmd.param2 = param2_pm;
                ctrlCmd.b_set = true;        // set parameter       
                // Zero transmit times, zero receive length and PJ_PROCESSING are the defaults for
                // every member. They are assigned before the DR/DG/DB test so that branch
                // overrides them; reversing the order would overwrite the three special members'
                // settings with these defaults.
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.PJ_PROCESSING;

                // Worked case: paramType DG gives param1 = CmdParam_PM.DG and param2 = null. This
                // block then changes transmit times from 0 to 1, receive length from 0 to 512, and
                // the timeout from PJ_PROCESSING to _10000ms. Every other member, including
                // unlisted ones, keeps 0, 0 and PJ_PROCESSING.
                if (paramType == EnvCmdType.DR || paramType == EnvCmdType.DG || paramType == EnvCmdType.DB)
                {
                    // These three members are the only ones that request a data transmission, and
                    // they pair it with a non-zero receive length.
                    ctrlCmd.data_transmit_times = 1;
                    ctrlCmd.receive_data_length = 512;
                    // The fixed CmdProc.TimeOutType._10000ms replaces PJ_PROCESSING only on this
                    // path.
                    ctrlCmd.timeout = CmdProc.TimeOutType._10000ms;
                }

                // ParamNum belongs to the controller, not to ctrlCmd, and is set just before the
                // send. It is 1 for every member, whether or not param1 or param2 is null.
                lanController.ParamNum = 1;
                // Anything SendCommand returns is not used here. If it throws, the exception
                // leaves the method before rcv_flag is assigned, so rcv_flag keeps its prior
                // value.
                lanController.SendCommand(ctrlCmd);

                // rcv_flag is set only after SendCommand has returned normally, so a true value
                // follows a completed hand-off of ctrlCmd.
                rcv_flag = true;

                // true means the mode matched and the request was passed on, whatever paramType
                // was, including unlisted members with null parameters.
                return true;
            }
            else
            {
                // A refusal leaves ctrlCmd and ParamNum as the last successful call set them. Only
                // rcv_flag records that this call sent nothing.
                rcv_flag = false;

                // false always means no request was sent, because only the CEDIA mode check leads
                // here.
                return false;
            }
        }
    }
}
