/*
 * Sends projector commands through lanController in CEDIA command mode and turns each reply into
 * an ErrorCode and a next ProcessType. The commands turn a test pattern off, read and write user
 * picture-mode names, read two automatic adjustment states and write them, and save and restore
 * picture settings. Each public operation follows one pattern: setToCEDIA, reset rcv_status, then
 * up to TRIALNUM attempts. Each attempt starts timeout_timer, calls a private builder that fills
 * the shared ctrlCmd and raises rcv_flag, polls until rcv_flag drops, then reads rcv_status,
 * returnCode, rcvData and rcvLength. All of these are shared fields, so overlapping operations
 * would overwrite each other's reply state. NotAutoTrans and BackAutoTrans work on
 * Program.mainCtrl as a pair: the first stores earlier values in the *_before fields, and the
 * second writes them back and resets them to -1.
 */
using System;
using System.Text;

namespace AppCtrl
{
	#region Class AppControl

	/// <summary>
	/// プロジェクタ通信コントロールクラス
	/// </summary>
	public partial class AppControl
	{
		#region Projector Common Control

		/// <summary>
		/// テストパターン停止
		/// </summary>
		public void setTestpatternOff()
		{
			// プロジェクタのコマンドモード判定
			// CEDIAコマンドでのみ処理を行うのでモード判定しない
			
			// CEDIAコマンドモードへ
			setToCEDIA();

			// コマンド送信前に受信状態を初期化
			rcv_status = -1;

			// Retry loop. SUCCESS ends it by setting i to TRIALNUM. GET_ERRORCODE and TIMEOUT
			// simply go on to the next attempt. If every attempt ends that way, the loop runs out
			// without assigning process_type, so its earlier value stays.
			for( int i=0; i<TRIALNUM; i++)
			{
				// The timer starts before the settling sleep and the send, so its interval covers
				// the sleep, the send and the whole reply wait.
				timeout_timer.Start();
				System.Threading.Thread.Sleep( WAIT_TIME_CMP);

				// Send Command of 'OFF' to Test Pattern functionality
				if (this.setSSTP(0))
				{
					// もし、DONEが返ってきたら終了。
					do
					{
						// スレッドを停止する 
						System.Threading.Thread.Sleep( SN_NUM);
					} while(rcv_flag);

					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// Reaching this point means rcv_flag has dropped. The do-while above sleeps at
					// least once, SN_NUM ms per poll, and has no upper bound of its own.
					switch( rcv_status)
					{
						// For a set command, status 0 means no reply payload. It maps to NULL,
						// which closes the process below rather than retrying.
						case 0:
							// 何も送られてこない
							error_code = ErrorCode.NULL;
							break;
						// Status 1 carries a return code, and only NORMAL counts as success here.
						// Any other code becomes GET_ERRORCODE and is retried.
						case 1:
							// エラーチェック
							if( returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
							{
								// コマンド正常終了
								error_code = ErrorCode.SUCCESS;
							}
							else
							{
								// エラーコード受信
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;
						case 2:
							// 受信タイムアウト
							error_code = ErrorCode.TIMEOUT;
							break;
						case 3:
							// プロジェクタから切断された
							error_code = ErrorCode.DISCONNECT;
							break;
						default:
							// エラーチェックにも引っかからない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				else
				{
					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// 送出できない
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// 送出判定
				if( error_code == ErrorCode.SUCCESS)
				{
					// コマンド送出成功、終了
					i = this.TRIALNUM;
					// Setting i to TRIALNUM on the line above makes the for condition fail after
					// the increment, so no further attempt is made.
					process_type = ProcessType.DO;
				}
				else if( (error_code == ErrorCode.GET_ERRORCODE)||(error_code == ErrorCode.TIMEOUT))
				{
					// コマンドが送れていないので、再付随持つ
				}
				else if( error_code == ErrorCode.DISCONNECT)
				{
					// 再トライ　ネットワーク接続
					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						// Up to CONNECT_TRIALNUM reconnects in CEDIA mode, with a WAIT_TIME pause
						// after each, stopping at the first one that leaves okNetWork true. On
						// success the outer loop retries the command, unless this was already its
						// last attempt.
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					// Every reconnect failed: the caller is told to reboot and the method returns
					// at once.
					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NOT_RESPONSE)
				{
					// 再トライ　ネットワーク接続
					shutDownNetwork();
					// An unrecognised rcv_status first shuts the network down and waits WAIT_TIME
					// before reconnecting. The DISCONNECT branch skips this step.
					System.Threading.Thread.Sleep( WAIT_TIME);

					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NULL)
				{
					// 何も受信しなかった場合は、終了
					process_type = ProcessType.CLOSE;
					// NULL, meaning no payload to a set command, stops at once with CLOSE.
					return;
				}
				else if( error_code == ErrorCode.NOT_SETCOMMAND)
				{
					// コマンドが送れないので、トップメニューに戻る
					process_type = ProcessType.TOP;
					// The builder refused to send because the mode was not CEDIA, so the caller is
					// sent back to TOP without retrying.
					return;
				}
				else
				{
					// 終了
					process_type = ProcessType.CLOSE;
					// Any other error_code ends with CLOSE.
					return;
				}
			}
		}

		#endregion

		#region Model Command

		/// <summary>
		/// Command送信関数(UX)
		/// </summary>
		bool getPMUx(int no)
		{
			// The command is built only while the controller reports CEDIA mode. Otherwise
			// rcv_flag is cleared and false is returned, which callers turn into NOT_SETCOMMAND.
			if( lanController.GetCommandMode().CompareTo(CEDIA)==0)
			{
				byte[] param1;
				// Maps slot numbers to parameters: no 1 to 5 select UserParam2 to UserParam6, and
				// every other value, including 0 and negatives, selects UserParam1. For example,
				// no=3 sends UserParam4.
				switch( no)
				{
					case 1:
						param1 = UserParam2;
						break;
					case 2:
						param1 = UserParam3;
						break;
					case 3:
						param1 = UserParam4;
						break;
					case 4:
						param1 = UserParam5;
						break;
					case 5:
						param1 = UserParam6;
						break;
					default:
						param1 = UserParam1;
						break;
				}
				byte[] param2 = null;

				// コマンドパラメータ作成
				ctrlCmd.cmd = PmCommand;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				// b_set false makes this a query. The reply is expected to be SN_NUM bytes long,
				// and the same constant is the set length setPMAdjustName checks.
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = SN_NUM;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;

				// コマンド送信
				lanController.ParamNum = 1;		// パラメータ数を決定する(2は写像)
				// ParamNum is set on the controller just before sending, so it applies to this
				// command.
				lanController.SendCommand( ctrlCmd);

				// パラメータセット中フラグON
				rcv_flag = true;
				// A raised rcv_flag tells the caller to poll until the reply clears it.
				return true;

			}
			// パラメータセット中フラグOFF
			rcv_flag = false;
			return false;

		}



		/// <summary>
		/// Command送信関数(SX)
		/// </summary>
		bool setPMUx(int no, byte[] name)
		{
			// Same slot mapping and layout as getPMUx, except that b_set is true. The name
			// argument is not placed in this command; setPMAdjustName sends it afterwards with
			// setData.
			if( lanController.GetCommandMode().CompareTo(CEDIA)==0)
			{
				byte[] param1;
				switch( no)
				{
					case 1:
						param1 = UserParam2;
						break;
					case 2:
						param1 = UserParam3;
						break;
					case 3:
						param1 = UserParam4;
						break;
					case 4:
						param1 = UserParam5;
						break;
					case 5:
						param1 = UserParam6;
						break;
					default:
						param1 = UserParam1;
						break;
				}
				byte[] param2 = null;

				// コマンドパラメータ作成
				ctrlCmd.cmd = PmCommand;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 1;
				ctrlCmd.receive_data_length = SN_NUM;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
			
				// コマンド送信
				lanController.ParamNum = 1;		// パラメータ数を決定する(2は写像)
				lanController.SendCommand( ctrlCmd);

				// パラメータセット中フラグON
				rcv_flag = true;
				return true;

			}
			// パラメータセット中フラグOFF
			rcv_flag = false;
			return false;
		}

		#endregion

		#region Projector Command

		/// <summary>
		/// PMUx取得関数
		/// </summary>
		public void getPMAdjustName(int no, out byte[] name)
		{
			// Fallback result, returned unchanged unless a reply with status 0 is received. It is
			// a fixed 10-byte array.
			name = new byte[]{0x55, 0x73, 0x65, 0x72, 0x31, 0x20, 0x20, 0x20, 0x20, 0x20};
			// The slot number is added to the byte at index 4. Byte arithmetic wraps modulo 256,
			// so a large or negative no wraps instead of throwing.
			name[4] += (byte)no;

			setToCEDIA();

			// コマンド送信前に受信状態を初期化
			rcv_status = -1;

			// Same retry and recovery policy as setTestpatternOff, but the settling sleep is a
			// fixed 100 ms.
			for( int i=0; i<TRIALNUM; i++)
			{			
				timeout_timer.Start();
				System.Threading.Thread.Sleep( 100);

				if( this.getPMUx(no))
				{
					// もし、DONEが返ってきたら終了。
					do
					{
						// スレッドを停止する 
						System.Threading.Thread.Sleep( SN_NUM);
					} while(rcv_flag);

					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch( rcv_status)
					{
						// For a query, status 0 means data arrived. The first rcvLength bytes of
						// rcvData are copied into a new array that replaces the default name. With
						// rcvLength 0 the name becomes an empty array.
						case 0:
						{
							byte[] buf = new byte[rcvLength];
							for( int j=0; j<rcvLength; j++)
							{
								buf[j] = rcvData[j];
							}
							name = buf;

							error_code = ErrorCode.SUCCESS;
						}
							break;
						// For a query, status 1 means the projector answered with an error code
						// instead of data. It counts as GET_ERRORCODE and is retried.
						case 1:
							// エラーチェック
							error_code = ErrorCode.GET_ERRORCODE;
							break;
						case 2:
							// 受信タイムアウト
							error_code = ErrorCode.TIMEOUT;
							break;
						case 3:
							// プロジェクタから切断された
							error_code = ErrorCode.DISCONNECT;
							break;
						default:
							// エラーチェックにも引っかからない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				else
				{
					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// 送出できない
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// 送出判定
				if( error_code == ErrorCode.SUCCESS)
				{
					// コマンド送出成功、終了
					i = this.TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if( (error_code == ErrorCode.GET_ERRORCODE)||(error_code == ErrorCode.TIMEOUT))
				{
					// コマンドが送れていないので、再付随持つ
				}
				else if( error_code == ErrorCode.DISCONNECT)
				{
					// 再トライ　ネットワーク接続
					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NOT_RESPONSE)
				{
					// 再トライ　ネットワーク接続
					shutDownNetwork();
					System.Threading.Thread.Sleep( WAIT_TIME);

					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NULL)
				{
					// 何も受信しなかった場合は、終了
					process_type = ProcessType.CLOSE;
					return;
				}
				else if( error_code == ErrorCode.NOT_SETCOMMAND)
				{
					// コマンドが送れないので、トップメニューに戻る
					process_type = ProcessType.TOP;
					return;
				}
				else
				{
					// 終了
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}

		/// <summary>
		/// Writes a slot name in two phases. First the PM command is sent for the slot; if its
		/// return code is accepted, the name bytes follow through setData and a second reply is
		/// awaited and judged.
		/// </summary>
		public void setPMAdjustName(int no, byte[] name)
		{
			// The name must be exactly SN_NUM bytes long. Otherwise the method returns before any
			// network work and leaves error_code and process_type as they were.
			if((name == null)||(name.Length != SN_NUM))
			{
				return;
			}

			setToCEDIA();

			// コマンド送信前に受信状態を初期化
			rcv_status = -1;

			for( int i=0; i<TRIALNUM; i++)
			{
				timeout_timer.Start();
				System.Threading.Thread.Sleep( WAIT_TIME_CMP);

				if( this.setPMUx(no, name))
				{
					// もし、DONEが返ってきたら終了。
					do
					{
						// スレッドを停止する 
						System.Threading.Thread.Sleep( SN_NUM);
					} while(rcv_flag);

					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch( rcv_status)
					{
						case 0:
							// 何も送られてこない
							error_code = ErrorCode.NULL;
							break;
						// The first reply is accepted when returnCode is NORMAL, E_EXE_PROTECT or
						// PARAM_VAL. Only then are the name bytes sent; any other code is
						// GET_ERRORCODE.
						case 1:
							// エラーチェック
							if( (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
								|| (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT) == 0)
								|| (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.PARAM_VAL) == 0)
								)
							{
								// タイマをスタート
								timeout_timer.Start();

								// コマンド送出成功、コマンドパラメータの送出
								this.setData(name, name.Length);
								// Second wait, for the reply to setData, polled the same way as
								// the first. The timer was restarted just before the send, so this
								// phase has its own timeout.
								do
								{
									// スレッドを停止する 
									System.Threading.Thread.Sleep( SN_NUM);
								} while(rcv_flag);

								// タイマストップ
								if(timeout_timer.Enabled)
								{
									timeout_timer.Stop();
								}

								// 受信状態
								switch( rcv_status)
								{
									// The second reply is judged with the same status mapping as
									// the first phase.
									case 0:
										// 何も送られてこない
										error_code = ErrorCode.NULL;
										break;
									case 1:
										// The second reply accepts the same three return codes as
										// the first, so E_EXE_PROTECT or PARAM_VAL still end in
										// SUCCESS.
										if( (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT) == 0)
											|| (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.PARAM_VAL) == 0)
											|| (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
											)
										{
											// コマンド正常終了
											error_code = ErrorCode.SUCCESS;
										}
										else
										{
											// エラーコード受信
											error_code = ErrorCode.GET_ERRORCODE;
										}
										break;
									case 2:
										// 受信タイムアウト
										error_code = ErrorCode.TIMEOUT;
										break;
									case 3:
										// プロジェクタから切断された
										error_code = ErrorCode.DISCONNECT;
										break;
									default:
										// エラーチェックにも引っかからない
										error_code = ErrorCode.NOT_RESPONSE;
										break;
								}
							}
							else
							{
								// エラーコード受信
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;
						case 2:
							// 受信タイムアウト
							error_code = ErrorCode.TIMEOUT;
							break;
						case 3:
							// プロジェクタから切断された
							error_code = ErrorCode.DISCONNECT;
							break;
						default:
							// エラーチェックにも引っかからない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				else
				{
					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// 送出できない
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// 送出判定
				if( error_code == ErrorCode.SUCCESS)
				{
					// コマンド送出成功、終了
					i = this.TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if( (error_code == ErrorCode.GET_ERRORCODE)||(error_code == ErrorCode.TIMEOUT))
				{
					// コマンドが送れていないので、再付随持つ
				}
				else if( error_code == ErrorCode.DISCONNECT)
				{
					// 再トライ　ネットワーク接続
					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NOT_RESPONSE)
				{
					// 再トライ　ネットワーク接続
					shutDownNetwork();
					System.Threading.Thread.Sleep( WAIT_TIME);

					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NULL)
				{
					// 何も受信しなかった場合は、終了
					process_type = ProcessType.CLOSE;
					return;
				}
				else if( error_code == ErrorCode.NOT_SETCOMMAND)
				{
					// コマンドが送れないので、トップメニューに戻る
					process_type = ProcessType.TOP;
					return;
				}
				else
				{
					// 終了
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}

		/// <summary>
		/// PMAF取得コマンド処理
		/// </summary>
		bool getPMAF()
		{
			// Builds a query with AutoFormatParam. Transmit count and expected receive length are
			// both 0. Like every builder here, it runs only in CEDIA mode.
			if( lanController.GetCommandMode().CompareTo(CEDIA)==0)
			{
				// コマンドパラメータ作成
				byte[] param1 = this.AutoFormatParam;
				byte[] param2 = null;
				ctrlCmd.cmd = this.PmCommand;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
			

				// コマンド送信　
				lanController.ParamNum = 1;		// パラメータ数を決定する(2は写像)
				lanController.SendCommand( ctrlCmd);

				// パラメータセット中フラグON
				rcv_flag = true;
				return true;
			}

			// パラメータセット中フラグOFF
			rcv_flag = false;
			return false;
		}

		/// <summary>
		/// 自動色域調整状態取得処理
		/// </summary>
		public void getAutoTrans_Cpro(out int value)
		{
			// Stays 0 unless a status-0 reply is parsed, including when every attempt fails.
			value = 0;

			setToCEDIA();

			// コマンド送信前に受信状態を初期化
			rcv_status = -1;

			for( int i=0; i<TRIALNUM; i++)
			{
				timeout_timer.Start();
				System.Threading.Thread.Sleep( 100);

				if( this.getPMAF())
				{
					// もし、DONEが返ってきたら終了。
					do
					{
						// スレッドを停止する 
						System.Threading.Thread.Sleep( SN_NUM);
					} while(rcv_flag);

					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch( rcv_status)
					{
						case 0:
						{
							// The reply bytes are copied into a new array of exactly rcvLength
							// bytes before they are decoded as ASCII.
							byte[] buf = new byte[rcvLength];
							for( int j=0; j<rcvLength; j++)
							{
								buf[j] = rcvData[j];
							}

							int a;
							// The reply is read as hexadecimal with no prefix. For example, "1A"
							// gives 26. AllowHexSpecifier alone rejects surrounding spaces and an
							// empty string, so these give 0. Eight digits from "80000000" up parse
							// as negative numbers, for example "FFFFFFFF" gives -1, and nine or
							// more digits overflow and give 0.
							if( !int.TryParse(System.Text.Encoding.ASCII.GetString(buf), System.Globalization.NumberStyles.AllowHexSpecifier, null, out a))
							{
								a = 0;
							}
							
							value = a;

							error_code = ErrorCode.SUCCESS;
						}
							break;
						case 1:
							// エラーチェック
							error_code = ErrorCode.GET_ERRORCODE;
							break;
						case 2:
							// 受信タイムアウト
							error_code = ErrorCode.TIMEOUT;
							break;
						case 3:
							// プロジェクタから切断された
							error_code = ErrorCode.DISCONNECT;
							break;
						default:
							// エラーチェックにも引っかからない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				else
				{
					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// 送出できない
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// 送出判定
				if( error_code == ErrorCode.SUCCESS)
				{
					// コマンド送出成功、終了
					i = this.TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if( (error_code == ErrorCode.GET_ERRORCODE)||(error_code == ErrorCode.TIMEOUT))
				{
					// コマンドが送れていないので、再付随持つ
				}
				else if( error_code == ErrorCode.DISCONNECT)
				{
					// 再トライ　ネットワーク接続
					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NOT_RESPONSE)
				{
					// 再トライ　ネットワーク接続
					shutDownNetwork();
					System.Threading.Thread.Sleep( WAIT_TIME);

					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NULL)
				{
					// 何も受信しなかった場合は、終了
					process_type = ProcessType.CLOSE;
					return;
				}
				else if( error_code == ErrorCode.NOT_SETCOMMAND)
				{
					// コマンドが送れないので、トップメニューに戻る
					process_type = ProcessType.TOP;
					return;
				}
				else
				{
					// 終了
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}

		/// <summary>
		/// PMAT取得コマンド処理
		/// </summary>
		bool getPMAT()
		{
			// Same query as getPMAF, but with AutoTransParam as the parameter.
			if( lanController.GetCommandMode().CompareTo(CEDIA)==0)
			{
				// コマンドパラメータ作成
				byte[] param1 = this.AutoTransParam;
				byte[] param2 = null;
				ctrlCmd.cmd = this.PmCommand;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				ctrlCmd.b_set = false;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
			

				// コマンド送信　
				lanController.ParamNum = 1;		// パラメータ数を決定する(2は写像)
				lanController.SendCommand( ctrlCmd);

				// パラメータセット中フラグON
				rcv_flag = true;
				return true;
			}

			// パラメータセット中フラグOFF
			rcv_flag = false;
			return false;
		}
		/// <summary>
		/// 自動画質調整状態取得処理
		/// </summary>
		public void getAutoTrans_Ctype(out int value)
		{
			// Same flow and hex parsing as getAutoTrans_Cpro, but it uses getPMAT.
			value = 0;

			setToCEDIA();

			// コマンド送信前に受信状態を初期化
			rcv_status = -1;

			for( int i=0; i<TRIALNUM; i++)
			{
				timeout_timer.Start();
				System.Threading.Thread.Sleep( 100);

				if( this.getPMAT())
				{
					// もし、DONEが返ってきたら終了。
					do
					{
						// スレッドを停止する 
						System.Threading.Thread.Sleep( SN_NUM);
					} while(rcv_flag);

					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch( rcv_status)
					{
						case 0:
						{
							byte[] buf = new byte[rcvLength];
							for( int j=0; j<rcvLength; j++)
							{
								buf[j] = rcvData[j];
							}

							int a;
							if( !int.TryParse(System.Text.Encoding.ASCII.GetString(buf), System.Globalization.NumberStyles.AllowHexSpecifier, null, out a))
							{
								a = 0;
							}
							
							value = a;

							error_code = ErrorCode.SUCCESS;
						}
							break;
						case 1:
							// エラーチェック
							error_code = ErrorCode.GET_ERRORCODE;
							break;
						case 2:
							// 受信タイムアウト
							error_code = ErrorCode.TIMEOUT;
							break;
						case 3:
							// プロジェクタから切断された
							error_code = ErrorCode.DISCONNECT;
							break;
						default:
							// エラーチェックにも引っかからない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				else
				{
					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// 送出できない
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// 送出判定
				if( error_code == ErrorCode.SUCCESS)
				{
					// コマンド送出成功、終了
					i = this.TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if( (error_code == ErrorCode.GET_ERRORCODE)||(error_code == ErrorCode.TIMEOUT))
				{
					// コマンドが送れていないので、再付随持つ
				}
				else if( error_code == ErrorCode.DISCONNECT)
				{
					// 再トライ　ネットワーク接続
					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NOT_RESPONSE)
				{
					// 再トライ　ネットワーク接続
					shutDownNetwork();
					System.Threading.Thread.Sleep( WAIT_TIME);

					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NULL)
				{
					// 何も受信しなかった場合は、終了
					process_type = ProcessType.CLOSE;
					return;
				}
				else if( error_code == ErrorCode.NOT_SETCOMMAND)
				{
					// コマンドが送れないので、トップメニューに戻る
					process_type = ProcessType.TOP;
					return;
				}
				else
				{
					// 終了
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}

		/// <summary>
		/// Builds a set command whose second parameter is the value in ASCII hex. cmd 1 selects
		/// ColorTempCommand, and any other value selects PrCommand.
		/// </summary>
		bool setPM_Auto(int status, int cmd)
		{
			if( lanController.GetCommandMode().CompareTo(CEDIA)==0)
			{
				// コマンドパラメータ作成
				byte[] param1;
				byte[] param2;

				if( cmd == 1)
				{
					param1 = this.ColorTempCommand;
					// X1 sets a minimum of one hex digit, not a maximum. For example, 10 gives
					// "A", 26 gives "1A", and -1 gives "FFFFFFFF".
					string str = String.Format("{0,0:X1}", status);
					param2 = System.Text.Encoding.ASCII.GetBytes(str);
				}
				else
				{
					param1 = this.PrCommand;
                    // X2 pads to at least two hex digits. For example, 5 gives "05" and 300 gives
                    // "12C".
                    string str = String.Format("{0,0:X2}", status);
					param2 = System.Text.Encoding.ASCII.GetBytes(str);
				}

				ctrlCmd.cmd = this.PmCommand;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
			

				// コマンド送信　
				lanController.ParamNum = 1;		// パラメータ数を決定する(2は写像)
				lanController.SendCommand( ctrlCmd);

				// パラメータセット中フラグON
				rcv_flag = true;
				return true;
			}

			// パラメータセット中フラグOFF
			rcv_flag = false;
			return false;
		}

		/// <summary>
		/// Sends the NULL command with no parameters as a set, following the same CEDIA check and
		/// rcv_flag convention as the other builders.
		/// </summary>
		bool setNULL()
		{
			if( lanController.GetCommandMode().CompareTo(CEDIA)==0)
			{
				byte[] param1 = null;
				byte[] param2 = null;
				ctrlCmd.cmd = this.NULL;
				ctrlCmd.param1 = param1;
				ctrlCmd.param2 = param2;
				ctrlCmd.b_set = true;
				ctrlCmd.data_transmit_times = 0;
				ctrlCmd.receive_data_length = 0;
				ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
			

				// コマンド送信　
				lanController.ParamNum = 1;		// パラメータ数を決定する(2は写像)
				lanController.SendCommand( ctrlCmd);

				// パラメータセット中フラグON
				rcv_flag = true;
				return true;
			}

			// パラメータセット中フラグOFF
			rcv_flag = false;
			return false;
		}

		/// <summary>
		/// 自動色域調整状態を書き込む処理
		/// </summary>
		public void setAutoTrans(int status, int cmd)
		{
			// Same retry policy as setTestpatternOff. Success needs a status-1 reply with return
			// code NORMAL.
			setToCEDIA();

			// コマンド送信前に受信状態を初期化
			rcv_status = -1;

			for( int i=0; i<TRIALNUM; i++)
			{
				timeout_timer.Start();
				System.Threading.Thread.Sleep( 100);

				if( this.setPM_Auto(status, cmd))
				{
					// もし、DONEが返ってきたら終了。
					do
					{
						// スレッドを停止する 
						System.Threading.Thread.Sleep( SN_NUM);
					} while(rcv_flag);

					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					switch( rcv_status)
					{
						case 0:
							// 何も送られてこない
							error_code = ErrorCode.NULL;
							break;
						// Only NORMAL counts as success here. Unlike setPMAdjustName,
						// E_EXE_PROTECT and PARAM_VAL count as errors and are retried.
						case 1:
							// エラーチェック
							if( returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
							{
								// コマンド正常終了
								error_code = ErrorCode.SUCCESS;
							}
							else
							{
								// エラーコード受信
								error_code = ErrorCode.GET_ERRORCODE;
							}
							break;
						case 2:
							// 受信タイムアウト
							error_code = ErrorCode.TIMEOUT;
							break;
						case 3:
							// プロジェクタから切断された
							error_code = ErrorCode.DISCONNECT;
							break;
						default:
							// エラーチェックにも引っかからない
							error_code = ErrorCode.NOT_RESPONSE;
							break;
					}
				}
				else
				{
					// タイマを停止する
					if(timeout_timer.Enabled)
					{
						timeout_timer.Stop();
					}

					// 送出できない
					error_code = ErrorCode.NOT_SETCOMMAND;
				}

				// 送出判定
				if( error_code == ErrorCode.SUCCESS)
				{
					// コマンド送出成功、終了
					i = this.TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if( (error_code == ErrorCode.GET_ERRORCODE)||(error_code == ErrorCode.TIMEOUT))
				{
					// コマンドが送れていないので、再付随持つ
				}
				else if( error_code == ErrorCode.DISCONNECT)
				{
					// 再トライ　ネットワーク接続
					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NOT_RESPONSE)
				{
					// 再トライ　ネットワーク接続
					shutDownNetwork();
					System.Threading.Thread.Sleep( WAIT_TIME);

					for(int j=0; j<CONNECT_TRIALNUM; j++)
					{
						initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep( WAIT_TIME);

						if( okNetWork)
						{
							// 再接続OK
							break;
						}
					}

					if( !okNetWork)
					{
						// 接続NG、再起動を行う
						process_type = ProcessType.RE_BOOT;
						return;
					}
				}
				else if( error_code == ErrorCode.NULL)
				{
					// 何も受信しなかった場合は、終了
					process_type = ProcessType.CLOSE;
					return;
				}
				else if( error_code == ErrorCode.NOT_SETCOMMAND)
				{
					// コマンドが送れないので、トップメニューに戻る
					process_type = ProcessType.TOP;
					return;
				}
				else
				{
					// 終了
					process_type = ProcessType.CLOSE;
					return;
				}
			}
		}

		/// <summary>
		///  導出経路の前の画質調整を停止
		/// </summary>
		public void NotAutoTrans()
		{
			// Every read and write goes through Program.mainCtrl, not this instance. OkVersionKai
			// chooses between the content-type/colour-profile pair and the HDR10/HLG picture-mode
			// pair.
			if (Program.mainCtrl.OkVersionKai)
			{
				// A value of -1 means nothing is saved yet, so repeated calls do not overwrite a
				// value saved earlier.
				if (-1 == Program.mainCtrl.contettype_before)
				{
					// Fetches the adjustment parameter and then parses adjParam.contentType as hex
					// into contettype_before.
					Program.mainCtrl.getPctAdjParam(0x8);
					// If parsing fails, the saved value goes back to -1. BackAutoTrans will then
					// skip it, and the next NotAutoTrans call will try to save it again.
					if (!int.TryParse(System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.contentType), System.Globalization.NumberStyles.AllowHexSpecifier, null, out Program.mainCtrl.contettype_before))
					{
						Program.mainCtrl.contettype_before = -1;
					}

					int value;
					// The automatic state is read with getAutoTrans_Ctype and written with
					// setAutoTrans using cmd 1, which selects ColorTempCommand. If the read fails,
					// value is 0 and 0 is written.
					Program.mainCtrl.getAutoTrans_Ctype(out value);
					Program.mainCtrl.setAutoTrans(value, 1);
				}
				if (-1 == Program.mainCtrl.colorprofile_before)
				{
					// Same save-then-apply sequence for the colour profile, using
					// getAutoTrans_Cpro and setAutoTrans with cmd 2, which selects PrCommand.
					Program.mainCtrl.getPctAdjParam(0x1);
					if (!int.TryParse(System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile), System.Globalization.NumberStyles.AllowHexSpecifier, null, out Program.mainCtrl.colorprofile_before))
					{
						Program.mainCtrl.colorprofile_before = -1;
					}

					int value;
					Program.mainCtrl.getAutoTrans_Cpro(out value);
					Program.mainCtrl.setAutoTrans(value, 2);
				}
			}
			else
			{
				if (-1 == Program.mainCtrl.hdr10_picturemode_before)
				{
					int value = 0;
					Program.mainCtrl.getHDR10PictureMode(out value);
					// A picture mode is changed and saved only when it is non-zero. If it is
					// already 0, the *_before field stays -1, and BackAutoTrans leaves that mode
					// alone.
					if (value != 0)
					{
						Program.mainCtrl.setHDR10PictureMode(0);
						Program.mainCtrl.hdr10_picturemode_before = value;
					}
				}
				if (-1 == Program.mainCtrl.hlg_picturemode_before)
				{
					int value = 0;
					Program.mainCtrl.getHLGPictureMode(out value);
					if (value != 0)
					{
						Program.mainCtrl.setHLGPictureMode(0);
						Program.mainCtrl.hlg_picturemode_before = value;
					}
				}
			}
		}

		/// <summary>
		/// Reverses NotAutoTrans with the same OkVersionKai branch. Each saved value that is not -1
		/// is written back and then reset to -1, so a second call does nothing until NotAutoTrans
		/// saves again.
		/// </summary>
		public void BackAutoTrans()
		{
			if (Program.mainCtrl.OkVersionKai)
			{
				if (Program.mainCtrl.contettype_before != -1)
				{
					// Content type is restored with cmd 1 and the colour profile with cmd 2, the
					// same pairing NotAutoTrans used when applying them.
					Program.mainCtrl.setAutoTrans(Program.mainCtrl.contettype_before, 1);
					Program.mainCtrl.contettype_before = -1;
				}
				if (Program.mainCtrl.colorprofile_before != -1)
				{
					Program.mainCtrl.setAutoTrans(Program.mainCtrl.colorprofile_before, 2);
					Program.mainCtrl.colorprofile_before = -1;
				}
			}
			else
			{
				if (Program.mainCtrl.hdr10_picturemode_before != -1)
				{
					// Restores the HDR10 and HLG picture modes saved when NotAutoTrans set them to
					// 0.
					Program.mainCtrl.setHDR10PictureMode(Program.mainCtrl.hdr10_picturemode_before);
					Program.mainCtrl.hdr10_picturemode_before = -1;
				}
				if (Program.mainCtrl.hlg_picturemode_before != -1)
				{
					Program.mainCtrl.setHLGPictureMode(Program.mainCtrl.hlg_picturemode_before);
					Program.mainCtrl.hlg_picturemode_before = -1;
				}

			}

		}

		private partial class CmdParam_PM
		{
			public CmdParam_PM()
			{
			}
		}
		#endregion

	}

	#endregion
}
