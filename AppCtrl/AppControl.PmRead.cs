/*
 * Builds read and write requests for a LAN-connected device and hands each one to
 * lanController.SendCommand, one request per call. Every method first checks that
 * lanController.GetCommandMode() compares equal to this.CEDIA. If it doesn't, the method clears
 * the class-level rcv_flag and returns false without touching ctrlCmd. Otherwise it picks byte
 * arrays for param1 and param2 from the CmdParam_PM tables, the command arrays or adjParam,
 * rewrites the fields of the shared ctrlCmd, sets lanController.ParamNum to 1, sends, raises
 * rcv_flag and returns true. The get methods send with b_set false and differ in which EnvCmdType
 * selectors they map and in the larger transfer settings for some reads; setPM sends with b_set
 * true.
 */
using System;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        #region[GetPM]

        /// <summary>
        /// Sends a read request whose param1 is chosen from CmdParam_PM by paramType, which arrives
        /// as a raw byte and is cast to EnvCmdType. The return value only reports whether the
        /// command-mode check passed and the request was handed to SendCommand; it says nothing
        /// about a reply. Unlike getPM3_MK5 and getPM3_MK6 it has no case for GT, BN or CB, and
        /// none for AN, DI, MA or US, so those selectors fall to default and go out with a null
        /// param1. It also never widens the transfer settings for DR, DG or DB.
        /// </summary>
        private bool getPM2(byte paramType)
        {
            // The mode check runs before any change to ctrlCmd, so a rejected call leaves the
            // previous request's fields exactly as they were. CompareTo returning anything other
            // than 0 means the current mode differs from this.CEDIA, and nothing is sent.
            if (this.lanController.GetCommandMode().CompareTo(this.CEDIA) != 0)
            {
                // rcv_flag is reached through the type name, so it is static and shared by every
                // AppControl instance; clearing it here makes it agree with the false return for
                // anyone who reads it after this call.
                AppControl.rcv_flag = false;
                return false;
            }

            // arguments has no initializer. The compiler accepts this only because every branch of
            // the switch below, default included, assigns it before it is read into
            // ctrlCmd.param1.
            byte[] arguments;
            // The byte is cast to EnvCmdType before matching, so any byte with no case here,
            // including a value that names no enum member at all, lands in default. For example,
            // if paramType holds the numeric value of EnvCmdType.GT, param1 becomes null, because
            // this method lists no GT case, while getPM3_MK5 would send CmdParam_PM.GT for the
            // same selector.
            switch ((AppControl.EnvCmdType)paramType)
            {
                // Each case only picks a static byte array from CmdParam_PM. Assigning an array in
                // C# copies the reference, so param1 ends up pointing at the same array the table
                // holds; nothing is built or copied in this method.
                case AppControl.EnvCmdType.PM:
                    {
                        // PM and PR map to the differently named PowerMode and PresetMode fields;
                        // every other case in this switch uses the CmdParam_PM field spelled like
                        // the selector.
                        arguments = AppControl.CmdParam_PM.PowerMode;
                        break;
                    }
                case AppControl.EnvCmdType.PR:
                    {
                        arguments = AppControl.CmdParam_PM.PresetMode;
                        break;
                    }
                // Case order has no effect on which branch runs; a C# switch on an enum matches by
                // value, so the order here only follows the layout of the table.
                case AppControl.EnvCmdType.CL:
                    {
                        arguments = AppControl.CmdParam_PM.CL;
                        break;
                    }
                case AppControl.EnvCmdType.CC:
                    {
                        arguments = AppControl.CmdParam_PM.CC;
                        break;
                    }
                case AppControl.EnvCmdType.GR:
                    {
                        arguments = AppControl.CmdParam_PM.GR;
                        break;
                    }
                case AppControl.EnvCmdType.GG:
                    {
                        arguments = AppControl.CmdParam_PM.GG;
                        break;
                    }
                case AppControl.EnvCmdType.GB:
                    {
                        arguments = AppControl.CmdParam_PM.GB;
                        break;
                    }
                case AppControl.EnvCmdType.OR:
                    {
                        arguments = AppControl.CmdParam_PM.OR;
                        break;
                    }
                case AppControl.EnvCmdType.OG:
                    {
                        arguments = AppControl.CmdParam_PM.OG;
                        break;
                    }
                case AppControl.EnvCmdType.OB:
                    {
                        arguments = AppControl.CmdParam_PM.OB;
                        break;
                    }
                case AppControl.EnvCmdType.FW:
                    {
                        arguments = AppControl.CmdParam_PM.FW;
                        break;
                    }
                case AppControl.EnvCmdType.FR:
                    {
                        arguments = AppControl.CmdParam_PM.FR;
                        break;
                    }
                case AppControl.EnvCmdType.FG:
                    {
                        arguments = AppControl.CmdParam_PM.FG;
                        break;
                    }
                case AppControl.EnvCmdType.FB:
                    {
                        arguments = AppControl.CmdParam_PM.FB;
                        break;
                    }
                case AppControl.EnvCmdType.CN:
                    {
                        arguments = AppControl.CmdParam_PM.CN;
                        break;
                    }
                case AppControl.EnvCmdType.BR:
                    {
                        arguments = AppControl.CmdParam_PM.BR;
                        break;
                    }
                case AppControl.EnvCmdType.CO:
                    {
                        arguments = AppControl.CmdParam_PM.CO;
                        break;
                    }
                case AppControl.EnvCmdType.TI:
                    {
                        arguments = AppControl.CmdParam_PM.TI;
                        break;
                    }
                case AppControl.EnvCmdType.RN:
                    {
                        arguments = AppControl.CmdParam_PM.RN;
                        break;
                    }
                case AppControl.EnvCmdType.MN:
                    {
                        arguments = AppControl.CmdParam_PM.MN;
                        break;
                    }
                // GC is followed by GF here and in getPM3_MK5; getPM3_MK6 has no GF case, so the
                // same selector gives different results depending on which method is called.
                case AppControl.EnvCmdType.GC:
                    {
                        arguments = AppControl.CmdParam_PM.GC;
                        break;
                    }
                case AppControl.EnvCmdType.GF:
                    {
                        arguments = AppControl.CmdParam_PM.GF;
                        break;
                    }
                // In this method DR, DG and DB are handled like every other selector: the request
                // still goes out with data_transmit_times 0, receive_data_length 0 and the 6000
                // timeout, unlike the MK5 and MK6 variants.
                case AppControl.EnvCmdType.DR:
                    {
                        arguments = AppControl.CmdParam_PM.DR;
                        break;
                    }
                case AppControl.EnvCmdType.DG:
                    {
                        arguments = AppControl.CmdParam_PM.DG;
                        break;
                    }
                case AppControl.EnvCmdType.DB:
                    {
                        arguments = AppControl.CmdParam_PM.DB;
                        break;
                    }
                case AppControl.EnvCmdType.RW:
                    {
                        arguments = AppControl.CmdParam_PM.RW;
                        break;
                    }
                case AppControl.EnvCmdType.RR:
                    {
                        arguments = AppControl.CmdParam_PM.RR;
                        break;
                    }
                case AppControl.EnvCmdType.RG:
                    {
                        arguments = AppControl.CmdParam_PM.RG;
                        break;
                    }
                case AppControl.EnvCmdType.RB:
                    {
                        arguments = AppControl.CmdParam_PM.RB;
                        break;
                    }
                case AppControl.EnvCmdType.KW:
                    {
                        arguments = AppControl.CmdParam_PM.KW;
                        break;
                    }
                case AppControl.EnvCmdType.KR:
                    {
                        arguments = AppControl.CmdParam_PM.KR;
                        break;
                    }
                case AppControl.EnvCmdType.KG:
                    {
                        arguments = AppControl.CmdParam_PM.KG;
                        break;
                    }
                case AppControl.EnvCmdType.KB:
                    {
                        arguments = AppControl.CmdParam_PM.KB;
                        break;
                    }
                case AppControl.EnvCmdType.AR:
                    {
                        arguments = AppControl.CmdParam_PM.AR;
                        break;
                    }
                case AppControl.EnvCmdType.AO:
                    {
                        arguments = AppControl.CmdParam_PM.AO;
                        break;
                    }
                case AppControl.EnvCmdType.AY:
                    {
                        arguments = AppControl.CmdParam_PM.AY;
                        break;
                    }
                case AppControl.EnvCmdType.AG:
                    {
                        arguments = AppControl.CmdParam_PM.AG;
                        break;
                    }
                case AppControl.EnvCmdType.AC:
                    {
                        arguments = AppControl.CmdParam_PM.AC;
                        break;
                    }
                case AppControl.EnvCmdType.AB:
                    {
                        arguments = AppControl.CmdParam_PM.AB;
                        break;
                    }
                case AppControl.EnvCmdType.AM:
                    {
                        arguments = AppControl.CmdParam_PM.AM;
                        break;
                    }
                case AppControl.EnvCmdType.HR:
                    {
                        arguments = AppControl.CmdParam_PM.HR;
                        break;
                    }
                case AppControl.EnvCmdType.HO:
                    {
                        arguments = AppControl.CmdParam_PM.HO;
                        break;
                    }
                case AppControl.EnvCmdType.HY:
                    {
                        arguments = AppControl.CmdParam_PM.HY;
                        break;
                    }
                case AppControl.EnvCmdType.HG:
                    {
                        arguments = AppControl.CmdParam_PM.HG;
                        break;
                    }
                case AppControl.EnvCmdType.HC:
                    {
                        arguments = AppControl.CmdParam_PM.HC;
                        break;
                    }
                case AppControl.EnvCmdType.HB:
                    {
                        arguments = AppControl.CmdParam_PM.HB;
                        break;
                    }
                case AppControl.EnvCmdType.HM:
                    {
                        arguments = AppControl.CmdParam_PM.HM;
                        break;
                    }
                case AppControl.EnvCmdType.SR:
                    {
                        arguments = AppControl.CmdParam_PM.SR;
                        break;
                    }
                case AppControl.EnvCmdType.SO:
                    {
                        arguments = AppControl.CmdParam_PM.SO;
                        break;
                    }
                case AppControl.EnvCmdType.SY:
                    {
                        arguments = AppControl.CmdParam_PM.SY;
                        break;
                    }
                case AppControl.EnvCmdType.SG:
                    {
                        arguments = AppControl.CmdParam_PM.SG;
                        break;
                    }
                case AppControl.EnvCmdType.SC:
                    {
                        arguments = AppControl.CmdParam_PM.SC;
                        break;
                    }
                case AppControl.EnvCmdType.SB:
                    {
                        arguments = AppControl.CmdParam_PM.SB;
                        break;
                    }
                case AppControl.EnvCmdType.SM:
                    {
                        arguments = AppControl.CmdParam_PM.SM;
                        break;
                    }
                case AppControl.EnvCmdType.LR:
                    {
                        arguments = AppControl.CmdParam_PM.LR;
                        break;
                    }
                case AppControl.EnvCmdType.LO:
                    {
                        arguments = AppControl.CmdParam_PM.LO;
                        break;
                    }
                case AppControl.EnvCmdType.LY:
                    {
                        arguments = AppControl.CmdParam_PM.LY;
                        break;
                    }
                case AppControl.EnvCmdType.LG:
                    {
                        arguments = AppControl.CmdParam_PM.LG;
                        break;
                    }
                case AppControl.EnvCmdType.LC:
                    {
                        arguments = AppControl.CmdParam_PM.LC;
                        break;
                    }
                case AppControl.EnvCmdType.LB:
                    {
                        arguments = AppControl.CmdParam_PM.LB;
                        break;
                    }
                case AppControl.EnvCmdType.LM:
                    {
                        arguments = AppControl.CmdParam_PM.LM;
                        break;
                    }
                case AppControl.EnvCmdType.CM:
                    {
                        arguments = AppControl.CmdParam_PM.CM;
                        break;
                    }
                case AppControl.EnvCmdType.LA:
                    {
                        arguments = AppControl.CmdParam_PM.LA;
                        break;
                    }
                case AppControl.EnvCmdType.LP:
                    {
                        arguments = AppControl.CmdParam_PM.LP;
                        break;
                    }
                case AppControl.EnvCmdType.RP:
                    {
                        arguments = AppControl.CmdParam_PM.RP;
                        break;
                    }
                case AppControl.EnvCmdType.EN:
                    {
                        arguments = AppControl.CmdParam_PM.EN;
                        break;
                    }
                case AppControl.EnvCmdType.DY:
                    {
                        arguments = AppControl.CmdParam_PM.DY;
                        break;
                    }
                case AppControl.EnvCmdType.ST:
                    {
                        arguments = AppControl.CmdParam_PM.ST;
                        break;
                    }
                case AppControl.EnvCmdType.ME:
                    {
                        arguments = AppControl.CmdParam_PM.ME;
                        break;
                    }
                case AppControl.EnvCmdType.GM:
                    {
                        arguments = AppControl.CmdParam_PM.GM;
                        break;
                    }
                case AppControl.EnvCmdType.LL:
                    {
                        arguments = AppControl.CmdParam_PM.LL;
                        break;
                    }
                case AppControl.EnvCmdType.TM:
                    {
                        arguments = AppControl.CmdParam_PM.TM;
                        break;
                    }
                case AppControl.EnvCmdType.TL:
                    {
                        arguments = AppControl.CmdParam_PM.TL;
                        break;
                    }
                // An unlisted selector does not stop the request. param1 becomes null, the method
                // still fills ctrlCmd, calls SendCommand and returns true, so a caller can't tell
                // from the return value that no table entry matched.
                default:
                    {
                        arguments = null;
                        break;
                    }
            }
            // param2 stays null for every read in this method; only setPM puts a value there.
            byte[] param2 = null;
            // ctrlCmd is an instance field reused by every method in this file, so cmd, both
            // params, b_set, the two transfer counters and timeout are all reassigned here before
            // sending instead of relying on what the previous call left behind.
            this.ctrlCmd.cmd = this.PmCommand;
            this.ctrlCmd.param1 = arguments;
            this.ctrlCmd.param2 = param2;
            // b_set false is the flag setPM flips to true when it sends a value with the same cmd.
            this.ctrlCmd.b_set = false;
            // Resetting both counters to 0 matters because getPM3_MK5, getPM3_MK6 and getSSSV_MK6
            // can leave data_transmit_times 1 and a nonzero receive_data_length in the shared
            // ctrlCmd; without these two lines a read made after one of those would inherit them.
            this.ctrlCmd.data_transmit_times = 0;
            this.ctrlCmd.receive_data_length = 0;
            // The integer 6000 is cast straight to the TimeOutType enum. C# allows this cast for
            // any int, so the value sent is the number 6000 as CmdProc interprets it, whether or
            // not it matches a named member.
            this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
              (6000);
            // ParamNum lives on lanController, not on ctrlCmd, so it is set separately just before
            // SendCommand on every path; every method in this file sets it to 1.
            this.lanController.ParamNum = 1;
            // SendCommand is called exactly once per accepted call; this method does no retry and
            // reads no reply.
            this.lanController.SendCommand(this.ctrlCmd);
            // rcv_flag is raised only after SendCommand returns. If SendCommand throws, the flag
            // keeps whatever value it had before and the exception reaches the caller instead of a
            // return value.
            AppControl.rcv_flag = true;
            return true;
        }

        /// <summary>
        /// Builds the same request shape as getPM2, but takes the EnvCmdType directly and maps GT,
        /// BN and CB on top of getPM2's selectors. DR, DG and DB reads are sent with
        /// data_transmit_times 1, receive_data_length 512 and timeout 10000 instead of 0, 0 and
        /// 6000. Like getPM2, it returns true whenever the mode check passes, whatever selector was
        /// given.
        /// </summary>
        private bool getPM3_MK5(AppControl.EnvCmdType paramType)
        {
            // A rejected mode check returns before the switch, so neither the selector lookup nor
            // any ctrlCmd field is touched on this path.
            if (this.lanController.GetCommandMode().CompareTo(this.CEDIA) != 0)
            {
                AppControl.rcv_flag = false;
                return false;
            }

            byte[] arguments1 = new byte[2];
            // paramType is already an EnvCmdType here, so no cast is needed, but values with no
            // listed case still fall through to default and send a null param1.
            switch (paramType)
            {
                case AppControl.EnvCmdType.PM:
                    {
                        arguments1 = AppControl.CmdParam_PM.PowerMode;
                        break;
                    }
                case AppControl.EnvCmdType.PR:
                    {
                        arguments1 = AppControl.CmdParam_PM.PresetMode;
                        break;
                    }
                case AppControl.EnvCmdType.CL:
                    {
                        arguments1 = AppControl.CmdParam_PM.CL;
                        break;
                    }
                case AppControl.EnvCmdType.CC:
                    {
                        arguments1 = AppControl.CmdParam_PM.CC;
                        break;
                    }
                case AppControl.EnvCmdType.GR:
                    {
                        arguments1 = AppControl.CmdParam_PM.GR;
                        break;
                    }
                case AppControl.EnvCmdType.GG:
                    {
                        arguments1 = AppControl.CmdParam_PM.GG;
                        break;
                    }
                case AppControl.EnvCmdType.GB:
                    {
                        arguments1 = AppControl.CmdParam_PM.GB;
                        break;
                    }
                case AppControl.EnvCmdType.OR:
                    {
                        arguments1 = AppControl.CmdParam_PM.OR;
                        break;
                    }
                case AppControl.EnvCmdType.OG:
                    {
                        arguments1 = AppControl.CmdParam_PM.OG;
                        break;
                    }
                case AppControl.EnvCmdType.OB:
                    {
                        arguments1 = AppControl.CmdParam_PM.OB;
                        break;
                    }
                // GT has a case here but not in getPM2, so the same selector sent through getPM2
                // goes out with a null param1 instead of CmdParam_PM.GT.
                case AppControl.EnvCmdType.GT:
                    {
                        arguments1 = AppControl.CmdParam_PM.GT;
                        break;
                    }
                case AppControl.EnvCmdType.FW:
                    {
                        arguments1 = AppControl.CmdParam_PM.FW;
                        break;
                    }
                case AppControl.EnvCmdType.FR:
                    {
                        arguments1 = AppControl.CmdParam_PM.FR;
                        break;
                    }
                case AppControl.EnvCmdType.FG:
                    {
                        arguments1 = AppControl.CmdParam_PM.FG;
                        break;
                    }
                case AppControl.EnvCmdType.FB:
                    {
                        arguments1 = AppControl.CmdParam_PM.FB;
                        break;
                    }
                case AppControl.EnvCmdType.CN:
                    {
                        arguments1 = AppControl.CmdParam_PM.CN;
                        break;
                    }
                case AppControl.EnvCmdType.BR:
                    {
                        arguments1 = AppControl.CmdParam_PM.BR;
                        break;
                    }
                case AppControl.EnvCmdType.CO:
                    {
                        arguments1 = AppControl.CmdParam_PM.CO;
                        break;
                    }
                case AppControl.EnvCmdType.TI:
                    {
                        arguments1 = AppControl.CmdParam_PM.TI;
                        break;
                    }
                case AppControl.EnvCmdType.RN:
                    {
                        arguments1 = AppControl.CmdParam_PM.RN;
                        break;
                    }
                case AppControl.EnvCmdType.MN:
                    {
                        arguments1 = AppControl.CmdParam_PM.MN;
                        break;
                    }
                // BN is mapped in both this method and getPM3_MK6, but getPM2 has no BN case.
                case AppControl.EnvCmdType.BN:
                    {
                        arguments1 = AppControl.CmdParam_PM.BN;
                        break;
                    }
                case AppControl.EnvCmdType.GC:
                    {
                        arguments1 = AppControl.CmdParam_PM.GC;
                        break;
                    }
                // GF is mapped here; getPM3_MK6 has no GF case, so a GF read sent through that
                // method carries a null param1.
                case AppControl.EnvCmdType.GF:
                    {
                        arguments1 = AppControl.CmdParam_PM.GF;
                        break;
                    }
                // DR, DG and DB pick their param1 here like any other selector; their larger
                // transfer settings are applied only after the switch, once the defaults have been
                // written.
                case AppControl.EnvCmdType.DR:
                    {
                        arguments1 = AppControl.CmdParam_PM.DR;
                        break;
                    }
                case AppControl.EnvCmdType.DG:
                    {
                        arguments1 = AppControl.CmdParam_PM.DG;
                        break;
                    }
                case AppControl.EnvCmdType.DB:
                    {
                        arguments1 = AppControl.CmdParam_PM.DB;
                        break;
                    }
                case AppControl.EnvCmdType.RW:
                    {
                        arguments1 = AppControl.CmdParam_PM.RW;
                        break;
                    }
                case AppControl.EnvCmdType.RR:
                    {
                        arguments1 = AppControl.CmdParam_PM.RR;
                        break;
                    }
                case AppControl.EnvCmdType.RG:
                    {
                        arguments1 = AppControl.CmdParam_PM.RG;
                        break;
                    }
                case AppControl.EnvCmdType.RB:
                    {
                        arguments1 = AppControl.CmdParam_PM.RB;
                        break;
                    }
                case AppControl.EnvCmdType.KW:
                    {
                        arguments1 = AppControl.CmdParam_PM.KW;
                        break;
                    }
                case AppControl.EnvCmdType.KR:
                    {
                        arguments1 = AppControl.CmdParam_PM.KR;
                        break;
                    }
                case AppControl.EnvCmdType.KG:
                    {
                        arguments1 = AppControl.CmdParam_PM.KG;
                        break;
                    }
                case AppControl.EnvCmdType.KB:
                    {
                        arguments1 = AppControl.CmdParam_PM.KB;
                        break;
                    }
                // CB sits between KB and AR in this table and, like GT and BN, is absent from
                // getPM2.
                case AppControl.EnvCmdType.CB:
                    {
                        arguments1 = AppControl.CmdParam_PM.CB;
                        break;
                    }
                case AppControl.EnvCmdType.AR:
                    {
                        arguments1 = AppControl.CmdParam_PM.AR;
                        break;
                    }
                case AppControl.EnvCmdType.AO:
                    {
                        arguments1 = AppControl.CmdParam_PM.AO;
                        break;
                    }
                case AppControl.EnvCmdType.AY:
                    {
                        arguments1 = AppControl.CmdParam_PM.AY;
                        break;
                    }
                case AppControl.EnvCmdType.AG:
                    {
                        arguments1 = AppControl.CmdParam_PM.AG;
                        break;
                    }
                case AppControl.EnvCmdType.AC:
                    {
                        arguments1 = AppControl.CmdParam_PM.AC;
                        break;
                    }
                case AppControl.EnvCmdType.AB:
                    {
                        arguments1 = AppControl.CmdParam_PM.AB;
                        break;
                    }
                case AppControl.EnvCmdType.AM:
                    {
                        arguments1 = AppControl.CmdParam_PM.AM;
                        break;
                    }
                case AppControl.EnvCmdType.HR:
                    {
                        arguments1 = AppControl.CmdParam_PM.HR;
                        break;
                    }
                case AppControl.EnvCmdType.HO:
                    {
                        arguments1 = AppControl.CmdParam_PM.HO;
                        break;
                    }
                case AppControl.EnvCmdType.HY:
                    {
                        arguments1 = AppControl.CmdParam_PM.HY;
                        break;
                    }
                case AppControl.EnvCmdType.HG:
                    {
                        arguments1 = AppControl.CmdParam_PM.HG;
                        break;
                    }
                case AppControl.EnvCmdType.HC:
                    {
                        arguments1 = AppControl.CmdParam_PM.HC;
                        break;
                    }
                case AppControl.EnvCmdType.HB:
                    {
                        arguments1 = AppControl.CmdParam_PM.HB;
                        break;
                    }
                case AppControl.EnvCmdType.HM:
                    {
                        arguments1 = AppControl.CmdParam_PM.HM;
                        break;
                    }
                case AppControl.EnvCmdType.SR:
                    {
                        arguments1 = AppControl.CmdParam_PM.SR;
                        break;
                    }
                case AppControl.EnvCmdType.SO:
                    {
                        arguments1 = AppControl.CmdParam_PM.SO;
                        break;
                    }
                case AppControl.EnvCmdType.SY:
                    {
                        arguments1 = AppControl.CmdParam_PM.SY;
                        break;
                    }
                case AppControl.EnvCmdType.SG:
                    {
                        arguments1 = AppControl.CmdParam_PM.SG;
                        break;
                    }
                case AppControl.EnvCmdType.SC:
                    {
                        arguments1 = AppControl.CmdParam_PM.SC;
                        break;
                    }
                case AppControl.EnvCmdType.SB:
                    {
                        arguments1 = AppControl.CmdParam_PM.SB;
                        break;
                    }
                case AppControl.EnvCmdType.SM:
                    {
                        arguments1 = AppControl.CmdParam_PM.SM;
                        break;
                    }
                case AppControl.EnvCmdType.LR:
                    {
                        arguments1 = AppControl.CmdParam_PM.LR;
                        break;
                    }
                case AppControl.EnvCmdType.LO:
                    {
                        arguments1 = AppControl.CmdParam_PM.LO;
                        break;
                    }
                case AppControl.EnvCmdType.LY:
                    {
                        arguments1 = AppControl.CmdParam_PM.LY;
                        break;
                    }
                case AppControl.EnvCmdType.LG:
                    {
                        arguments1 = AppControl.CmdParam_PM.LG;
                        break;
                    }
                case AppControl.EnvCmdType.LC:
                    {
                        arguments1 = AppControl.CmdParam_PM.LC;
                        break;
                    }
                case AppControl.EnvCmdType.LB:
                    {
                        arguments1 = AppControl.CmdParam_PM.LB;
                        break;
                    }
                case AppControl.EnvCmdType.LM:
                    {
                        arguments1 = AppControl.CmdParam_PM.LM;
                        break;
                    }
                case AppControl.EnvCmdType.CM:
                    {
                        arguments1 = AppControl.CmdParam_PM.CM;
                        break;
                    }
                case AppControl.EnvCmdType.LA:
                    {
                        arguments1 = AppControl.CmdParam_PM.LA;
                        break;
                    }
                case AppControl.EnvCmdType.LP:
                    {
                        arguments1 = AppControl.CmdParam_PM.LP;
                        break;
                    }
                case AppControl.EnvCmdType.RP:
                    {
                        arguments1 = AppControl.CmdParam_PM.RP;
                        break;
                    }
                case AppControl.EnvCmdType.EN:
                    {
                        arguments1 = AppControl.CmdParam_PM.EN;
                        break;
                    }
                case AppControl.EnvCmdType.DY:
                    {
                        arguments1 = AppControl.CmdParam_PM.DY;
                        break;
                    }
                case AppControl.EnvCmdType.ST:
                    {
                        arguments1 = AppControl.CmdParam_PM.ST;
                        break;
                    }
                case AppControl.EnvCmdType.ME:
                    {
                        arguments1 = AppControl.CmdParam_PM.ME;
                        break;
                    }
                case AppControl.EnvCmdType.GM:
                    {
                        arguments1 = AppControl.CmdParam_PM.GM;
                        break;
                    }
                case AppControl.EnvCmdType.LL:
                    {
                        arguments1 = AppControl.CmdParam_PM.LL;
                        break;
                    }
                case AppControl.EnvCmdType.TM:
                    {
                        arguments1 = AppControl.CmdParam_PM.TM;
                        break;
                    }
                case AppControl.EnvCmdType.TL:
                    {
                        arguments1 = AppControl.CmdParam_PM.TL;
                        break;
                    }
                // As in getPM2, reaching default still leads to a send and a true return, with
                // param1 null.
                default:
                    {
                        arguments1 = null;
                        break;
                    }
            }
            // Reads never carry a second parameter; param2 is null for every selector, DR, DG and
            // DB included.
            byte[] arguments2 = null;
            // cmd is PmCommand for every selector; the selector only changes param1 and, for three
            // values, the transfer settings.
            this.ctrlCmd.cmd = this.PmCommand;
            this.ctrlCmd.param1 = arguments1;
            this.ctrlCmd.param2 = arguments2;
            // These defaults are written for every selector first, so the DR/DG/DB block below
            // only has to override three fields. Swapping the order would let the defaults
            // overwrite the larger values and send those reads with receive_data_length 0.
            this.ctrlCmd.b_set = false;
            this.ctrlCmd.data_transmit_times = 0;
            this.ctrlCmd.receive_data_length = 0;
            this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
              (6000);
            // Only these three selectors widen the transfer. Example: getPM3_MK5(EnvCmdType.DG)
            // sends param1 = CmdParam_PM.DG, param2 null, b_set false, data_transmit_times 1,
            // receive_data_length 512 and timeout 10000; getPM3_MK5(EnvCmdType.GR) sends the same
            // shape with 0, 0 and 6000.
            if (paramType == AppControl.EnvCmdType.DR
                || paramType == AppControl.EnvCmdType.DG
                || paramType == AppControl.EnvCmdType.DB)
            {
                // These values stay in the shared ctrlCmd after the call; every other request
                // built in this file rewrites both counters, so they don't carry over into the
                // next read.
                this.ctrlCmd.data_transmit_times = 1;
                this.ctrlCmd.receive_data_length = 512;
                // 10000 replaces 6000 for these reads and is cast to TimeOutType the same way as
                // the default.
                this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
                  (10000);
            }
            // ParamNum is 1 here as well, even for the DR/DG/DB reads that ask for 512 bytes back.
            this.lanController.ParamNum = 1;
            this.lanController.SendCommand(this.ctrlCmd);
            // The flag is raised on every accepted path, whether or not a selector matched and
            // whether or not the wider transfer was requested.
            AppControl.rcv_flag = true;
            return true;
        }

        /// <summary>
        /// Mirrors getPM3_MK5, including the same DR/DG/DB transfer settings, but its table adds
        /// AN, DI, MA and US and has no GF case. AN and DI map to the AnamorphicMode and DimmerMode
        /// fields, which, with PM and PR, are the cases whose CmdParam_PM field name differs from
        /// the selector.
        /// </summary>
        private bool getPM3_MK6(AppControl.EnvCmdType paramType)
        {
            // Same gate as the other methods: when the mode differs from this.CEDIA nothing below
            // runs and rcv_flag ends up false.
            if (this.lanController.GetCommandMode().CompareTo(this.CEDIA) != 0)
            {
                AppControl.rcv_flag = false;
                return false;
            }

            byte[] arguments1 = new byte[2];
            // AN and DI sit right after PM in this switch; since matching is by value, that
            // placement only affects reading, not which array is chosen.
            switch (paramType)
            {
                case AppControl.EnvCmdType.PM:
                    {
                        arguments1 = AppControl.CmdParam_PM.PowerMode;
                        break;
                    }
                // AN and DI are mapped only in this method; getPM2 and getPM3_MK5 send them with a
                // null param1.
                case AppControl.EnvCmdType.AN:
                    {
                        arguments1 = AppControl.CmdParam_PM.AnamorphicMode;
                        break;
                    }
                case AppControl.EnvCmdType.DI:
                    {
                        arguments1 = AppControl.CmdParam_PM.DimmerMode;
                        break;
                    }
                case AppControl.EnvCmdType.PR:
                    {
                        arguments1 = AppControl.CmdParam_PM.PresetMode;
                        break;
                    }
                case AppControl.EnvCmdType.CL:
                    {
                        arguments1 = AppControl.CmdParam_PM.CL;
                        break;
                    }
                case AppControl.EnvCmdType.CC:
                    {
                        arguments1 = AppControl.CmdParam_PM.CC;
                        break;
                    }
                case AppControl.EnvCmdType.GR:
                    {
                        arguments1 = AppControl.CmdParam_PM.GR;
                        break;
                    }
                case AppControl.EnvCmdType.GG:
                    {
                        arguments1 = AppControl.CmdParam_PM.GG;
                        break;
                    }
                case AppControl.EnvCmdType.GB:
                    {
                        arguments1 = AppControl.CmdParam_PM.GB;
                        break;
                    }
                case AppControl.EnvCmdType.OR:
                    {
                        arguments1 = AppControl.CmdParam_PM.OR;
                        break;
                    }
                case AppControl.EnvCmdType.OG:
                    {
                        arguments1 = AppControl.CmdParam_PM.OG;
                        break;
                    }
                case AppControl.EnvCmdType.OB:
                    {
                        arguments1 = AppControl.CmdParam_PM.OB;
                        break;
                    }
                case AppControl.EnvCmdType.GT:
                    {
                        arguments1 = AppControl.CmdParam_PM.GT;
                        break;
                    }
                case AppControl.EnvCmdType.FW:
                    {
                        arguments1 = AppControl.CmdParam_PM.FW;
                        break;
                    }
                case AppControl.EnvCmdType.FR:
                    {
                        arguments1 = AppControl.CmdParam_PM.FR;
                        break;
                    }
                case AppControl.EnvCmdType.FG:
                    {
                        arguments1 = AppControl.CmdParam_PM.FG;
                        break;
                    }
                case AppControl.EnvCmdType.FB:
                    {
                        arguments1 = AppControl.CmdParam_PM.FB;
                        break;
                    }
                case AppControl.EnvCmdType.CN:
                    {
                        arguments1 = AppControl.CmdParam_PM.CN;
                        break;
                    }
                case AppControl.EnvCmdType.BR:
                    {
                        arguments1 = AppControl.CmdParam_PM.BR;
                        break;
                    }
                case AppControl.EnvCmdType.CO:
                    {
                        arguments1 = AppControl.CmdParam_PM.CO;
                        break;
                    }
                case AppControl.EnvCmdType.TI:
                    {
                        arguments1 = AppControl.CmdParam_PM.TI;
                        break;
                    }
                case AppControl.EnvCmdType.RN:
                    {
                        arguments1 = AppControl.CmdParam_PM.RN;
                        break;
                    }
                case AppControl.EnvCmdType.MN:
                    {
                        arguments1 = AppControl.CmdParam_PM.MN;
                        break;
                    }
                case AppControl.EnvCmdType.BN:
                    {
                        arguments1 = AppControl.CmdParam_PM.BN;
                        break;
                    }
                // After GC this table goes straight to DR; with no GF case here, EnvCmdType.GF
                // reaches default and is sent with a null param1.
                case AppControl.EnvCmdType.GC:
                    {
                        arguments1 = AppControl.CmdParam_PM.GC;
                        break;
                    }
                case AppControl.EnvCmdType.DR:
                    {
                        arguments1 = AppControl.CmdParam_PM.DR;
                        break;
                    }
                case AppControl.EnvCmdType.DG:
                    {
                        arguments1 = AppControl.CmdParam_PM.DG;
                        break;
                    }
                case AppControl.EnvCmdType.DB:
                    {
                        arguments1 = AppControl.CmdParam_PM.DB;
                        break;
                    }
                case AppControl.EnvCmdType.RW:
                    {
                        arguments1 = AppControl.CmdParam_PM.RW;
                        break;
                    }
                case AppControl.EnvCmdType.RR:
                    {
                        arguments1 = AppControl.CmdParam_PM.RR;
                        break;
                    }
                case AppControl.EnvCmdType.RG:
                    {
                        arguments1 = AppControl.CmdParam_PM.RG;
                        break;
                    }
                case AppControl.EnvCmdType.RB:
                    {
                        arguments1 = AppControl.CmdParam_PM.RB;
                        break;
                    }
                case AppControl.EnvCmdType.KW:
                    {
                        arguments1 = AppControl.CmdParam_PM.KW;
                        break;
                    }
                case AppControl.EnvCmdType.KR:
                    {
                        arguments1 = AppControl.CmdParam_PM.KR;
                        break;
                    }
                case AppControl.EnvCmdType.KG:
                    {
                        arguments1 = AppControl.CmdParam_PM.KG;
                        break;
                    }
                case AppControl.EnvCmdType.KB:
                    {
                        arguments1 = AppControl.CmdParam_PM.KB;
                        break;
                    }
                case AppControl.EnvCmdType.CB:
                    {
                        arguments1 = AppControl.CmdParam_PM.CB;
                        break;
                    }
                case AppControl.EnvCmdType.AR:
                    {
                        arguments1 = AppControl.CmdParam_PM.AR;
                        break;
                    }
                case AppControl.EnvCmdType.AO:
                    {
                        arguments1 = AppControl.CmdParam_PM.AO;
                        break;
                    }
                case AppControl.EnvCmdType.AY:
                    {
                        arguments1 = AppControl.CmdParam_PM.AY;
                        break;
                    }
                case AppControl.EnvCmdType.AG:
                    {
                        arguments1 = AppControl.CmdParam_PM.AG;
                        break;
                    }
                case AppControl.EnvCmdType.AC:
                    {
                        arguments1 = AppControl.CmdParam_PM.AC;
                        break;
                    }
                case AppControl.EnvCmdType.AB:
                    {
                        arguments1 = AppControl.CmdParam_PM.AB;
                        break;
                    }
                case AppControl.EnvCmdType.AM:
                    {
                        arguments1 = AppControl.CmdParam_PM.AM;
                        break;
                    }
                case AppControl.EnvCmdType.HR:
                    {
                        arguments1 = AppControl.CmdParam_PM.HR;
                        break;
                    }
                case AppControl.EnvCmdType.HO:
                    {
                        arguments1 = AppControl.CmdParam_PM.HO;
                        break;
                    }
                case AppControl.EnvCmdType.HY:
                    {
                        arguments1 = AppControl.CmdParam_PM.HY;
                        break;
                    }
                case AppControl.EnvCmdType.HG:
                    {
                        arguments1 = AppControl.CmdParam_PM.HG;
                        break;
                    }
                case AppControl.EnvCmdType.HC:
                    {
                        arguments1 = AppControl.CmdParam_PM.HC;
                        break;
                    }
                case AppControl.EnvCmdType.HB:
                    {
                        arguments1 = AppControl.CmdParam_PM.HB;
                        break;
                    }
                case AppControl.EnvCmdType.HM:
                    {
                        arguments1 = AppControl.CmdParam_PM.HM;
                        break;
                    }
                case AppControl.EnvCmdType.SR:
                    {
                        arguments1 = AppControl.CmdParam_PM.SR;
                        break;
                    }
                case AppControl.EnvCmdType.SO:
                    {
                        arguments1 = AppControl.CmdParam_PM.SO;
                        break;
                    }
                case AppControl.EnvCmdType.SY:
                    {
                        arguments1 = AppControl.CmdParam_PM.SY;
                        break;
                    }
                case AppControl.EnvCmdType.SG:
                    {
                        arguments1 = AppControl.CmdParam_PM.SG;
                        break;
                    }
                case AppControl.EnvCmdType.SC:
                    {
                        arguments1 = AppControl.CmdParam_PM.SC;
                        break;
                    }
                case AppControl.EnvCmdType.SB:
                    {
                        arguments1 = AppControl.CmdParam_PM.SB;
                        break;
                    }
                case AppControl.EnvCmdType.SM:
                    {
                        arguments1 = AppControl.CmdParam_PM.SM;
                        break;
                    }
                case AppControl.EnvCmdType.LR:
                    {
                        arguments1 = AppControl.CmdParam_PM.LR;
                        break;
                    }
                case AppControl.EnvCmdType.LO:
                    {
                        arguments1 = AppControl.CmdParam_PM.LO;
                        break;
                    }
                case AppControl.EnvCmdType.LY:
                    {
                        arguments1 = AppControl.CmdParam_PM.LY;
                        break;
                    }
                case AppControl.EnvCmdType.LG:
                    {
                        arguments1 = AppControl.CmdParam_PM.LG;
                        break;
                    }
                case AppControl.EnvCmdType.LC:
                    {
                        arguments1 = AppControl.CmdParam_PM.LC;
                        break;
                    }
                case AppControl.EnvCmdType.LB:
                    {
                        arguments1 = AppControl.CmdParam_PM.LB;
                        break;
                    }
                case AppControl.EnvCmdType.LM:
                    {
                        arguments1 = AppControl.CmdParam_PM.LM;
                        break;
                    }
                case AppControl.EnvCmdType.CM:
                    {
                        arguments1 = AppControl.CmdParam_PM.CM;
                        break;
                    }
                case AppControl.EnvCmdType.LA:
                    {
                        arguments1 = AppControl.CmdParam_PM.LA;
                        break;
                    }
                case AppControl.EnvCmdType.LP:
                    {
                        arguments1 = AppControl.CmdParam_PM.LP;
                        break;
                    }
                // MA and US exist only in this table, between LP and RP; the other two get methods
                // send them with a null param1.
                case AppControl.EnvCmdType.MA:
                    {
                        arguments1 = AppControl.CmdParam_PM.MA;
                        break;
                    }
                case AppControl.EnvCmdType.US:
                    {
                        arguments1 = AppControl.CmdParam_PM.US;
                        break;
                    }
                case AppControl.EnvCmdType.RP:
                    {
                        arguments1 = AppControl.CmdParam_PM.RP;
                        break;
                    }
                case AppControl.EnvCmdType.EN:
                    {
                        arguments1 = AppControl.CmdParam_PM.EN;
                        break;
                    }
                case AppControl.EnvCmdType.DY:
                    {
                        arguments1 = AppControl.CmdParam_PM.DY;
                        break;
                    }
                case AppControl.EnvCmdType.ST:
                    {
                        arguments1 = AppControl.CmdParam_PM.ST;
                        break;
                    }
                case AppControl.EnvCmdType.ME:
                    {
                        arguments1 = AppControl.CmdParam_PM.ME;
                        break;
                    }
                case AppControl.EnvCmdType.GM:
                    {
                        arguments1 = AppControl.CmdParam_PM.GM;
                        break;
                    }
                case AppControl.EnvCmdType.LL:
                    {
                        arguments1 = AppControl.CmdParam_PM.LL;
                        break;
                    }
                case AppControl.EnvCmdType.TM:
                    {
                        arguments1 = AppControl.CmdParam_PM.TM;
                        break;
                    }
                case AppControl.EnvCmdType.TL:
                    {
                        arguments1 = AppControl.CmdParam_PM.TL;
                        break;
                    }
                // Every selector not listed above, GF included, ends here and is still sent.
                default:
                    {
                        arguments1 = null;
                        break;
                    }
            }
            byte[] arguments2 = null;
            // The field settings from here on match getPM3_MK5 exactly, so a change to the
            // transfer values in one method has to be made in the other to keep the two variants
            // in step.
            this.ctrlCmd.cmd = this.PmCommand;
            this.ctrlCmd.param1 = arguments1;
            this.ctrlCmd.param2 = arguments2;
            this.ctrlCmd.b_set = false;
            this.ctrlCmd.data_transmit_times = 0;
            this.ctrlCmd.receive_data_length = 0;
            this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
              (6000);
            // Same three selectors as in getPM3_MK5 get data_transmit_times 1, receive_data_length
            // 512 and timeout 10000; for example getPM3_MK6(EnvCmdType.DB) sends param1 =
            // CmdParam_PM.DB with those values.
            if (paramType == AppControl.EnvCmdType.DR
                || paramType == AppControl.EnvCmdType.DG
                || paramType == AppControl.EnvCmdType.DB)
            {
                this.ctrlCmd.data_transmit_times = 1;
                this.ctrlCmd.receive_data_length = 512;
                this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
                  (10000);
            }
            // The request is handed off only after every ctrlCmd field, including the DR/DG/DB
            // overrides, has been written.
            this.lanController.ParamNum = 1;
            this.lanController.SendCommand(this.ctrlCmd);
            AppControl.rcv_flag = true;
            return true;
        }

        /// <summary>
        /// Sends one fixed request with no selector: cmd is SsldCommand rather than PmCommand, and
        /// param1 is SensorValueParam. It always asks for data_transmit_times 1,
        /// receive_data_length 384 and timeout 10000, so unlike the get methods above there is no
        /// low-transfer default that gets overridden.
        /// </summary>
        private bool getSSSV_MK6()
        {
            // Same mode check as the other methods: on a mismatch ctrlCmd is left untouched, so
            // the settings below are never partly applied.
            if (this.lanController.GetCommandMode().CompareTo(this.CEDIA) != 0)
            {
                AppControl.rcv_flag = false;
                return false;
            }

            // This is the only method in the file whose cmd is not PmCommand.
            this.ctrlCmd.cmd = this.SsldCommand;
            this.ctrlCmd.param1 = this.SensorValueParam;
            // param2 is set to null explicitly so a value left by an earlier setPM call in the
            // shared ctrlCmd is not sent along.
            this.ctrlCmd.param2 = null;
            this.ctrlCmd.b_set = false;
            // 384 is a fixed length, smaller than the 512 used for DR/DG/DB reads; neither value
            // is derived from the request contents.
            this.ctrlCmd.data_transmit_times = 1;
            this.ctrlCmd.receive_data_length = 384;
            this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
              (10000);
            // ParamNum is 1 even though param1 here is SensorValueParam rather than a CmdParam_PM
            // entry.
            this.lanController.ParamNum = 1;
            this.lanController.SendCommand(this.ctrlCmd);
            // As with the get methods, true only means the request was handed to SendCommand.
            AppControl.rcv_flag = true;
            return true;
        }
        #endregion

        #region[SetPM]

        /// <summary>
        /// Sends a write. paramType, a raw byte, picks both the command array that goes in param1
        /// and the adjParam value that goes in param2, while cmd stays PmCommand in every case.
        /// Selectors 0 to 6 and 8 are mapped; 7 and any value above 8 reach default in both
        /// switches and send null for both params, yet the method still returns true. Example:
        /// setPM(2) sends param1 = ClCommand and param2 = adjParam.colorTemp with b_set true.
        /// </summary>
        private bool setPM(byte paramType)
        {
            // A write is refused under the same condition as a read, with rcv_flag cleared and
            // ctrlCmd left as it was.
            if (this.lanController.GetCommandMode().CompareTo(this.CEDIA) != 0)
            {
                AppControl.rcv_flag = false;
                return false;
            }

            // Like the reads, arguments1 is left unassigned here and is definitely assigned only
            // because every case of the following switch, default included, sets it.
            byte[] arguments1;
            // This switch matches on plain numbers, not EnvCmdType, so the numbers here are
            // setPM's own selector scheme and are unrelated to the enum used by the get methods.
            switch (paramType)
            {
                // Case 0 puts PmCommand in param1 as well as in cmd, so that request carries
                // PmCommand twice, with adjParam.pictureMode as the value.
                case 0:
                    {
                        arguments1 = this.PmCommand;
                        break;
                    }
                case 1:
                    {
                        arguments1 = this.PrCommand;
                        break;
                    }
                case 2:
                    {
                        arguments1 = this.ClCommand;
                        break;
                    }
                case 3:
                    {
                        arguments1 = this.GtCommand;
                        break;
                    }
                case 4:
                    {
                        arguments1 = this.CmCommand;
                        break;
                    }
                case 5:
                    {
                        arguments1 = this.LaCommand;
                        break;
                    }
                case 6:
                    {
                        arguments1 = this.LpCommand;
                        break;
                    }
                // Neither switch has a case 7. Case 8 pairs ColorTempCommand with
                // adjParam.contentType.
                case 8:
                    {
                        arguments1 = this.ColorTempCommand;
                        break;
                    }
                default:
                    {
                        arguments1 = null;
                        break;
                    }
            }
            // The second switch must use the same case numbers as the first so each command array
            // is paired with its own adjParam value; adding a selector to only one switch sends a
            // request with one of the two params null.
            byte[] arguments2;
            switch (paramType)
            {
                case 0:
                    {
                        // adjParam fields are read at call time, so setPM sends whatever the
                        // caller stored there beforehand; this method never writes adjParam
                        // itself.
                        arguments2 = this.adjParam.pictureMode;
                        break;
                    }
                case 1:
                    {
                        arguments2 = this.adjParam.colorProfile;
                        break;
                    }
                case 2:
                    {
                        arguments2 = this.adjParam.colorTemp;
                        break;
                    }
                case 3:
                    {
                        arguments2 = this.adjParam.gamma;
                        break;
                    }
                case 4:
                    {
                        arguments2 = this.adjParam.cmdrive;
                        break;
                    }
                case 5:
                    {
                        arguments2 = this.adjParam.lensAperture;
                        break;
                    }
                case 6:
                    {
                        arguments2 = this.adjParam.lampPower;
                        break;
                    }
                case 8:
                    {
                        arguments2 = this.adjParam.contentType;
                        break;
                    }
                default:
                    {
                        // Together with the first default, this makes an unmapped selector send
                        // PmCommand with both params null.
                        arguments2 = null;
                        break;
                    }
            }
            // cmd is PmCommand for every selector, including case 0; which setting is written is
            // decided entirely by param1 and param2.
            this.ctrlCmd.cmd = this.PmCommand;
            this.ctrlCmd.param1 = arguments1;
            this.ctrlCmd.param2 = arguments2;
            // b_set true is the only flag that separates this write from the reads built with the
            // same cmd in getPM2, getPM3_MK5 and getPM3_MK6.
            this.ctrlCmd.b_set = true;
            // Resetting the counters to 0 and the timeout to 6000 undoes any larger values a
            // previous DR/DG/DB read or getSSSV_MK6 left in the shared ctrlCmd.
            this.ctrlCmd.data_transmit_times = 0;
            this.ctrlCmd.receive_data_length = 0;
            this.ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)
              (6000);
            // ParamNum is 1 here too, even though this request fills both param1 and param2.
            this.lanController.ParamNum = 1;
            this.lanController.SendCommand(this.ctrlCmd);
            // rcv_flag is set the same way as for reads, after SendCommand returns; a failure
            // inside SendCommand leaves it unchanged.
            AppControl.rcv_flag = true;
            return true;
        }
        #endregion
    }
}
