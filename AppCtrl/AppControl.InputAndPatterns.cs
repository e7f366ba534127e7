/*
 * Queries and sets values on a projector through a networked command channel, with one retry loop
 * pattern repeated in each method. A method switches to compatible mode, sends one command, and
 * sleeps until the receive side clears rcv_flag. It then maps rcv_status (0 to 3, anything else)
 * to an ErrorCode. On success the loop stops. On a device error or a timeout it retries. On a
 * disconnect or no response it reconnects, and if that fails it sets process_type to RE_BOOT. The
 * shared field process_type tells both these methods and their callers whether to go on: each step
 * is taken only while it stays DO.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AppCtrl
{
	public partial class AppControl
	{
        /// <summary>
        /// Reads the current input code from the device and stores its category in source_type,
        /// then returns to CEDIA mode unless a failure sets process_type to RE_BOOT, TOP or CLOSE
        /// and returns early.
        /// </summary>
        public void getInputType()
		{
			setToCompatible();

			// setToCompatible reports failure through process_type, so nothing is sent unless it
			// is still DO.
			if (process_type != ProcessType.DO)
				return;

			Program.mainCtrl.sendN_Comp();

			// Reset once before the loop, so a status that no reply overwrites falls into the
			// default branch and becomes NOT_RESPONSE.
			rcv_status = -1;
			for (int i = 0; i < TRIALNUM; i++)
			{
				// The timer is started before each send and stopped after the reply, so each trial
				// gets its own timeout window.
				timeout_timer.Start();

				Thread.Sleep(WAIT_TIME_CMP);

				if (getZ05())
				{
					// Always sleeps at least once for SN_NUM ms, then keeps polling until the
					// receive side clears rcv_flag; there is no upper bound here other than that
					// flag.
					do
						Thread.Sleep(SN_NUM);
					while (rcv_flag);

					// The timer may already have stopped, so it is stopped only when still
					// enabled.
					if (timeout_timer.Enabled)
						timeout_timer.Stop();

					switch (rcv_status)
					{
						case 0:
							// Copies exactly rcvLength bytes out of the shared receive buffer
							// before decoding, so later receives cannot change the value being
							// matched.
							byte[] tmp_info = new byte[rcvLength];
							for (int k = 0; k < rcvLength; k++)
								tmp_info[k] = rcvData[k];

							// The reply is matched as ASCII text; for example a reply that reads
							// "5C" lands in the 2D24 group below.
							string tmp_input = Encoding.ASCII.GetString(tmp_info, 0, rcvLength);
							// Each code maps to exactly one SourceType. Any reply not listed,
							// including one of a different length, goes to the default branch and
							// becomes NOSIG.
							switch (tmp_input)
							{
								// Default 2D60
								case "00":
								case "02":
								case "04":
								case "05":
								case "06":
								case "08":
								case "10":
								case "F0":
								case "20":
								case "21":
								case "22":
								case "23":
								case "24":
								case "25":
								case "27":
								case "28":
								case "29":
								case "2A":
								case "2B":
								case "2C":
								case "80":
								case "82":
								case "84":
								case "85":
								case "86":
								case "88":
								case "90":
								case "A0":
								case "A1":
								case "A2":
								case "A3":
								case "A4":
								case "A5":
								case "A7":
								case "A8":
								case "5D":
								case "62":
								case "64":
									source_type = SourceType._2D60Hz;
									break;

								// Default 2D24
								case "0A":
								case "0B":
								case "11":
								case "12":
								case "8A":
								case "8B":
								case "91":
								case "92":
								case "5C":
								case "60":
								case "61":
								case "63":
									source_type = SourceType._2D24Hz;
									break;

								// Default 2D4K60
								case "52":
								case "54":
								case "57":
								case "59":
								case "5B":
									source_type = SourceType._2D4K60Hz;
									break;

								// Default 2D4K24
								case "50":
								case "51":
								case "53":
								case "55":
								case "56":
								case "58":
								case "5A":
									source_type = SourceType._2D4K24Hz;
									break;

								// Default OTHER
								case "1A":
								case "1B":
								case "1D":
								case "1E":
								case "30":
								case "31":
								case "32":
								case "34":
								case "35":
								case "36":
								case "40":
								case "41":
								case "42":
								case "9A":
								case "9B":
								case "9D":
								case "9E":
								case "B0":
								case "B1":
								case "B2":
								case "B4":
								case "B5":
								case "B6":
								case "C0":
								case "C1":
								case "C2":
									source_type = SourceType._OTHER;
									break;

								// Default 3D24
								case "1C":
								case "9C":
									// flagA decides whether these codes count as 3D24; without it
									// they are treated as _OTHER.
									if (flagA)
										source_type = SourceType._3D24Hz;
									else
										source_type = SourceType._OTHER;
									break;

								// Default 3D60
								case "33":
								case "B3":
									// Same rule as above: flagA decides between _3D60Hz and
									// _OTHER.
									if (flagA)
										source_type = SourceType._3D60Hz;
									else
										source_type = SourceType._OTHER;
									break;

								case "FF":
									// "FF" is read as a 2D60 signal only for these four projector
									// types; every other type treats it as no signal.
									if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
										Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
										Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
										Program.mainCtrl.PJ_Type == ProjectorType.NX5)
										source_type = SourceType._2D60Hz;
									else
										source_type = SourceType.NOSIG;
									break;

								// Default NOSIG
								case "FE":
									source_type = SourceType.NOSIG;
									break;
								default:
									source_type = SourceType.NOSIG;
									break;
							}
							// Any decoded reply counts as SUCCESS, even when the code maps to
							// NOSIG.
							error_code = ErrorCode.SUCCESS;
							break;

						case 1:
							// Every failing status clears enableInput; the success path leaves it
							// unchanged.
							enableInput = false;
							error_code = ErrorCode.GET_ERRORCODE;
							break;

						case 2:
							enableInput = false;
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3:
							enableInput = false;
							error_code = ErrorCode.DISCONNECT;
							break;

						default:
							enableInput = false;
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

				// The error code decides the next step. SUCCESS ends the loop, GET_ERRORCODE and
				// TIMEOUT try again, DISCONNECT and NOT_RESPONSE reconnect and then try again, and
				// the rest set process_type and return.
				switch (error_code)
				{
					case ErrorCode.SUCCESS:
						// Setting i to TRIALNUM makes this iteration the last, so the method falls
						// through to setToCEDIA.
						i = TRIALNUM;
						process_type = ProcessType.DO;
						break;

					// A device error or a timeout starts the next trial. If every trial ends this
					// way, the loop runs out, process_type stays DO and the method still reaches
					// setToCEDIA with the last error in error_code.
					case ErrorCode.GET_ERRORCODE:
						break;

					case ErrorCode.TIMEOUT:
						break;

					case ErrorCode.DISCONNECT:
						// Makes up to CONNECT_TRIALNUM reconnect attempts in compatible mode,
						// waiting WAIT_TIME after each before checking okNetWork. The first
						// success ends the loop and the command is sent again on the next trial.
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

							Thread.Sleep(WAIT_TIME);

							if (okNetWork)
							{
								break;
							}
						}

						if (!okNetWork)
						{
							// The reconnect failed: process_type becomes RE_BOOT and the method
							// returns without restoring CEDIA mode.
							process_type = ProcessType.RE_BOOT;
							return;
						}

						break;

					case ErrorCode.NOT_RESPONSE:
						// Unlike DISCONNECT, the connection is shut down and left idle for
						// WAIT_TIME before the same reconnect attempts.
						shutDownNetwork();

						Thread.Sleep(WAIT_TIME);

						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

							Thread.Sleep(WAIT_TIME);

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

					// The command could not be sent at all, so no retry is made; process_type
					// becomes TOP.
					case ErrorCode.NOT_SETCOMMAND:
						process_type = ProcessType.TOP;
						return;

					default:
						process_type = ProcessType.CLOSE;
						return;
				}
			}

			// Reached after success, after all trials were used up, or after a reconnect on the
			// last trial.
			setToCEDIA();
		}

		/// <summary>
		/// Fetches the raw gamma calibration bytes into adjParam.gammaCalibResult using the same
		/// retry and reconnect loop. It sends no sendN_Comp beforehand and does not switch back to
		/// CEDIA mode at the end.
		/// </summary>
		public void getGammaCalibResult() 
		{
            setToCompatible();

            if (process_type != ProcessType.DO)
                return;

            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);

                if (getCTM())
                {
                    do
                        Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            // Copies the reply into a new array, so adjParam keeps its own copy of
                            // the receive buffer. When no status-0 reply arrives, the previous
                            // result is left in place.
                            byte[] results = new byte[rcvLength];
                            for (int k = 0; k < rcvLength; k++)
                                results[k] = rcvData[k];

                            adjParam.gammaCalibResult = results;
                            error_code = ErrorCode.SUCCESS;
                            break;

                        // Unlike getInputType, failures here leave enableInput unchanged.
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

                // Same dispatch as in getInputType: retry on a device error or timeout, reconnect
                // on a disconnect or no response, and stop on the remaining codes.
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                        break;

                    case ErrorCode.GET_ERRORCODE:
                        break;

                    case ErrorCode.TIMEOUT:
                        break;

                    case ErrorCode.DISCONNECT:
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

                            Thread.Sleep(WAIT_TIME);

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
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

                            Thread.Sleep(WAIT_TIME);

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
		}

        /// <summary>
        /// Turns the internal test pattern on (param not 0) or off (param 0). For the ZEUS_Z1 and
        /// NX types it hands off to setTestPatternZeus. For the other types it sends one set
        /// command and, on an acknowledged reply, records the new state in onReonInternalPattern.
        /// </summary>
        public void setTestPattern(int param)
        {
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                setTestPatternZeus(param);
                return;
            }

            setToCompatible();

            if (process_type != ProcessType.DO)
                return;

            Program.mainCtrl.sendN_Comp();
            
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);

                bool sn;

                // Chooses the command by projector type: setUserEntryDataCommand for X75, and
                // setUserEditFlagCommand for the listed types. Any type not listed gets sn false,
                // which becomes NOT_SETCOMMAND and sets process_type to TOP.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                    sn = setUserEntryDataCommand(param);
                else if (Program.mainCtrl.PJ_Type == ProjectorType.X700 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.X500 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.X750 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.X550 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                         Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                    sn = setUserEditFlagCommand(param);
                else
                    sn = false;

                if (sn)
                {
                    do
                        Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        // For a set command a status-0 reply maps to NULL, which sets process_type
                        // to CLOSE and returns.
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:
                            // Status 1 counts as success only when returnCode equals NORMAL; any
                            // other return code is retried as GET_ERRORCODE.
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                // The flag follows param, so any non-zero value (1, 5, and so on)
                                // records the pattern as on.
                                if (param != 0)
                                {
                                    onReonInternalPattern = true;
                                    error_code = ErrorCode.SUCCESS;
                                }
                                else
                                {
                                    onReonInternalPattern = false;
                                    error_code = ErrorCode.SUCCESS;
                                }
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
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                        break;

                    case ErrorCode.GET_ERRORCODE:
                        break;

                    case ErrorCode.TIMEOUT:
                        break;

                    case ErrorCode.DISCONNECT:
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

                            Thread.Sleep(WAIT_TIME);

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
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

                            Thread.Sleep(WAIT_TIME);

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

            setToCEDIA();
        }

        /// <summary>
        /// Shows or hides the pattern with the SAX pattern commands. The value of a non-zero param
        /// is not used; the pattern number comes from source_type, as last stored, for example by
        /// getInputType.
        /// </summary>
        public void setTestPatternZeus(int param)
        {
            // Turning off sends only pattern 0 and does not change modes. onReonInternalPattern is
            // cleared only if that step leaves process_type at DO.
            if (param == 0)
            {
                setSaxPattern(0, false);

                if (process_type != ProcessType.DO)
                    return;

                onReonInternalPattern = false;
                return;
            }

            // All four 2D source types use pattern 1 with the flag true. For example, a
            // source_type of _3D60Hz selects pattern 5, and NOSIG or _OTHER use pattern 1 with the
            // flag false.
            if (source_type == SourceType._2D60Hz || source_type == SourceType._2D24Hz ||
                source_type == SourceType._2D4K60Hz || source_type == SourceType._2D4K24Hz)
            {
                setSaxPattern(1, true);
                }
            else if (source_type == SourceType._3D24Hz)
            {
                setSaxPattern(3, true);
            }
            else if (source_type == SourceType._3D60Hz)
            {
                setSaxPattern(5, true);
            }
            else
            {
                setSaxPattern(1, false);
            }

            if (process_type != ProcessType.DO)
                return;

            // Waits 100 ms after the pattern command before switching to compatible mode for the
            // level command.
            Thread.Sleep(100);
            setToCompatible();

            if (process_type != ProcessType.DO)
                return;

            // Sets all three level values to 4095, the largest value that fits in 12 bits.
            setSaxPatternLevel(4095, 4095, 4095);

            if (process_type != ProcessType.DO)
                return;

            // The pattern is marked as on only after both the pattern and level steps have kept
            // process_type at DO; CEDIA mode is restored only on that path.
            onReonInternalPattern = true;
            setToCEDIA();
        }

        /// <summary>
        /// Sends the on/off value sw with setZ3E, using the same retry and reconnect loop. Success
        /// requires a status-1 reply whose returnCode equals NORMAL.
        /// </summary>
        public void setCMSM2Copy(bool sw)
        {
            setToCompatible();

            if (process_type != ProcessType.DO)
                return;

            Program.mainCtrl.sendN_Comp();

            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();

                Thread.Sleep(WAIT_TIME_CMP);

                if (setZ3E(sw))
                {
                    do
                        Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        // Status 0 is not accepted as an acknowledgement here; it maps to NULL,
                        // which sets process_type to CLOSE and returns.
                        case 0:
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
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
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Same dispatch as the other setters; only SUCCESS reaches setToCEDIA by ending
                // the loop early.
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                        break;

                    case ErrorCode.GET_ERRORCODE:
                        break;

                    case ErrorCode.TIMEOUT:
                        break;

                    case ErrorCode.DISCONNECT:
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

                            Thread.Sleep(WAIT_TIME);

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
                        shutDownNetwork();

                        Thread.Sleep(WAIT_TIME);

                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);

                            Thread.Sleep(WAIT_TIME);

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

            setToCEDIA();
        }

        /// <summary>
        /// Refreshes the picture adjustment values in adjParam. It clears them first, then reads
        /// each group in turn through the byte overload and stops at the first step that leaves
        /// process_type other than DO.
        /// </summary>
        public void getPctAdjParam()
        {
            // Cleared up front, so any value that a failed or skipped read never refills stays
            // null (or 0 for ldCurrent) rather than holding a stale value.
            adjParam.pictureMode = null;
            adjParam.colorProfile = null;
            adjParam.colorTemp = null;
            adjParam.gamma = null;
            adjParam.cmdrive = null;
            adjParam.lensAperture = null;
            adjParam.lampPower = null;
            adjParam.lowLatency = null;
            adjParam.ldCurrent = 0;
            adjParam.contentType = null;

            // Unlike the other methods, this one starts in CEDIA mode rather than compatible mode.
            setToCEDIA();

            // Get LowLatency
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                // Only the ZEUS_Z1 and NX types read the low-latency status; for the other types
                // adjParam.lowLatency stays null.
                getLowLatencyStatus();

                if (process_type != ProcessType.DO)
                    return;
            }

            // Reads adjustment types 0 through 6 in order and returns as soon as one read changes
            // process_type.
            for (byte adjType = 0; adjType < 7; adjType++)
            {
                getPctAdjParam(adjType);

                if (process_type != ProcessType.DO)
                    return;
            }

            // Types 7 and 8 are read after the loop. process_type after the final read is not
            // checked here, so the caller must check it.
            getPctAdjParam(7);

            if (process_type != ProcessType.DO)
                return;

            getPctAdjParam(8);
        }
	}
}
