/*
 * Sends two kinds of command over the network and chooses a bank number for the M2 board.
 * setManualGammaData and reloadCMSData share one retry pattern: start timeout_timer, send a
 * command, poll until rcv_flag drops, then turn rcv_status and returnCode into error_code. That
 * error_code then picks a retry, a reconnect through initNetwork, or an exit, and the outcome is
 * reported through process_type, which callers read after the call. The other members build the
 * target table, the identity matrices and the sensor correction, and map lens aperture, lamp mode
 * or LD current, and cine filter to bankNo_M2. For setM2BankNo and its variants, a register
 * address is also returned.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Timers;
using FileIO_Library;
using Network_Library;
using AppSetingInfoFile;




namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// マニュアルガンマデータを設定する
        /// target     チャネルターゲット値
        /// channel    設定するチャネル番号
        /// data       設定データ
        /// </summary>
        public void setManualGammaData(ushort target, ushort channel, ushort[] data)
        {
            // rcv_status is reset only here, once before the loop, not on each attempt. Any value
            // outside 0 to 3, including this -1 if nothing overwrites it, lands in the default
            // branch and becomes NOT_RESPONSE.
            rcv_status = -1;
            // Each pass is one attempt of two stages: an MG0 command, then its data. On success ii
            // is set to TRIALNUM, and the loop's increment then ends it. GET_ERRORCODE and TIMEOUT
            // fall through to the next pass. DISCONNECT and NOT_RESPONSE reconnect and then go on
            // to the next pass. Every other code sets process_type and returns at once.
            for (int ii = 0; ii < TRIALNUM; ii++)
            {
                // timeout_timer runs across the send and the reply wait. It is stopped after the
                // wait, or in the else branch when the command could not be issued.
                timeout_timer.Start();
                // The WAIT_TIME_CMP pause comes before every send, the first one included.
                Thread.Sleep(WAIT_TIME_CMP);

                // target and channel are narrowed to byte, so values above 255 keep only their low
                // 8 bits. For example, channel 257 is sent as 1.
                bool okcommand = this.setMG0((byte)target, (byte)channel);

                // A false result means the command was not issued. That becomes NOT_SETCOMMAND,
                // which sets process_type to TOP and returns without another attempt.
                if (okcommand)
                {
                  
                    // Polls every SN_NUM milliseconds until rcv_flag is false. The do-while sleeps
                    // at least once even if the flag is already clear. Nothing in this method
                    // clears rcv_flag, so the calling thread blocks until that happens.
                    do
                    {
                     
                        Thread.Sleep(SN_NUM);
                    } while (rcv_flag);


                    // Guarded by Enabled, so Stop is called only on a timer that is still running.
                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }
                    
                    // Turns the reply state into error_code: 0 gives NULL, 1 depends on
                    // returnCode, 2 gives TIMEOUT, 3 gives DISCONNECT, and anything else gives
                    // NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:		// 未接続
                            error_code = ErrorCode.NULL;
                            break;

		                    case 1:		// 接続済				    
			                           // The first stage accepts three return codes as leave to
			                           // send data: E_EXE_PROTECT, PARAM_VAL and NORMAL. Any other
			                           // returnCode skips the data and yields GET_ERRORCODE, which
			                           // the retry logic repeats.
			                           if (returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0 
                                   || returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 
                                   || returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
			                           {
                                     // The timer was stopped after the first reply, so it is
                                     // started again for the data exchange.
                                     timeout_timer.Start();
                                    // The buffer is always MG0_DATA_LENGTH bytes and starts
                                    // zero-filled. Bytes past the end of data are sent as zero.
                                    byte[] PJMG0_data = new byte[MG0_DATA_LENGTH];
                                   {
                                       
                                    
                                        // Each ushort goes to bytes 2*index and 2*index+1 in the
                                        // host's byte order, so on a little-endian machine 0x1234
                                        // becomes 0x34 then 0x12. data may hold at most
                                        // MG0_DATA_LENGTH/2 values, or an IndexOutOfRangeException
                                        // is thrown. A null array throws here too.
                                        for (int index = 0; index < data.Length; index++)
                                        {
                                        byte[] wkdata = BitConverter.GetBytes(data[index]);

                                      PJMG0_data[index * 2] = wkdata[0];
                                      PJMG0_data[index * 2 + 1] = wkdata[1];
                                    
                                    }

                                   }

                                    // The full buffer length is sent, whatever the length of data.
                                    setData(PJMG0_data, MG0_DATA_LENGTH);


                                   // Same poll as for the first command, now waiting for the reply
                                   // to the data.
                                   do
				                                       {
				                                           System.Threading.Thread.Sleep(SN_NUM);
				                                       } while (rcv_flag);
				
				
				                                       // Stops the timer that was started before the data
				                                       // was built.
				                                       if (timeout_timer.Enabled) { timeout_timer.Stop(); }

				
				                                   // The second reply overwrites the error_code from
				                                   // the first stage. The same three return codes count
				                                   // as success here.
				                                   switch (rcv_status)
				                                   {
					                                     case 0:		// 未接続
					                                              error_code = ErrorCode.NULL;
					                                              break;
					                                   case 1:		// 接続済					    
					                                            if (returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0 
                                                        || returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 
                                                              || returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
						                                                   {
						                                                           // This is the only point in the method where SUCCESS
						                                                           // is set, so success needs both stages to be
						                                                           // accepted.
						                                                           error_code = ErrorCode.SUCCESS;
						                                                    }
						                                                else
						                                                    error_code = ErrorCode.GET_ERRORCODE;
						                                                break;
					                                   case 2:		// 切断済
						                                        error_code = ErrorCode.TIMEOUT;
						                                        break;
					                                   case 3:		// 強制終了済
						                                                error_code = ErrorCode.DISCONNECT;
						                                                break;
					                                   default:
						                                         error_code = ErrorCode.NOT_RESPONSE;
						                                                break;
				                                     }

			
			                                   
			                                   }
			                        else
				                                    error_code = ErrorCode.GET_ERRORCODE;
			                                // Ends case 1 of the outer switch, whether the data
			                                // stage ran or was skipped.
			                                break;
		                    // Status 2 gives TIMEOUT here and in the inner switch, and the retry
		                    // logic treats it as retryable without reconnecting.
		                    case 2:		// 切断済
			                                    error_code = ErrorCode.TIMEOUT;
			                           break;
		                    // Status 3 gives DISCONNECT, which triggers the reconnect loop below
		                    // without first shutting the network down.
		                    case 3:		// 強制終了済
			                                  error_code = ErrorCode.DISCONNECT;
			                                  break;
		                    default:
			                                  error_code = ErrorCode.NOT_RESPONSE;
			                                  break;
                    }
                }
                else
                {
                    // The command was not issued, so the timer started at the top of this attempt
                    // is stopped here.
                    if(timeout_timer.Enabled)
                        timeout_timer.Stop();
                    // NOT_SETCOMMAND is handled below by setting TOP and returning, so the
                    // remaining attempts are skipped.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                // エラー処理 ここから
                // 正常終了
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting ii to TRIALNUM ends the loop after its increment. It also keeps the
                    // last-attempt check false, because ii is then not TRIALNUM - 1.
                    ii = TRIALNUM;
                    // DO is the only process_type that reports success from this method.
                    process_type = ProcessType.DO;
                }
                // それ以外はリトライ
                else
                {
                    // getエラーコードかつタイムアウト発生時は処理するとリターンしていないためここへ遷移する
                    if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                    }
                    // 切断済
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // Tries to reconnect in COMPATIBLE mode up to CONNECT_TRIALNUM times,
                        // waiting WAIT_TIME after each try, and stops at the first one that leaves
                        // okNetWork true. After a successful reconnect the outer loop moves on to
                        // the next attempt.
                        for (int jj = 0; jj < CONNECT_TRIALNUM; jj++)
                        {
                            // ネットワークの初期化												
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            // The wait follows each initNetwork call, before okNetWork is checked.
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            // 正常終了していたらbreak
                            if (okNetWork)
                                break;
                        }
                        // エラーが続くようなら強制終了
                        if (!okNetWork)
                        {
                            // Every reconnect failed, so RE_BOOT is set and the method returns
                            // without using any attempts left.
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // Unlike the DISCONNECT branch, a missing reply first shuts the network
                        // down and waits WAIT_TIME before the reconnect attempts.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        // Same bounded reconnect loop as for DISCONNECT.
                        for (int jj = 0; jj < CONNECT_TRIALNUM; jj++)
                        {
                            // ネットワークの初期化													
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            // 正常終了していたらbreak
                            if (okNetWork)
                                break;
                        }
                        // エラーが続くようなら強制終了
                        if (!okNetWork)
                        {
                            // Every reconnect failed, so the method gives up with RE_BOOT.
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // Status 0 ends with CLOSE and no retry.
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        // A command that could not be issued ends with TOP and no retry.
                        process_type = ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        // Any error_code not handled above ends with CLOSE.
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
                // Reached only after a retryable error or a successful reconnect. On earlier
                // passes process_type keeps its previous value. On the final pass it becomes
                // CLOSE. With TRIALNUM of 3, failures at ii 0 and 1 leave it unchanged and a
                // failure at ii 2 sets CLOSE.
                if ((error_code != ErrorCode.SUCCESS) && (ii == (TRIALNUM - 1)))
                    process_type = ProcessType.CLOSE;
            }


        }

        /// <summary>
        /// jgd調整データを設定する
        /// target     チャネルターゲット値
        /// channel    設定するチャネル番号
        /// </summary>
        public void setJGD(ushort target, ushort channel)
        {

            // channel picks the colour array: 0 is red, 1 is green, 2 is blue. Any other channel
            // sends nothing and leaves error_code and process_type as they were.
            switch (channel)
            {
                case 0:
                    // A type test with is is false for null, so a missing colour array skips the
                    // send silently.
                    if (jgd_param.red is ushort[])
                    {
                        // The result is left in process_type and error_code by setManualGammaData,
                        // because this method returns nothing.
                        setManualGammaData(target, channel, jgd_param.red);
                    }
                    break;
                case 1:
                    if (jgd_param.green is ushort[])
                    {
                        setManualGammaData(target, channel, jgd_param.green);
                    }
                    break;
                case 2:
                    if (jgd_param.blue is ushort[])
                    {
                        setManualGammaData(target, channel, jgd_param.blue);
                    }
                    break;
            }
            // The caller must read process_type to tell whether a send happened and succeeded.
            return;

        }

        /// <summary>
        /// CMSデータをロードする
        /// </summary>
        public void reloadCMSData()
        {
            // Same retry, reconnect and exit scheme as setManualGammaData, but with one command
            // and no data stage. rcv_status is likewise reset only once.
            rcv_status = -1;
            // One pass per attempt, bounded by TRIALNUM. Success forces ii to TRIALNUM to end the
            // loop.
            for (int ii = 0; ii < TRIALNUM; ii++)
            {
                // The timer covers the command and its reply wait, and is stopped afterwards if
                // still running.
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);

                // setMG1 takes no arguments. A false result means the command was not issued.
                bool okcommand = this.setMG1();


                if (okcommand)
                {
                    // Polls every SN_NUM milliseconds, at least once, until rcv_flag is cleared.
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag);


                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }

                    // Same mapping of rcv_status to error_code as in the gamma send.
                    switch (rcv_status)
                    {
                        case 0:		// 未接続
                            error_code = ErrorCode.NULL;
                            break;
                        case 1:		// 接続済
                            // Only NORMAL counts as success here. E_EXE_PROTECT and PARAM_VAL,
                            // which the gamma send accepts, become GET_ERRORCODE and are retried.
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                                error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:		// 切断済
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:		// 強制終了済
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }

                }
                else
                {
                    // The command was not issued, so the timer started for this attempt is
                    // stopped.
                    if (timeout_timer.Enabled) { timeout_timer.Stop(); }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // エラー処理ここから
                // 正常終了
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Ends the loop after its increment and keeps the last-attempt check false.
                    ii = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                // それ以外はリトライ
                else
                {
                    // getエラーコードかつタイムアウト発生時は処理するとリターンしていないためここへ遷移する
                    if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                    }
                    // 切断済
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        // Bounded reconnect in COMPATIBLE mode that stops at the first attempt
                        // leaving okNetWork true.
                        for (int jj = 0; jj < CONNECT_TRIALNUM; jj++)
                        {
                            // ネットワークの初期化												
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            // 正常終了していたらbreak
                            if (okNetWork)
                                break;
                        }
                        // エラーが続くようなら強制終了
                        if (!okNetWork)
                        {
                            // Every reconnect failed, so RE_BOOT is set and the method returns at
                            // once.
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // A missing reply shuts the network down and waits before reconnecting.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        for (int jj = 0; jj < CONNECT_TRIALNUM; jj++)
                        {
                            // ネットワークの初期化													
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            // 正常終了していたらbreak
                            if (okNetWork)
                                break;
                        }
                        // エラーが続くようなら強制終了
                        if (!okNetWork)
                        {
                            // The reconnects after a shutdown also failed, so the method gives up
                            // with RE_BOOT.
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        // Status 0 ends with CLOSE and no retry.
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        // A command that could not be issued ends with TOP.
                        process_type = ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        // Any other error_code ends with CLOSE.
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
                // CLOSE is set only when the final attempt fails with a retryable error or after a
                // successful reconnect.
                if ((error_code != ErrorCode.SUCCESS) && (ii == (TRIALNUM - 1)))
                    process_type = ProcessType.CLOSE;
            }


        }

        /// <summary>
        /// ターゲットテーブル初期化
        /// </summary>
        private void initTargetLUT()
        {
            // These four projector types use the table built by initTargetLUT_ZEUS. All other
            // types use the three-segment table below.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                initTargetLUT_ZEUS();
                return;
            }

            // Fills 4096 entries in three segments. Entries 0 to 2048 get ii/65536, running from 0
            // to 0.03125. Entries 2049 to 2110, which is 62 entries, are zero. From 2111 on, ((ii
            // - 2111) * 32 + 2048) / 65536 runs from 0.03125 at 2111 up to exactly 1.0 at 4095,
            // since 1984 * 32 + 2048 = 65536.
            for (int ii = 0; ii < 4096; ii++)
            {
                // The bound is inclusive, so entry 2048 belongs to the first segment, at
                // 2048/65536 = 0.03125.
                if (ii <= 2048)
                    targetLUT[ii] = (ii) / 65536.0;
                else if (ii < 2048 + 63)
                    targetLUT[ii] = 0;
                else
                    targetLUT[ii] = ((ii - (2048 + 63)) * 32 + 2048) / 65536.0;
            }
        }

        /// <summary>
        /// ターゲットテーブル初期化                                                                  NewDLP
        /// </summary>
        private void initTargetLUT_ZEUS()
        {
            // Has no zero band. Entries 0 to 2048 use a divisor of 262144, so entry 2048 is
            // 0.0078125. Every later entry uses the upper-segment formula of the generic table:
            // entry 2049 gives 64/65536, entry 2111 gives 0.03125, and entry 4095 gives 1.0.
            for (int ii = 0; ii < 4096; ii++)
            {
                // Only entries up to and including 2048 use the 262144 divisor.
                if (ii <= 2048)
                    targetLUT[ii] = (ii) / 262144.0;        //ZEUS Target 2^18
                else
                    targetLUT[ii] = ((ii - (2048 + 63)) * 32 + 2048) / 65536.0;
            }

        }

        /// <summary>
        /// 行列初期化
        /// </summary>
        private void initMatrix()
        {
            // The matrices are stored row-major as nine-element arrays with index 3*ii + jj, so
            // the diagonal falls on indices 0, 4 and 8.
            for (int ii = 0; ii < 3; ii++)
            {
                for (int jj = 0; jj < 3; jj++)
                {
                    if (ii == jj)
                    {
                        // Each matrix gets the identity in its own scale: 8192 on the diagonal of
                        // dataM1, and 4096 for dataM2 and dataM2_backup. The backup therefore
                        // starts out equal to dataM2.
                        dataM1[3 * ii + jj] = 8192;
                        dataM2[3 * ii + jj] = 4096;
                        dataM2_backup[3 * ii + jj] = 4096;
                    }
                    else
                    {
                        // Off-diagonal entries of all three matrices are zero.
                        dataM1[3 * ii + jj] = 0;
                        dataM2[3 * ii + jj] = 0;
                        dataM2_backup[3 * ii + jj] = 0;
                    }
                }
            }

            // All three dataM0 entries start at 32768.
            for (int ii = 0; ii < 3; ++ii)
                dataM0[ii] = 32768;
        }

        /// <summary>
        /// センサー感度補正を実施する
        /// </summary>
        /// <param name="inX">Ｘ入力</param>
        /// <param name="inY">Ｙ入力</param>
        /// <param name="inZ">Ｚ入力</param>
        /// <param name="outX">Ｘ出力</param>
        /// <param name="outY">Ｙ出力</param>
        /// <param name="outZ">Ｚ出力</param>
        private void calcSensorComp(double inX, double inY, double inZ, out double outX, out double outY, out double outZ)
        {
            // Multiplies (inX, inY, inZ) by coeff_sensor, read as a row-major 3x3 matrix. Elements
            // 0 to 2 give X, 3 to 5 give Y and 6 to 8 give Z. Coefficients of 1,0,0,0,1,0,0,0,1
            // return the input unchanged.
            outX = coeff_sensor[0] * inX + coeff_sensor[1] * inY + coeff_sensor[2] * inZ;
            outY = coeff_sensor[3] * inX + coeff_sensor[4] * inY + coeff_sensor[5] * inZ;
            outZ = coeff_sensor[6] * inX + coeff_sensor[7] * inY + coeff_sensor[8] * inZ;
        }


        /// <summary>
        /// M2基板制御レジスタのバンクNo.を変更する
        /// </summary>
        /// <returns>レジスタアドレスを返す</returns>
        private ushort setM2BankNo()
        {
            // ZEUS_Z1 selects by LD current instead of lamp mode, and NX9, NX7 and NX5 use their
            // own table. The code below serves every other type.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
            {
                return setM2BankNo_ZEUS();
            }
            else if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                return setM2BankNo_LEOCI();
            }

            // Every branch of the switches below assigns ret_val, the defaults included, so the
            // return always has a value.
            ushort ret_val;
            string tmp_value;

            // The aperture bytes are read as ASCII text. A null array becomes the empty string,
            // which fails to parse below.
            if (Program.mainCtrl.adjParam.lensAperture != null)
                tmp_value = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                tmp_value = "";

            short aperture;
            // Parses the text as hex into a short. Four digits with the high bit set read as
            // negative: "FFF4" is -12, "FFFC" is -4 and "0000" is 0. Text that fails to parse,
            // such as an empty, non-hex or five-digit value, gives 1. That falls into the
            // above-zero bucket and so into the fallback register.
            if (!short.TryParse(tmp_value, System.Globalization.NumberStyles.HexNumber, null, out aperture))
                aperture = 1;

            // Lamp mode must be exactly "0" (NORMAL) or "1" (ECO). Null or any other text goes to
            // the default branch.
            string lamp_mode;
            if (Program.mainCtrl.adjParam.lampPower != null)
                lamp_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            else
                lamp_mode = "";

            // The filter text must be exactly "00" or "01". Null or other text gives the fallback.
            string filter_mode;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                filter_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                filter_mode = "";
                   
            // Lamp mode picks a group of four banks and aperture picks one bank within it. The
            // returned register is 0x2c9f plus the bank, so bank 1 gives 0x2ca0 and bank 16 gives
            // 0x2caf.
            switch (lamp_mode)
            {
                case "0":   // NORMAL Mode

                    switch (filter_mode)
                    {
                        case "00":  // HDR Mode
                            // Aperture buckets are -12 or less, then down to -8, then down to -4,
                            // then down to 0, and within a group the bank rises as aperture falls.
                            // For example -10 gives bank 3 at 0x2ca2, -4 gives bank 2, and -3
                            // gives bank 1 at 0x2ca0.
                            if (aperture <= -12)
                            {
                                ret_val = 0x2ca3;
                                bankNo_M2 = 0x04;
                            }                      
                            else if (aperture <= -8)  
                            {
                                ret_val = 0x2ca2;
                                bankNo_M2 = 0x03;
                            }                      
                            else if (aperture <= -4)  
                            {
                                ret_val = 0x2ca1;
                                bankNo_M2 = 0x02;
                            }
                            else if (aperture <= 0)   
                            {
                                ret_val = 0x2ca0;
                                bankNo_M2 = 0x01;   
                            }
                            else
                            {
                                // A positive aperture, including the value 1 set when parsing
                                // fails, gives register 0x2cc9 with bank 0xFF.
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        // In NORMAL mode, SDR uses banks 5 to 8 at registers 0x2ca4 to 0x2ca7,
                        // with the same aperture buckets.
                        case "01":  // SDR Mode
                            if (aperture <= -12)
                            {
                                ret_val = 0x2ca7;
                                bankNo_M2 = 0x08;
                            }                       
                            else if (aperture <= -8)  
                            {
                                ret_val = 0x2ca6;
                                bankNo_M2 = 0x07;
                            }                      
                            else if (aperture <= -4)  
                            {
                                ret_val = 0x2ca5;
                                bankNo_M2 = 0x06;
                            }                      
                            else if (aperture <= 0)   
                            {
                                ret_val = 0x2ca4;
                                bankNo_M2 = 0x05;   
                            }                            
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;
                        // An unknown filter code gives the fallback register 0x2cc9 and bank 0xFF.
                        default:
                            ret_val = 0x2cc9;
                            bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                            break;
                    }
                    break;

                // In ECO mode, HDR uses banks 9 to 12 (0x2ca8 to 0x2cab) and SDR uses banks 13 to
                // 16 (0x2cac to 0x2caf).
                case "1":   // ECO Mode
                    switch (filter_mode)
                    {
                        case "00":  // HDR Mode  
                            if (aperture <= -12)
                            {
                                ret_val = 0x2cab;
                                bankNo_M2 = 0x0c;
                            }                      
                            else if (aperture <= -8)  
                            {
                                ret_val = 0x2caa;
                                bankNo_M2 = 0x0b;
                            }                      
                            else if (aperture <= -4)  
                            {
                                ret_val = 0x2ca9;
                                bankNo_M2 = 0x0a;
                            }                      
                            else if (aperture <= 0)   
                            {
                                ret_val = 0x2ca8;
                                bankNo_M2 = 0x09;   
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        case "01":  // SDR Mode
                            // The double literals widen the short aperture, which gives the same
                            // result as the integer comparisons used elsewhere.
                            if (aperture <= -12.0)
                            {
                                ret_val = 0x2caf;
                                bankNo_M2 = 0x10;
                            }                       
                            else if (aperture <= -8.0)  
                            {
                                ret_val = 0x2cae;
                                bankNo_M2 = 0x0f;
                            }                      
                            else if (aperture <= -4.0)  
                            {
                                ret_val = 0x2cad;
                                bankNo_M2 = 0x0e;
                            }                      
                            else if (aperture <= 0.0)   
                            {
                                ret_val = 0x2cac;
                                bankNo_M2 = 0x0d;   
                            }                            
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;
                        default:
                            ret_val = 0x2cc9;
                            bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                            break;
                    }
                    break;
                // An unknown lamp mode gives the fallback pair no matter what the filter is.
                default:
                    ret_val = 0x2cc9;
                    bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                    break;
            }
            // bankNo_M2 is set as a side effect, and the caller gets only the register address.
            return ret_val;
        }

        /// <summary>
        /// M2基板制御レジスタのバンクNo.を変更する                                                                       NewDLP
        /// </summary>
        /// <returns>レジスタアドレスを返す</returns>
        private ushort setM2BankNo_ZEUS()
        {
            // Same outputs as setM2BankNo, but the inner choice comes from an LD current level
            // instead of lamp mode.
            ushort ret_val;
            string tmp_value;

            // The aperture is read the same way as in setM2BankNo. Null, empty or unparsable text
            // ends up as 1 and so in the fallback.
            if (Program.mainCtrl.adjParam.lensAperture != null)
                tmp_value = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                tmp_value = "";

            short aperture;
            if (!short.TryParse(tmp_value, System.Globalization.NumberStyles.HexNumber, null, out aperture))
                aperture = 1;

            // ldCurrent is compared directly with the three thresholds returned by
            // convertLDCurrentValue.
            int tmp_ldCurrent = Program.mainCtrl.adjParam.ldCurrent;
            int Level_H;
            int Level_M;
            int Level_L;
            // The thresholds come from 1.75, 1.35 and 1.05 passed through convertLDCurrentValue,
            // giving the upper bounds for levels 1, 2 and 3.
            convertLDCurrentValue(1.75, out Level_H);
            convertLDCurrentValue(1.35, out Level_M);
            convertLDCurrentValue(1.05, out Level_L);
            // Level 0, labelled High in the switch, is what remains when no test below is true,
            // for example when the current is above Level_H.
            short ldCurrent_Lv = 0;

            // The first test that holds wins: up to Level_L gives 3, up to Level_M gives 2, and up
            // to Level_H gives 1.
            if (tmp_ldCurrent <= Level_L)
            {
                ldCurrent_Lv = 3;
            }
            else if (tmp_ldCurrent > Level_L && tmp_ldCurrent <= Level_M)
            {
                ldCurrent_Lv = 2;
            }
            else if (tmp_ldCurrent > Level_M && tmp_ldCurrent <= Level_H)
            {
                ldCurrent_Lv = 1;
            }





            string filter_mode;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                filter_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                filter_mode = "";

            // The filter code is checked first and the current level second. Unknown filter text
            // gives 0x2cc9 and 0xFF.
            switch (filter_mode)
            {
                case "00":  // HDR Mode

                    // For HDR, levels 0 to 3 choose banks 1 to 4, 5 to 8, 9 to 12 and 13 to 16,
                    // which are the same registers 0x2ca0 to 0x2caf as in setM2BankNo.
                    switch (ldCurrent_Lv)
                    {
                        case 0: //High
                            if (aperture <= -12)
                            {
                                ret_val = 0x2ca3;
                                bankNo_M2 = 0x04;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2ca2;
                                bankNo_M2 = 0x03;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2ca1;
                                bankNo_M2 = 0x02;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2ca0;
                                bankNo_M2 = 0x01;
                            }
                            else
                            {
                                // A positive aperture gives the fallback at every level.
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        case 1: //Middle
                            if (aperture <= -12)
                            {
                                ret_val = 0x2ca7;
                                bankNo_M2 = 0x08;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2ca6;
                                bankNo_M2 = 0x07;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2ca5;
                                bankNo_M2 = 0x06;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2ca4;
                                bankNo_M2 = 0x05;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;

                        case 2: //Low
                            if (aperture <= -12)
                            {
                                ret_val = 0x2cab;
                                bankNo_M2 = 0x0c;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2caa;
                                bankNo_M2 = 0x0b;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2ca9;
                                bankNo_M2 = 0x0a;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2ca8;
                                bankNo_M2 = 0x09;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        case 3: //LLow
                            if (aperture <= -12.0)
                            {
                                ret_val = 0x2caf;
                                bankNo_M2 = 0x10;
                            }
                            else if (aperture <= -8.0)
                            {
                                ret_val = 0x2cae;
                                bankNo_M2 = 0x0f;
                            }
                            else if (aperture <= -4.0)
                            {
                                ret_val = 0x2cad;
                                bankNo_M2 = 0x0e;
                            }
                            else if (aperture <= 0.0)
                            {
                                ret_val = 0x2cac;
                                bankNo_M2 = 0x0d;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;
                        default:
                            ret_val = 0x2cc9;
                            bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                            break;
                    }
                    break;

                case "01":  // SDR Mode
                    // For SDR the registers run from 0x2cb0 to 0x2cbf. For the literal banks, the
                    // register is 0x2c9f plus the bank: 21 gives 0x2cb4 and 32 gives 0x2cbf.
                    switch (ldCurrent_Lv)
                    {
                        case 0: //High
                            if (aperture <= -12)
                            {
                                ret_val = 0x2cb3;
                                // The bank number here comes from the constant GSTEP_ORIGIN.
                                bankNo_M2 = GSTEP_ORIGIN;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2cb2;
                                bankNo_M2 = 19;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2cb1;
                                bankNo_M2 = 18;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2cb0;
                                // The bank number here comes from the constant GstepCommand.
                                bankNo_M2 = GstepCommand;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        case 1: //Middle
                            if (aperture <= -12)
                            {
                                ret_val = 0x2cb7;
                                bankNo_M2 = 24;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2cb6;
                                bankNo_M2 = 23;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2cb5;
                                bankNo_M2 = 22;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2cb4;
                                bankNo_M2 = 21;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;

                        case 2: //Low
                            if (aperture <= -12)
                            {
                                ret_val = 0x2cbb;
                                bankNo_M2 = 28;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2cba;
                                bankNo_M2 = 27;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2cb9;
                                bankNo_M2 = 26;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2cb8;
                                bankNo_M2 = 25;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        case 3: //LLow
                            if (aperture <= -12.0)
                            {
                                ret_val = 0x2cbf;
                                bankNo_M2 = 32;
                            }
                            else if (aperture <= -8.0)
                            {
                                ret_val = 0x2cbe;
                                bankNo_M2 = 31;
                            }
                            else if (aperture <= -4.0)
                            {
                                ret_val = 0x2cbd;
                                // The bank number here comes from the constant AUTHOR_LENGTH.
                                bankNo_M2 = AUTHOR_LENGTH;
                            }
                            else if (aperture <= 0.0)
                            {
                                ret_val = 0x2cbc;
                                bankNo_M2 = 29;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;
                        // ldCurrent_Lv is only ever 0 to 3 above, so this default is reached only
                        // if that assignment changes.
                        default:
                            ret_val = 0x2cc9;
                            bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                            break;
                    }
                    break;
                default:
                    ret_val = 0x2cc9;
                    bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                    break;
            }
            // Returns the register address and leaves the chosen bank in bankNo_M2.
            return ret_val;
        }

        /// <summary>
        /// M2基板制御レジスタのバンクNo.を変更する                                                                       NewDLP
        /// </summary>
        /// <returns>レジスタアドレスを返す</returns>
        private ushort setM2BankNo_LEOCI()
        {
            // For NX9, NX7 and NX5: the filter code is checked first and lamp mode second. The
            // result is a register address plus bankNo_M2.
            ushort ret_val;
            string tmp_value;

            if (Program.mainCtrl.adjParam.lensAperture != null)
                tmp_value = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                tmp_value = "";

            short aperture;
            // As in the other variants, an aperture that fails to parse becomes 1 and selects the
            // fallback pair.
            if (!short.TryParse(tmp_value, System.Globalization.NumberStyles.HexNumber, null, out aperture))
                aperture = 1;

            string lamp_mode;
            if (Program.mainCtrl.adjParam.lampPower != null)
                lamp_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            else
                lamp_mode = "";

            string filter_mode;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                filter_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                filter_mode = "";

            // The table differs from setM2BankNo. HDR uses banks 1 to 4 for NORMAL and 5 to 8 for
            // ECO. SDR uses registers 0x2cb0 to 0x2cb3 for NORMAL and banks 21 to 24 (0x2cb4 to
            // 0x2cb7) for ECO, so banks 9 to 16 are never chosen here.
            switch (filter_mode)
            {
                case "00":  // HDR Mode

                    switch (lamp_mode)
                    {
                        case "0":   // NORMAL Mode
                            if (aperture <= -12)
                            {
                                ret_val = 0x2ca3;
                                bankNo_M2 = 0x04;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2ca2;
                                bankNo_M2 = 0x03;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2ca1;
                                bankNo_M2 = 0x02;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2ca0;
                                bankNo_M2 = 0x01;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        // HDR in ECO mode gets banks 5 to 8 at registers 0x2ca4 to 0x2ca7.
                        case "1":   // ECO Mode
                            if (aperture <= -12)
                            {
                                ret_val = 0x2ca7;
                                bankNo_M2 = 0x08;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2ca6;
                                bankNo_M2 = 0x07;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2ca5;
                                bankNo_M2 = 0x06;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2ca4;
                                bankNo_M2 = 0x05;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;
                        default:
                            ret_val = 0x2cc9;
                            bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                            break;
                    }
                    break;

                // For SDR, NORMAL lamp mode gets the registers that setM2BankNo_ZEUS uses for its
                // High level.
                case "01":  // SDR Mode
                    switch (lamp_mode)
                    {
                        case "0":   // NORMAL Mode
                            if (aperture <= -12)
                            {
                                ret_val = 0x2cb3;
                                // The bank number here comes from the constant GSTEP_ORIGIN.
                                bankNo_M2 = GSTEP_ORIGIN;
                            }
                            else if (aperture <= -8)
                            {
                                ret_val = 0x2cb2;
                                bankNo_M2 = 19;
                            }
                            else if (aperture <= -4)
                            {
                                ret_val = 0x2cb1;
                                bankNo_M2 = 18;
                            }
                            else if (aperture <= 0)
                            {
                                ret_val = 0x2cb0;
                                // The bank number here comes from the constant GstepCommand.
                                bankNo_M2 = GstepCommand;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;    // 次回取得データをそのまま使用
                            }
                            break;

                        case "1":   // ECO Mode
                            // Banks 21 to 24 map to registers 0x2cb4 to 0x2cb7, following register
                            // = 0x2c9f + bank.
                            if (aperture <= -12.0)
                            {
                                ret_val = 0x2cb7;
                                bankNo_M2 = 24;
                            }
                            else if (aperture <= -8.0)
                            {
                                ret_val = 0x2cb6;
                                bankNo_M2 = 23;
                            }
                            else if (aperture <= -4.0)
                            {
                                ret_val = 0x2cb5;
                                bankNo_M2 = 22;
                            }
                            else if (aperture <= 0.0)
                            {
                                ret_val = 0x2cb4;
                                bankNo_M2 = 21;
                            }
                            else
                            {
                                ret_val = 0x2cc9;
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            }
                            break;
                        default:
                            ret_val = 0x2cc9;
                            bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                            break;
                    }
                    break;
                // An unknown filter code gives the fallback, whatever the lamp mode is.
                default:
                    ret_val = 0x2cc9;
                    bankNo_M2 = 0xFF;           // 次回取得データをそのまま使用
                    break;
            }
            // bankNo_M2 holds the selected bank, and the register address is returned.
            return ret_val;
        }

        /// <summary>
        /// M2基板制御レジスタのバンクNo.を変更する
        /// （Webdll）レジスタ設定用
        /// </summary>
        public void setRegM2BankNo()
        {
            // Picks the same variant as setM2BankNo but only sets bankNo_M2 and returns no
            // register address. The two sets of tables must be kept in step.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1)
            {
                setRegM2BankNo_ZEUS();
                return;
            }
            else if (Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                setRegM2BankNo_LEOCI();
                return;
            }
            // Aperture, lamp mode and filter are read and parsed exactly as in setM2BankNo.
            string tmp_value;

            if (Program.mainCtrl.adjParam.lensAperture != null)
                tmp_value = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                tmp_value = "";

            short aperture;
            // Unparsable aperture text gives 1, which leads to bank 0xFF.
            if (!short.TryParse(tmp_value, System.Globalization.NumberStyles.HexNumber, null, out aperture))
                aperture = 1;

            string lamp_mode;
            if (Program.mainCtrl.adjParam.lampPower != null)
                lamp_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lampPower);
            else
                lamp_mode = "";

            string filter_mode;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                filter_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                filter_mode = "";

            // The banks match setM2BankNo: NORMAL HDR 1 to 4, NORMAL SDR 5 to 8, ECO HDR 9 to 12,
            // ECO SDR 13 to 16, and 0xFF for any other input.
            switch (lamp_mode)
            {
                case "0":   // NORMAL Mode

                    switch (filter_mode)
                    {
                        case "00":  // HDR Mode
                            // The same aperture buckets apply, from -12 or less up to 0, and a
                            // positive aperture gives 0xFF.
                            if (aperture <= -12)
                                bankNo_M2 = 0x04;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x03;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x02;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x01;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case "01":  // SDR Mode
                            if (aperture <= -12)
                                bankNo_M2 = 0x08;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x07;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x06;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x05;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;
                        // An unknown filter under NORMAL mode also gives 0xFF.
                        default:
                            bankNo_M2 = 0xFF;
                            break;
                    }
                    break;

                case "1":   // ECO Mode
                    switch (filter_mode)
                    {
                        case "00":  // HDR Mode  
                            if (aperture <= -12)
                                bankNo_M2 = 0x0c;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x0b;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x0a;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x09;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case "01":  // SDR Mode
                            if (aperture <= -12.0)
                                bankNo_M2 = 0x10;
                            else if (aperture <= -8.0)
                                bankNo_M2 = 0x0f;
                            else if (aperture <= -4.0)
                                bankNo_M2 = 0x0e;
                            else if (aperture <= 0.0)
                                bankNo_M2 = 0x0d;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;
                        default:
                            bankNo_M2 = 0xFF;
                            break;
                    }
                    break;
                // An unknown lamp mode gives 0xFF.
                default:
                    bankNo_M2 = 0xFF;
                    break;
            }
        }

        /// <summary>
        /// M2基板制御レジスタのバンクNo.を変更する                                                                       NewDLP
        /// </summary>
        public void setRegM2BankNo_ZEUS()
        {
            // The ZEUS_Z1 counterpart of setM2BankNo_ZEUS. It sets only bankNo_M2, using the same
            // aperture parse and LD current levels.
            string tmp_value;

            if (Program.mainCtrl.adjParam.lensAperture != null)
                tmp_value = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.lensAperture);
            else
                tmp_value = "";

            short aperture;
            if (!short.TryParse(tmp_value, System.Globalization.NumberStyles.HexNumber, null, out aperture))
                aperture = 1;

            // The LD current level is worked out exactly as in setM2BankNo_ZEUS. Level 0 stays
            // when the current is above Level_H.
            int tmp_ldCurrent = Program.mainCtrl.adjParam.ldCurrent;
            int Level_H;
            int Level_M;
            int Level_L;
            // The thresholds come from 1.75, 1.35 and 1.05 passed through convertLDCurrentValue.
            convertLDCurrentValue(1.75, out Level_H);
            convertLDCurrentValue(1.35, out Level_M);
            convertLDCurrentValue(1.05, out Level_L);
            short ldCurrent_Lv = 0;

            // Tested in order from lowest to highest, and the first match wins.
            if (tmp_ldCurrent <= Level_L)
            {
                ldCurrent_Lv = 3;
            }
            else if (tmp_ldCurrent > Level_L && tmp_ldCurrent <= Level_M)
            {
                ldCurrent_Lv = 2;
            }
            else if (tmp_ldCurrent > Level_M && tmp_ldCurrent <= Level_H)
            {
                ldCurrent_Lv = 1;
            }



            string filter_mode;
            if (Program.mainCtrl.adjParam.cineFilter != null)
                filter_mode = ASCIIEncoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
            else
                filter_mode = "";

            // Filter code first, then LD current level. Unknown filter text gives 0xFF.
            switch (filter_mode)
            {
                case "00":  // HDR Mode

                    switch (ldCurrent_Lv)
                    {
                        // The HDR banks match setM2BankNo_ZEUS: 1 to 4, 5 to 8, 9 to 12 and 13 to
                        // 16 for levels 0 to 3.
                        case 0: //High
                            if (aperture <= -12)
                                bankNo_M2 = 0x04;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x03;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x02;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x01;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case 1: // Middle 
                            if (aperture <= -12)
                                bankNo_M2 = 0x08;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x07;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x06;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x05;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case 2: // Low
                            if (aperture <= -12)
                                bankNo_M2 = 0x0c;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x0b;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x0a;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x09;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case 3: // LLow
                            if (aperture <= -12.0)
                                bankNo_M2 = 0x10;
                            else if (aperture <= -8.0)
                                bankNo_M2 = 0x0f;
                            else if (aperture <= -4.0)
                                bankNo_M2 = 0x0e;
                            else if (aperture <= 0.0)
                                bankNo_M2 = 0x0d;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;
                        default:
                            bankNo_M2 = 0xFF;
                            break;
                    }
                    break;

                case "01":  // SDR Mode
                    // The SDR banks are written in hex here. 0x12 and 0x13 are 18 and 19, 0x15 to
                    // 0x17 are 21 to 23, 0x19 to 0x1c are 25 to 28, 0x1d is 29, 0x1f is 31 and
                    // 0x20 is 32. These match the decimal literals in setM2BankNo_ZEUS.
                    switch (ldCurrent_Lv)
                    {
                        case 0: // High
                            if (aperture <= -12)
                                bankNo_M2 = GSTEP_ORIGIN;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x13;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x12;
                            else if (aperture <= 0)
                                bankNo_M2 = GstepCommand;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case 1: // Middle
                            if (aperture <= -12)
                                bankNo_M2 = MG0_DATA_LENGTH;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x17;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x16;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x15;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case 2: // Low
                            if (aperture <= -12)
                                bankNo_M2 = 0x1c;
                            else if (aperture <= -8)
                                bankNo_M2 = 0x1b;
                            else if (aperture <= -4)
                                bankNo_M2 = 0x1a;
                            else if (aperture <= 0)
                                bankNo_M2 = 0x19;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;

                        case 3: // LLow
                            if (aperture <= -12.0)
                                bankNo_M2 = 0x20;
                            else if (aperture <= -8.0)
                                bankNo_M2 = 0x1f;
                            else if (aperture <= -4.0)
                                bankNo_M2 = AUTHOR_LENGTH;
                            else if (aperture <= 0.0)
                                bankNo_M2 = 0x1d;
                            else
                                bankNo_M2 = 0xFF;   // 次回取得データをそのまま使用
                            break;
                        default:
                            bankNo_M2 = 0xFF;
                            break;
                    }
                    break;
                // An unknown filter code gives bank 0xFF.
                default:
                    bankNo_M2 = 0xFF;
                    break;
            }
        }
    }
}
