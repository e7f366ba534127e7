/*
 * Sends get and set requests for a few display settings in CEDIA command mode and turns each reply
 * into either an integer or a next step stored in process_type. Every public method follows one
 * pattern: switch to CEDIA, start timeout_timer, send one request through a helper, sleep-poll
 * until rcv_flag goes false, then map rcv_status to an ErrorCode. Replies are read from the shared
 * fields rcv_status, rcvData, rcvLength and returnCode. Every request is built in the single
 * shared ctrlCmd object, so overlapping calls would overwrite each other's request. Retryable
 * results use up to TRIALNUM passes, and a lost or silent connection triggers up to
 * CONNECT_TRIALNUM reconnects. Other outcomes return at once with TOP, CLOSE or RE_BOOT.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Network_Library;
using System.Timers;
using System.Threading;


namespace AppCtrl
{
    public partial class AppControl
    {
        /*** Set Command */
        private bool setDC(int status)
        {
            // Sends only while lanController reports CEDIA mode. In any other mode nothing is
            // sent, rcv_flag is cleared and false is returned, which setDynamicCtrlStatus maps to
            // NOT_SETCOMMAND and then ProcessType.TOP.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = DcCommand;
                byte[] param2 = new byte[1];
                // The status travels as uppercase hex text of at least one digit, one ASCII byte
                // per digit. For example 5 gives "5", 10 gives "A" and 255 gives "FF", while -1
                // gives "FFFFFFFF" because int hex formatting uses two's complement.
                String hexStatus = string.Format("{0,0:X1}", status);
                param2 = System.Text.Encoding.ASCII.GetBytes(hexStatus);
                // PmCommand is the command code and DcCommand the first parameter. ctrlCmd is one
                // shared object, so every request built in this class replaces the previous one.
                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                // receive_data_length is 0 because setDynamicCtrlStatus parses no reply data; it
                // reads only rcv_status and returnCode.
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                // rcv_flag is raised after the send to start the caller's wait. If it stayed
                // false, the caller's poll loop would stop after a single SN_NUM sleep and read
                // whatever rcv_status held.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        private bool setISHD(int status)
        {
            // Same build-and-send steps as setDC, but the command code is inputStatus and the
            // first parameter is hdStatus. Outside CEDIA mode it returns false without sending.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = hdStatus;
                byte[] param2 = new byte[1];
                // Example: status 1 is sent as "1" and status 12 as "C".
                String hexStatus = string.Format("{0,0:X1}", status);
                param2 = System.Text.Encoding.ASCII.GetBytes(hexStatus);
                // setISHL uses the same inputStatus code, so hdStatus in param1 is what tells the
                // two requests apart.
                ctrlCmd.cmd = inputStatus;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                // setHDR10PictureMode polls on this flag until it is cleared outside this method.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        private bool setISHL(int status)
        {
            // Identical to setISHD apart from using hlStatus as the first parameter.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                byte[] param1 = hlStatus;
                byte[] param2 = new byte[1];
                // A status of 16 or more gives two or more digits (16 gives "10"), so param2 is
                // not limited to one byte.
                String hexStatus = string.Format("{0,0:X1}", status);
                param2 = System.Text.Encoding.ASCII.GetBytes(hexStatus);
                ctrlCmd.cmd = inputStatus;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }

        /*** Get Command */
        public void getDynamicCtrlStatus(out Int32 status)
        {
            // status starts at 0 and is written only from a 0x00 reply, so after any failure it
            // still reads 0. process_type set to DO is what marks a real value.
            status = 0;
            // The mode is switched to CEDIA first because the request helpers send nothing in any
            // other mode.
            setToCEDIA();
            // rcv_status is reset once, before the loop. A -1 still present after the wait lands
            // in the default branch as NOT_RESPONSE, while later passes start from the value the
            // previous reply left.
            rcv_status = -1;
            // Each pass sends one request. If all TRIALNUM passes end in a retryable result, the
            // loop runs out and the method returns with status 0 and process_type unchanged from
            // before the call.
            for (var i = 0; i < TRIALNUM; i++)
            {
                // The timer runs from before the send until after the wait, and both branches
                // below stop it, so each pass leaves it stopped.
                timeout_timer.Start();
                // The 100 ms pause comes before every send, retries included.
                Thread.Sleep(100);
                // A true result leads into the wait for a reply; false skips the wait and counts
                // as NOT_SETCOMMAND.
                if (getDC())
                {
                    // Start waiting respnse status//
                    do
                    {
                        // The loop has no count of its own. It sleeps in SN_NUM steps until
                        // rcv_flag is cleared outside this method, and the calling thread is
                        // blocked the whole time.
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        // Guarded by Enabled so Stop is called only on a timer that is still
                        // running.
                        timeout_timer.Stop();
                    }

                    // For a get, 0x00 means reply bytes are waiting in rcvData. 0x01, 0x02 and
                    // 0x03 become GET_ERRORCODE, TIMEOUT and DISCONNECT, and any other value, -1
                    // included, becomes NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0x00:
                            {
                                // Only the first rcvLength bytes of the shared rcvData buffer
                                // belong to this reply, so they are copied out before decoding.
                                byte[] rcvByteData = new byte[rcvLength];
                                for (var k = 0; k < rcvLength; k++)
                                {
                                    rcvByteData[k] = rcvData[k];
                                }

                                String strTemp = System.Text.Encoding.ASCII.GetString(rcvByteData);
                                int rcvInt;
                                // The reply is read as bare hex, since AllowHexSpecifier accepts
                                // no 0x prefix and no surrounding whitespace. So "1F" gives 31 and
                                // "FFFFFFFF" gives -1, while empty text, non-hex characters or
                                // more than eight significant digits fail.
                                if (!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out rcvInt))
                                {
                                    // A reply that fails to parse is reported as 0, and the
                                    // attempt still counts as SUCCESS.
                                    rcvInt = 0;
                                }

                                status = rcvInt;
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 0x01:
                            // GET_ERRORCODE leads to another pass on the same connection.
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            // DISCONNECT leads to reconnecting without shutting the link down
                            // first.
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            // Anything unrecognised leads to a shutdown followed by a reconnect.
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // No request went out, so there is no reply to wait for; the call then returns
                    // with ProcessType.TOP.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting i to TRIALNUM and continuing leaves the loop, because the loop
                    // increment then pushes i past the bound.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                // These two codes retry without touching the network, and each retry still uses up
                // one of the TRIALNUM passes.
                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Tries initNetwork up to CONNECT_TRIALNUM times, waiting WAIT_TIME after
                        // each try, and stops early once okNetWork is true. If CONNECT_TRIALNUM
                        // were 3 and every try failed, this would block for 3 × WAIT_TIME before
                        // returning RE_BOOT.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    // Only a failed reconnect ends the call, with RE_BOOT. After a good reconnect
                    // the request is resent on the next pass, which counts against TRIALNUM.
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Unlike the DISCONNECT path, the link is shut down and followed by a
                    // WAIT_TIME pause before the same reconnect loop runs.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A request that could not be sent ends the call with TOP instead of another
                    // pass.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void getHDR10PictureMode(out Int32 status)
        {
            // Same retry and recovery flow as getDynamicCtrlStatus; only the request helper,
            // getISHD, differs. status again stays 0 unless a 0x00 reply arrives.
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // A false result from getISHD skips the wait and ends the call with TOP.
                if (getISHD())
                {
                    // Start waiting respnse status//
                    do
                    {
                        // The wait ends only when rcv_flag is cleared outside this method, and
                        // timeout_timer keeps running meanwhile.
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0x00:
                            {
                                // rcvLength sets how many bytes are read. A length of 0 yields an
                                // empty string, which fails to parse and gives 0.
                                byte[] rcvByteData = new byte[rcvLength];
                                for (var k = 0; k < rcvLength; k++)
                                {
                                    rcvByteData[k] = rcvData[k];
                                }

                                String strTemp = System.Text.Encoding.ASCII.GetString(rcvByteData);
                                int rcvInt;
                                // Example: a reply "0A" parses to 10, while "0x0A" or " 0A" fails
                                // and gives 0.
                                if (!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out rcvInt))
                                {
                                    rcvInt = 0;
                                }

                                status = rcvInt;
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 0x01:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // Ends the loop after the first parsed reply, with process_type DO marking
                    // success for the caller.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // Retried on the next pass without reconnecting.
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Reconnects in CEDIA mode, matching the setToCEDIA call made before the
                        // loop.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // shutDownNetwork runs before reconnecting here, which the DISCONNECT path
                    // does not do.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // TOP is the result when getISHD could not send.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void getHLGPictureMode(out Int32 status)
        {
            // Same flow as getHDR10PictureMode, with getISHL as the request helper.
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // false here means nothing was sent, so the wait below is skipped.
                if (getISHL())
                {
                    // Start waiting respnse status//
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0x00:
                            {
                                byte[] rcvByteData = new byte[rcvLength];
                                for (var k = 0; k < rcvLength; k++)
                                {
                                    rcvByteData[k] = rcvData[k];
                                }

                                String strTemp = System.Text.Encoding.ASCII.GetString(rcvByteData);
                                int rcvInt;
                                // Values are read as hex, so a reply "10" yields 16, not 10.
                                if (!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out rcvInt))
                                {
                                    rcvInt = 0;
                                }

                                // status is written only on this path. Every other outcome leaves
                                // the 0 set at entry.
                                status = rcvInt;
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 0x01:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // The first parsed reply stops further passes.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // No reconnect happens for these codes; the same request is simply sent again.
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // The loop breaks at the first try that leaves okNetWork true.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        // Reached only when every reconnect try left okNetWork false.
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A refused request returns at once rather than using the remaining passes.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void getHDRInfo(out Int32 status)
        {
            // Same flow as the other getters, with getIFHR as the request helper. No matching set
            // method appears here.
            status = 0;
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // false from getIFHR counts as NOT_SETCOMMAND and ends the call with TOP.
                if (getIFHR())
                {
                    // Start waiting respnse status//
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0x00:
                            {
                                byte[] rcvByteData = new byte[rcvLength];
                                for (var k = 0; k < rcvLength; k++)
                                {
                                    rcvByteData[k] = rcvData[k];
                                }

                                String strTemp = System.Text.Encoding.ASCII.GetString(rcvByteData);
                                int rcvInt;
                                // The reply is parsed as hex, the same as in the other getters,
                                // with failure giving 0.
                                if (!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out rcvInt))
                                {
                                    rcvInt = 0;
                                }

                                status = rcvInt;
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 0x01:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // A successful pass sets DO and leaves the loop.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        // RE_BOOT results only when all CONNECT_TRIALNUM reconnects leave
                        // okNetWork false.
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // The connection is closed before reconnecting when the reply code is
                    // unrecognised.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void getMaxCll(out Int32 value)
        {
            // Returns its number through value rather than status but otherwise follows the same
            // flow, with getIFMC as the request helper.
            value = 0;
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // getIFMC failing to send ends the call with TOP.
                if (getIFMC())
                {
                    // Start waiting respnse status//
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0x00:
                            {
                                byte[] rcvByteData = new byte[rcvLength];
                                for (var k = 0; k < rcvLength; k++)
                                {
                                    rcvByteData[k] = rcvData[k];
                                }

                                String strTemp = System.Text.Encoding.ASCII.GetString(rcvByteData);
                                int rcvInt;
                                // The result must fit in an int, so up to eight hex digits are
                                // accepted. For example "FFFF" gives 65535 and "7FFFFFFF" gives
                                // 2147483647.
                                if (!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out rcvInt))
                                {
                                    rcvInt = 0;
                                }

                                value = rcvInt;
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 0x01:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // The first parsed reply ends the loop with process_type DO.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Each reconnect try is followed by WAIT_TIME, including the one that
                        // succeeds.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // The link is shut down before reconnecting.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A refused request returns with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void getMaxFall(out Int32 value)
        {
            // Same as getMaxCll, with getIFMF as the request helper.
            value = 0;
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(100);
                // A false result skips the wait and leads to TOP.
                if (getIFMF())
                {
                    // Start waiting respnse status//
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0x00:
                            {
                                byte[] rcvByteData = new byte[rcvLength];
                                for (var k = 0; k < rcvLength; k++)
                                {
                                    rcvByteData[k] = rcvData[k];
                                }

                                String strTemp = System.Text.Encoding.ASCII.GetString(rcvByteData);
                                int rcvInt;
                                // A parse failure gives 0 and still counts as SUCCESS.
                                if (!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out rcvInt))
                                {
                                    rcvInt = 0;
                                }

                                // value is overwritten only here; if every pass fails it stays 0.
                                value = rcvInt;
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 0x01:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // Success stops any remaining passes.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    // After a good reconnect the request is sent again on the next pass.
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // The network is shut down and restarted when no known reply code arrived.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A refused send returns with TOP instead of retrying.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }



        /* Set command */
        public void setDynamicCtrlStatus(int status)
        {
            // Sends status through setDC and retries up to TRIALNUM times. It returns nothing, so
            // the caller sees the outcome through process_type and error_code.
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                // Set requests pause WAIT_TIME_CMP before each send instead of the fixed 100 ms
                // the getters use.
                Thread.Sleep(WAIT_TIME_CMP);
                // setDC formats status as hex and returns false outside CEDIA mode, which leads to
                // NOT_SETCOMMAND and TOP.
                if (setDC(status))
                {
                    // Start waiting respnse status//
                    do
                    {
                        // Polls in SN_NUM steps until rcv_flag is cleared outside this method.
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    // For a set, success is rcv_status 0x01 together with returnCode comparing
                    // equal to ErrorParam.NORMAL.
                    switch (rcv_status)
                    {
                        case 0x00:
                            // A 0x00 reply is not success for a set. It becomes NULL, and the call
                            // then ends with ProcessType.CLOSE.
                            error_code = ErrorCode.NULL;
                            break;
                        case 0x01:
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                // 0x01 with any other returnCode is retried on the next pass as
                                // GET_ERRORCODE.
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // Leaves the loop after the first accepted reply, with process_type DO.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Reconnects in CEDIA mode up to CONNECT_TRIALNUM times, stopping early
                        // once okNetWork is true.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Shuts the link down before reconnecting, unlike the DISCONNECT path.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    // Reached after a 0x00 reply, and no retry follows.
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // setDC refused to send, so the call returns with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void setHDR10PictureMode(int status)
        {
            // Same flow as setDynamicCtrlStatus, sending through setISHD.
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                // The WAIT_TIME_CMP pause comes before every send, retries included.
                Thread.Sleep(WAIT_TIME_CMP);
                // setISHD returns false outside CEDIA mode, which leads to TOP.
                if (setISHD(status))
                {
                    // Start waiting respnse status//
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    switch (rcv_status)
                    {
                        case 0x00:
                            // As with setDynamicCtrlStatus, 0x00 becomes NULL and ends the call
                            // with CLOSE.
                            error_code = ErrorCode.NULL;
                            break;
                        case 0x01:
                            // Success needs returnCode to compare equal to ErrorParam.NORMAL; any
                            // other value is retried.
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // An accepted reply stops further passes.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // If every attempt fails, the call ends with RE_BOOT.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        // WAIT_TIME is spent after every initNetwork try, including the one that
                        // succeeds.
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // The link is shut down first when no known reply code arrived.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    // A 0x00 reply ends the call with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A refused send ends the call with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }

        public void setHLGPictureMode(int status)
        {
            // Same flow as setHDR10PictureMode, sending through setISHL; both build their request
            // in the shared ctrlCmd.
            setToCEDIA();
            rcv_status = -1;
            for (var i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // setISHL sends the status as hex text with hlStatus as the first parameter.
                if (setISHL(status))
                {
                    // Start waiting respnse status//
                    do
                    {
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);

                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    // Set replies are mapped here: 0x00 becomes NULL, and 0x01 is success only
                    // with a NORMAL returnCode.
                    switch (rcv_status)
                    {
                        case 0x00:
                            error_code = ErrorCode.NULL;
                            break;
                        case 0x01:
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 0x02:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 0x03:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // Reset Time out timer//
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)
                {
                    // Success sets DO and stops the loop.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                    continue;
                }

                if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    continue;
                }

                if (error_code == ErrorCode.DISCONNECT)
                {
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // If every attempt fails, the call ends with RE_BOOT.
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        // The loop breaks as soon as okNetWork is true.
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Shutdown and a WAIT_TIME pause come before the reconnect loop.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    /* Connect network */
                    for (var j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.CEDIA);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true) break;
                    }
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                    continue;
                }

                if (error_code == ErrorCode.NULL)
                {
                    // The call ends with CLOSE after a 0x00 reply.
                    process_type = ProcessType.CLOSE;
                    return;
                }

                if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A refused send ends the call with TOP.
                    process_type = ProcessType.TOP;
                    return;
                }
                process_type = ProcessType.CLOSE;
                return;
            }
        }
    }
}
