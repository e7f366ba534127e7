/*
 * Reads a projector's menu settings into a parameter structure one command index at a time, and
 * sends the adjust-pattern commands, all through one request and reply cycle. Each request starts
 * timeout_timer, issues one command, polls rcv_flag until it clears, and then turns rcv_status
 * (and, for set commands, returnCode) into error_code. A shared switch on error_code then ends the
 * retries, retries, rebuilds the network link, or sets process_type to RE_BOOT, TOP or CLOSE and
 * returns, so callers must check process_type afterwards. getJPD walks a model-dependent index
 * range whose skip rules depend on earlier replies, and on NX9, NX7 and NX5 it ends with
 * getJPD_AdjustName. setAdjustPattern wraps its command in compatible mode and records
 * onDDAdjustPattern, which setAdjustPatternLevel requires before it sends anything.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

using Network_Library;
using FileIO_Library;

/**
* @file   AppControl.cs
* @brief  This file is appllication control class.
*         All of Application control code write in this file.
**/
namespace AppCtrl

{
    public partial class AppControl
    {
        /**********************/
        /**** Get functions ****/
        /**********************/
        /**
        * @brief G-Command  Response Get OSD parameters(PJ Menu)
        * @param FileIO.st_parame jpd_param parameter structure that receives the read values
        **/
        public void getJPD(ref FileIO.st_parame jpd_param)
        {
            // loop holds whether the last send call issued its command; it is set on every trial
            // before it is read.
            bool loop;
            // i is a byte used as the command index and cast to EnvCmdType. The skip rules below
            // add to it inside the body, and the for statement's own increment still runs
            // afterwards, so adding n passes over n indices and requests the index it lands on.
            byte i;
            // start and end bound the inclusive index range. The model check below overwrites
            // these defaults, and end is also the divisor of the progress value.
            byte start = 0x0000;
            byte end = 0x0049;
            // These are skip widths, added to i when their trigger index comes up. For example,
            // GT_break_count 5 at index 0x12 lands on 0x17, so 0x12 to 0x16 are not requested.
            byte GT_break_count = 5;
            byte eLD_break_count = 28;
            byte SCH_break_count = 4;
            byte writeCL_CC_break_count = 1;
            // These flags start false on every call and are set only by replies read earlier in
            // this same pass, so a flag can affect only indices reached after the reply that set
            // it.
            bool okGT = false;
            bool okGC = false;
            bool okCB = false;
            bool CL_CC_break_flag = false;
            bool ok_DI = false;
            bool ok_LL = false;

            // ZEUS_Z1, NX9, NX7 and NX5 read through 0x4F, X75 through 0x46, and every other model
            // through 0x49; start is 0 in all three branches.
            if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                start = 0x0000;
                end = 0x004F;
            }

            else if(Program.mainCtrl.PJ_Type == ProjectorType.X75)  // 70
            {
                start = 0x0000;
                end = 0x0046;
            }
            else
            {
                start = 0x0000;
                end = 0x0049;
            }
            

            // Each index is requested at most once per call. The checks below run in order on the
            // already adjusted i, so one jump can land on the trigger of a later rule, which then
            // moves i again.
            for (i = start; i <= end; i++)
            {
                // Reset once per index, not per trial. Any value other than 0 to 3 still present
                // after the wait maps to NOT_RESPONSE.
                rcv_status = -1;

                // Adjust Skip Command Name
                if (i == LOGSTEP)   // Temporal gamma
                {
                    // LOGSTEP is replaced by LOGSTEP + 2, and the loop increment then moves past
                    // it, so LOGSTEP and LOGSTEP + 1 are never requested.
                    i += 0x02;    // Skip [CP] [CN]
                }
                // The five indices from 0x12 are read only when jpd_param already holds a pmgt
                // value and a GT reply has set okGT. Because jpd_param comes in by ref, a pmgt
                // left over from an earlier call counts as non-null.
                if (jpd_param.pmgt == null || !okGT )    // LUT
                {
                    if (i == 0x0012)     // 18 Send too many. So skip
                    {
                        i += GT_break_count;    // Skip [eLD_Check] [LP] [MA] [US] [RP]
                    }
                }

                // This only sees 0x12 when the GT rule above did not fire. Without atm_flag, 0x12
                // becomes 0x13, and the 0x13 model rule further down may then move it on to 0x14.
                if (!Program.mainCtrl.atm_flag && i == 0x012)    // ATM  For W2051
                {
                    i++;    // Skip [eLD_Check]
                }
                // LL is requested only when the incoming jpd_param already has a pmll value and no
                // LL reply in this pass has set ok_LL; otherwise the index after LL is requested
                // in its place.
                if (jpd_param.pmll == null || ok_LL)    // Low latency
                {
                    if (i == (int)EnvCmdType.LL)
                    {
                        i++;    // Skip LL
                    }
                }
                // For ATM
                if (Program.mainCtrl.atm_flag && i == 0x004D)       //IST
                {
                    // With atm_flag set, 0x4D becomes 0x4E, and the next check moves it on to
                    // 0x4F, so both indices are passed over. Only models whose end is 0x4F reach
                    // these indices.
                    i++;    // Skip [eLD_Check]
                }
                // This also catches the 0x4E produced by the step above, not only a 0x4E reached
                // by the loop increment.
                if (Program.mainCtrl.atm_flag && i == 0x004E)       //CS
                {
                    i++;    // Skip [eLD_Check]
                }

                // Once a GC reply has set okGC, the twelve indices 0x17 to 0x22 are passed over
                // with continue. The for increment still advances i, and no progress update or
                // request is made for them.
                if (okGC )      // GC data error
                {
                    if (i == 0x0017 || i == 0x0018 || i == 0x19 || i == 0x1A || i == 0x1B || i == 0x1C || i == 0x1D || i == 0x1E || i == 0x1F || i == 0x20 || i == 0x21 || i == 0x22)
                    {
                        continue;
                    }
                }

                // On the eight listed models, index 0x13 is not requested; 0x14 is read in its
                // place, and the loop then continues from 0x15.
                if (i == 0x0013)
                {
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    {
                        i += 0x01;
                    }
                }
                // For the colour-blind block, index 0x24 jumps by 28 to 0x40, so 0x24 to 0x3F are
                // not read, unless pmcb is already set and okCB is still false.
                if (jpd_param.pmcb == null || okCB)    // Color Blind value = 1 ==> Skip
                {
                    if (i == 0x0024)    // CB
                    {
                        i += eLD_break_count;      // Skip CO, HR, HO, HY, HG, HC, HB, HM, SR, SO, SY, SG, SC, SB, SM, LR, LO, LY, LG, LC, LB, LM, LA, LP, MA, US, RP
                    }
                }
                
                // X75 and the other models differ only in the jump at index 3 when pmcl is already
                // set: four indices for X75 (3 becomes 7) and one for the rest (3 becomes 4). With
                // pmcl null, both jump by seven, to 10.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    if ((jpd_param.pmcl == null || CL_CC_break_flag) && i == 3)
                    {
                        if(jpd_param.pmcl != null)
                            i += SCH_break_count;
                        else
                            i += (byte)(SCH_break_count + 3);
                    }
                        
                }
                else
                {
                    // The trigger is the same as in the X75 branch: the jump is taken when pmcl is
                    // null or when a CL reply read before index 3 has raised CL_CC_break_flag.
                    if (jpd_param.pmcl == null || CL_CC_break_flag)    // cb cl are timeout
                    {
                        if (i == 0x0003)    // SCH
                        {
                            if (jpd_param.pmcl != null)
                                i += writeCL_CC_break_count;           // Skip  CL CC
                            else
                                i += (byte)(SCH_break_count + 3);
                        }
                    }
                }
                // On NX9, NX7 and NX5, DI follows the LL pattern: it is read only when pmdi is
                // already set and no DI reply in this pass has set ok_DI; otherwise the next index
                // is requested instead.
                if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                {
                     if (jpd_param.pmdi == null || ok_DI)    // DI
                    {
                        if (i == (int)EnvCmdType.DI)
                        {
                            i++;    // Skip DI
                        }
                    }
                }

                // These model-specific indices are never requested. continue still lets the for
                // statement advance i, unlike the jumps above, which request the index they land
                // on.
                if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
                {
                    if (i == 0x0043 || i == 0x0045 || i == 0x0047)
                        continue;
                    else if (i == 0x0040)          // ZON read
                        continue;
                    else if (i == 0x0048)
                        continue;
                    else if (i == 0x0049)
                        continue;
                }
                else if(Program.mainCtrl.PJ_Type == ProjectorType.NX9) //laser temper add
                {
                    // NX9 also passes over 0x25, 0x2C, 0x33 and 0x3A, and unlike ZEUS_Z1 it still
                    // reads 0x40 and 0x49.
                    if (i == 0x0043 || i == 0x0045 || i == 0x0047)
                        continue;
                    else if (i == 0x0048)          // ZON read
                        continue;
                    else if (i == 0x0025 || i == 0x002C || i == 0x0033|| i == 0x003A) // IRD LLIR read 만 다름.
                        continue;
                }

                else if(Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5) //laser temper add
                {
                    // NX7 and NX5 use the NX9 list plus 0x49.
                    if (i == 0x0043 || i == 0x0045 || i == 0x0047)
                        continue;
                    else if (i == 0x0048 || i == 0x0049)          // ZON read
                        continue;
                     else if (i == 0x0025 || i == 0x002C || i == 0x0033|| i == 0x003A) // IRD LLIR read 만 다름.
                        continue;
                }
                                


                // Progress in percent, using integer arithmetic. At i = 0x24 (36) with end = 0x49
                // (73), 3600 / 73 gives 49; the value reaches 100 only when i equals end.
                status_jpdExport = i * 100 / end;
                // An index gets at most TRIALNUM - 1 attempts. If they all end in GET_ERRORCODE or
                // TIMEOUT, the index is left unread and the outer loop moves on, with error_code
                // holding the last failure.
                for (int trial = 0; trial < TRIALNUM - 1; trial++)
                {
                    // The timer runs across the send and the wait and is stopped below once
                    // rcv_flag clears. The 100 ms pause comes before every request, retries
                    // included.
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(100);         

                    // X75 uses the MK5 request for every index. Other models use the MK6 request,
                    // except that index 0x41 on X700, X500, X750 and X550 goes through
                    // getSSSV_MK6.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                    {
                        loop = getPM3_MK5((EnvCmdType)i);
                    }                 
                    else
                    {
                        // 0x41 is the index the code marks as DI. The ZEUS/NX branch and the final
                        // else send the same MK6 request that any other index gets.
                        if(i == 0x41)       //DI
                        {
                            if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550)
                            {
                                loop = getSSSV_MK6();
                            }
                            else if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                            {
                                loop = getPM3_MK6((EnvCmdType)i);
                            }
                            else
                            {
                                loop = getPM3_MK6((EnvCmdType)i);
                            }
                        }
                        else
                        {
                            loop = getPM3_MK6((EnvCmdType)i);
                        }
                           

                    }


                    // loop is false when the request was not issued. That maps to NOT_SETCOMMAND,
                    // which ends the whole read with TOP.
                    if (loop)
                    {
                        // Polls rcv_flag every SN_NUM ms and always sleeps at least once.
                        // rcv_status, rcvData and rcvLength are read only after the flag has
                        // cleared.
                        do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);        // Deley

                        // Checked first, so a timer that is no longer running is left as it is.
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();       // Timer OFF
                        }

                        byte[] TMP;
                        // Read replies use 0 for data received, 1 for an error code, 2 for a
                        // timeout and 3 for a disconnect. Any other value, including the -1 set at
                        // the top of the index, counts as no response.
                        switch (rcv_status)
                        {
                            case 0:

                                // The reply is copied into a new array of rcvLength bytes, so the
                                // stored field does not share the receive buffer that later
                                // requests refill.
                                TMP = new byte[rcvLength];
                                for (int k = 0; k < rcvLength; k++)
                                {
                                    TMP[k] = rcvData[k];
                                }


                                // Stores the copy in the jpd_param field for this command. A few
                                // commands also normalise their bytes or set the flags that the
                                // skip rules above consult.
                                switch ((EnvCmdType)i)
                                {
                                    case EnvCmdType.PM:    // PM
                                        jpd_param.pmpm = TMP;

                                        break;
                                    case EnvCmdType.AN:    // AN
                                        jpd_param.pman = TMP;

                                        break;
                                    case EnvCmdType.DI:    // DI
                                        // On NX models, a DI reply whose first byte is '1' or '2'
                                        // sets ok_DI, which the DI skip rule reads.
                                        jpd_param.pmdi = TMP;
                                        if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
                                             if (jpd_param.pmdi[0] == 0x31 || jpd_param.pmdi[0] == 0x32)    // DI - '1', '2'
                                                ok_DI = true;
                                        }
                                       
                                        break;

                                    case EnvCmdType.PR:    // PR
                                        jpd_param.pmpr = TMP;

                                        break;
                                    case EnvCmdType.CL:    // CL
                                        jpd_param.pmcl = TMP;

                                        // CL replies are brought to the model's width. ZEUS_Z1 and
                                        // NX models keep two ASCII characters, padding a single
                                        // byte with a leading '0' (0x41 becomes 0x30 0x41). Other
                                        // models keep one byte, the second of a longer reply (0x30
                                        // 0x41 becomes 0x41).
                                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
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
                                            if (jpd_param.pmcl.Length > 1)
                                            {
                                                byte[] temp = new byte[1];
                                                temp[0] = jpd_param.pmcl[1];

                                                jpd_param.pmcl = temp;
                                            }
                                        }

                                        // Any CL value outside the accepted set raises
                                        // CL_CC_break_flag, which the index 3 rule reads. On
                                        // ZEUS_Z1 and NX models the accepted pairs are 0A, 0B, 0C
                                        // and 14; on other models the single byte must be A, B or
                                        // C.
                                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
                                            if ((jpd_param.pmcl[0] != 0x30 || jpd_param.pmcl[1] != 0x41) && (jpd_param.pmcl[0] != 0x30 || jpd_param.pmcl[1] != 0x42) && (jpd_param.pmcl[0] != 0x30 || jpd_param.pmcl[1] != 0x43) && (jpd_param.pmcl[0] != 0x31 || jpd_param.pmcl[1] != 0x34))
                                            {
                                                CL_CC_break_flag = true;
                                            }
                                        }
                                        else
                                        {
                                            if(jpd_param.pmcl[0] != 0x41 && jpd_param.pmcl[0] != 0x42 && jpd_param.pmcl[0] != 0x43)    //***Don't receive 0A,0B,0C,14,14        Condition difference.
                                                CL_CC_break_flag = true;
                                        }

                                        break;
                                    case EnvCmdType.CC:    // CC
                                        // CC gets the same width normalisation as CL but sets no
                                        // flag.
                                        jpd_param.pmcc = TMP;
                                        if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
                                            if(jpd_param.pmcc.Length < 2)
                                            {
                                                byte[] temp = new byte[2];
                                                temp[0] = 0x30;
                                                temp[1] = jpd_param.pmcc[0];

                                                jpd_param.pmcc = temp;
                                            }
                                        }
                                        else
                                        {
                                            if(jpd_param.pmcc.Length > 1)
                                            {
                                                byte[] temp = new byte[1];
                                                temp[0] = jpd_param.pmcc[1];

                                                jpd_param.pmcc = temp;
                                            }
                                        }                                        
                                        break;

                                    case EnvCmdType.GR:    // GR
                                        jpd_param.pmgr = TMP;

                                        break;
                                    case EnvCmdType.GG:    // GG
                                        jpd_param.pmgg = TMP;

                                        break;
                                    case EnvCmdType.GB:    // GB
                                        jpd_param.pmgb = TMP;

                                        break;
                                    case EnvCmdType.OR:    // OR
                                        jpd_param.pmor = TMP;

                                        break;
                                    case EnvCmdType.OG:    // OG
                                        jpd_param.pmog = TMP;

                                        break;
                                    case EnvCmdType.OB:    // OB
                                        jpd_param.pmob = TMP;

                                        break;
                                    case EnvCmdType.GT:    // GT
                                        jpd_param.pmgt = TMP;

                                        // GT gets the same width normalisation as CL before its
                                        // flag is checked, so the byte positions tested below
                                        // depend on the model.
                                        if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
                                            if(jpd_param.pmgt.Length < 2)
                                            {
                                                byte[] temp = new byte[2];
                                                temp[0] = 0x30;
                                                temp[1] = jpd_param.pmgt[0];

                                                jpd_param.pmgt = temp;
                                            }
                                        }
                                        else
                                        {
                                            if(jpd_param.pmgt.Length > 1)
                                            {
                                                byte[] temp = new byte[1];
                                                temp[0] = jpd_param.pmgt[1];

                                                jpd_param.pmgt = temp;
                                            }
                                        }
                                        
                                        // okGT is set when the GT reply carries 4, 5 or 6. With
                                        // OkVersionKai, the reply must be '0' followed by one of
                                        // those digits; otherwise ZEUS_Z1 and NX models test the
                                        // second byte and other models the first.
                                        if(Program.mainCtrl.OkVersionKai)
                                        {
                                            if(jpd_param.pmgt[0] == 0x30 && (jpd_param.pmgt[1] == 0x34 || jpd_param.pmgt[1] == 0x35 || jpd_param.pmgt[1] == 0x36)){
                                                okGT = true;
                                            }
                                        }
                                        else
                                        {
                                            if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                            {
                                                if (jpd_param.pmgt[1] == 0x34 || jpd_param.pmgt[1] == 0x35 || jpd_param.pmgt[1] == 0x36)         // 04, 05, 06 - value is Data Error.
                                                {
                                                    okGT = true;
                                                }
                                            }
                                            else{
                                                if (jpd_param.pmgt[0] == 0x34 || jpd_param.pmgt[0] == 0x35 || jpd_param.pmgt[0] == 0x36)         // 04, 05, 06 - value is Data Error.
                                                {
                                                    okGT = true;
                                                }
                                            }
                                        }
                                        

                                        break;
                                    case EnvCmdType.FW:    // FW
                                        jpd_param.pmfw = TMP;

                                        break;
                                    case EnvCmdType.FR:    // FR
                                        jpd_param.pmfr = TMP;

                                        break;
                                    case EnvCmdType.FG:    // FG
                                        jpd_param.pmfg = TMP;

                                        break;
                                    case EnvCmdType.FB:    // FB
                                        jpd_param.pmfb = TMP;

                                        break;
                                    case EnvCmdType.CN:    // CN
                                        jpd_param.pmcn = TMP;

                                        break;
                                    case EnvCmdType.BR:    // BR
                                        jpd_param.pmbr = TMP;

                                        break;
                                    case EnvCmdType.CO:    // CO
                                        jpd_param.pmco = TMP;

                                        break;
                                    case EnvCmdType.TI:    // TI
                                        jpd_param.pmti = TMP;

                                        break;
                                    case EnvCmdType.RN:    // RN
                                        jpd_param.pmrn = TMP;

                                        break;
                                    case EnvCmdType.MN:    // MN
                                        jpd_param.pmmn = TMP;

                                        break;
                                    case EnvCmdType.BN:    // BN
                                        jpd_param.pmbn = TMP;

                                        break;
                                    case EnvCmdType.GC:    // GC
                                        jpd_param.pmgc = TMP;
                                        // A GC reply whose second byte is '4', '5' or '6' sets
                                        // okGC, and from then on the loop passes over 0x17 to
                                        // 0x22.
                                        if (jpd_param.pmgc[1] == 0x34 || jpd_param.pmgc[1] == 0x35 || jpd_param.pmgc[1] == 0x36)        // 04, 05, 06 - value is Data Error.
                                        {
                                            okGC = true;
                                        }

                                        break;
                                    case EnvCmdType.GF:    // GF
                                        jpd_param.pmgf = TMP;

                                        break;
                                    case EnvCmdType.DR:    // DR
                                        jpd_param.pmdr = TMP;

                                        break;
                                    case EnvCmdType.DG:    // DG
                                        jpd_param.pmdg = TMP;

                                        break;
                                    case EnvCmdType.DB:    // DB
                                        jpd_param.pmdb = TMP;

                                        break;
                                    case EnvCmdType.RW:    // RW
                                        jpd_param.pmrw = TMP;

                                        break;
                                    case EnvCmdType.RR:    // RR
                                        jpd_param.pmrr = TMP;

                                        break;
                                    case EnvCmdType.RG:    // RG
                                        jpd_param.pmrg = TMP;

                                        break;
                                    case EnvCmdType.RB:    // RB
                                        jpd_param.pmrb = TMP;

                                        break;
                                    case EnvCmdType.KW:    // KW
                                        jpd_param.pmkw = TMP;

                                        break;
                                    case EnvCmdType.KR:    // KR
                                        jpd_param.pmkr = TMP;

                                        break;
                                    case EnvCmdType.KG:    // KG
                                        jpd_param.pmkg = TMP;

                                        break;
                                    case EnvCmdType.KB:    // KB
                                        jpd_param.pmkb = TMP;

                                        break;
                                    case EnvCmdType.CB:    // CB
                                        jpd_param.pmcb = TMP;
                                        // A CB reply that starts with '0' sets okCB, so the
                                        // 28-index block at 0x24 is passed over if the loop has
                                        // not reached it yet.
                                        if (jpd_param.pmcb[0] == 0x30)                                     // 30, 31
                                        {
                                            okCB = true;
                                        }


                                        break;

                                    case EnvCmdType.AR:    // AR
                                        jpd_param.pmar = TMP;

                                        break;
                                    case EnvCmdType.AO:    // AO
                                        jpd_param.pmao = TMP;

                                        break;
                                    case EnvCmdType.AY:    // AY
                                        jpd_param.pmay = TMP;

                                        break;
                                    case EnvCmdType.AG:    // AG
                                        jpd_param.pmag = TMP;

                                        break;
                                    case EnvCmdType.AC:    // AC
                                        jpd_param.pmac = TMP;

                                        break;
                                    case EnvCmdType.AB:    // AB
                                        jpd_param.pmab = TMP;

                                        break;
                                    case EnvCmdType.AM:    // AM
                                        jpd_param.pmam = TMP;

                                        break;
                                    case EnvCmdType.HR:    // HR
                                        jpd_param.pmhr = TMP;

                                        break;
                                    case EnvCmdType.HO:    // HO
                                        jpd_param.pmho = TMP;

                                        break;
                                    case EnvCmdType.HY:    // HY
                                        jpd_param.pmhy = TMP;

                                        break;
                                    case EnvCmdType.HG:    // HG
                                        jpd_param.pmhg = TMP;

                                        break;
                                    case EnvCmdType.HC:    // HC
                                        jpd_param.pmhc = TMP;

                                        break;
                                    case EnvCmdType.HB:    // HB
                                        jpd_param.pmhb = TMP;

                                        break;
                                    case EnvCmdType.HM:    // HM
                                        jpd_param.pmhm = TMP;

                                        break;
                                    case EnvCmdType.SR:    // SR
                                        jpd_param.pmsr = TMP;

                                        break;
                                    case EnvCmdType.SO:    // SO
                                        jpd_param.pmso = TMP;

                                        break;
                                    case EnvCmdType.SY:    // SY
                                        jpd_param.pmsy = TMP;

                                        break;
                                    case EnvCmdType.SG:    // SG
                                        jpd_param.pmsg = TMP;

                                        break;
                                    case EnvCmdType.SC:    // SC
                                        jpd_param.pmsc = TMP;

                                        break;
                                    case EnvCmdType.SB:    // SB
                                        jpd_param.pmsb = TMP;

                                        break;
                                    case EnvCmdType.SM:    // SM
                                        jpd_param.pmsm = TMP;

                                        break;
                                    case EnvCmdType.LR:    // LR
                                        jpd_param.pmlr = TMP;

                                        break;
                                    case EnvCmdType.LO:    // LO
                                        jpd_param.pmlo = TMP;

                                        break;
                                    case EnvCmdType.LY:    // LY
                                        jpd_param.pmly = TMP;

                                        break;
                                    case EnvCmdType.LG:    // LG
                                        jpd_param.pmlg = TMP;

                                        break;
                                    case EnvCmdType.LC:    // LC
                                        jpd_param.pmlc = TMP;

                                        break;
                                    case EnvCmdType.LB:    // LB
                                        jpd_param.pmlb = TMP;

                                        break;
                                    case EnvCmdType.LM:    // LM
                                        jpd_param.pmlm = TMP;

                                        break;
                                    case EnvCmdType.CM:    // CM
                                        jpd_param.pmcm = TMP;

                                        break;
                                    case EnvCmdType.LA:    // LA
                                        // On these four models the LA value is taken from bytes 6
                                        // and 7 of the reply as a little-endian number and stored
                                        // as uppercase hex text without padding. For example,
                                        // 0x34, 0x12 gives 0x1234 and the ASCII bytes of "1234",
                                        // while 0x0A, 0x00 gives "A". laValue is a class member,
                                        // so it keeps the last value after the call.
                                        if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500 || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550)
                                        {
                                            laValue = TMP[6] + (TMP[7] << 8);
                                            jpd_param.pmla = Encoding.ASCII.GetBytes(laValue.ToString("X"));
                                        }
                                        else if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
                                            // Other models store the raw reply unchanged, and the
                                            // final else does the same.
                                            jpd_param.pmla = TMP;
                                        }
                                        else
                                        {
                                            jpd_param.pmla = TMP;
                                        }
                                        break;
                                    case EnvCmdType.LP:    // LP
                                        jpd_param.pmlp = TMP;

                                        break;
                                    case EnvCmdType.MA:    // MA
                                        jpd_param.pmma = TMP;

                                        break;
                                    case EnvCmdType.US:    // US
                                        jpd_param.pmus = TMP;

                                        break;
                                    case EnvCmdType.RP:    // RP
                                        jpd_param.pmrp = TMP;

                                        break;
                                    case EnvCmdType.EN:    // EN
                                        jpd_param.pmen = TMP;

                                        break;
                                    case EnvCmdType.DY:    // DY
                                        jpd_param.pmdy = TMP;

                                        break;
                                    case EnvCmdType.ST:    // ST
                                        jpd_param.pmst = TMP;

                                        break;
                                    case EnvCmdType.ME:    // ME
                                        jpd_param.pmme = TMP;

                                        break;
                                    case EnvCmdType.GM:    // GM
                                        jpd_param.pmgm = TMP;

                                        break;
                                    case EnvCmdType.LL:    // LL
                                        jpd_param.pmll = TMP;
                                        // On NX models, an LL reply whose first byte is '1' sets
                                        // ok_LL, which the LL skip rule reads.
                                        if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                                        {
                                           
                                            if (jpd_param.pmll[0] == 0x31)    // LL - '1'
                                                ok_LL = true;
                                        }
                                       

                                        break;
                                    case EnvCmdType.TM:    // TM
                                        jpd_param.pmtm = TMP;

                                        break;

                                    case EnvCmdType.TL:    // TL
                                        jpd_param.pmtl = TMP;
            
                                        break;
                                    // A command with no field here still counts as SUCCESS, but
                                    // its bytes are not kept.
                                    default:
                                        break;
                                }

                                error_code = ErrorCode.SUCCESS;

                                break;
                            case 1:
                                error_code = ErrorCode.GET_ERRORCODE;

                                break;
                            case 2:
                                error_code = ErrorCode.TIMEOUT;

                                break;
                            case 3:
                                error_code = ErrorCode.DISCONNECT;

                                break;
                            default:
                                error_code = ErrorCode.NOT_RESPONSE;

                                break;
                        }
                    }
                    else
                    {
                        // The send failed: the timer is stopped, and NOT_SETCOMMAND then ends the
                        // read with TOP.
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();       // Timer OFF
                        }
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    // Shared outcome handling. SUCCESS ends the retries for this index,
                    // GET_ERRORCODE and TIMEOUT fall through to the next trial, connection faults
                    // rebuild the link, and the remaining codes end the read early with
                    // process_type set for the caller.
                    switch (error_code)
                    {
                        case ErrorCode.SUCCESS:

                            // Setting trial to TRIALNUM ends the retry loop after this pass, and
                            // the outer loop goes on to the next index.
                            trial = TRIALNUM;
                            process_type = ProcessType.DO;

                            break;

                        // The projector answered with an error, so the same index is simply sent
                        // again on the next trial.
                        case ErrorCode.GET_ERRORCODE:     // SUCCESS OR NOT SUCCESS BUT REACH TO PROJECTOR

                            break;
                        case ErrorCode.TIMEOUT:

                            break;

                        case ErrorCode.DISCONNECT:

                            // Reconnects in CEDIA mode up to CONNECT_TRIALNUM times, waiting
                            // WAIT_TIME after each attempt and stopping as soon as okNetWork is
                            // true. After a successful reconnect, the same index is retried on the
                            // next trial.
                            for (int reBoot = 0; reBoot < CONNECT_TRIALNUM; reBoot++)
                            {
                                initNetwork(CmdProc.CommandMode.CEDIA);

                                System.Threading.Thread.Sleep(WAIT_TIME);

                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            // If no reconnect worked, the read stops with RE_BOOT, jpd_param keeps
                            // only what was stored so far, and getJPD_AdjustName is not called.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }

                            break;

                        case ErrorCode.NOT_RESPONSE:

                            // When no reply arrived, the link is closed and a WAIT_TIME pause
                            // follows before the same reconnect attempts as for a disconnect.
                            shutDownNetwork();

                            System.Threading.Thread.Sleep(WAIT_TIME);

                            for (int reBoot = 0; reBoot < CONNECT_TRIALNUM; reBoot++)
                            {
                                initNetwork(CmdProc.CommandMode.CEDIA);

                                System.Threading.Thread.Sleep(WAIT_TIME);

                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }

                            break;

                        case ErrorCode.NULL:

                            process_type = ProcessType.CLOSE;
                            return;

                        case ErrorCode.NOT_SETCOMMAND:

                            // A failed send ends the whole read here, so indices after this one
                            // are not requested.
                            process_type = ProcessType.TOP;
                            return;

                        default:

                            process_type = ProcessType.CLOSE;
                            return;
                    }
                }
            }

            // Only NX9, NX7 and NX5 finish with the user-name read, and only when the loop ran to
            // completion without an early return.
            if(Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                getJPD_AdjustName();
            }
        }

        /// <summary>
        /// When the current picture mode is one of six user modes, reads that mode's stored name
        /// and keeps it in jpd_param.pmux only if it differs from the mode's default. jpd_param
        /// here is the class member, not getJPD's ref argument, so the caller's structure receives
        /// the name only if the caller passed that same member.
        /// </summary>
        private void getJPD_AdjustName()
        {
            // An unset pictureMode leaves the empty string, which matches none of the six codes,
            // so nothing is read.
            string value = "";
            if(Program.mainCtrl.adjParam.pictureMode != null)
            {
                value = Encoding.ASCII.GetString(Program.mainCtrl.adjParam.pictureMode);
            }
            
            // The six accepted codes are the two-character hex strings 0C to 11, that is 12 to 17
            // in decimal.
            if(value == "0C" || value == "0D" || value == "0E" || value == "0F" || value == "10" || value == "11")
            {
                int num = 0;
                // Parsing always succeeds for these six strings. Subtracting 12 gives a slot
                // number from 0 to 5; for example, "0E" is 14, which is slot 2.
                if(int.TryParse(value, System.Globalization.NumberStyles.AllowHexSpecifier, null, out num))
                {
                    num = num - 12;
                }
                // Ten bytes, matching the length check below. Byte 4 is raised by the slot number,
                // so each slot is compared with its own default; slot 2 adds 2 to that byte.
                byte[] defaultName = new byte[]{0x55, 0x73, 0x65, 0x72, 0x31, 0x20, 0x20, 0x20, 0x20, 0x20};

                defaultName[4] = (byte)((int)defaultName[4] + num);
                byte[] data;
                // getPMAdjustName fills data for the slot; a null result, or any length other than
                // 10, is ignored.
                getPMAdjustName(num, out data);

                if(data != null && data.Length == 10)
                {
                    bool ok = false;
                    // ok becomes true at the first byte that differs, so a name identical to the
                    // slot's default leaves pmux unchanged.
                    for(int i=0; i<10; i++)
                    {
                        if(defaultName[i] != data[i])
                        {
                            ok = true;
                            break;
                        }
                    }
                    if(ok)
                    {
                        jpd_param.pmux = data;
                    }
                }
            }
        }


        /**********************/
        /**** Set functions ****/
        /**********************/

        /**
        * @brief O-Command
        * @param byte param:
        *          0x00 : Internal  Adj Pattern OFF
        *          0x01 : Internal  Adj Pattern ON
        *          0x02 : External  Adj Pattern  ON
        **/
        public void setAdjustPattern(byte param)
        {
            // If entering compatible mode does not leave process_type at DO, the method returns
            // before sending anything and also skips the setToCEDIA call at the end.
            setToCompatible();          // Compatible ON   ==>  Send "N,Comp" Command

            if (process_type != ProcessType.DO)
                return;

            Program.mainCtrl.sendN_Comp();

            // Reset once before all the retries, not on each trial.
            rcv_status = -1;

            // Unlike getJPD, this allows the full TRIALNUM attempts, and each one is preceded by a
            // WAIT_TIME_CMP pause.
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                if (setZE0(param))
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);        // Deley

                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();       // Timer OFF
                    }

                    // Set replies are mapped differently from reads. Status 1 with returnCode 0 is
                    // success, 1 with any other code is a projector error, and 0 becomes NULL,
                    // which closes the process.
                    switch (rcv_status)
                    {
                        case 0:

                            error_code = ErrorCode.NULL;

                            break;
                        case 1:
                            // Only an accepted command updates onDDAdjustPattern: param 0 clears
                            // it, and 1 or 2 sets it. setAdjustPatternLevel sends nothing while it
                            // is false.
                            if (returnCode.CompareTo((CmdProc.ErrorParam)0x00) == 0)
                            {
                                if (param != 0)
                                {
                                    onDDAdjustPattern = true;
                                }
                                else
                                {
                                    onDDAdjustPattern = false;
                                }
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:

                            error_code = ErrorCode.TIMEOUT;

                            break;
                        case 3:

                            error_code = ErrorCode.DISCONNECT;

                            break;
                        default:

                            error_code = ErrorCode.NOT_RESPONSE;

                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();       // Timer OFF
                    }

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                switch (error_code)
                {
                    case ErrorCode.SUCCESS:

                        // Setting trial to TRIALNUM ends the retry loop, and execution goes on to
                        // setToCEDIA.
                        trial = TRIALNUM;
                        process_type = ProcessType.DO;

                        break;

                    case ErrorCode.GET_ERRORCODE:     // SUCCESS OR NOT SUCCESS BUT REACH TO PROJECTOR

                        break;

                    case ErrorCode.TIMEOUT:

                        break;

                    case ErrorCode.DISCONNECT:

                        // Reconnects in COMPATIBLE mode, the mode set at the top of this method,
                        // up to CONNECT_TRIALNUM times, stopping once okNetWork is true.
                        for (int reBoot = 0; reBoot < CONNECT_TRIALNUM; reBoot++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);

                            System.Threading.Thread.Sleep(WAIT_TIME);

                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        // The RE_BOOT, CLOSE and TOP exits all return without reaching setToCEDIA,
                        // so the command mode is left as compatible.
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }

                        break;

                    case ErrorCode.NOT_RESPONSE:

                        // When no reply arrived, the link is closed and a WAIT_TIME pause follows
                        // before reconnecting in COMPATIBLE mode.
                        shutDownNetwork();

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        for (int reBoot = 0; reBoot < CONNECT_TRIALNUM; reBoot++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);

                            System.Threading.Thread.Sleep(WAIT_TIME);

                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }

                        break;

                    case ErrorCode.NULL:

                        process_type = ProcessType.CLOSE;
                        return;

                    case ErrorCode.NOT_SETCOMMAND:

                        process_type = ProcessType.TOP;
                        return;

                    default:

                        process_type = ProcessType.CLOSE;
                        return;
                }
            }
            // Reached after a success, or after TRIALNUM attempts ending in GET_ERRORCODE or
            // TIMEOUT; the loop itself does not change process_type in the second case.
            setToCEDIA();               // Compatibility OFF    ==>    Return to Default Command mode
        }
        /**
        * @brief Z-Command  Set Adjust Pattern level
        * @param byte red:   Red   value(000~255)
        * @param byte green: Green value(000~255)
        * @param byte blue:  Blue  Value(000~255)
        **/
        public void setAdjustPatternLevel(byte red, byte green, byte blue)
        {
            // Requires an earlier successful setAdjustPattern with a nonzero param. Otherwise it
            // returns without changing process_type or error_code.
            if (!onDDAdjustPattern) // ADJ PATTERN OFF
            {
                return;
            }

            rcv_status = -1;

            // Request and outcome handling match setAdjustPattern, but this method makes no mode
            // switch of its own; its reconnects below use COMPATIBLE mode.
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // setZE1 sends the three levels. Each is a byte, so the values stay within 0 to
                // 255, as the parameter notes state.
                if (setZE1(red, green, blue))
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag);        // Deley

                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();       // Timer OFF
                    }

                    // Status 0 maps to NULL and closes the process, and status 1 succeeds only
                    // when returnCode is 0. This command never changes onDDAdjustPattern.
                    switch (rcv_status)
                    {
                        case 0:

                            error_code = ErrorCode.NULL;

                            break;
                        case 1:

                            if (returnCode.CompareTo((CmdProc.ErrorParam)0x00) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:

                            error_code = ErrorCode.TIMEOUT;

                            break;
                        case 3:

                            error_code = ErrorCode.DISCONNECT;

                            break;
                        default:

                            error_code = ErrorCode.NOT_RESPONSE;

                            break;
                    }
                }
                else
                {
                    // The send failed, so NOT_SETCOMMAND below ends the method with TOP.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                switch (error_code)
                {
                    case ErrorCode.SUCCESS:

                        // Setting trial to TRIALNUM ends the retries, and process_type is set to
                        // DO again.
                        trial = TRIALNUM;
                        process_type = ProcessType.DO;

                        break;

                    case ErrorCode.GET_ERRORCODE:     // SUCCESS OR NOT SUCCESS BUT REACH TO PROJECTOR

                        break;

                    case ErrorCode.TIMEOUT:

                        break;

                    case ErrorCode.DISCONNECT:

                        // Reconnects in COMPATIBLE mode up to CONNECT_TRIALNUM times, and returns
                        // with RE_BOOT if none succeeds.
                        for (int reBoot = 0; reBoot < CONNECT_TRIALNUM; reBoot++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);

                            System.Threading.Thread.Sleep(WAIT_TIME);

                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }

                        break;

                    case ErrorCode.NOT_RESPONSE:

                        // When no reply arrived, the link is closed and a WAIT_TIME pause follows
                        // before the reconnect attempts.
                        shutDownNetwork();

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        for (int reBoot = 0; reBoot < CONNECT_TRIALNUM; reBoot++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);

                            System.Threading.Thread.Sleep(WAIT_TIME);

                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }

                        break;

                    case ErrorCode.NULL:

                        // A reply with status 0 ends the method here with CLOSE.
                        process_type = ProcessType.CLOSE;
                        return;

                    case ErrorCode.NOT_SETCOMMAND:

                        process_type = ProcessType.TOP;
                        return;

                    default:

                        process_type = ProcessType.CLOSE;
                        return;
                }
            }
        }
    }
}
