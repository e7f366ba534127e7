/*
 * Queries a projector over the LAN link for its command mode, model name and type, firmware
 * version, test pattern state, input enable state and eco mode, and stores each answer in fields
 * of AppControl. Every method here runs the same exchange: reset rcv_status, then for up to
 * TRIALNUM trials start timeout_timer, pause, send one command, sleep until rcv_flag clears, stop
 * the timer and map rcv_status to an ErrorCode. That ErrorCode drives a shared recovery block.
 * Success sets process_type to DO and ends the loop, GET_ERRORCODE and TIMEOUT retry, DISCONNECT
 * and NOT_RESPONSE rebuild the network before retrying, and any other code sets process_type to
 * CLOSE or TOP and returns. Callers read process_type for the outcome; getModelType and
 * getModelName first call setToCompatible, require DO, and end with setToCEDIA.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using Network_Library;
using FileIO_Library;

namespace AppCtrl
{
	public partial class AppControl
	{
		/* ============================ for CEDIA ==================================== */
		public void setToCEDIA()
		{
			// rcv_status is set to -1 once, before the loop, not before each trial, so the switch
			// reads whatever value the receive side last stored. A value still at -1 falls to the
			// default branch as NOT_RESPONSE.
			rcv_status = -1;

			// A success sets num to TRIALNUM, so the increment makes the condition fail and no
			// further trial runs. If every trial ends in GET_ERRORCODE or TIMEOUT, the loop simply
			// runs out and process_type keeps the value it had before this call.
			for(int num = 0; num < TRIALNUM; num++)
			{
				// The timer runs from here, so the WAIT_TIME_CMP pause below falls inside whatever
				// interval it measures.
				timeout_timer.Start();

				System.Threading.Thread.Sleep(WAIT_TIME_CMP);
				// The return value of setCEDIA is not checked here, unlike the query commands
				// further down. The outcome is judged afterwards from GetCommandMode and
				// rcv_status.
				setCEDIA();

				// The do-while sleeps at least one 300 ms step even when rcv_flag is already
				// false. It has no bound of its own and ends only when rcv_flag becomes false.
				do
					System.Threading.Thread.Sleep(300);
				while (rcv_flag);

				// Stop is called only while the timer is still enabled, so the next trial's Start
				// begins from a stopped timer.
				if (timeout_timer.Enabled)
					timeout_timer.Stop();

				// A confirmed CEDIA command mode counts as success whatever rcv_status holds. The
				// receive status is mapped only when the mode check fails.
				if (lanController.GetCommandMode() == CEDIA)
					error_code = ErrorCode.SUCCESS;
				else
				{
					// Unlike the query methods below, status 0 maps to NULL here rather than to a
					// decoded reply. Status 1 is success only with a NORMAL return code, 2 is
					// TIMEOUT, 3 is DISCONNECT, and anything else, including -1, is NOT_RESPONSE.
					switch (rcv_status)
					{
						case 0 :
							error_code = ErrorCode.NULL;
							break;

						case 1 :
							// CompareTo returning 0 means returnCode equals ErrorParam.NORMAL; any
							// other return code is reported as GET_ERRORCODE and retried.
							if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
								error_code = ErrorCode.SUCCESS;
							else
								error_code = ErrorCode.GET_ERRORCODE;
							break;

						case 2 :
							error_code = ErrorCode.TIMEOUT;
							break;

						case 3 :
							error_code = ErrorCode.DISCONNECT;
							break;

						default :
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}

				/* ------------ for Error Management --------------- */
				if (error_code == ErrorCode.SUCCESS)
				{
					// Forces the for loop to end after this pass.
					num = TRIALNUM;
					// DO tells the caller the mode change went through and the next step may run.
					process_type = ProcessType.DO;
				}
				else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
				{
				}
				else if (error_code == ErrorCode.DISCONNECT)
				{
					// GET_ERRORCODE and TIMEOUT fall through the empty branch above, so the next
					// trial just resends. After a DISCONNECT, the connection is rebuilt in CEDIA
					// command mode up to CONNECT_TRIALNUM times, waiting WAIT_TIME after each
					// initNetwork and stopping as soon as okNetWork is true. The outer loop then
					// uses its next trial.
					for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
					{
						this.initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);

						if (okNetWork)
							break;
					}

					// If no reconnect attempt set okNetWork, RE_BOOT is reported and the method
					// returns at once, dropping any trials left.
					if (!okNetWork)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE)
				{
					// NOT_RESPONSE differs from DISCONNECT only in first shutting the network down
					// and waiting WAIT_TIME before the same reconnect loop.
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);

					for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
					{
						// Reconnects in CEDIA command mode, as in the DISCONNECT branch.
						this.initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);

						if (okNetWork)
							break;
					}

					// Same outcome as a failed reconnect after DISCONNECT: RE_BOOT and an
					// immediate return.
					if (!okNetWork)
					{
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else
				{
					// Any remaining code ends the method. NOT_SETCOMMAND maps to TOP and every
					// other code to CLOSE. Of the codes set above in this method, only NULL can
					// reach this branch.
					if (error_code == ErrorCode.NULL)
						process_type = ProcessType.CLOSE;
					else if (error_code == ErrorCode.NOT_SETCOMMAND)
						process_type = ProcessType.TOP;
					else
						process_type = ProcessType.CLOSE;
					// Returning here also skips the remaining trials.
					return;
				}
			}
		}
        /* ============================ ProjectorType ==================================== */
        public void getModelType()
        {
            // Within this file okModelType becomes true only after a recognized model code. Once a
            // model is detected, later calls report DO at once without changing the mode or
            // sending anything.
            if (okModelType)
            {
                process_type = ProcessType.DO;
                return;
            }

            // setToCompatible must leave process_type as DO. Any other value is passed back to the
            // caller unchanged, and no query is sent.
            setToCompatible();
            if (process_type != ProcessType.DO)
                return;

            Program.mainCtrl.sendN_Comp();

            // Reset once before the loop, as in setToCEDIA; a value left at -1 maps to
            // NOT_RESPONSE.
            rcv_status = -1;

            for (int num = 0; num < TRIALNUM; num++)
            {
                timeout_timer.Start();

                // A WAIT_TIME_CMP pause comes before every send, with the timer already running.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // When getModelNameCommand returns false, the reply wait is skipped and the trial
                // is recorded as NOT_SETCOMMAND, which ends the method with TOP.
                if (getModelNameCommand())
                {
                    // Polls rcv_flag in SN_NUM millisecond steps and sleeps at least once.
                    do
                        System.Threading.Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // Here status 0 means a reply arrived and is decoded. Statuses 1, 2 and 3 and
                    // any other value map to GET_ERRORCODE, TIMEOUT, DISCONNECT and NOT_RESPONSE,
                    // and each of them clears okModelType.
                    switch (rcv_status)
                    {
                        case 0:
                        {
                            // Copies exactly rcvLength received bytes; the model code check below
                            // reads this copy.
                            byte[] data = new byte[rcvLength];

                            for (int j = 0; j < rcvLength; j++)
                            {
                                data[j] = rcvData[j];
                            }
                            /* ---- save model name ---- */
                            modelName = new byte[NAME_LENGTH];
                            // The stored name is always NAME_LENGTH bytes long. Shorter replies
                            // are padded with 0x20, the ASCII space. For example, with a
                            // NAME_LENGTH of 10 and a 6 byte reply, bytes 0 to 5 are copied and
                            // bytes 6 to 9 become spaces.
                            if (rcvLength <= NAME_LENGTH)
                            {
                                for (int j = 0; j < NAME_LENGTH; j++)
                                {
                                    if (j < rcvLength)
                                    {
                                        modelName[j] = rcvData[j];
                                    }
                                    else
                                    {
                                        modelName[j] = 0x20;
                                    }
                                }
                            }
                            else
                            {
                                // rcvLength is greater than NAME_LENGTH on this path, so only the
                                // first NAME_LENGTH bytes are kept.
                                for (int j = 0; j < NAME_LENGTH; j++)
                                {
                                    modelName[j] = rcvData[j];
                                }
                            }
                            // The fixed-length name is stored in h_colorProf, h_calibData and
                            // h_calibLog.
                            h_colorProf.model_name = modelName;
                            h_calibData.model_name = modelName;
                            h_calibLog.model_name = modelName;

                            // Only the first four bytes of each model code and of the reply are
                            // compared. The reply needs at least four bytes, or GetString throws
                            // ArgumentOutOfRangeException.
                            string stringA1 = System.Text.Encoding.ASCII.GetString(ModelCodeB2A1, 0, 4);
                            string stringA2 = System.Text.Encoding.ASCII.GetString(ModelCodeB2A2, 0, 4);
                            string stringA3 = System.Text.Encoding.ASCII.GetString(ModelCodeB2A3, 0, 4);
                            string stringData = System.Text.Encoding.ASCII.GetString(data, 0, 4);

                            // CompareTo returning 0 is string equality. The codes are tried in the
                            // order NX9, NX7, NX5, and the first match wins.
                            if (stringData.CompareTo(stringA1) == 0)
                            {
                                okModelType = true;
                                this.PJ_Type = ProjectorType.NX9;
                            }
                            else if (stringData.CompareTo(stringA2) == 0)
                            {
                                okModelType = true;
                                this.PJ_Type = ProjectorType.NX7;
                            }
                            else if (stringData.CompareTo(stringA3) == 0)
                            {
                                okModelType = true;
                                this.PJ_Type = ProjectorType.NX5;
                            }
                            else
                            {
                                // An unrecognized code sets OTHER and leaves okModelType false, so
                                // the next call to this method queries the projector again.
                                okModelType = false;
                                this.PJ_Type = ProjectorType.OTHER;
                            }

                            // SUCCESS is reported even for OTHER, because the exchange itself
                            // worked; the loop stops and the name is kept.
                            error_code = ErrorCode.SUCCESS;
                            break;
                        }                           

                        case 1:
                            okModelType = false;
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            okModelType = false;
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            okModelType = false;
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        default:
                            okModelType = false;
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // The command was not sent, so the timer started for this trial is stopped
                    // here instead.
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;        //  This is NOT pj_error!!
                }
                /* ------------ for Error Management --------------- */
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forces the for loop to end after this pass, as in setToCEDIA.
                    num = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // The same reconnect loop as in setToCEDIA, in CEDIA command mode, up to
                    // CONNECT_TRIALNUM attempts.
                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    // A failed reconnect returns RE_BOOT and skips the closing setToCEDIA call.
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Shuts down and waits before reconnecting, for a projector that stopped
                    // responding.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    // A failed reconnect returns RE_BOOT here as well.
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else
                {
                    // NOT_SETCOMMAND gives TOP; NULL and any other code give CLOSE.
                    if (error_code == ErrorCode.NULL)
                        process_type = ProcessType.CLOSE;
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        process_type = ProcessType.TOP;
                    else
                        process_type = ProcessType.CLOSE;
                    // This return also skips the setToCEDIA call at the end of the method.
                    return;
                }
            }
            // Reached after a success or after every trial ended in GET_ERRORCODE or TIMEOUT.
            // setToCEDIA sets process_type on its own success or failure, so the caller sees the
            // result of that last step.
            setToCEDIA();
        }
        /* ============================ Get ModelName ==================================== */
        public void getModelName()
        {
            // Same opening as getModelType, but there is no okModelType shortcut, so the name is
            // always read again.
            setToCompatible();
            if (process_type != ProcessType.DO)
                return;

            Program.mainCtrl.sendN_Comp();

            // Reset once before the loop; a value left at -1 maps to NOT_RESPONSE.
            rcv_status = -1;

            for (int num = 0; num < TRIALNUM; num++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // A false return skips the reply wait and leads to NOT_SETCOMMAND and TOP.
                if (getModelNameCommand())
                {
                    do
                        System.Threading.Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // Status 0 decodes only the name. There is no model code check, so okModelType
                    // and PJ_Type stay as they were.
                    switch (rcv_status)
                    {
                        case 0:
                            /* ---- save model name ---- */
                            modelName = new byte[NAME_LENGTH];
                            // The same padding rule as in getModelType: pad with 0x20 up to
                            // NAME_LENGTH, or cut longer replies to NAME_LENGTH.
                            if (rcvLength <= NAME_LENGTH)
                            {
                                for (int j = 0; j < NAME_LENGTH; j++)
                                {
                                    if (j < rcvLength)
                                    {
                                        modelName[j] = rcvData[j];
                                    }
                                    else
                                    {
                                        modelName[j] = 0x20;
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < NAME_LENGTH; j++)
                                {
                                    modelName[j] = rcvData[j];
                                }
                            }
                            // The fixed-length name goes to the same three holders as in
                            // getModelType.
                            h_colorProf.model_name = modelName;
                            h_calibData.model_name = modelName;
                            h_calibLog.model_name = modelName;

                            // A stored name means success, and the loop ends below.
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

                    error_code = ErrorCode.NOT_SETCOMMAND;        //  This is NOT pj_error!!
                }
                /* ------------ for Error Management --------------- */
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forces the for loop to end after this pass.
                    num = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in CEDIA command mode after a DISCONNECT.
                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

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
                    // Shuts down and waits WAIT_TIME before reconnecting after NOT_RESPONSE.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else
                {
                    // NOT_SETCOMMAND gives TOP; any other code gives CLOSE, and the return skips
                    // setToCEDIA.
                    if (error_code == ErrorCode.NULL)
                        process_type = ProcessType.CLOSE;
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        process_type = ProcessType.TOP;
                    else
                        process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // As in getModelType, the closing setToCEDIA call decides the final process_type
            // whenever the method did not return early.
            setToCEDIA();
        }
        /* ============================ Get Version ==================================== */
        public void getVersion()
        {
            // No mode change happens here. The pause before each send is a fixed 100 ms rather
            // than WAIT_TIME_CMP.
            rcv_status = -1;

            for (int num = 0; num < TRIALNUM; num++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(100);

                // A false return from getSSV0 skips the wait and ends the method with TOP through
                // NOT_SETCOMMAND.
                if (getSSV0())
                {
                    do
                        System.Threading.Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // okVersionKai is cleared on every trial that got a reply, so it is true only
                    // when this trial's reply meets the K2 threshold.
                    okVersionKai = false;
                    switch (rcv_status)
                    {
                        case 0:
                            {
                                // Keeps only the ASCII digits 0x30 to 0x39, in order, and drops
                                // every other byte. For example, a reply of "1.05" gives "105",
                                // which is parsed as 105.
                                byte[] bufVersion = new byte[rcvLength];
                                int length = 0;
                                for (int i = 0; i < rcvLength; i++)
                                {
                                    if ((0x30 <= rcvData[i]) && (rcvData[i] <= 0x39))
                                    {
                                        bufVersion[length] = rcvData[i];
                                        length++;
                                    }
                                }
                                // The thresholds apply only when Program.mainCtrl.PJ_Type is NX9,
                                // NX7 or NX5. For other types, okVersion keeps its earlier value
                                // and the reply still counts as SUCCESS.
                                if ((Program.mainCtrl.PJ_Type == ProjectorType.NX9)
                                    || (Program.mainCtrl.PJ_Type == ProjectorType.NX7)
                                    || (Program.mainCtrl.PJ_Type == ProjectorType.NX5))
                                {
                                    // Each reference version is the first three bytes of its code
                                    // parsed as an integer. Int32.Parse throws FormatException if
                                    // the reply held no digits, since length is then 0.
                                    int Version = Int32.Parse(System.Text.Encoding.ASCII.GetString(VersionCodeV0, 0, 3));
                                    int ReceivedVersion = Int32.Parse(System.Text.Encoding.ASCII.GetString(bufVersion, 0, length));
                                    // The thresholds nest: okVersion needs at least V0, the
                                    // picture mode call needs at least Pm as well, and
                                    // okVersionKai needs at least K2 too. If the codes read 100,
                                    // 110 and 120, a reply of 115 sets okVersion, calls
                                    // getPicModeFAHDR, leaves okVersionKai false and skips
                                    // NotAutoTrans.
                                    if (Version <= ReceivedVersion)
                                    {
                                        okVersion = true;
                                        int Version2 = Int32.Parse(System.Text.Encoding.ASCII.GetString(VersionCodePm, 0, 3));
                                        if (Version2 <= ReceivedVersion)
                                        {
                                            int Version3 = Int32.Parse(System.Text.Encoding.ASCII.GetString(VersionCodeK2, 0, 3));
                                            if (Version3 <= ReceivedVersion)
                                            {
                                                okVersionKai = true;
                                            }

                                            // Runs inside this trial's reply handling, before
                                            // error_code is set, whenever the received version
                                            // reaches the Pm threshold.
                                            getPicModeFAHDR();    //FA On

                                            // NotAutoTrans runs only when OkVersionKai is true,
                                            // and always after getPicModeFAHDR.
                                            if (OkVersionKai)
                                                NotAutoTrans();       //PLANEX AUTO TRANSITION Off
                                        }
                                    }
                                    else
                                        okVersion = false;
                                }
                                // Any decoded reply ends the loop, whether or not the version met
                                // the thresholds.
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 1:
                            // Every failed exchange clears okVersion, so a stale true never
                            // survives a failed query.
                            okVersion = false;
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            okVersion = false;
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            okVersion = false;
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        default:
                            okVersion = false;
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // The command was not sent, so the timer is stopped without waiting for a
                    // reply.
                    if(timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;        //  This is NOT pj_error!!
                }

                /* ------------ for Error Management --------------- */
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forces the for loop to end after this pass.
                    num = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects up to CONNECT_TRIALNUM times after a DISCONNECT, then retries the
                    // version query.
                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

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
                    // Shuts down and waits before reconnecting after NOT_RESPONSE.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else
                {
                    // NOT_SETCOMMAND gives TOP; any other code gives CLOSE. Nothing runs after the
                    // loop in this method.
                    if (error_code == ErrorCode.NULL)
                        process_type = ProcessType.CLOSE;
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        process_type = ProcessType.TOP;
                    else
                        process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }
        /* ============================ Get Test pattern Off ==================================== */
        public void getTestpatternOff()
        {
            // Reset once before the loop; the 100 ms pause and the SN_NUM polling match
            // getVersion.
            rcv_status = -1;

            for (int num = 0; num < TRIALNUM; num++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(100);

                // A false return from getSSTP leads to NOT_SETCOMMAND and TOP.
                if (getSSTP())
                {
                    do
                        System.Threading.Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                // Copies the rcvLength reply bytes before decoding them.
                                byte[] data = new byte[rcvLength];

                                for (int i = 0; i < rcvLength; i++)
                                {
                                    data[i] = rcvData[i];
                                }

                                // The whole reply is compared with the first two bytes of TP_OFF.
                                // A match needs exactly those two characters, so a reply with any
                                // extra byte gives false.
                                string stringData = System.Text.Encoding.ASCII.GetString(data, 0, rcvLength);
                                string stringPattern = System.Text.Encoding.ASCII.GetString(TP_OFF, 0, 2);

                                if (stringData.CompareTo(stringPattern) == 0)
                                {
                                    testpattern_off = true;
                                }
                                else
                                {
                                    testpattern_off = false;
                                }

                                // A non-matching reply is still SUCCESS; only testpattern_off
                                // reports the pattern state.
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 1:
                            // Each failed exchange clears testpattern_off.
                            testpattern_off = false;
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            testpattern_off = false;
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            testpattern_off = false;
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        default:
                            testpattern_off = false;
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;        //  This is NOT pj_error!!
                }

                /* ------------ for Error Management --------------- */
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forces the for loop to end after this pass.
                    num = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in CEDIA command mode after a DISCONNECT.
                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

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
                    // Shuts down and waits before reconnecting after NOT_RESPONSE.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else
                {
                    // NOT_SETCOMMAND gives TOP; any other code gives CLOSE.
                    if (error_code == ErrorCode.NULL)
                        process_type = ProcessType.CLOSE;
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        process_type = ProcessType.TOP;
                    else
                        process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }
        /* ============================ Get SC off ==================================== */
        public void getEnableInput()
        {
            // Reset once before the loop, with the same 100 ms pause and SN_NUM polling as
            // getVersion.
            rcv_status = -1;

            for (int num = 0; num < TRIALNUM; num++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(100);

                // A false return from getSC leads to NOT_SETCOMMAND and TOP.
                if (getSC())
                {
                    do
                        System.Threading.Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                byte[] data = new byte[rcvLength];

                                for (int i = 0; i < rcvLength; i++)
                                {
                                    data[i] = rcvData[i];
                                }

                                // The whole reply is compared with the first byte of
                                // InputEnableCode, so only a reply of exactly that single
                                // character sets enableInput.
                                string stringData = System.Text.Encoding.ASCII.GetString(data, 0, rcvLength);
                                string stringPattern = System.Text.Encoding.ASCII.GetString(InputEnableCode, 0, 1);

                                if (stringData.CompareTo(stringPattern) == 0)
                                {
                                    enableInput = true;
                                }
                                else
                                {
                                    enableInput = false;
                                }

                                // Any decoded reply is SUCCESS, whether or not input is enabled.
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 1:
                            // Each failed exchange clears enableInput.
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
                            {
                                // Status -1 and any value outside 0 to 3 end up here as
                                // NOT_RESPONSE.
                                enableInput = false;
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                            }
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;        //  This is NOT pj_error!!
                }

                /* ------------ for Error Management --------------- */
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forces the for loop to end after this pass.
                    num = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in CEDIA command mode after a DISCONNECT.
                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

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
                    // Shuts down and waits before reconnecting after NOT_RESPONSE.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else
                {
                    // NOT_SETCOMMAND gives TOP; any other code gives CLOSE.
                    if (error_code == ErrorCode.NULL)
                        process_type = ProcessType.CLOSE;
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        process_type = ProcessType.TOP;
                    else
                        process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /* ============================ Check Ecomode ==================================== */
        public void getEcoMode()
        {
            // setToCEDIA runs first, and its process_type is not checked here. The query below
            // runs in every case and overwrites process_type with DO when it succeeds.
            setToCEDIA();
            // Reset after setToCEDIA, which sets rcv_status to -1 itself, so this query does not
            // read the mode change's status.
            rcv_status = -1;

            for (int num = 0; num < TRIALNUM; num++)
            {
                timeout_timer.Start();

                System.Threading.Thread.Sleep(100);

                // Sends getFU with argument 0; a false return leads to NOT_SETCOMMAND and TOP.
                if (getFU(0))
                {
                    do
                        System.Threading.Thread.Sleep(SN_NUM);
                    while (rcv_flag);

                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    switch (rcv_status)
                    {
                        case 0:
                            {
                                byte[] data = new byte[rcvLength];

                                for (int i = 0; i < rcvLength; i++)
                                {
                                    data[i] = rcvData[i];
                                }

                                string stringData = System.Text.Encoding.ASCII.GetString(data, 0, rcvLength);
                                // The whole reply is compared with the first byte of
                                // EcoModeOnCode. Only an exact one-character match sets ecomode.
                                string stringPattern = System.Text.Encoding.ASCII.GetString(EcoModeOnCode, 0, 1);

                                if (stringData.CompareTo(stringPattern) == 0)
                                {
                                    ecomode = true;
                                }
                                else
                                {
                                    ecomode = false;
                                }

                                // Any decoded reply is SUCCESS, whatever the eco mode state.
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;
                        case 1:
                            // Each failed exchange clears ecomode.
                            ecomode = false;
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;

                        case 2:
                            ecomode = false;
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:
                            ecomode = false;
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        default:
                            {
                                ecomode = false;
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                            }
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;        //  This is NOT pj_error!!
                }

                /* ------------ for Error Management --------------- */
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Forces the for loop to end after this pass.
                    num = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in CEDIA command mode after a DISCONNECT.
                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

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
                    // Shuts down and waits before reconnecting after NOT_RESPONSE.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    for (int con_num = 0; con_num < CONNECT_TRIALNUM; con_num++)
                    {
                        this.initNetwork(CmdProc.CommandMode.CEDIA);
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork)
                            break;
                    }

                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else
                {
                    // NOT_SETCOMMAND gives TOP; any other code gives CLOSE.
                    if (error_code == ErrorCode.NULL)
                        process_type = ProcessType.CLOSE;
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        process_type = ProcessType.TOP;
                    else
                        process_type = ProcessType.CLOSE;
                    // Returning here drops any trials left in the loop.
                    return;
                }
            }
        }

    }
}
