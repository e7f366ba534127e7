/*
 * Sends single commands over lanController in CEDIA command mode and turns each reply into an
 * error code and a next process step. The private senders (getDSBC, setDSBC, setLL, setSSTP,
 * setCMD) fill the shared ctrlCmd, pass it to SendCommand and raise rcv_flag. The public get/set
 * methods start timeout_timer, call a sender, sleep-poll until rcv_flag is cleared, then read
 * rcv_status, rcvData, rcvLength and returnCode. Each public method tries up to TRIALNUM times,
 * reconnects with initNetwork after DISCONNECT or NOT_RESPONSE, and reports through error_code and
 * process_type, which is DO on success and TOP, CLOSE or RE_BOOT when a failure ends the attempts
 * early. setP1BankFlag chains a 256-byte read with a two-step write so that one byte of the block
 * changes, and every wait blocks the calling thread with Thread.Sleep.
 */
using System;
using System.Text;
using System.Threading;
using System.Timers;

using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Builds a read request for the back colour from backColorCommand and backColorParam and
        /// sends it only when the controller's current command mode equals CEDIA. On that path it
        /// returns true with rcv_flag raised, so the caller waits for a reply. In any other mode
        /// nothing is sent and it returns false, which getBackColor turns into NOT_SETCOMMAND.
        /// </summary>
        private bool getDSBC(){
            // CompareTo returning 0 is used as an equality test against the CEDIA mode value.
            if(this.lanController.GetCommandMode().CompareTo(CEDIA)==0){
                byte[] cmd;
                byte[] param2;
                byte[] param1;

                cmd = this.backColorCommand;
                param1 = this.backColorParam;
                param2 = null;

                this.ctrlCmd.cmd = cmd;
                this.ctrlCmd.param1 = param1;
                this.ctrlCmd.param2 = param2;
                // b_set false together with a null param2 sends the command as a query with no
                // value attached.
                this.ctrlCmd.b_set = false;

                // ctrlCmd is one shared field reused by getDSBC, setDSBC, setLL, setSSTP and
                // setCMD, so each of them resets these counters and the timeout type before
                // sending rather than relying on what the previous command left behind.
                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;

                // ParamNum is set on the controller itself, not on ctrlCmd, so it has to be set
                // again before every SendCommand.
                this.lanController.ParamNum = 1;
                this.lanController.SendCommand(this.ctrlCmd);
                // Raised after sending, and the caller's do/while keeps sleeping until it turns
                // false, which these methods never do themselves once a command has gone out.
                rcv_flag = true;
                return true;
            }else{
                // On the refused path no reply is pending, so the flag is left lowered.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Switches the link to CEDIA and then reads the back colour with up to TRIALNUM attempts.
        /// A successful reply is parsed as hexadecimal into status. Any failure leaves status at 0,
        /// and the outcome is reported only through error_code and process_type.
        /// </summary>
        public void getBackColor(out int status)
        {
            // An out parameter must be assigned on every path, so the early returns below hand
            // back 0.
            status = 0;
            this.setToCEDIA();
            // Reset once before the loop, not per attempt, so a retry sees the previous attempt's
            // value until a new reply overwrites it, and a value left at -1 falls to the default
            // branch as NOT_RESPONSE.
            rcv_status = -1;
            for (int i = 0; i < this.TRIALNUM; i++)
            {
                // The timer runs from before the send until the reply is seen, so its span covers
                // the whole exchange.
                this.timeout_timer.Start();

                // A fixed 100 ms pause precedes each attempt; the set methods use WAIT_TIME_CMP
                // here instead.
                Thread.Sleep(100);

                if (this.getDSBC())
                {
                    // Sleeps SN_NUM milliseconds per pass, so the reply is noticed at most one
                    // SN_NUM period late.
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // The timer is stopped only when it is still enabled after the wait has ended.
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        // rcv_status 0 is the only case that reads rcvData; 1 to 3 map to fixed
                        // error codes and anything else counts as no response.
                        case 0:
                            {
                                byte[] data;
                                int W_pattern;

                                // Only the first rcvLength bytes are copied, so rcvData must hold
                                // at least that many.
                                data=new byte[rcvLength];
                                for (int j = 0; j < rcvLength; j++) {
                                    data[j]=rcvData[j];
                                }
                                // AllowHexSpecifier accepts bare hex digits with no 0x prefix and
                                // no sign. For example, "1A" gives 26, "FFFFFFFF" wraps to -1, and
                                // "ZZ" fails, so the value falls back to 0, which is
                                // indistinguishable from a real 0.
                                if (!Int32.TryParse(System.Text.Encoding.ASCII.GetString(data),System.Globalization.NumberStyles.AllowHexSpecifier,null,out W_pattern)) {
                                    W_pattern=0;
                                }
                                status=W_pattern;
                                this.error_code = AppControl.ErrorCode.SUCCESS;
                                break;
                            }
                        case 1:
                            this.error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                // retry control
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Setting i to TRIALNUM makes the loop's i++ push it past the bound, ending
                    // the attempts after this one. GET_ERRORCODE and TIMEOUT fall through to the
                    // next attempt, and after the last one the method returns with that error_code
                    // and process_type unchanged.
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    // Up to CONNECT_TRIALNUM reconnects in CEDIA mode, each followed by a
                    // WAIT_TIME pause before okNetWork is checked. After a successful reconnect
                    // the outer loop moves on to its next attempt.
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    // Still offline after every reconnect: give up with RE_BOOT instead of
                    // spending the remaining attempts.
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Unlike DISCONNECT, a missing reply first tears the network down and waits
                    // WAIT_TIME before reconnecting.
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    // NULL ends the method at once with CLOSE; no branch of this method's own
                    // switch produces it.
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // The sender refused because the mode was not CEDIA, so the method stops with
                    // TOP and does not retry.
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any error code not named above also ends the method with CLOSE.
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /// <summary>
        /// Same request as getDSBC but sent as a set (b_set true) with the value in param2 as ASCII
        /// hex digits. It returns false with no send when the mode is not CEDIA.
        /// </summary>
        private bool setDSBC(int status){
            if(this.lanController.GetCommandMode().CompareTo(CEDIA)==0){
                byte[] cmd;
                byte[] param2=new byte[1];
                byte[] param1;
                string str1;

                cmd = this.backColorCommand;
                param1 = this.backColorParam;

                // X1 is a minimum of one digit, not a maximum: 7 gives "7", 12 gives "C", 300
                // gives "12C" and -1 gives "FFFFFFFF".
                str1 = String.Format("{0,0:X1}",status);
                // Replaces the one-byte array allocated in the declaration, so param2's length
                // follows the digit count.
                param2 = System.Text.Encoding.ASCII.GetBytes(str1);

                this.ctrlCmd.cmd = cmd;
                this.ctrlCmd.param1 = param1;
                this.ctrlCmd.param2 = param2;
                this.ctrlCmd.b_set = true;

                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;

                this.lanController.ParamNum = 1;
                this.lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }else{
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Writes the back colour with the same retry and reconnect scheme as getBackColor. A set
        /// is judged by its return code, not by returned data.
        /// </summary>
        public void setBackColor(int status)
        {
            this.setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < this.TRIALNUM; i++)
            {
                this.timeout_timer.Start();
                
                // The set methods pause WAIT_TIME_CMP before each attempt, where the get methods
                // use 100 ms.
                Thread.Sleep(WAIT_TIME_CMP);

                if (this.setDSBC(status))
                {
                    
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        // For a set, status 0 is mapped to NULL, which the retry control below
                        // turns into CLOSE without retrying.
                        case 0:
                            this.error_code = AppControl.ErrorCode.NULL;
                            break;

                        case 1:
                            // Status 1 succeeds only when returnCode is NORMAL; any other return
                            // code is retried as GET_ERRORCODE.
                            this.error_code = Network_Library.CmdProc.ErrorParam.NORMAL == this.returnCode ?
                                ErrorCode.SUCCESS : ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;

                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                // retry control
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Same loop exit as in getBackColor: exhausting the attempts on GET_ERRORCODE
                    // or TIMEOUT returns with process_type untouched.
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }


        /// <summary>
        /// Reads the 256-byte block at 0x3F00 through getSE1 and returns the byte at offset 0x39
        /// within it. It does not call setToCEDIA, so getSE1 runs in whatever mode the link is
        /// already in. On failure flag stays 0.
        /// </summary>
        public void getP1BankFlag(out byte flag)
        {
            flag = 0;
            ushort SE1_Addr;
            int SE1_num;
            byte[] SE1;
            ushort flag_Addr;
            
            // flag_Addr is an index into the copied block, not a device address: 0x0039 selects
            // SE1[57] of the 256 bytes read from 0x3F00.
            SE1_num = 256;
            SE1 = new byte[SE1_num];
            SE1_Addr = 0x3F00;
            flag_Addr = 0x0039;
            rcv_status = -1;

            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                // Paced by WAIT_TIME_CMP like the set methods, not by the 100 ms used by
                // getBackColor.
                Thread.Sleep(WAIT_TIME_CMP);

                if (this.getSE1(SE1_Addr))
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    // An extra 300 ms pause after the reply and before rcv_status is examined,
                    // here and in both phases of setP1BankFlag.
                    Thread.Sleep(300);

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                // Copies a fixed 256 bytes regardless of rcvLength, so rcvData
                                // must hold at least 256 bytes for this reply.
                                for (int j = 0; j < SE1_num; j++) 
                                {
                                    SE1[j] = rcvData[j];
                                }
                                flag=SE1[flag_Addr];
                                this.error_code = AppControl.ErrorCode.SUCCESS;
                                break;
                            }
                        case 1:
                            this.error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                // retry control
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Loop exit on success; the other branches below are the same retry and
                    // reconnect handling as in getBackColor.
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /// <summary>
        /// Changes one byte of the 256-byte block at 0x3F00 by reading the whole block, patching
        /// offset 0x39 and writing the block back. It returns true only when the write ends in
        /// SUCCESS. Unlike the void methods, exhausting the attempts on GET_ERRORCODE or TIMEOUT
        /// sets TOP and returns false.
        /// </summary>
        public bool setP1BankFlag(byte flag)
        {
            ushort SE1_Addr;
            int SE1_num;
            byte[] SE1;
            ushort flag_Addr;

            SE1_num = 256;
            SE1 = new byte[SE1_num];
            SE1_Addr = 0x3F00;
            flag_Addr = 0x0039;

            rcv_status = -1;
            // Read phase: the same getSE1 request as getP1BankFlag, but the block is kept so that
            // it can be written back.
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);

                if (this.getSE1(SE1_Addr))
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    Thread.Sleep(300);

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                // The block is kept whole, so the write phase sends the other 255
                                // bytes back exactly as read.
                                for (int j = 0; j < SE1_num; j++)
                                {
                                    SE1[j] = rcvData[j];
                                }

                                this.error_code = AppControl.ErrorCode.SUCCESS;
                                break;
                            }
                        case 1:
                            this.error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if(timeout_timer.Enabled){
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                /* retry control */
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Only the final attempt ends the method; earlier GET_ERRORCODE replies are
                    // retried.
                    if (i == this.TRIALNUM - 1)
                    {
                        this.process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    if (i == this.TRIALNUM - 1)
                    {
                        this.process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return false;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return false;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return false;
                }
            }

            // Catches a loop that ran out while error_code was not SUCCESS. For example, a
            // DISCONNECT on the last attempt followed by a good reconnect leaves error_code at
            // DISCONNECT, so this returns false with TOP instead of writing.
            if (this.error_code != ErrorCode.SUCCESS)
            {
                this.process_type = AppControl.ProcessType.TOP;
                return false;
            }

            // Only offset 0x39 changes; every other byte keeps the value just read.
            SE1[flag_Addr] = flag;

            // Reset so that the read phase's final 0 is not reused as a write reply, which in this
            // loop would map to NULL and CLOSE.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);

                // setSE1 sends only the address; the data follows in a second request below once
                // the device has answered.
                if (this.setSE1(SE1_Addr))
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    Thread.Sleep(300);

                    switch (rcv_status)
                    {
                        // Status 0 after setSE1 is treated as NULL and ends the method with CLOSE.
                        case 0:
                            this.error_code = AppControl.ErrorCode.NULL;
                            break;

                        case 1:
                            // E_EXE_PROTECT, PARAM_VAL and NORMAL from setSE1 all let the block be
                            // sent; any other return code becomes GET_ERRORCODE without sending
                            // the data.
                            if (Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT == this.returnCode ||
                                Network_Library.CmdProc.ErrorParam.PARAM_VAL == this.returnCode ||
                                Network_Library.CmdProc.ErrorParam.NORMAL == this.returnCode)
                                {
                                    
                                    /* SE1 write again */
                                    this.timeout_timer.Start();
                                    // The timer is restarted so the data transfer gets its own
                                    // timeout span, separate from the address request.
                                    Thread.Sleep(WAIT_TIME_CMP);
                                    // Sends all SE1_num (256) bytes of the patched block in one
                                    // request.
                                    this.setData(SE1, SE1_num);

                                    // Waits on rcv_flag again without raising it first.
                                    do
                                    {
                                        Thread.Sleep(SN_NUM);
                                    } while (rcv_flag);

                                    if (timeout_timer.Enabled)
                                    {
                                        this.timeout_timer.Stop();
                                    }
                                    
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            this.error_code = AppControl.ErrorCode.NULL;
                                            break;
                                        case 1:
                                            // For the data reply only PARAM_VAL and NORMAL count
                                            // as success; E_EXE_PROTECT, accepted after setSE1,
                                            // becomes GET_ERRORCODE here.
                                            if (Network_Library.CmdProc.ErrorParam.PARAM_VAL == this.returnCode ||
                                                Network_Library.CmdProc.ErrorParam.NORMAL == this.returnCode)
                                            {
                                                this.error_code = AppControl.ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                this.error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case 2:
                                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                                            break;
                                        case 3:
                                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else
                                {
                                    this.error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                }
                            
                            // The data reply's error_code from the inner switch carries straight
                            // into the retry control below, so a failed data step retries the
                            // whole address-plus-data sequence.
                            break;

                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;

                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                /* retry control */
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // As in the read phase, GET_ERRORCODE and TIMEOUT fail the method only on the
                    // final attempt.
                    if (i == this.TRIALNUM - 1)
                    {
                        this.process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    if (i == this.TRIALNUM - 1)
                    {
                        this.process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return false; 
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return false;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return false;
                }
            }
            // Same guard as after the read loop: a reconnect that succeeded on the last attempt
            // still leaves a non-SUCCESS code and returns false.
            if (this.error_code != ErrorCode.SUCCESS)
            {
                this.process_type = AppControl.ProcessType.TOP;
                return false;
            }
            // true is reached when the write loop ends with a confirmed write.
            return true;
        }


        // for LowLatency
        private bool setLL(int status){
            // Sends PmCommand with LlCommand as its parameter and status as ASCII hex, for example
            // 1 becomes "1" and 11 becomes "B". It returns false with no send outside CEDIA mode.
            if(this.lanController.GetCommandMode().CompareTo(CEDIA)==0){
                byte[] cmd;
                byte[] param1;
                byte[] param2=new byte[1];
                string str1;

                param1 = this.LlCommand;
                cmd = this.PmCommand;

                str1 = String.Format("{0,0:X1}",status);
                param2 = System.Text.Encoding.ASCII.GetBytes(str1);

                this.ctrlCmd.cmd = cmd;
                this.ctrlCmd.param1 = param1;
                this.ctrlCmd.param2 = param2;
                this.ctrlCmd.b_set = true;

                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;

                this.lanController.ParamNum = 1;
                this.lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }else{
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sets the low latency value with the set-style reply mapping, where status 1 with NORMAL
        /// means success. It does not call setToCEDIA, so a link in another mode makes setLL
        /// refuse, and the method ends with NOT_SETCOMMAND and TOP.
        /// </summary>
        public void setLowLatencyStatus(int status)
        {

            rcv_status = -1;
            for (int i = 0; i < this.TRIALNUM; i++)
            {
                this.timeout_timer.Start();

                // Uses a 100 ms pause per attempt, unlike setBackColor and setCMDStatus, which use
                // WAIT_TIME_CMP.
                Thread.Sleep(100);

                if (this.setLL(status))
                {

                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0:
                            // A status-0 reply to this set ends the method with CLOSE through the
                            // NULL branch.
                            this.error_code = AppControl.ErrorCode.NULL;
                            break;

                        case 1:
                            this.error_code = Network_Library.CmdProc.ErrorParam.NORMAL == this.returnCode ?
                                ErrorCode.SUCCESS : ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;

                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                /* retry control */
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                
            }
        }

        /// <summary>
        /// Sends SsldCommand with patternParam and the pattern as at least two hex digits: 5 gives
        /// "05", 255 gives "FF" and 256 gives "100". It returns false with no send outside CEDIA
        /// mode.
        /// </summary>
        private bool setSSTP(int pattern){
            if(this.lanController.GetCommandMode().CompareTo(CEDIA)==0){
                byte[] cmd;
                byte[] param1;
                byte[] param2=new byte[1];
                string str1;

                param1 = this.patternParam;
                cmd = this.SsldCommand;

                // X2 pads to two digits, where the other senders use X1, so single-digit patterns
                // keep a leading zero.
                str1 = String.Format("{0,0:X2}",pattern);
                param2 = System.Text.Encoding.ASCII.GetBytes(str1);

                this.ctrlCmd.cmd = cmd;
                this.ctrlCmd.param1 = param1;
                this.ctrlCmd.param2 = param2;
                this.ctrlCmd.b_set = true;

                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;

                this.lanController.ParamNum = 1;
                this.lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }else{
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends PmCommand with CmCommand as its parameter and status as minimum-one-digit ASCII
        /// hex; it returns false with no send outside CEDIA mode.
        /// </summary>
        private bool setCMD(int status){
            if(this.lanController.GetCommandMode().CompareTo(CEDIA)==0){
                byte[] cmd;
                byte[] param1;
                byte[] param2=new byte[1];
                string str1;

                param1 = this.CmCommand;
                cmd = this.PmCommand;

                str1 = String.Format("{0,0:X1}",status);
                param2 = System.Text.Encoding.ASCII.GetBytes(str1);

                this.ctrlCmd.cmd = cmd;
                this.ctrlCmd.param1 = param1;
                this.ctrlCmd.param2 = param2;
                this.ctrlCmd.b_set = true;

                this.ctrlCmd.data_transmit_times = 0;
                this.ctrlCmd.receive_data_length = 0;
                this.ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;

                this.lanController.ParamNum = 1;
                this.lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }else{
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Reads the command-mode status through getPmCommand(4). The reply is parsed as hex, and 0 stands
        /// for both a zero reply and an unparsable one.
        /// </summary>
        public void getCMDStatus(out int status)
        {
            // Left at 0 on every failure path, the same value a reply that fails to parse
            // produces.
            status = 0;
            this.setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < this.TRIALNUM; i++)
            {
                this.timeout_timer.Start();

                Thread.Sleep(100);

                // getPmCommand takes the place of a local sender here and must leave rcv_flag
                // raised when it sends, or the wait below ends at once.
                if (this.getPmCommand(4))
                {
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                byte[] data;
                                int PM_pattern;

                                data=new byte[rcvLength];
                                for (int j = 0; j < rcvLength; j++) {
                                    data[j]=rcvData[j];
                                }
                                // Same hex parse as getBackColor: "0C" gives 12, and text that is
                                // not hex gives 0.
                                if (!Int32.TryParse(System.Text.Encoding.ASCII.GetString(data),System.Globalization.NumberStyles.AllowHexSpecifier,null,out PM_pattern)) {
                                    PM_pattern=0;
                                }
                                status=PM_pattern;
                                this.error_code = AppControl.ErrorCode.SUCCESS;
                                break;
                            }
                        case 1:
                            this.error_code = AppControl.ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;
                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                // retry control
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    // Success exits the loop; the branches below repeat the reconnect and stop
                    // rules of getBackColor.
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }
        
        
        /// <summary>
        /// Writes the value through setCMD after switching to CEDIA. It uses the same reply mapping
        /// as setBackColor: status 1 with a NORMAL return code is success, and status 0 closes.
        /// </summary>
        public void setCMDStatus(int status)
        {
            this.setToCEDIA();
            rcv_status = -1;
            for (int i = 0; i < this.TRIALNUM; i++)
            {
                this.timeout_timer.Start();

                // WAIT_TIME_CMP pause before each send, the same pacing as setBackColor.
                Thread.Sleep(WAIT_TIME_CMP);

                if (this.setCMD(status))
                {

                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0:
                            this.error_code = AppControl.ErrorCode.NULL;
                            break;

                        case 1:
                            // Any return code other than NORMAL is retried as GET_ERRORCODE, up to
                            // TRIALNUM attempts in all.
                            this.error_code = Network_Library.CmdProc.ErrorParam.NORMAL == this.returnCode ?
                                ErrorCode.SUCCESS : ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            this.error_code = AppControl.ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            this.error_code = AppControl.ErrorCode.DISCONNECT;
                            break;

                        default:
                            this.error_code = AppControl.ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        this.timeout_timer.Stop();
                    }
                    this.error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                }

                // retry control
                if (this.error_code == ErrorCode.SUCCESS)
                {
                    i = this.TRIALNUM;
                    this.process_type = AppControl.ProcessType.DO;
                }
                else if (this.error_code == ErrorCode.GET_ERRORCODE)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.TIMEOUT)
                {
                    // retry
                }
                else if (this.error_code == ErrorCode.DISCONNECT)
                {
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Same recovery as the other methods: shut down, wait WAIT_TIME, then up to
                    // CONNECT_TRIALNUM reconnects before giving up with RE_BOOT.
                    this.shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int x = 0; x < this.CONNECT_TRIALNUM; x++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (this.okNetWork)
                        {
                            break;
                        }
                    }
                    if (!this.okNetWork)
                    {
                        this.process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (this.error_code == ErrorCode.NULL)
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
                else if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    this.process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    this.process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }
    }
}
