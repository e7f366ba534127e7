/*
 * Verifies and writes projector parameters over the network by comparing replies with the values
 * held in jpd_param. checkJPD and checkSSLD send a read command, wait in waitReply until rcv_flag
 * is cleared, then compare rcvData with the stored bytes. setJPD_Gamma sends a set command and, if
 * the projector answers with E_EXE_PROTECT, follows it with a 512-byte gamma table. All methods
 * share rcv_status, rcvData, rcvLength, error_code, process_type and timeout_timer with the rest
 * of AppControl, so each attempt starts the timer before sending and stops it after the reply.
 * Failures are mapped by replyError and passed to recoverNetwork, which decides between retrying,
 * reconnecting and stopping with a new process_type.
 */
using System;
using System.Text;
using System.Threading;

using Network_Library;
using FileIO_Library;

namespace AppCtrl
{
    public partial class AppControl
    {

        // Reads a parameter from the projector and compares it with the stored value
        public bool checkJPD(EnvCmdType cmdType)
        {
            bool sent;
            bool matched = false;
            rcv_status = -1;
            // Makes at most TRIALNUM - 1 attempts, e.g. 2 when TRIALNUM is 3. A good reply that
            // does not match just moves on to the next attempt, so running out of attempts returns
            // false without this method changing process_type.
            for (int trial = 0; trial < TRIALNUM - 1; trial++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // X75 projectors are read with the MK5 form of the command, and every other type
                // with the MK6 form.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    sent = getPM3_MK5(cmdType);
                }
                else
                {
                    sent = getPM3_MK6(cmdType);
                }

                if (sent)
                {
                    waitReply();
                    if (rcv_status == 0)
                    {
                        // Copies only the rcvLength bytes actually received, so the length check
                        // in ArrayEquals sees the true size of the reply.
                        byte[] reply = new byte[rcvLength];
                        Array.Copy(rcvData, reply, rcvLength);
                        // For DR, DG and DB, getJpdParam returns null, so ArrayEquals yields false
                        // and gamma tables can never pass this check.
                        matched = ArrayEquals(reply, getJpdParam(cmdType));
                        error_code = ErrorCode.SUCCESS;
                    }
                    else
                    {
                        error_code = replyError(rcv_status);
                    }
                }
                else
                {
                    // The send failed, so no reply will arrive to stop the timer started above; it
                    // is stopped here instead.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // error_code 0 is ErrorCode.SUCCESS; only a matching reply ends with true.
                if (error_code == 0)
                {
                    if (matched)
                    {
                        process_type = ProcessType.DO;
                        return true;
                    }
                }
                else if (!recoverNetwork())
                {
                    // recoverNetwork has already set process_type to TOP, CLOSE or RE_BOOT before
                    // returning false.
                    return false;
                }
            }
            return false;
        }

        // Reads the lamp setting from the projector and compares it with the stored value
        public bool checkSSLD(EnvCmdType cmdType)
        {
            byte[] reply = null;
            int setting = 0;
            // pmla holds the setting as ASCII hexadecimal text, e.g. the bytes of "1F4" parse to
            // 500. Every other command type compares against 0.
            if (cmdType == EnvCmdType.LA)
            {
                setting = Convert.ToInt32(Encoding.ASCII.GetString(jpd_param.pmla), 16);
            }
            else
            {
                setting = 0;
            }

            rcv_status = -1;
            for (int trial = 0; trial < TRIALNUM - 1; trial++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // Always uses the MK6 read command, whatever the projector type.
                if (getSSSV_MK6())
                {
                    waitReply();
                    if (rcv_status == 0)
                    {
                        reply = new byte[rcvLength];
                        Array.Copy(rcvData, reply, rcvLength);
                        error_code = ErrorCode.SUCCESS;
                    }
                    else
                    {
                        error_code = replyError(rcv_status);
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // error_code 0 is ErrorCode.SUCCESS; only a matching setting ends with true.
                if (error_code == 0)
                {
                    // Reads a 16-bit little-endian value from reply bytes 6 and 7, e.g. 0xF4 and
                    // 0x01 give 244 + 256 = 500. A reply shorter than 8 bytes throws
                    // IndexOutOfRangeException.
                    if (reply[6] + (reply[7] << 8) == setting)
                    {
                        process_type = ProcessType.DO;
                        return true;
                    }
                }
                else if (!recoverNetwork())
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares element by element through boxed Equals, so the element types must match as
        /// well as the values. Two nulls count as equal, a single null as unequal, and arrays of
        /// different length as unequal.
        /// </summary>
        private bool ArrayEquals(Array b1, Array b2)
        {
            if (b1 == null || b2 == null)
            {
                return b1 == b2;
            }
            if (b1.Length != b2.Length)
            {
                return false;
            }
            for (int i = 0; i < b1.Length; i++)
            {
                if (!b1.GetValue(i).Equals(b2.GetValue(i)))
                {
                    return false;
                }
            }
            return true;
        }

        // Sends a gamma table (DR/DG/DB) to the projector
        public void setJPD_Gamma(EnvCmdType cmdType)
        {
            // Only the three gamma commands are handled; any other type returns at once without
            // touching rcv_status or error_code.
            if (cmdType != EnvCmdType.DR && cmdType != EnvCmdType.DG && cmdType != EnvCmdType.DB)
            {
                return;
            }

            rcv_status = -1;
            bool sent;
            // Unlike the check methods, this makes the full TRIALNUM attempts and waits 700 ms
            // rather than 100 ms before each send.
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                timeout_timer.Start();
                Thread.Sleep(700);
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    sent = setPM3_MK5(cmdType);
                }
                else
                {
                    sent = setPM3_MK6(cmdType);
                }

                if (sent)
                {
                    waitReply();
                    // The transfer is driven by error replies: status 1 with E_EXE_PROTECT means
                    // the projector will take the table, and only then does the data phase run. A
                    // plain status 0 is recorded as ErrorCode.NULL.
                    if (rcv_status == 0)
                    {
                        error_code = ErrorCode.NULL;
                    }
                    else if (rcv_status == 1 && returnCode == CmdProc.ErrorParam.E_EXE_PROTECT)
                    {
                        // send the gamma table data
                        timeout_timer.Start();
                        byte[] gamma;
                        if (cmdType == EnvCmdType.DR)
                        {
                            gamma = jpd_param.pmdr;
                        }
                        else if (cmdType == EnvCmdType.DG)
                        {
                            gamma = jpd_param.pmdg;
                        }
                        else
                        {
                            gamma = jpd_param.pmdb;
                        }
                        // Sends 512 bytes of the chosen table. The timer was restarted first
                        // because the previous waitReply stopped it.
                        setData(gamma, 512);
                        waitReply();

                        if (rcv_status == 0)
                        {
                            error_code = ErrorCode.NULL;
                        }
                        else if (rcv_status == 1 && returnCode == CmdProc.ErrorParam.PARAM_VAL)
                        {
                            // Status 1 with PARAM_VAL is the reply that counts as the table being
                            // stored, so only this path sets SUCCESS.
                            error_code = ErrorCode.SUCCESS;
                        }
                        else
                        {
                            error_code = replyError(rcv_status);
                        }
                    }
                    else
                    {
                        error_code = replyError(rcv_status);
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // error_code 0 is ErrorCode.SUCCESS, reached when the data is stored (PARAM_VAL).
                if (error_code == 0)
                {
                    process_type = ProcessType.DO;
                    // break leaves the retries. Since the method returns nothing, process_type DO
                    // is the only record of success.
                    break;
                }
                else if (!recoverNetwork())
                {
                    return;
                }
            }
        }

        // Waits until the reply has arrived and stops the timeout timer
        private void waitReply()
        {
            // The do-while always sleeps at least one SN_NUM period. Nothing in this method clears
            // rcv_flag, so the loop ends only when another thread sets it to false.
            do
            {
                Thread.Sleep(SN_NUM);
            } while (rcv_flag);

            // The timer may already be stopped at this point, hence the Enabled check.
            if (timeout_timer.Enabled)
            {
                timeout_timer.Stop();
            }
        }

        // Error code for a reply status other than a normal reply
        private ErrorCode replyError(int status)
        {
            // Any status other than 1, 2 or 3 becomes NOT_RESPONSE, including the -1 that the
            // callers set before their loops.
            switch (status)
            {
                case 1:
                    return ErrorCode.GET_ERRORCODE;
                case 2:
                    return ErrorCode.TIMEOUT;
                case 3:
                    return ErrorCode.DISCONNECT;
                default:
                    return ErrorCode.NOT_RESPONSE;
            }
        }

        // Handles the current error; returns false when the process has to stop
        private bool recoverNetwork()
        {
            // These two codes cost only the current attempt; the caller retries over the same
            // connection.
            if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
            {
                return true;
            }

            if (error_code == ErrorCode.DISCONNECT || error_code == ErrorCode.NOT_RESPONSE)
            {
                // An unresponsive link is shut down and given WAIT_TIME before reconnecting, while
                // a disconnect reconnects directly.
                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                }
                // Tries up to CONNECT_TRIALNUM times to reinitialise in CEDIA mode, stopping at
                // the first attempt that leaves okNetWork true.
                for (int i = 0; i < CONNECT_TRIALNUM; i++)
                {
                    initNetwork(CmdProc.CommandMode.CEDIA);
                    Thread.Sleep(WAIT_TIME);
                    if (okNetWork)
                    {
                        break;
                    }
                }
                // A failed reconnect ends with RE_BOOT. A successful one returns true so the
                // caller retries the command.
                if (!okNetWork)
                {
                    process_type = ProcessType.RE_BOOT;
                    return false;
                }
                return true;
            }

            // A command that could not be sent goes to TOP; any other code goes to CLOSE.
            if (error_code == ErrorCode.NOT_SETCOMMAND)
            {
                process_type = ProcessType.TOP;
            }
            else
            {
                process_type = ProcessType.CLOSE;
            }
            return false;
        }

        // Stored parameter value for a command type
        private byte[] getJpdParam(EnvCmdType cmdType)
        {
            // Each read command maps to the jpd_param field with the same two letters after a pm
            // prefix. The gamma tables and any unlisted type return null, which ArrayEquals treats
            // as a mismatch against a received reply.
            switch (cmdType)
            {
                case EnvCmdType.PM: return jpd_param.pmpm;
                case EnvCmdType.AN: return jpd_param.pman;
                case EnvCmdType.DI: return jpd_param.pmdi;
                case EnvCmdType.PR: return jpd_param.pmpr;
                case EnvCmdType.CL: return jpd_param.pmcl;
                case EnvCmdType.CC: return jpd_param.pmcc;
                case EnvCmdType.GR: return jpd_param.pmgr;
                case EnvCmdType.GG: return jpd_param.pmgg;
                case EnvCmdType.GB: return jpd_param.pmgb;
                case EnvCmdType.OR: return jpd_param.pmor;
                case EnvCmdType.OG: return jpd_param.pmog;
                case EnvCmdType.OB: return jpd_param.pmob;
                case EnvCmdType.GT: return jpd_param.pmgt;
                case EnvCmdType.FW: return jpd_param.pmfw;
                case EnvCmdType.FR: return jpd_param.pmfr;
                case EnvCmdType.FG: return jpd_param.pmfg;
                case EnvCmdType.FB: return jpd_param.pmfb;
                case EnvCmdType.CN: return jpd_param.pmcn;
                case EnvCmdType.BR: return jpd_param.pmbr;
                case EnvCmdType.CO: return jpd_param.pmco;
                case EnvCmdType.TI: return jpd_param.pmti;
                case EnvCmdType.RN: return jpd_param.pmrn;
                case EnvCmdType.MN: return jpd_param.pmmn;
                case EnvCmdType.GC: return jpd_param.pmgc;
                case EnvCmdType.GF: return jpd_param.pmgf;
                case EnvCmdType.RW: return jpd_param.pmrw;
                case EnvCmdType.RR: return jpd_param.pmrr;
                case EnvCmdType.RG: return jpd_param.pmrg;
                case EnvCmdType.RB: return jpd_param.pmrb;
                case EnvCmdType.KW: return jpd_param.pmkw;
                case EnvCmdType.KR: return jpd_param.pmkr;
                case EnvCmdType.KG: return jpd_param.pmkg;
                case EnvCmdType.KB: return jpd_param.pmkb;
                case EnvCmdType.CB: return jpd_param.pmcb;
                case EnvCmdType.AR: return jpd_param.pmar;
                case EnvCmdType.AO: return jpd_param.pmao;
                case EnvCmdType.AY: return jpd_param.pmay;
                case EnvCmdType.AG: return jpd_param.pmag;
                case EnvCmdType.AC: return jpd_param.pmac;
                case EnvCmdType.AB: return jpd_param.pmab;
                case EnvCmdType.AM: return jpd_param.pmam;
                case EnvCmdType.HR: return jpd_param.pmhr;
                case EnvCmdType.HO: return jpd_param.pmho;
                case EnvCmdType.HY: return jpd_param.pmhy;
                case EnvCmdType.HG: return jpd_param.pmhg;
                case EnvCmdType.HC: return jpd_param.pmhc;
                case EnvCmdType.HB: return jpd_param.pmhb;
                case EnvCmdType.HM: return jpd_param.pmhm;
                case EnvCmdType.SR: return jpd_param.pmsr;
                case EnvCmdType.SO: return jpd_param.pmso;
                case EnvCmdType.SY: return jpd_param.pmsy;
                case EnvCmdType.SG: return jpd_param.pmsg;
                case EnvCmdType.SC: return jpd_param.pmsc;
                case EnvCmdType.SB: return jpd_param.pmsb;
                case EnvCmdType.SM: return jpd_param.pmsm;
                case EnvCmdType.LR: return jpd_param.pmlr;
                case EnvCmdType.LO: return jpd_param.pmlo;
                case EnvCmdType.LY: return jpd_param.pmly;
                case EnvCmdType.LG: return jpd_param.pmlg;
                case EnvCmdType.LC: return jpd_param.pmlc;
                case EnvCmdType.LB: return jpd_param.pmlb;
                case EnvCmdType.LM: return jpd_param.pmlm;
                case EnvCmdType.CM: return jpd_param.pmcm;
                case EnvCmdType.LA: return jpd_param.pmla;
                case EnvCmdType.LP: return jpd_param.pmlp;
                case EnvCmdType.MA: return jpd_param.pmma;
                case EnvCmdType.US: return jpd_param.pmus;
                case EnvCmdType.RP: return jpd_param.pmrp;
                case EnvCmdType.EN: return jpd_param.pmen;
                case EnvCmdType.DY: return jpd_param.pmdy;
                case EnvCmdType.ST: return jpd_param.pmst;
                case EnvCmdType.ME: return jpd_param.pmme;
                case EnvCmdType.GM: return jpd_param.pmgm;
                case EnvCmdType.LL: return jpd_param.pmll;
                case EnvCmdType.TM: return jpd_param.pmtm;
                case EnvCmdType.TL: return jpd_param.pmtl;
                default: return null;   // DR, DG, DB
            }
        }
    }
}
