/*
 * Sends register, level, color-sensor, white-balance and memory-block commands through
 * lanController and blocks until each reply arrives, using one retry loop that every public method
 * repeats. Each public method calls setToCompatible and goes on only while process_type is DO. For
 * up to TRIALNUM attempts it starts timeout_timer, has a private builder fill the shared ctrlCmd
 * and raise rcv_flag, then sleeps in 10 ms steps until rcv_flag drops. The reply, read from
 * rcv_status, rcvLength, rcvData and returnCode, sets error_code, which decides whether to finish,
 * stop, reconnect and retry, or set process_type and return. Overlapping calls would overwrite
 * each other's ctrlCmd and reply fields. The conversion and stepping methods map a double to the
 * integer code that setForceAllLDCurrent sends, and back.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Timers;

namespace AppCtrl
{
	/// <summary>
	/// Control class.
	/// </summary>
	public partial class AppControl
	{
        #region getCMS

        /// <summary>
        /// Reads one register through getC01 and returns its value in data. The outcome goes into
        /// error_code and process_type, not a return value. The reply bytes are read as ASCII hex
        /// text, so a reply of "1A2F" gives 0x1A2F (6703). data stays 0 unless a reply with
        /// rcv_status 0 arrives, including when the method returns at once because process_type is
        /// not DO after setToCompatible.
        /// </summary>
        public void getCMSRegister(UInt16 adrs, out UInt16 data)
        {

            // Set first because an out parameter must be assigned on every path, including the
            // early returns below.
            data = 0;

            // The check on the next line reads process_type, so if setToCompatible leaves it other
            // than DO, nothing is sent.
            setToCompatible();
            if (process_type != ProcessType.DO) return;
            // Each pass sends once. A success ends the loop by pushing i to TRIALNUM, and
            // GET_ERRORCODE or TIMEOUT breaks out. A DISCONNECT or NOT_RESPONSE that reconnects
            // runs another pass. Every other outcome returns early without restoring CEDIA mode.
            for (int i = 0; i < TRIALNUM; i++)
            {
                // Started before the command goes out so it covers the whole exchange, and stopped
                // below once the wait ends or the send is refused.
                timeout_timer.Start();
                // The WAIT_TIME_CMP pause comes before every send, the first included, so each
                // attempt costs at least that long.
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                    getC01(adrs)
                )
                {
                    // The builder raised rcv_flag after sending. This loop has no bound of its
                    // own, so it ends only when something outside this method clears the flag.
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);
                    
                    if(timeout_timer.Enabled)
                        timeout_timer.Stop();
                    // rcv_status as read here: 0 carries reply data, 1 maps to GET_ERRORCODE, 2 to
                    // TIMEOUT, 3 to DISCONNECT, and any other value to NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:

                            // Copies exactly rcvLength bytes; any length is accepted here, unlike
                            // the fixed-length checks in getForceAllLDCurrent,
                            // getColorSensorStatus and getM2data_ZEUS.
                            byte[] dat = new byte[rcvLength];
                            for (int j = 0; j < rcvLength; j++)
                                dat[j] = rcvData[j];

                            string str = System.Text.Encoding.ASCII.GetString(dat);
                            UInt16 stat = 0;
                            // Text that is empty, not hex, or above FFFF fails to parse and gives
                            // 0, and the attempt still counts as SUCCESS.
                            if (!UInt16.TryParse(str, System.Globalization.NumberStyles.AllowHexSpecifier, null, out stat))
                                stat = 0;
                            data = stat;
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                // The error_code from this pass decides the next step: finish, stop, reconnect and
                // retry, or set process_type and leave.
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Makes the loop condition false so the loop ends after this pass and reaches
                    // setToCEDIA below.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // Ends the loop without a retry but still falls through to setToCEDIA, so
                    // error_code stays set for the caller.
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in CEDIA mode up to CONNECT_TRIALNUM times, waiting WAIT_TIME
                    // after each try and stopping at the first one that leaves okNetWork true. On
                    // success the outer loop runs its next attempt.
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    // If no try reconnected, process_type becomes RE_BOOT and the method returns
                    // without setToCEDIA. Later calls to these methods then stop at their DO check
                    // unless process_type has been set back to DO.
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // A missing or malformed reply first shuts the network down and waits
                    // WAIT_TIME before the same reconnect tries as DISCONNECT.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A send refused because the mode is not COMPATIBLE sets TOP and returns at
                    // once, with no retry and no switch back to CEDIA.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached after a success, after a GET_ERRORCODE or TIMEOUT stop, or after TRIALNUM
            // attempts that each reconnected.
            setToCEDIA();
        }

        #endregion

        #region setCMS

        /// <summary>
        /// Writes data to register adrs through setC01 with the same retry loop, reporting only
        /// through error_code and process_type. Success needs rcv_status 1 with returnCode NORMAL.
        /// Status 0 maps to NULL, which sets process_type to CLOSE. Passing toCedia false skips the
        /// closing setToCEDIA, so switching back is left to the caller.
        /// </summary>
        public void setCMSRegister(UInt16 adrs, UInt16 data, bool toCedia = true)
        {

            setToCompatible();
            if (process_type != ProcessType.DO) return;
            // Reset before sending so that, if nothing updates rcv_status, the switch below sees
            // -1 and falls to NOT_RESPONSE instead of acting on a status left from an earlier
            // exchange.
            rcv_status = -1;
            
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                    setC01(adrs, data)
                )
                {
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    // Writes read the codes differently from reads: status 1 is the awaited reply
                    // and returnCode decides success, while status 0 becomes NULL.
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            // A returnCode other than NORMAL becomes GET_ERRORCODE, which breaks
                            // out below without a retry.
                            if (returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                error_code = ErrorCode.SUCCESS;
                            else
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
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // Reached when the reply came with status 0; CLOSE is set and the method
                    // returns without restoring CEDIA mode.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Skipped when toCedia is false, and never reached by the early returns above.
            if (toCedia)
                setToCEDIA();
        }

        #endregion

        #region setZAL

        /// <summary>
        /// Sends forceCurrentCommand as a write, with data as uppercase hex text of at least four
        /// digits: 182 becomes "00B6". Larger values give more digits, and negatives give eight, so
        /// -1 gives "FFFFFFFF". It returns true and raises rcv_flag so the caller's wait loop
        /// blocks. When lanController is not in COMPATIBLE mode it sends nothing, clears rcv_flag
        /// and returns false, which the caller turns into NOT_SETCOMMAND.
        /// </summary>
        private bool setZAL(int data)
        {
            if (lanController.GetCommandMode() == COMPATIBLE)
            {

                byte[] param1 = new byte[4];
                byte[] param2 = new byte[0];

                string d1 = string.Format("{0,0:X4}", data);
                param1 = Encoding.ASCII.GetBytes(d1);
                // No second parameter goes with this command.
                param2 = null;
                ctrlCmd.cmd = forceCurrentCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // b_set true with one parameter separates this from getZAL, which sends the same
                // command with b_set false and no parameters.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                // The raw value 6000 is cast to TimeOutType; getZ10 passes 30000 the same way.
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)6000;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                // Raised after SendCommand returns; the caller polls it until it drops.
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        #endregion

        #region getZAL
        /// <summary>
        /// Sends forceCurrentCommand as a read, with the same fields as setZAL except no parameters
        /// and b_set false. getForceAllLDCurrent parses the reply as four ASCII hex characters.
        /// </summary>
        private bool getZAL()
        {
            if (lanController.GetCommandMode() == COMPATIBLE)
            {
                byte[] param1 = null;
                byte[] param2 = null;

                ctrlCmd.cmd = forceCurrentCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)6000;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        #endregion

        #region init_LDCurrent
        /// <summary>
        /// Sends data through setZAL with the shared retry loop. It succeeds only on rcv_status 1
        /// with returnCode NORMAL, and the results go to error_code and process_type.
        /// changeLDCurrentStep passes it codes from convertLDCurrentValue, such as 182 for 2.5.
        /// </summary>
        public void setForceAllLDCurrent(int data)
        {

            setToCompatible();
            if (process_type != ProcessType.DO) return;
            // -1 makes a status left unchanged fall to NOT_RESPONSE in the switch below.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                    setZAL(data)
                )
                {
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            // Only a NORMAL returnCode counts; anything else is GET_ERRORCODE and
                            // ends the loop.
                            if (returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                error_code = ErrorCode.SUCCESS;
                            else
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached after a success, a GET_ERRORCODE or TIMEOUT stop, or TRIALNUM reconnecting
            // attempts.
            setToCEDIA();
        }

        /// <summary>
        /// Reads the value set by setForceAllLDCurrent through getZAL. data is 0 on every path
        /// except a status-0 reply of exactly four bytes. Those bytes are parsed as hex, so "00B6"
        /// gives 182. Non-hex text gives 0 and still counts as SUCCESS.
        /// </summary>
        public void getForceAllLDCurrent(out int data)
        {

            data = 0;
            setToCompatible();
            if (process_type != ProcessType.DO)
                return;
            // Reset so a reply that never updates rcv_status reads as NOT_RESPONSE.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                   getZAL()
                )
                {
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // A reply of any other length maps to GET_ERRORCODE, which ends the
                            // loop at once instead of reconnecting.
                            if (4 == rcvLength)
                            {
                                // Four bytes is enough because the length was just checked.
                                byte[] dat = new byte[4];
                                for (int j = 0; j < rcvLength; j++)
                                    dat[j] = rcvData[j];
                                int stat;
                                // AllowHexSpecifier takes the digits without a "0x" prefix, so
                                // "FFFF" parses to 65535.
                                if (!int.TryParse(Encoding.ASCII.GetString(dat), System.Globalization.NumberStyles.AllowHexSpecifier, null, out stat))
                                    stat = 0;
                                data = stat;
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                                error_code = ErrorCode.GET_ERRORCODE;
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached after a success, a stop, or TRIALNUM reconnecting attempts; early returns
            // skip it.
            setToCEDIA();
        }
        #endregion

        #region convert_LDCurrent
        /// <summary>
        /// Turns value into the integer code that setForceAllLDCurrent sends. value is first
        /// clamped to 0 through 2.8, then mapped on a straight line where 2.5 gives 182. For
        /// example, 2.8 gives 72.9167 × 0.3 + 182 = 203.875, rounded to 204; 0 gives -0.29, rounded
        /// to 0; 1.5 gives 109.08, rounded to 109. The code therefore always lies in 0 through 204,
        /// and SUCCESS is the only return.
        /// </summary>
        public ErrorCode convertLDCurrentValue(double value, out int dec)
        {
            // Out-of-range input is limited to the nearest end instead of being rejected.
            if (value > 2.8)
                value = 2.8;
            if (value < 0)
                value = 0;
            // Math.Round defaults to round-half-to-even, so an exact .5 goes to the even
            // neighbour.
            double tmp = Math.Round(72.91666666666667 * (value - 2.5) + 182);
            dec = (int)tmp;
            return ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Maps a code back by plain proportion, 2.5 × dec / 182, rounded to two decimals. 182
        /// gives 2.50, 204 gives 2.80, 109 gives 1.50 (272.5 / 182 = 1.497) and 58 gives 0.80. Any
        /// int is accepted and SUCCESS is always returned.
        /// </summary>
        public ErrorCode convertLDCurrentDecValue(int dec, out double value)
        {
            value = Math.Round(2.5 * dec / 182, 2);
            return ErrorCode.SUCCESS;
        }

        /// <summary>
        /// Computes (dec + 18) / 2 in floating point, so odd sums keep their half: 182 gives 100.0
        /// and 183 gives 100.5. Any int is accepted and SUCCESS is always returned.
        /// </summary>
        public ErrorCode convertLDCurrentDecOsd(int dec, out double osd)
        {
            osd = (dec + 18) / 2.0;
            return ErrorCode.SUCCESS;
        }
        #endregion

        #region change LDCurrent stepwise
        /// <summary>
        /// Moves the level to a preset chosen by step, 0 through 4. It reads the present code first
        /// and returns at once if it already equals the final code. Otherwise, with do_init true,
        /// it sets the first code and waits when that differs from the final one, then sets the
        /// final code and waits. With do_init false it only sets the final code, with no wait. A
        /// step above 4 returns NULL, and a negative step makes the array access throw
        /// IndexOutOfRangeException.
        /// </summary>
        public ErrorCode changeLDCurrentStep(int step, bool do_init = true)
        {
            // Rows are steps: column 0 holds the first level and column 1 the final one. Through
            // convertLDCurrentValue the rows give codes 109/109, 182/146, 58/87, 58/65 and
            // 182/182.
            double[,] value = 
            {
                {1.5, 1.5},
                {2.5, 2.0},
                {0.8, 1.2},
                {0.8, 0.9},
                {2.5, 2.5},

            };
            // Seconds to sleep after the first and final set of each row, multiplied by 1000
            // below. The 0 entries sit in rows whose two levels are equal, where the first set is
            // skipped anyway.
            int[,] interval =
            {
                {0, 30},
                {30, 10},
                {20, 10},
                {20, 10},
                {0, 10},
            };
            // err is never reassigned, so any step in range returns SUCCESS; failures inside the
            // calls below show only in error_code and process_type.
            ErrorCode err = ErrorCode.SUCCESS;

            if (step > 4)
                return ErrorCode.NULL;

            int dec0;
            convertLDCurrentValue(value[step, 0], out dec0);
            int dec1;
            convertLDCurrentValue(value[step, 1], out dec1);
            int current;
            // If this read fails, current stays 0, which matches no final code in the table, so
            // the sets below still run.
            getForceAllLDCurrent(out current);
            // Returning here also skips both waits.
            if (dec1 == current)
                return ErrorCode.SUCCESS;
            if (do_init)
            {
                // Rows 0 and 4 have equal levels, so only the final set and its wait run. For step
                // 1 the sequence is: set 182, sleep 30 s, set 146, sleep 10 s.
                if (dec0 != dec1)
                {
                    setForceAllLDCurrent(dec0);
                    Thread.Sleep(interval[step, 0] * 1000);
                }

                setForceAllLDCurrent(dec1);
                // The calling thread is blocked for the whole wait; step 1 with do_init true
                // blocks for at least 40 seconds plus the command exchanges.
                Thread.Sleep(interval[step, 1] * 1000);
            }
            else
            {
                // Without do_init nothing sleeps here, so the method returns as soon as the set
                // call does.
                setForceAllLDCurrent(dec1);

            }

            return err;
        }
        #endregion

        #region getZ10()
        /// <summary>
        /// Sends colorSensorCommand as a read that awaits a 16-byte reply, with a 30000 timeout
        /// value instead of 6000. A target of 0 selects param00 and 2 selects param02; any other
        /// target sends a null first parameter. Like the other builders, it returns false and
        /// clears rcv_flag outside COMPATIBLE mode.
        /// </summary>
        private bool getZ10(byte target)
        {
            if (lanController.GetCommandMode() == COMPATIBLE)
            {
                byte[] param1;
                byte[] param2 = null;

                switch (target)
                {
                    case 0:
                        param1 = param00;
                        break;
                    case 2:
                        param1 = param02;
                        break;
                    default:
                        param1 = null;
                        break;
                }

                ctrlCmd.cmd = colorSensorCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                // Unlike the other builders here, data_transmit_times is 1 and receive_data_length
                // is set to the expected reply size.
                ctrlCmd.data_transmit_times = 1;
                ctrlCmd.receive_data_length = 16;
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)30000;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Reads three 16-bit values from the reply to getZ10; all three stay 0 unless a status-0
        /// reply of exactly 16 bytes arrives. target is cast to byte before use, so 256 selects the
        /// same parameter as 0, and 258 the same as 2.
        /// </summary>
        public void getColorSensorStatus(UInt16 target, out int red, out int green, out int blue)
        {

            blue = green = red = 0;

            setToCompatible();
            if (process_type != ProcessType.DO) return;
            // -1 makes a status left unchanged fall to NOT_RESPONSE in the switch below.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                   getZ10((byte)target)
                )
                {
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0:
                            // A reply of the wrong length counts as NOT_RESPONSE, so it leads to a
                            // shutdown, reconnect and retry instead of an immediate stop.
                            if (16 == rcvLength)
                            {
                                // Bytes 0-1, 2-3 and 4-5 are big-endian pairs, so 0x01 then 0x2C
                                // gives 300; bytes 6 to 15 are not read. The UInt16 cast never
                                // truncates, since two bytes reach at most 65535.
                                red = (UInt16)((rcvData[0] << 8) + rcvData[1]);
                                green = (UInt16)((rcvData[2] << 8) + rcvData[3]);
                                blue = (UInt16)((rcvData[4] << 8) + rcvData[5]);

                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                                error_code = ErrorCode.NOT_RESPONSE;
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Skipped on every early return, including the NOT_SETCOMMAND path that sets TOP.
            setToCEDIA();
        }

        #endregion

        #region White Balance Initial Value

        /// <summary>
        /// Packs bank, color and point into one index, bank × 16 + color × 4 + point, sent as at
        /// least two hex digits, with data as at least four. For bank 1, color 2, point 3 the index
        /// is 16 + 8 + 3 = 27, sent as "1B". Each combination gets its own index only while point
        /// and color stay in 0 through 3, and an index above FF gives three or more digits. Returns
        /// false and clears rcv_flag outside COMPATIBLE mode.
        /// </summary>
        private bool setZWI(int bank, int point, int color, int data)
        {
            if (lanController.GetCommandMode() == COMPATIBLE)
            {

                byte[] param1 = new byte[2];
                byte[] param2 = new byte[4];
                int adrs = 0;
                adrs = bank * 16 + color * 4 + point;

                string d1 = string.Format("{0,0:X2}", adrs);
                string d2 = string.Format("{0,0:X4}", data);
                param1 = Encoding.ASCII.GetBytes(d1);
                param2 = Encoding.ASCII.GetBytes(d2);

                // Both parameters are filled here, unlike setZAL, which sends one.
                ctrlCmd.cmd = whiteBalanceCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (Network_Library.CmdProc.TimeOutType)6000;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends one value through setZWI with the shared retry loop. As with the other writes,
        /// success needs rcv_status 1 and returnCode NORMAL, and status 0 sets process_type to
        /// CLOSE. The outcome is left in error_code and process_type.
        /// </summary>
        public void setWhiteBalanceInitialValue(int bank, int point, int color, int data)
        {

            setToCompatible();
            if (process_type != ProcessType.DO) return;
            // -1 makes a status left unchanged fall to NOT_RESPONSE in the switch below.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                    setZWI(bank, point, color, data)
                )
                {
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:
                            // Any returnCode other than NORMAL ends the loop as GET_ERRORCODE
                            // without a retry.
                            if (returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                error_code = ErrorCode.SUCCESS;
                            else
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached after a success, a GET_ERRORCODE or TIMEOUT stop, or TRIALNUM reconnecting
            // attempts.
            setToCEDIA();
        }

        #endregion

        #region get M2 Memory for ZEUS

        /// <summary>
        /// Reads a 256-byte block through getSE1 from one of 32 consecutive addresses chosen by
        /// num: num 1 gives 0x2ca0, num 11 gives 0x2caa and num 32 gives 0x2cbf. Any num outside 1
        /// through 32, including 0 and negatives, falls to the default and reads 0x2cbf like num
        /// 32. data stays null unless a status-0 reply of exactly 256 bytes arrives, so callers
        /// must check for null.
        /// </summary>
        public void getM2data_ZEUS(int num, out byte[] data)
        {

            data = null;
            UInt16 adrs;
            // Subtracting 1 makes each case label equal the offset added to 0x2ca0.
            switch (num - 1)
            {
                case 0:
                    adrs = 0x2ca0;
                    break;
                case 1:
                    adrs = 0x2ca1;
                    break;
                case 2:
                    adrs = 0x2ca2;
                    break;
                case 3:
                    adrs = 0x2ca3;
                    break;
                case 4:
                    adrs = 0x2ca4;
                    break;
                case 5:
                    adrs = 0x2ca5;
                    break;
                case 6:
                    adrs = 0x2ca6;
                    break;
                case 7:
                    adrs = 0x2ca7;
                    break;
                case 8:
                    adrs = 0x2ca8;
                    break;
                case 9:
                    adrs = 0x2ca9;
                    break;
                case 10:
                    adrs = 0x2caa;
                    break;
                case 11:
                    adrs = 0x2cab;
                    break;
                case 12:
                    adrs = 0x2cac;
                    break;
                case 13:
                    adrs = 0x2cad;
                    break;
                case 14:
                    adrs = 0x2cae;
                    break;
                case 15:
                    adrs = 0x2caf;
                    break;
                case 16:
                    adrs = 0x2cb0;
                    break;
                case 17:
                    adrs = 0x2cb1;
                    break;
                case 18:
                    adrs = 0x2cb2;
                    break;
                case 19:
                    adrs = 0x2cb3;
                    break;
                case 20:
                    adrs = 0x2cb4;
                    break;
                case 21:
                    adrs = 0x2cb5;
                    break;
                case 22:
                    adrs = 0x2cb6;
                    break;
                case 23:
                    adrs = 0x2cb7;
                    break;
                case 24:
                    adrs = 0x2cb8;
                    break;
                case 25:
                    adrs = 0x2cb9;
                    break;
                case 26:
                    adrs = 0x2cba;
                    break;
                case 27:
                    adrs = 0x2cbb;
                    break;
                case 28:
                    adrs = 0x2cbc;
                    break;
                case 29:
                    adrs = 0x2cbd;
                    break;
                case 30:
                    adrs = 0x2cbe;
                    break;
                case 31:
                    adrs = 0x2cbf;
                    break;
                default:
                    adrs = 0x2cbf;
                    break;
            }

            // The address is chosen before the mode switch, so an out-of-range num never stops the
            // read.
            setToCompatible();
            if (process_type != ProcessType.DO) return;
            // -1 makes a status left unchanged fall to NOT_RESPONSE in the switch below.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (
                   getSE1(adrs)
                )
                {
                    do
                        Thread.Sleep(10);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // Any other length counts as NOT_RESPONSE, which shuts down and
                            // reconnects before the next attempt.
                            if (256 == rcvLength)
                            {
                                // A new array is filled element by element, so data holds its own
                                // copy of the bytes, not rcvData itself.
                                data = new byte[256];
                                for (int j = 0; j < 256; j++)
                                    data[j] = rcvData[j];
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                                error_code = ErrorCode.NOT_RESPONSE;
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                if (error_code == ErrorCode.SUCCESS)
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    break;
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                            break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached on success, on a GET_ERRORCODE or TIMEOUT stop, or after TRIALNUM
            // reconnecting attempts.
            setToCEDIA();
        }
        #endregion
    }
}
