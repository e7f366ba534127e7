using System;
using System.IO.Ports;
using System.Text;
using System.Timers;
using Network_Library;

namespace AppCtrl
{
	//------------------------------------------------------------------------
	// AppControl
	//------------------------------------------------------------------------
	public partial class AppControl
	{
		/// <summary>
		///	バンク0～31に書き込む
		/// </summary>
		/// <param name="num">
		///	    バンクNo.
		/// </param>
		/// <param name="data">
		///     M2DataBear
		/// </param>
		public void setM2data_ZEUS(int num, byte[] data)
		{
			ushort	rom_addr;


			// Bank numbers are 1-based: num - 1 selects an offset from 0x2CA0, so bank 1 gives
			// 0x2CA0, bank 16 gives 0x2CAF and bank 32 gives 0x2CBF; any other num, including 0 or
			// 33, also gets 0x2CBF through the default case.
			switch (num - 1) {
			case 0: rom_addr = 0x2CA0; break;
			case 1: rom_addr = 0x2CA1; break;
			case 2: rom_addr = 0x2CA2; break;
			case 3: rom_addr = 0x2CA3; break;
			case 4: rom_addr = 0x2CA4; break;
			case 5: rom_addr = 0x2CA5; break;
			case 6: rom_addr = 0x2CA6; break;
			case 7: rom_addr = 0x2CA7; break;
			case 8: rom_addr = 0x2CA8; break;
			case 9: rom_addr = 0x2CA9; break;
			case 10: rom_addr = 0x2CAA; break;
			case 11: rom_addr = 0x2CAB; break;
			case 12: rom_addr = 0x2CAC; break;
			case 13: rom_addr = 0x2CAD; break;
			case 14: rom_addr = 0x2CAE; break;
			case 15: rom_addr = 0x2CAF; break;
			case 16: rom_addr = 0x2CB0; break;
			case 17: rom_addr = 0x2CB1; break;
			case 18: rom_addr = 0x2CB2; break;
			case 19: rom_addr = 0x2CB3; break;
			case 20: rom_addr = 0x2CB4; break;
			case 21: rom_addr = 0x2CB5; break;
			case 22: rom_addr = 0x2CB6; break;
			case 23: rom_addr = 0x2CB7; break;
			case 24: rom_addr = 0x2CB8; break;
			case 25: rom_addr = 0x2CB9; break;
			case 26: rom_addr = 0x2CBA; break;
			case 27: rom_addr = 0x2CBB; break;
			case 28: rom_addr = 0x2CBC; break;
			case 29: rom_addr = 0x2CBD; break;
			case 30: rom_addr = 0x2CBE; break;
			case 31: rom_addr = 0x2CBF; break;
			default: rom_addr = 0x2CBF; break;
			}

			// Switches to the compatible command mode before sending; if process_type is not DO
			// afterwards the method returns at once, sending nothing and leaving the compatible
			// mode in place.
			setToCompatible();
			if (process_type != ProcessType.DO) return;

			// Reset once before the trials so that a value left by an earlier exchange is not
			// taken as this reply's; a status no case names, -1 included, maps to NOT_RESPONSE.
			rcv_status = -1;
			// Each trial runs a two-step write: select the bank with setSE1, then send the 256
			// data bytes. Every result jumps to CHECK_STATUS at the end of the loop body, which
			// ends the loop, retries, reconnects or returns.
			for(int k=0; k<TRIALNUM; k++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(WAIT_TIME_CMP);

				// A false result from setSE1 takes the else branch, which records NOT_SETCOMMAND,
				// and CHECK_STATUS turns that into a return with process_type TOP.
				if(setSE1(rom_addr) == true){
					// waitResponse
					do{
						// Polls every 10 ms until rcv_flag drops; nothing inside this loop clears
						// it, so the wait ends only when other code sets it false.
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					// A fixed 300 ms pause separates the bank-select reply from the data transfer
					// that follows.
					System.Threading.Thread.Sleep(300);

					switch(rcv_status){
						// For this write, status 0 becomes NULL rather than a command result, and
						// CHECK_STATUS turns NULL into process_type CLOSE and a return.
						case 0:error_code = ErrorCode.NULL;goto CHECK_STATUS;	// Network受信確認信号
						case 1:
							// The bank select counts as accepted when returnCode is PARAM_VAL,
							// E_EXE_PROTECT or NORMAL; only then is the data sent. E_EXE_PROTECT
							// is accepted here but not for the data step below.
							if(returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.E_EXE_PROTECT || returnCode == CmdProc.ErrorParam.NORMAL){
								timeout_timer.Start();	// WatchDogTimerStart
								System.Threading.Thread.Sleep(WAIT_TIME_CMP);

								// コマンド送信
								setData(data, 256);

								// waitResponse
								do{
									System.Threading.Thread.Sleep(10);
								}while(rcv_flag);
								if(timeout_timer.Enabled){
									timeout_timer.Stop();	// WatchDogTimerStop
								}
								// Data-step result: status 1 is SUCCESS only for PARAM_VAL or
								// NORMAL. Any other return code becomes GET_ERRORCODE and, before
								// the last trial, leads to a full new trial starting again from
								// the bank select.
								switch(rcv_status){
									case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
									case 0:error_code = ErrorCode.NULL;goto CHECK_STATUS;
									case 1:
										if(returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.NORMAL){
											error_code = ErrorCode.SUCCESS;
										}
										else{
											error_code = ErrorCode.GET_ERRORCODE;
										}
										goto CHECK_STATUS;
									case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
									default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
								}
							}
							else{
								error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
							}
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

			// Each loop body has its own CHECK_STATUS label, and a goto reaches only the label in
			// its own body, so the repeated name does not clash. In this method GET_ERRORCODE and
			// TIMEOUT retry until the last trial (k == TRIALNUM - 1), then return with TOP.
			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					// Setting k to TRIALNUM makes the loop condition false after the increment,
					// ending the trials.
					k = TRIALNUM;
					process_type = ProcessType.DO;
				}else if (error_code == ErrorCode.GET_ERRORCODE){
					if(k == TRIALNUM-1){
						process_type = ProcessType.TOP;
						return;
					}
				}else if (error_code == ErrorCode.TIMEOUT){
					if(k == TRIALNUM-1){
						process_type = ProcessType.TOP;
						return;
					}
				}else if (error_code == ErrorCode.DISCONNECT){
					// On DISCONNECT the network is reinitialised in CEDIA mode up to
					// CONNECT_TRIALNUM times, waiting WAIT_TIME after each attempt. If okNetWork
					// is still false the method returns with RE_BOOT; otherwise the next trial
					// runs.
					for(int i=0; i<CONNECT_TRIALNUM; i++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NOT_RESPONSE){
					// CDCポートCLOSE
					shutDownNetwork();
					// NOT_RESPONSE first shuts the connection down and waits WAIT_TIME, so the
					// same reconnect loop then starts from a closed port.
					System.Threading.Thread.Sleep(WAIT_TIME);
					// CDCポートOPEN
					for(int i=0; i<CONNECT_TRIALNUM; i++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;
					return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;
					return;
				}else{
					process_type = ProcessType.CLOSE;
					return;
				}
			}
			// Reached only when the trials end without an early return: after SUCCESS, or after a
			// successful reconnect during the last trial.
			setToCEDIA();
		}

		/// <summary>
		///	現在のLD Current に紐づいているバンクNoを取得する
		/// </summary>
		public byte getM2BankNo_ZEUS()
		{
			// Returns bankNo_M2 as setM2BankNo_ZEUS leaves it; callers in this class widen the
			// byte to int and use it as a 1-based bank number.
			setM2BankNo_ZEUS();
			return bankNo_M2;
		}

		/// <summary>
		///	 1.5A、2.0A、1.2A、0.9Aの各バンクをバックアップする
		/// </summary>
		public void backupM2BankZeus()
		{
			int	level, num;
			byte[]	dat;

			// LD Current = 1.5A 時のバンクフラッシュデータを吸い上げる
			Program.mainCtrl.convertLDCurrentValue(1.5, out level);
			Program.mainCtrl.adjParam.ldCurrent = level;
			num = Program.mainCtrl.getM2BankNo_ZEUS();
			Program.mainCtrl.getM2data_ZEUS(num, out dat);
			// A null read leaves that bank's slot in spi_m2data_before as it was, and the flag at
			// the end is still set.
			if(dat != null){
				for(int i=0; i<256; i++){
					Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i] = dat[i];
				}
			}
			System.Threading.Thread.Sleep(GSTEP_ORIGIN);

			// LD Current = 2.0A 時のバンクフラッシュデータを吸い上げる
			Program.mainCtrl.convertLDCurrentValue(2, out level);
			Program.mainCtrl.adjParam.ldCurrent = level;
			num = Program.mainCtrl.getM2BankNo_ZEUS();
			Program.mainCtrl.getM2data_ZEUS(num, out dat);
			if(dat != null){
				for(int i=0; i<256; i++){
					Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i] = dat[i];
				}
			}
			System.Threading.Thread.Sleep(GSTEP_ORIGIN);

			// LD Current = 1.2A 時のバンクフラッシュデータを吸い上げる
			Program.mainCtrl.convertLDCurrentValue(1.2, out level);
			Program.mainCtrl.adjParam.ldCurrent = level;
			num = Program.mainCtrl.getM2BankNo_ZEUS();
			Program.mainCtrl.getM2data_ZEUS(num, out dat);
			if(dat != null){
				for(int i=0; i<256; i++){
					Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i] = dat[i];
				}
			}
			System.Threading.Thread.Sleep(GSTEP_ORIGIN);

			// LD Current = 0.9A 時のバンクフラッシュデータを吸い上げる
			Program.mainCtrl.convertLDCurrentValue(0.9, out level);
			Program.mainCtrl.adjParam.ldCurrent = level;
			num = Program.mainCtrl.getM2BankNo_ZEUS();
			Program.mainCtrl.getM2data_ZEUS(num, out dat);
			if(dat != null){
				for(int i = 0; i < 256; i++){
					Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i] = dat[i];
				}
			}
			System.Threading.Thread.Sleep(GSTEP_ORIGIN);

			// Marks the saved copy as present so resetM2BankZeus will write it back; this happens
			// even if some reads returned null.
			Program.mainCtrl.spi_m2data_reset_flag = true;
		}

		/// <summary>
		///	 1.5A、2.0A、1.2A、0.9Aの各バンクを元に戻す
		/// </summary>
		public void resetM2BankZeus()
		{
			// Does nothing unless a backup has set spi_m2data_reset_flag, so the saved buffer is
			// only written back after a backup has run.
			if(Program.mainCtrl.spi_m2data_reset_flag == true){
				int	level, num;
				// One 256-byte buffer is refilled for each bank and handed to setM2data_ZEUS; each
				// refill happens after the previous write call has returned.
				byte[]	dat = new byte[256];

				// LD Current = 1.5A 時のバンクを元に戻す
				Program.mainCtrl.convertLDCurrentValue(1.5, out level);
				Program.mainCtrl.adjParam.ldCurrent = level;
				// The bank number is looked up again for each current rather than kept from the
				// backup, so it must map to the same bank as it did then for the right slot to be
				// written back.
				num = Program.mainCtrl.getM2BankNo_ZEUS();
				for(int i = 0; i < 256; i++){
					dat[i] = Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i];
				}
				Program.mainCtrl.setM2data_ZEUS(num, dat);
				System.Threading.Thread.Sleep(GSTEP_ORIGIN);

				// LD Current = 2.0A 時のバンクを元に戻す
				Program.mainCtrl.convertLDCurrentValue(2, out level);
				Program.mainCtrl.adjParam.ldCurrent = level;
				num = Program.mainCtrl.getM2BankNo_ZEUS();
				for(int i = 0; i < 256; i++){
					dat[i] = Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i];
				}
				Program.mainCtrl.setM2data_ZEUS(num, dat);
				System.Threading.Thread.Sleep(GSTEP_ORIGIN);

				// LD Current = 1.2A 時のバンクを元に戻す
				Program.mainCtrl.convertLDCurrentValue(1.2, out level);
				Program.mainCtrl.adjParam.ldCurrent = level;
				num = Program.mainCtrl.getM2BankNo_ZEUS();
				for(int i = 0; i < 256; i++){
					dat[i] = Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i];
				}
				Program.mainCtrl.setM2data_ZEUS(num, dat);
				System.Threading.Thread.Sleep(GSTEP_ORIGIN);

				// LD Current = 0.9A 時のバンクを元に戻す
				Program.mainCtrl.convertLDCurrentValue(0.9, out level);
				Program.mainCtrl.adjParam.ldCurrent = level;
				num = Program.mainCtrl.getM2BankNo_ZEUS();
				for(int i = 0; i < 256; i++){
					dat[i] = Program.mainCtrl.spi_m2data_before[256 * (num - 1) + i];
				}
				Program.mainCtrl.setM2data_ZEUS(num, dat);
				System.Threading.Thread.Sleep(GSTEP_ORIGIN);

				Program.mainCtrl.reloadCMSData();	// 再度、元データをM2Banksに入れ込む

				// Cleared after the four writes whatever their outcome, so a second call does
				// nothing until the next backup.
				Program.mainCtrl.spi_m2data_reset_flag = false;
			}
		}

		/// <summary>
		///	 Permit.Lock状態取得
		/// </summary>
		private bool getLL()
		{
			// Sends only when the LAN controller's command mode compares equal to CEDIA. In any
			// other mode nothing is sent, rcv_flag is cleared so the caller does not wait, and
			// false makes the caller record NOT_SETCOMMAND.
			if(lanController.GetCommandMode().CompareTo(CEDIA) == 0){
				// パラメータ１
				byte[]	param1 = LlCommand;
				// パラメータ２
				byte[]	param2 = null;

				// A read request: PmCommand with LlCommand as its only parameter (ParamNum = 1),
				// b_set false, no expected length, and the PJ_PROCESSING timeout type.
				ctrlCmd.cmd = PmCommand;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = CmdProc.TimeOutType.PJ_PROCESSING;
				lanController.ParamNum = 1;
				lanController.SendCommand(ctrlCmd);

				// rcv_flag is raised after sending so the caller's wait loop blocks until other
				// code lowers it.
				rcv_flag = true;
				return true;
			}else{
				rcv_flag = false;
				return false;
			}
		}

		/// <summary>
		///	Permit.Lock状態を取得
		/// </summary>
		public void getLowLatencyStatus()
		{
			int		i;

			// Cleared first so that any outcome other than a status-0 reply leaves lowLatency
			// null.
			adjParam.lowLatency = null;

			// Switches to CEDIA at the start, the only mode in which getLL sends, and does not
			// switch back afterwards.
			setToCEDIA();
			rcv_status = -1;
			for(i=0; i<TRIALNUM; i++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(100);
				if(getLL() == true){
					// waitResponse
					do{
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					switch(rcv_status){
						// Status 0 carries the reply data: the first rcvLength bytes of rcvData
						// are copied into a new array, so the stored value does not share storage
						// with rcvData.
						case 0:
							byte[]	temp = new byte[rcvLength];
							for(int k=0; k<rcvLength; k++){
								temp[k] = rcvData[k];
							}
							adjParam.lowLatency = temp;
							error_code = ErrorCode.SUCCESS;goto CHECK_STATUS;
						case 1:error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					error_code = ErrorCode.NOT_SETCOMMAND;
				}
			
			// GET_ERRORCODE and TIMEOUT only retry here, with no TOP return on the last trial; if
			// every trial fails that way, the loop ends with lowLatency null and process_type
			// unchanged.
			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}else if(error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT){
				}else if(error_code == ErrorCode.DISCONNECT){
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if(error_code == ErrorCode.NOT_RESPONSE){
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if(error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;return;
				}else{
					process_type = ProcessType.CLOSE;return;
				}
			}
		}

		/// <summary>
		///	トリガーミュートを書き込む
		/// </summary>
		/// <param name="on">ON/OFF</param>
		public void writeTriggerMute(bool on, bool toCedia=true)
		{
			int		i;
			// Register 0x0179 is read, then written back with only bit 8 (0x0100) changed.
			ushort	addr = 0x0179;
			// Receives the register's current value parsed from the reply; it starts at 0 and
			// stays 0 if no read succeeds.
			ushort	addr_cur = 0x0000;
			ushort	dat;

			// Compatible mode covers both the read and the write; CEDIA is restored only at the
			// end and only when toCedia is true.
			setToCompatible();

			// 現在値を読み込む
			for(i=0; i<TRIALNUM; i++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(WAIT_TIME_CMP);

				if(getC01((ushort)addr) == true){
					do{
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					switch(rcv_status){
						case 0:
							byte[]	temp = new byte[rcvLength];
							for(int k=0; k<rcvLength; k++){
								temp[k] = rcvData[k];
							}

							// The reply is ASCII hex text; for example, "0003" parses to 0x0003.
							// Text that does not parse leaves addr_cur at 0 while the read still
							// counts as SUCCESS, so the write then starts from 0.
							if(!ushort.TryParse(Encoding.ASCII.GetString(temp),
								System.Globalization.NumberStyles.AllowHexSpecifier,
								null,
								out addr_cur)){
								addr_cur = 0;
							}

							error_code = ErrorCode.SUCCESS;goto CHECK_STATUS;
						case 1:error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

			// GET_ERRORCODE or TIMEOUT return with TOP only on the last trial. A successful
			// reconnect during the last trial also ends the loop, and the write then proceeds with
			// addr_cur at 0.
			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT){
					if(i == TRIALNUM-1){
						process_type = ProcessType.TOP;
						return;
					}
				}else if (error_code == ErrorCode.DISCONNECT){
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NOT_RESPONSE){
					// CDCポートCLOSE
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					// CDCポートOPEN
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;
					return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;
					return;
				}else{
					process_type = ProcessType.CLOSE;
					return;
				}
			}

			// ON sets bit 8 and OFF clears it, keeping the other bits: from 0x0003, ON writes
			// 0x0103; from 0x0103, OFF writes 0x0003.
			if(on == true){
				dat = (ushort)(addr_cur | 0x0100);
			}else{
				dat = (ushort)(addr_cur & 0xfeff);
			}

			// ミュート制御
			rcv_status = -1;
			// In this write phase, status 0 maps to NULL and then CLOSE, and only status 1 with
			// returnCode NORMAL counts as success.
			for(i=0; i<TRIALNUM; i++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(WAIT_TIME_CMP);

				if(setC01((ushort)addr, dat) == true){
					// waitResponse
					do{
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}

					switch(rcv_status){
						case 0:error_code = ErrorCode.NULL;goto CHECK_STATUS;	// Network受信確認信号
						case 1:
							if(returnCode == CmdProc.ErrorParam.NORMAL){
								error_code = ErrorCode.SUCCESS;goto CHECK_STATUS;
							}else{
								error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
							}
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

			// Here GET_ERRORCODE and TIMEOUT only retry; after the last failed trial the loop ends
			// and the method still reaches the optional switch to CEDIA.
			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT){
				}else if (error_code == ErrorCode.DISCONNECT){
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NOT_RESPONSE){
					// CDCポートCLOSE
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					// CDCポートOPEN
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;
					return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;
					return;
				}else{
					process_type = ProcessType.CLOSE;
					return;
				}
			}

			// The early returns above skip this step, so a failed exchange leaves compatible mode
			// in place.
			if(toCedia == true){
				setToCEDIA();
			}
		}

		/// <summary>
		///	M2計算方式の現在値を一時的に格納
		/// </summary>
		public void setCmsM2calcType()
		{
			// Reads register 0x0050 into calcTypeValue, then writes 0 to the register when the
			// saved value is valid and non-zero. It does not change the command mode itself;
			// writeCmsM2calcType sets compatible mode before calling it.
			int		i;
			ushort	addr = 0x0050;
			ushort	dat;

			// Cleared before reading, so a failed read leaves nothing for resetCmsM2calcType to
			// restore.
			calcTypeValue = 0x0000;
			c01_50_valid = false;

			// 現在値を読み込む
			for(i=0; i<TRIALNUM; i++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(WAIT_TIME_CMP);

				if(getC01((ushort)addr) == true){
					do{
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					switch(rcv_status){
						case 0:
							byte[]	temp = new byte[rcvLength];
							for(int k=0; k<rcvLength; k++){
								temp[k] = rcvData[k];
							}

							// c01_50_valid becomes true only when the hex reply parses; for
							// example, "0002" stores 0x0002 and marks it valid, while text that
							// does not parse keeps 0 and false.
							if(!ushort.TryParse(Encoding.ASCII.GetString(temp), 
								System.Globalization.NumberStyles.AllowHexSpecifier, 
								null, 
								out calcTypeValue)){
								calcTypeValue = 0x0000;
							}else{
								c01_50_valid = true;
							}
							error_code = ErrorCode.SUCCESS;goto CHECK_STATUS;
						case 1:error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

			// GET_ERRORCODE and TIMEOUT only retry here; if every read fails that way, the values
			// stay 0 and false and the check below returns.
			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT){
				}else if (error_code == ErrorCode.DISCONNECT){
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NOT_RESPONSE){
					// CDCポートCLOSE
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					// CDCポートOPEN
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;
					return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;
					return;
				}else{
					process_type = ProcessType.CLOSE;
					return;
				}
			}

			// Nothing is written when the value is already 0 or was not read, and nothing is then
			// left for a later restore.
			if(calcTypeValue == 0x0000 || c01_50_valid == false){
				return;
			}

			// 計算方式を0に書き換える
			dat = 0x0000;
			// The zeroing write keeps the original value in calcTypeValue for resetCmsM2calcType.
			// Status 0 maps to NULL and then CLOSE, and only status 1 with NORMAL counts as
			// success.
			rcv_status = -1;
			for(i=0; i<TRIALNUM; i++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(WAIT_TIME_CMP);

				if(setC01((ushort)addr, dat) == true){
					// waitResponse
					do{
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					switch(rcv_status){
						case 0:error_code = ErrorCode.NULL;goto CHECK_STATUS;	// Network受信確認信号
						case 1:
							if(returnCode == CmdProc.ErrorParam.NORMAL){
								error_code = ErrorCode.SUCCESS;goto CHECK_STATUS;
							}else{
								error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
							}
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT){
				}else if (error_code == ErrorCode.DISCONNECT){
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NOT_RESPONSE){
					// CDCポートCLOSE
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					// CDCポートOPEN
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;
					return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;
					return;
				}else{
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}

		/// <summary>
		///	M2計算方式の現在値を書き込む
		/// </summary>
		/// <param name="on">ON/OFF</param>
		public void writeCmsM2calcType(bool on, bool toCedia=true)
		{
			// Compatible mode is set for both branches. ON saves register 0x0050 and zeroes it,
			// and OFF writes the saved value back, so an ON call must come first for OFF to write
			// anything.
			setToCompatible();

			if(on == true){
				setCmsM2calcType();
			}else{
				resetCmsM2calcType();
			}

			// Skipped when toCedia is false, leaving compatible mode for the caller's next
			// command; returns inside the two helpers leave only the helper, so they do not skip
			// this step.
			if(toCedia == true){
				setToCEDIA();
			}
		}

		/// <summary>
		///	M2計算方式の現在値をリセット
		/// </summary>
		public void resetCmsM2calcType()
		{
			int		i;
			ushort	addr = 0x0050;
			ushort	dat;

			// Returns without writing unless setCmsM2calcType saved a valid non-zero value.
			if(calcTypeValue == 0x0000 || c01_50_valid == false){
				return;
			}

			// The valid flag is cleared before the write, so at most one call writes the saved
			// value back, even if that write fails.
			c01_50_valid = false;
			dat = calcTypeValue;

			// 現在値に直す
			rcv_status = -1;
			// Writes the saved value back to register 0x0050 with the same status mapping as the
			// zeroing write: status 0 gives NULL and CLOSE, and only status 1 with NORMAL is
			// success.
			for(i=0; i<TRIALNUM; i++){
				timeout_timer.Start();	// WatchDogTimerStart
				System.Threading.Thread.Sleep(WAIT_TIME_CMP);


				if(setC01((ushort)addr, dat) == true){
					// waitResponse
					do{
						System.Threading.Thread.Sleep(10);
					}while(rcv_flag);
					if(timeout_timer.Enabled){
						timeout_timer.Stop();	// WatchDogTimerStop
					}
					switch(rcv_status){
						case 0:error_code = ErrorCode.NULL;goto CHECK_STATUS;	// Network受信確認信号
						case 1:
							if(returnCode == CmdProc.ErrorParam.NORMAL){
								error_code = ErrorCode.SUCCESS;goto CHECK_STATUS;
							}else{
								error_code = ErrorCode.GET_ERRORCODE;goto CHECK_STATUS;
							}
						case 2:error_code = ErrorCode.TIMEOUT;goto CHECK_STATUS;
						case 3:error_code = ErrorCode.DISCONNECT;goto CHECK_STATUS;
						default:error_code = ErrorCode.NOT_RESPONSE;goto CHECK_STATUS;
					}
				}else{
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

			// GET_ERRORCODE and TIMEOUT retry without a final TOP return; running out of trials
			// simply ends the method.
			CHECK_STATUS:
				if(error_code == ErrorCode.SUCCESS){
					i = TRIALNUM;
					process_type = ProcessType.DO;
				}else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT){
				}else if (error_code == ErrorCode.DISCONNECT){
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NOT_RESPONSE){
					// CDCポートCLOSE
					shutDownNetwork();
					System.Threading.Thread.Sleep(WAIT_TIME);
					// CDCポートOPEN
					for(int k=0; k<CONNECT_TRIALNUM; k++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if(okNetWork == true){
							break;
						}
					}
					if(okNetWork == false){
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}else if (error_code == ErrorCode.NULL){
					process_type = ProcessType.CLOSE;
					return;
				}else if(error_code == ErrorCode.NOT_SETCOMMAND){
					process_type = ProcessType.TOP;
					return;
				}else{
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}
	}
}
