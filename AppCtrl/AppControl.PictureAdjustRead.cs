/*
 * Reads picture-adjustment and environment settings from the projector one query at a time and
 * stores each reply as a fresh byte array in adjParam, envCalcParam or envOriginParam. Each query
 * that is sent goes through the same retry loop: reset rcv_status, start timeout_timer, send, wait
 * until rcv_flag drops, then turn rcv_status into an ErrorCode that decides whether to stop,
 * retry, reconnect or give up. Results are reported through the shared process_type field rather
 * than a return value: DO on success, RE_BOOT when reconnection fails, TOP when a query could not
 * be sent and CLOSE for other failures. getColorProfile fills adjParam.colorProfile, which
 * getPctAdjParam reads to decide whether some queries are skipped and which code the cine filter
 * query carries. The cine filter path switches the link with setToCompatible and sendN_Comp before
 * querying and calls setToCEDIA after a completed loop.
 */
using System;
using Network_Library;
using System.Timers;
using System.Text;

namespace AppCtrl
{
	public partial class AppControl
	{
		/// <summary>
		/// Reads one setting selected by param into adjParam: 0 pictureMode, 1 colorProfile, 2
		/// colorTemp, 3 gamma, 4 cmdrive, 5 lensAperture, 6 lampPower, 8 contentType. Value 7 takes
		/// the separate cine filter path, and any other value is queried but its reply is not
		/// stored. Some queries are skipped depending on projector type and the cached profile; a
		/// skipped query leaves adjParam and process_type untouched.
		/// </summary>
		public void getPctAdjParam (byte param)
		{
			if (param != 7)
			{
				bool okParam;
				string colorProfile;
				// A null cached profile is treated as an empty string, so the comparisons below
				// work before any profile has been stored.
				if (adjParam.colorProfile != null)
				{
					colorProfile = System.Text.Encoding.ASCII.GetString(adjParam.colorProfile);
				}
				else
				{
				    colorProfile = ""; 
				}
				switch (param)
				{
				case 0: 
					okParam = true;
					break;
				case 1: 
					okParam = true;
					break;
				case 2: 
					// Color temperature is skipped only on X75 when the profile text equals one of
					// param00, param0D, param0E, param0F, param10, param11 or param12 read as
					// ASCII; every other combination is queried.
					if (colorProfile == System.Text.Encoding.ASCII.GetString(param00) || colorProfile == System.Text.Encoding.ASCII.GetString(param0D) || colorProfile == System.Text.Encoding.ASCII.GetString(param0E) || colorProfile == System.Text.Encoding.ASCII.GetString(param0F) || colorProfile == System.Text.Encoding.ASCII.GetString(param10) || colorProfile == System.Text.Encoding.ASCII.GetString(param11) || colorProfile == System.Text.Encoding.ASCII.GetString(param12))
					{
						if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
						{
							okParam = false;
						}
						else
						{
							okParam = true;
						}
					}
					else
					{
						okParam = true;
					}
					break;
				case 3: 
					// Gamma uses the same skip rule as color temperature: X75 combined with one of
					// the seven listed profiles.
					if (colorProfile == System.Text.Encoding.ASCII.GetString(param00) || colorProfile == System.Text.Encoding.ASCII.GetString(param0D) || colorProfile == System.Text.Encoding.ASCII.GetString(param0E) || colorProfile == System.Text.Encoding.ASCII.GetString(param0F) || colorProfile == System.Text.Encoding.ASCII.GetString(param10) || colorProfile == System.Text.Encoding.ASCII.GetString(param11) || colorProfile == System.Text.Encoding.ASCII.GetString(param12))
					{
						if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X75)
						{
							okParam = false;
						}
						else
						{
							okParam = true;
						}
					}
					else
					{
						okParam = true;
					}
					break;
				case 4: 
					if (colorProfile == System.Text.Encoding.ASCII.GetString(param0D))
					{
						okParam = true;
					}
					else
					{
						okParam = true;
					}
					// Item 4 is queried in every case except on ZEUS_Z1, NX9, NX7 and NX5 when the
					// cached lowLatency reply reads exactly "1"; a null lowLatency keeps the query
					// on.
					if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
					{
						if (adjParam.lowLatency != null && System.Text.Encoding.ASCII.GetString(adjParam.lowLatency) == "1")
						{
							okParam = false;
						}
					}
					break;
				case 5: 
					okParam = true;
					break;
				case 6: 
					okParam = true;
					break;
				case 8:
					okParam = true;
					break;
                default: 
					okParam = true;
					break;
				}
				// When okParam is false nothing is sent and the method returns, keeping the
				// previous value in adjParam.
				if (okParam)
				{
					// rcv_status is reset once before the retry loop; -1 matches none of the cases
					// 0 to 3, so if the wait ends before the receive side writes a status, the
					// attempt is classed as NOT_RESPONSE.
					AppControl.rcv_status = - 1;
					// The cine filter branch below switches away with setToCompatible and only
					// calls setToCEDIA again after a completed loop, so this call precedes every
					// standard query.
					setToCEDIA();
					// Up to TRIALNUM attempts: GET_ERRORCODE and TIMEOUT fall through to the next
					// attempt, success ends the loop, and the other errors either reconnect and
					// retry or leave the method.
					for (int i = 0; i < TRIALNUM; i++)
					{
						// The timer is started before each send and stopped below whenever it is
						// still enabled, so it is not left running past the attempt.
						timeout_timer.Start();
						System.Threading.Thread.Sleep(100);
						// A false result means the query could not be sent; no reply is awaited
						// and the attempt is classed NOT_SETCOMMAND.
						if (getPmCommand(param))
						{
							// Polls in 10 ms steps until rcv_flag is false; nothing in this file
							// clears the flag, so the wait relies on other code to end it.
							do
							{
								System.Threading.Thread.Sleep(10);
							}
							while (AppControl.rcv_flag);
							if (timeout_timer.Enabled)
							{
								timeout_timer.Stop();
							}
							// Status mapping: 0 is a received reply and becomes SUCCESS, 1
							// GET_ERRORCODE, 2 TIMEOUT, 3 DISCONNECT, and anything else, including
							// the initial -1, NOT_RESPONSE.
							int status = AppControl.rcv_status;
							switch (status)
							{
							case 0: 
								{
									// Copies the first rcvLength bytes out of the shared rcvData
									// buffer into a new array, so the stored setting does not
									// change when the next reply overwrites rcvData. A reply of
									// length 0 stores an empty array.
									byte[] dat = new byte[rcvLength];
									int j;
									for (j = 0; j < rcvLength; j++)
									{
										dat[j] = rcvData[j];
									}
									// Routes the copy to the adjParam field for the queried item;
									// param values without a case still count as SUCCESS but keep
									// nothing.
									switch (param)
									{
									case 0: 
										adjParam.pictureMode = dat;
										break;
									case 1: 
										adjParam.colorProfile = dat;
										break;
									case 2: 
										adjParam.colorTemp = dat;
										break;
									case 3: 
										adjParam.gamma = dat;
										break;
									case 4: 
										adjParam.cmdrive = dat;
										break;
									case 5: 
										adjParam.lensAperture = dat;
										break;
									case 6: 
										adjParam.lampPower = dat;
										break;
									case 8:
										adjParam.contentType = dat;
										break;
									}
									error_code = AppControl.ErrorCode.SUCCESS;
									break;
								}
							case 1: 
								error_code = AppControl.ErrorCode.GET_ERRORCODE;
								break;
							case 2: 
								error_code = AppControl.ErrorCode.TIMEOUT;
								break;
							case 3: 
								error_code = AppControl.ErrorCode.DISCONNECT;
								break;
							default: 
								error_code = AppControl.ErrorCode.NOT_RESPONSE;
								break;
							}
						}
						else
						{
							if (timeout_timer.Enabled)
							{
								timeout_timer.Stop();
							}
							error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
						}
						// Setting i to TRIALNUM makes the loop condition fail after the increment,
						// ending the retries; process_type DO tells the caller the read succeeded.
						if (error_code == AppControl.ErrorCode.SUCCESS)
						{
							i = TRIALNUM;
							process_type = AppControl.ProcessType.DO;
						}
						else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
						{
						}
						else if (error_code == AppControl.ErrorCode.DISCONNECT)
						{
							// On DISCONNECT the connection is rebuilt with initNetwork(0) up to
							// CONNECT_TRIALNUM times, waiting WAIT_TIME after each try and
							// stopping as soon as okNetWork is true; once reconnected, the outer
							// loop goes on to its next attempt.
							for (int j = 0; j < CONNECT_TRIALNUM; j++)
							{
								initNetwork(0);
								System.Threading.Thread.Sleep(WAIT_TIME);
							    if (okNetWork == true)
								{
									break;
								}
							}
							// If every reconnection try failed, process_type becomes RE_BOOT and
							// the method returns with no further attempts.
							if (!okNetWork)
							{
								process_type = AppControl.ProcessType.RE_BOOT;
								return ;
							}
						}
						else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
						{
							// NOT_RESPONSE first shuts the network down and waits WAIT_TIME, then
							// reconnects the same way as DISCONNECT.
							shutDownNetwork();
							System.Threading.Thread.Sleep(WAIT_TIME);
							for (int j = 0; j < CONNECT_TRIALNUM; j++)
							{
								initNetwork(0);
								System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork == true)
								{
									break;
								}
							}
							if (!okNetWork)
							{
								process_type = AppControl.ProcessType.RE_BOOT;
								return ;
							}
						}
						else if (error_code == AppControl.ErrorCode.NULL)
						{
							// ErrorCode.NULL ends the method with CLOSE.
							process_type = AppControl.ProcessType.CLOSE;
							return ;
						}
						else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
						{
							// NOT_SETCOMMAND returns at once with TOP instead of retrying.
							process_type = AppControl.ProcessType.TOP;
							return ;
						}
                        else
                        {
                            // Any error code not handled above also ends with CLOSE.
                            process_type = AppControl.ProcessType.CLOSE;
                            return;
                        }
					}
					// Reached after success or after TRIALNUM attempts of GET_ERRORCODE or
					// TIMEOUT; in the latter case error_code holds the last failure and
					// process_type keeps the value it had before the call.
					return ;
				}
			}
			else
			{
                // Cine filter, param 7: on X500, X550 and NX5 no query is made and
                // adjParam.cineFilter is set to param00.
                if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
				{
					adjParam.cineFilter = param00;
					return ;
				}
                byte param_1;
                string colorProfile;
                if (Program.mainCtrl.adjParam.colorProfile != null)
                {
                    colorProfile = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
                }
                else
                {
                    colorProfile = ""; 
                }
                // Parses the cached profile text as a two-character hex code, for example "0A"
                // gives 0x0A and "1F" gives 0x1F. Codes 17 to 1D, any other text and the empty
                // string for a missing profile all fall to the default 0x00.
                switch (colorProfile)
                {
                    case "00":
                        param_1 = (byte)0x00;
                        break;
                    case "01":
                        param_1 = (byte)0x01;
                        break;
                    case "02":
                        param_1 = (byte)0x02;
                        break;
                    case "03":
                        param_1 = (byte)0x03;
                        break;
                    case "04":
                        param_1 = (byte)0x04;
                        break;
                    case "05":
                        param_1 = (byte)0x05;
                        break;
                    case "06":
                        param_1 = (byte)0x06;
                        break;
                    case "07":
                        param_1 = (byte)0x07;
                        break;
                    case "08":
                        param_1 = (byte)0x08;
                        break;
                    case "09":
                        param_1 = (byte)0x09;
                        break;
                    case "0A":
                        param_1 = (byte)0x0A;
                        break;				
                    case "0B":
                        param_1 = (byte)0x0B;
                        break;
                    case "0C":
                        param_1 = (byte)0x0C;
                        break;
                    case "0D":
                        param_1 = (byte)0x0D;
                        break;
                    case "0E":
                        param_1 = (byte)0x0E;
                        break;
                    case "0F":
                        param_1 = (byte)0x0F;
                        break;
                    case "10":
                        param_1 = (byte)0x10;
                        break;
                    case "11":
                        param_1 = (byte)0x11;
                        break;
                    case "12":
                        param_1 = (byte)0x12;
                        break;
                    case "13":
                        param_1 = (byte)0x13;
                        break;
                    case "14":
                        param_1 = (byte)0x14;
                        break;
                    case "15":
                        param_1 = (byte)0x15;
                        break;
                    case "16":
                        param_1 = (byte)0x16;
                        break;
                    case "1E":
                        param_1 = (byte)0x1E;
                        break;
                    case "1F":
                        param_1 = (byte)0x1F;
                        break;
                    case "20":
                        param_1 = (byte)0x20;
                        break;
                    case "21":
                        param_1 = (byte)0x21;
                        break;
                    case "22":
                        param_1 = (byte)0x22;
                        break;
                    default:
                        param_1 = (byte)0x00;
                        break;
                }
                // Profiles 0x12 and 0x22 also skip the query: 0x12 stores param00 and 0x22 stores
                // param01 as the cine filter value.
                if(param_1 == 0x12)
                {
                    adjParam.cineFilter = param00;
                    return ;
                }
                if(param_1 == 0x22)
                {
                    adjParam.cineFilter = param01;
                    return ;
                }
				// process_type is read right after setToCompatible; anything but DO ends the
				// method before any query is sent.
				setToCompatible();
				if (process_type != AppControl.ProcessType.DO)
				{
					return ;
				}
				// After sendN_Comp, rcv_status is reset and setToCompatible is called a second
				// time before the retry loop.
				Program.mainCtrl.sendN_Comp();
				AppControl.rcv_status = - 1;
				setToCompatible();
				// Same retry loop as the standard query, but the command is getZ50 with the parsed
				// profile code, and reconnection uses initNetwork with
				// CmdProc.CommandMode.COMPATIBLE.
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					// Each attempt here waits WAIT_TIME before sending instead of 100 ms.
					System.Threading.Thread.Sleep(WAIT_TIME);
					// ZEUS_Z1, NX9, NX7 and NX5 get an extra 2000 ms before every send, so
					// TRIALNUM attempts take at least TRIALNUM × (WAIT_TIME + 2000) ms on these
					// models.
					if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
					{
						System.Threading.Thread.Sleep(2000);
					}
                    // getZ50 receives the code parsed above, e.g. 0x0D for profile text "0D".
                    if (getZ50(param_1))
					{
						do
						{
							System.Threading.Thread.Sleep(10);
						}
						while (AppControl.rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						int status = AppControl.rcv_status;
						switch (status)
						{
						case 0: 
							{
								byte[] dat = new byte[rcvLength];
							    for (int j = 0; j < rcvLength; j++)
							    {
							        dat[j] = rcvData[j];
							    }
							    // The whole reply replaces any earlier cineFilter value.
							    adjParam.cineFilter = dat;
							    error_code = AppControl.ErrorCode.SUCCESS;
							    break;
							}
						case 1: 
							error_code = AppControl.ErrorCode.GET_ERRORCODE;
							break;
						case 2: 
							error_code = AppControl.ErrorCode.TIMEOUT;
							break;
						case 3: 
							error_code = AppControl.ErrorCode.DISCONNECT;
							break;
						default: 
							error_code = AppControl.ErrorCode.NOT_RESPONSE;
							break;
						}
					}
					else
					{
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
					}
					if (error_code == AppControl.ErrorCode.SUCCESS)
					{
						i = TRIALNUM;
						process_type = AppControl.ProcessType.DO;
					}
					else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
					{
					}
					else if (error_code == AppControl.ErrorCode.DISCONNECT)
					{
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							// Reconnects with CmdProc.CommandMode.COMPATIBLE instead of the 0 used
							// by the standard path.
							initNetwork(CmdProc.CommandMode.COMPATIBLE);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
					{
						// NOT_RESPONSE shuts the network down, waits, and reconnects in the same
						// compatible mode.
						shutDownNetwork();
						System.Threading.Thread.Sleep(WAIT_TIME);
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(CmdProc.CommandMode.COMPATIBLE);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NULL)
					{
						process_type = AppControl.ProcessType.CLOSE;
						return ;
					}
					else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
					{
						process_type = AppControl.ProcessType.TOP;
						return ;
					}
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
				}
				// Called only when the loop runs to its end, on success or after TRIALNUM
				// retriable failures; each early return above, with RE_BOOT, TOP or CLOSE, skips
				// it.
				setToCEDIA();
				return ;
			}
		}
		
		/// <summary>
		/// Queries item 0, the one getPctAdjParam stores as pictureMode, and instead of storing the
		/// reply sets okPicMode: false when the reply text equals the first two ASCII characters of
		/// PictureModeQueryCommand, true otherwise. No setToCEDIA call precedes the loop.
		/// </summary>
		public void getPicModeFAHDR ()
		{
			byte param = (byte)0x00;
			AppControl.rcv_status = - 1;
			for (int i = 0; i < TRIALNUM; i++)
			{
				timeout_timer.Start();
				System.Threading.Thread.Sleep(100);
				if (getPmCommand(param))
				{
					do
					{
						System.Threading.Thread.Sleep(10);
					}
					while (AppControl.rcv_flag);
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					int status = AppControl.rcv_status;
					switch (status)
					{
					case 0: 
						{
							byte[] dat = new byte[rcvLength];
							int j;
							for (j = 0; j < rcvLength; j++)
							{
								dat[j] = rcvData[j];
							}
							// Only the first two bytes of PictureModeQueryCommand are used, and
							// the whole reply text must equal them for okPicMode to be false.
							string tring_w = System.Text.Encoding.ASCII.GetString(PictureModeQueryCommand, 0, 2);
							if (System.Text.Encoding.ASCII.GetString(dat, 0, rcvLength).CompareTo(tring_w) == 0)
							{
							    okPicMode = false;
							}
							else
							{
							    okPicMode = true;
							}
						    error_code = AppControl.ErrorCode.SUCCESS;
							break;
						}
					case 1: 
						error_code = AppControl.ErrorCode.GET_ERRORCODE;
						break;
					case 2: 
						error_code = AppControl.ErrorCode.TIMEOUT;
						break;
					case 3: 
						error_code = AppControl.ErrorCode.DISCONNECT;
						break;
					default: 
						error_code = AppControl.ErrorCode.NOT_RESPONSE;
						break;
					}
				}
				else
				{
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
				}
				if (error_code == AppControl.ErrorCode.SUCCESS)
				{
					i = TRIALNUM;
					process_type = AppControl.ProcessType.DO;
				}
				else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
				{
				}
				else if (error_code == AppControl.ErrorCode.DISCONNECT)
				{
					for (int j = 0; j < CONNECT_TRIALNUM; j++)
					{
						initNetwork(0);
						System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
						{
							break;
						}
					}
					if (!okNetWork)
					{
						process_type = AppControl.ProcessType.RE_BOOT;
						return ;
					}
				}
				else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
				{
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					for (int j = 0; j < CONNECT_TRIALNUM; j++)
					{
						initNetwork(0);
						System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
						{
							break;
						}
					}
					if (!okNetWork)
					{
						process_type = AppControl.ProcessType.RE_BOOT;
						return ;
					}
				}
				else if (error_code == AppControl.ErrorCode.NULL)
				{
					process_type = AppControl.ProcessType.CLOSE;
					// break leaves the loop, and because no code follows the loop, the method ends
					// with CLOSE just as a return would.
					break;
				}
				else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
				{
					process_type = AppControl.ProcessType.TOP;
					return ;
				}
                else
                {
                    process_type = AppControl.ProcessType.CLOSE;
                    break;
                }
				// Reached for GET_ERRORCODE, TIMEOUT and after a successful reconnection; a
				// failure on the last attempt sets CLOSE, so exhausted retries are reported. If
				// TRIALNUM were 3, this fires only at i == 2.
				if (error_code != AppControl.ErrorCode.SUCCESS)
				{
					if (i == TRIALNUM - 1)
					{
						process_type = AppControl.ProcessType.CLOSE;
					}
				}
			}
		}
		
		/// <summary>
		/// Reads item 1 into adjParam.colorProfile, the value getPctAdjParam later compares and
		/// parses. The field is cleared to null first, so after any failure it stays null and
		/// getPctAdjParam treats it as an empty profile.
		/// </summary>
		public void getColorProfile ()
		{
			adjParam.colorProfile = null;
			byte param = (byte)0x01;
			
			AppControl.rcv_status = - 1;
			for (int i = 0; i < TRIALNUM; i++)
			{
				timeout_timer.Start();
				System.Threading.Thread.Sleep(100);
				if (getPmCommand(param))
				{
					do
					{
						System.Threading.Thread.Sleep(10);
					}
					while (AppControl.rcv_flag);
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					int status = AppControl.rcv_status;
					switch (status)
					{
					case 0: 
						{
							byte[] dat = new byte[rcvLength];
							int j;
							for (j = 0; j < rcvLength; j++)
							{
								dat[j] = rcvData[j];
							}
							// Stored only on success; this is the sole place in this method that
							// sets a non-null profile.
							adjParam.colorProfile = dat;
						    error_code = AppControl.ErrorCode.SUCCESS;
							break;
						}
					case 1: 
						error_code = AppControl.ErrorCode.GET_ERRORCODE;
						break;
					case 2: 
						error_code = AppControl.ErrorCode.TIMEOUT;
						break;
					case 3: 
						error_code = AppControl.ErrorCode.DISCONNECT;
						break;
					default: 
						error_code = AppControl.ErrorCode.NOT_RESPONSE;
						break;
					}
				}
				else
				{
					if (timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}
					error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
				}
				if (error_code == AppControl.ErrorCode.SUCCESS)
				{
					i = TRIALNUM;
					process_type = AppControl.ProcessType.DO;
				}
				else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
				{
				}
				else if (error_code == AppControl.ErrorCode.DISCONNECT)
				{
					for (int j = 0; j < CONNECT_TRIALNUM; j++)
					{
						initNetwork(0);
						System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
						{
							break;
						}
					}
					if (!okNetWork)
					{
						process_type = AppControl.ProcessType.RE_BOOT;
						return ;
					}
				}
				else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
				{
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					for (int j = 0; j < CONNECT_TRIALNUM; j++)
					{
						initNetwork(0);
						System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork == true)
						{
							break;
						}
					}
					if (!okNetWork)
					{
						process_type = AppControl.ProcessType.RE_BOOT;
						return ;
					}
				}
				else if (error_code == AppControl.ErrorCode.NULL)
				{
					process_type = AppControl.ProcessType.CLOSE;
					// As in getPicModeFAHDR, break ends both the loop and the method with CLOSE.
					break;
				}
				else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
				{
					process_type = AppControl.ProcessType.TOP;
					return ;
				}
                else
                {
                    process_type = AppControl.ProcessType.CLOSE;
                    break;
                }
				// A failure on the last attempt sets CLOSE, the same exhausted-retry rule as
				// getPicModeFAHDR.
				if (error_code != AppControl.ErrorCode.SUCCESS)
				{
					if (i == TRIALNUM - 1)
					{
						process_type = AppControl.ProcessType.CLOSE;
					}
				}
			}
		}
		
		/// <summary>
		/// On X700, X500, X750, X550, NX9, NX7 and NX5 the dynamic iris status is queried with
		/// getDiCommand into adjParam.dynamicIris; other types get param0 assigned with no query.
		/// The field is cleared first, so on the query path any failure leaves it null.
		/// </summary>
		public void getLensApertureStatus ()
		{
			adjParam.dynamicIris = null;
			if (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X700 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X500 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X750 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.X550 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7 || Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5)
			{
				// Same retry loop and error handling as getPctAdjParam, with no setToCEDIA call
				// before it.
				AppControl.rcv_status = - 1;
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					System.Threading.Thread.Sleep(100);
					// getDiCommand takes no item code; a false result ends the method with TOP.
					if (getDiCommand())
					{
						do
						{
							System.Threading.Thread.Sleep(10);
						}
						while (AppControl.rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						int status = AppControl.rcv_status;
						switch (status)
						{
						case 0: 
							{
								byte[] dat = new byte[rcvLength];
								int j;
								for (j = 0; j < rcvLength; j++)
								{
									dat[j] = rcvData[j];
								}
								adjParam.dynamicIris = dat;
							    error_code = AppControl.ErrorCode.SUCCESS;
								break;
							}
						case 1: 
							error_code = AppControl.ErrorCode.GET_ERRORCODE;
							break;
						case 2: 
							error_code = AppControl.ErrorCode.TIMEOUT;
							break;
						case 3: 
							error_code = AppControl.ErrorCode.DISCONNECT;
							break;
						default: 
							error_code = AppControl.ErrorCode.NOT_RESPONSE;
							break;
						}
					}
					else
					{
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
					}
					if (error_code == AppControl.ErrorCode.SUCCESS)
					{
						i = TRIALNUM;
						process_type = AppControl.ProcessType.DO;
					}
					else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
					{
					}
					else if (error_code == AppControl.ErrorCode.DISCONNECT)
					{
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(0);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
					{
						shutDownNetwork();
						System.Threading.Thread.Sleep(WAIT_TIME);
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(0);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NULL)
					{
						process_type = AppControl.ProcessType.CLOSE;
						return ;
					}
					else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
					{
						process_type = AppControl.ProcessType.TOP;
						return ;
					}
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
				}
			}
			else
			{
				// Assigns the param0 array reference itself, so dynamicIris and param0 share one
				// array.
				adjParam.dynamicIris = param0;
			}
		}
		
		/// <summary>
		/// Reads items 0 to 3 in order into pictureMode, colorProfile, colorTemp and gamma, with a
		/// full retry loop per item and no skip rules. A hard failure on any item returns at once,
		/// leaving later items unread; an item whose retries run out on GET_ERRORCODE or TIMEOUT
		/// keeps its old value and the next item is tried.
		/// </summary>
		public void getIEportOSDParam ()
		{
			for (byte param = 0; param < 4; param++)
			{
				// rcv_status is reset once per item, not once per attempt.
				AppControl.rcv_status = - 1;
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					System.Threading.Thread.Sleep(100);
					if (getPmCommand(param))
					{
						do
						{
							System.Threading.Thread.Sleep(10);
						}
						while (AppControl.rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						int status = AppControl.rcv_status;
						switch (status)
						{
						case 0: 
							{
								byte[] dat = new byte[rcvLength];
								int j;
								for (j = 0; j < rcvLength; j++)
								{
									dat[j] = rcvData[j];
								}
								switch (param)
								{
								case 0: 
									adjParam.pictureMode = dat;
									break;
								case 1: 
									adjParam.colorProfile = dat;
									break;
								case 2: 
									adjParam.colorTemp = dat;
									break;
								case 3: 
									adjParam.gamma = dat;
									// A gamma reply whose first two bytes are 0x30 and 0x43 sets
									// Program.mainCtrl.st2084_flag; this method only ever sets the
									// flag to true and never clears it.
									if (adjParam.gamma[0] == 0x30 && adjParam.gamma[1] == 0x43)
									{
										Program.mainCtrl.st2084_flag = true;
									}
									break;
								case 4: 
									adjParam.cmdrive = dat;
									break;
								case 5: 
									adjParam.lensAperture = dat;
									break;
								case 6: 
									adjParam.lampPower = dat;
									break;
								}
						        error_code = AppControl.ErrorCode.SUCCESS;
								break;
							}
						case 1: 
							error_code = AppControl.ErrorCode.GET_ERRORCODE;
							break;
						case 2: 
							error_code = AppControl.ErrorCode.TIMEOUT;
							break;
						case 3: 
							error_code = AppControl.ErrorCode.DISCONNECT;
							break;
						default: 
							error_code = AppControl.ErrorCode.NOT_RESPONSE;
							break;
						}
					}
					else
					{
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
					}
					// Success ends only the inner loop, so the outer loop moves on to the next
					// item.
					if (error_code == AppControl.ErrorCode.SUCCESS)
					{
						i = TRIALNUM;
						process_type = AppControl.ProcessType.DO;
					}
					else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
					{
					}
					else if (error_code == AppControl.ErrorCode.DISCONNECT)
					{
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(0);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
					{
						shutDownNetwork();
						System.Threading.Thread.Sleep(WAIT_TIME);
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(0);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NULL)
					{
						process_type = AppControl.ProcessType.CLOSE;
						return ;
					}
					else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
					{
						process_type = AppControl.ProcessType.TOP;
						return ;
					}
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return ;
                    }
				}
			}
		}
		
		/// <summary>
		/// Reads five environment items with getPmCommand4 for param 0 to 4: pictureMode,
		/// pictureTone, darkLevel, brightLevel and color. sw picks the destination, true for
		/// envCalcParam and false for envOriginParam, so the same reads can fill either set.
		/// </summary>
		public void getEnvParam (bool sw)
		{
			// The byte param selects both the query sent and the field the reply goes to.
			for (byte param = 0; param < 5; param++)
			{
				AppControl.rcv_status = - 1;
				for (int i = 0; i < TRIALNUM; i++)
				{
					timeout_timer.Start();
					System.Threading.Thread.Sleep(100);
					// getPmCommand4 is the sending call here; a false result stops the whole batch
					// with TOP.
					if (getPmCommand4(param))
					{
						do
						{
							System.Threading.Thread.Sleep(10);
						}
						while (AppControl.rcv_flag);
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						int status = AppControl.rcv_status;
						switch (status)
						{
						case 0: 
							{
								byte[] dat = new byte[rcvLength];
								int j;
								for (j = 0; j < rcvLength; j++)
								{
									dat[j] = rcvData[j];
								}
								// Each reply goes to the current item's field in the set sw chose;
								// e.g. sw false with param 2 stores into envOriginParam.darkLevel.
								switch (param)
								{
								case 0: 
									if (sw)
									{
										envCalcParam.pictureMode = dat;
									}
									else
									{
										envOriginParam.pictureMode = dat;
									}
									break;
								case 1: 
									if (sw)
									{
										envCalcParam.pictureTone = dat;
									}
									else
									{
										envOriginParam.pictureTone = dat;
									}
									break;
								case 2: 
									if (sw)
									{
										envCalcParam.darkLevel = dat;
									}
									else
									{
										envOriginParam.darkLevel = dat;
									}
									break;
								case 3: 
									if (sw)
									{
										envCalcParam.brightLevel = dat;
									}
									else
									{
										envOriginParam.brightLevel = dat;
									}
									break;
								case 4: 
									if (sw)
									{
										envCalcParam.color = dat;
									}
									else
									{
										envOriginParam.color = dat;
									}
									break;
								}
						        error_code = AppControl.ErrorCode.SUCCESS;
								break;
							}
						case 1: 
							error_code = AppControl.ErrorCode.GET_ERRORCODE;
							break;
						case 2: 
							error_code = AppControl.ErrorCode.TIMEOUT;
							break;
						case 3: 
							error_code = AppControl.ErrorCode.DISCONNECT;
							break;
						default: 
							error_code = AppControl.ErrorCode.NOT_RESPONSE;
							break;
						}
					}
					else
					{
						if (timeout_timer.Enabled)
						{
							timeout_timer.Stop();
						}
						error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
					}
					// Success ends the inner loop and continues with the next item; connection
					// trouble reconnects with initNetwork(0); other failures return with RE_BOOT,
					// TOP or CLOSE.
					if (error_code == AppControl.ErrorCode.SUCCESS)
					{
						i = TRIALNUM;
						process_type = AppControl.ProcessType.DO;
					}
					else if (error_code == AppControl.ErrorCode.GET_ERRORCODE || error_code == AppControl.ErrorCode.TIMEOUT)
					{
					}
					else if (error_code == AppControl.ErrorCode.DISCONNECT)
					{
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(0);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
					{
						shutDownNetwork();
						System.Threading.Thread.Sleep(WAIT_TIME);
						for (int j = 0; j < CONNECT_TRIALNUM; j++)
						{
							initNetwork(0);
							System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
							{
								break;
							}
						}
						if (!okNetWork)
						{
							process_type = AppControl.ProcessType.RE_BOOT;
							return ;
						}
					}
					else if (error_code == AppControl.ErrorCode.NULL)
					{
						process_type = AppControl.ProcessType.CLOSE;
						return ;
					}
					else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
					{
						process_type = AppControl.ProcessType.TOP;
						return ;
					}
                    else
                    {
                        // An unrecognised code stops the whole batch with CLOSE, so later items
                        // keep their previous values.
                        process_type = AppControl.ProcessType.CLOSE;
                        return ;
                    }
				}
			}
		}
	}
}
