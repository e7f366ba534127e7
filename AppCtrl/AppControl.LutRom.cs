/*
 * Writes red, green or blue lookup-table data to the projector's SPI ROM in 256-byte blocks, one
 * block per call, for the P1 table and for six L2PRO profile tables. Each call packs table entries
 * high byte first into a 256-byte buffer and derives a block address from a per-color base plus
 * offset. It sends that address with setSE1 and then the buffer with setData, waiting on rcv_flag
 * each time and reading the rcv_status, returnCode, rcvData and rcvLength fields it shares with
 * the rest of AppControl. Failed exchanges are retried up to TRIALNUM times, with network
 * reconnects on disconnect or no response, and error_code and process_type are left set to tell
 * the caller what to do next. With check true, the block is read back with getSE1 and compared
 * byte by byte, and the whole write is repeated up to three times until it matches.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Network_Library;
using FileIO_Library;
using Sensor_Library;
using Icon_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// パラメータセットインターフェース
        /// オートモードの時
        /// </summary>
        #region 各パラメータのinterface
        public Boolean writeEachP1ToSPIROM(int color, ushort offset, bool check)
        {
            // Returns true when the block was written and, with check set, read back equal;
            // returns false when the retry logic gives up, with process_type set to TOP, RE_BOOT
            // or CLOSE. color 0, 1 and 2 select the red, green and blue tables, and offset is both
            // the block number added to the base address and the 256-byte position in the data.
            ushort SEI_P1_BASE_RED, SEI_P1_BASE_GREEN, SEI_P1_BASE_BLUE;
            // One block holds 128 16-bit table entries, each split into a high byte followed by a
            // low byte.
            byte[] writeData = new byte[256];
            int data_length = 256;
            ushort dacVal;
            Boolean isCorrect = true;

            // setP1BankNo fills the three per-color base addresses. A base of 0x3150 for any color
            // sends nothing and sets error_code to NOT_SETCOMMAND, and the method then returns
            // isCorrect, which is still true at that point.
            setP1BankNo(out SEI_P1_BASE_RED, out SEI_P1_BASE_GREEN, out SEI_P1_BASE_BLUE);
            if (SEI_P1_BASE_RED == 0x3150 | SEI_P1_BASE_GREEN == 0x3150 | SEI_P1_BASE_BLUE == 0x3150)
            {
                error_code = ErrorCode.NOT_SETCOMMAND;
            }
            else
            {
                #region 転送データをセットする
                // Byte i of the block comes from entry (offset*256 + i)/2, so each pair of
                // neighbouring bytes shares one entry. For example, with offset 3, i 4 and i 5
                // both read entry 386: (768+4)/2 and (768+5)/2. This path has no length check, so
                // the chosen p1 array must have at least offset*128 + 128 entries.
                for (int i = 0; i < data_length; i++)
                {
                    switch (color)
                    {
                        case 0:
                            dacVal = p1Red[((offset * 256 + i) / 2)];
                            break;
                        case 1:
                            dacVal = p1Green[((offset * 256 + i) / 2)];
                            break;
                        case 2:
                            dacVal = p1Blue[((offset * 256 + i) / 2)];
                            break;
                        // A color other than 0, 1 or 2 fills the block with zeros.
                        default:
                            dacVal = 0;
                            break;
                    };

                    // Even positions take the high byte and odd positions the low byte, so an
                    // entry 0x1234 is sent as 0x12 and then 0x34.
                    if (i % 2 == 0) //Top側byteを作る
                    {
                        writeData[i] = (byte)((dacVal & 0xFF00) >> 8);
                    }
                    else //Bottom側byteを作る
                    {
                        writeData[i] = (byte)(dacVal & 0x00FF);
                    }
                }
                #endregion

                #region SetP1サーチ
                // The ROM address for setSE1 is the color's base plus the block number. The ushort
                // cast wraps if the sum passes 0xFFFF, and an unknown color leaves the address at
                // 0.
                ushort OFFSET1 = 0;
                switch (color)
                {
                    case 0:
                        OFFSET1 = (ushort)(SEI_P1_BASE_RED + offset);
                        break;
                    case 1:
                        OFFSET1 = (ushort)(SEI_P1_BASE_GREEN + offset);
                        break;
                    case 2:
                        OFFSET1 = (ushort)(SEI_P1_BASE_BLUE + offset);
                        break;
                    default:
                        OFFSET1 = 0;
                        break;
                };
                #endregion
                // Outer retry: the address and data exchange, plus the optional read-back, runs at
                // most three times and stops as soon as isCorrect is true.
                for (int write_trial = 0; write_trial < 3; write_trial++)
                {
                    // -1 matches no case of the status switch, so a reply that never updates
                    // rcv_status ends in the default branch as NOT_RESPONSE. The reset happens
                    // once per trial, not once per pass.
                    rcv_status = -1;
                    int i;

                    // Inner retry for the address and data exchange. Success sets i to TRIALNUM to
                    // end the loop, while GET_ERRORCODE and TIMEOUT let it run again until the
                    // last pass.
                    for (i = 0; i < TRIALNUM; i++)
                    {
                        // The timeout timer is started before each command, and the thread then
                        // waits WAIT_TIME_CMP before sending.
                        timeout_timer.Start();
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        // setSE1 sends the block address. A false return means the command was not
                        // sent, and the else branch handles it as NOT_SETCOMMAND.
                        if (setSE1(OFFSET1))
                        {
                            // Polls rcv_flag in steps of SN_NUM ms. The loop has no limit of its
                            // own and ends only when rcv_flag reads false.
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);
                            // The timer is stopped only if it is still enabled after the wait.
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            // A fixed 300 ms pause follows the address reply before its status is
                            // read; the data reply below has no such pause.
                            System.Threading.Thread.Sleep(300);
                            switch (rcv_status)
                            {
                                #region Normal
                                // Status 0 after the address command is recorded as NULL, and the
                                // decision block below turns NULL into process_type CLOSE with a
                                // false return.
                                case 0:
                                    //■■■■■ Normal ■■■■■
                                    this.error_code = ErrorCode.NULL;
                                    break;
                                #endregion

                                #region Error 受信ｴﾗｰ
                                // Status 1 with returnCode E_EXE_PROTECT, PARAM_VAL or NORMAL is
                                // the path that goes on to send the data. Any other returnCode
                                // gives GET_ERRORCODE without sending data.
                                case 1:
                                    //■■■■■ Receive Error ■■■■■
                                    if (returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                    {
                                        // Second exchange: setData sends the prepared 256-byte
                                        // block, using the same timer start, WAIT_TIME_CMP pause
                                        // and rcv_flag wait as the address command.
                                        timeout_timer.Start();
                                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                        setData(writeData, 256);
                                        do
                                        {
                                            System.Threading.Thread.Sleep(SN_NUM);

                                        } while (rcv_flag);
                                        if (timeout_timer.Enabled)
                                        {
                                            timeout_timer.Stop();
                                        }
                                        // The data reply is judged on the rcv_status left after
                                        // the wait. rcv_status is not reset before setData, so it
                                        // holds 1 from the address reply until the new reply
                                        // changes it.
                                        switch (rcv_status)
                                        {
                                            case 0:
                                                //■■■■■ Normal ■■■■■
                                                this.error_code = ErrorCode.NULL;
                                                break;
                                            // This is the only place SUCCESS is set: a status-1
                                            // reply to the data whose returnCode is PARAM_VAL or
                                            // NORMAL. E_EXE_PROTECT, which was accepted after the
                                            // address command, is not accepted here.
                                            case 1:
                                                //■■■■■ Receive Error ■■■■■
                                                if (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                                {
                                                    this.error_code = ErrorCode.SUCCESS;
                                                }
                                                else
                                                {
                                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                                }
                                                break;
                                            case 2:
                                                //■■■■■ Timeout ■■■■■
                                                this.error_code = ErrorCode.TIMEOUT;
                                                break;
                                            case 3:
                                                //■■■■■ Disconnect ■■■■■
                                                this.error_code = ErrorCode.DISCONNECT;
                                                break;
                                            // Any other status, including -1, becomes
                                            // NOT_RESPONSE, which leads to a network restart in
                                            // the decision block.
                                            default:
                                                //■■■■■ Not Response ■■■■■
                                                //受信データが無応答の場合はやはりそのコマンドを再度送信する
                                                this.error_code = ErrorCode.NOT_RESPONSE;
                                                break;
                                        }
                                    }
                                    else
                                        this.error_code = ErrorCode.GET_ERRORCODE;
                                    break;
                                #endregion

                                // After the address command, statuses 2, 3 and anything else map
                                // to the same codes as after the data: TIMEOUT, DISCONNECT and
                                // NOT_RESPONSE.
                                case 2: //Timeout
                                    this.error_code = ErrorCode.TIMEOUT;
                                    break;
                                case 3: //Disconnect
                                    this.error_code = ErrorCode.DISCONNECT;
                                    break;
                                default:
                                    this.error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // When setSE1 did not send, the timer started for this pass is stopped
                            // before the pass is recorded as NOT_SETCOMMAND.
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            this.error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        #region エラーコードを見て次のアクションを決める
                        // The error_code left by this pass decides whether to end the loop, retry,
                        // reconnect, or return false with process_type set for the caller.
                        if (error_code == ErrorCode.SUCCESS)//正常に処理できた時
                        {
                            // Setting i to TRIALNUM ends the inner loop once the loop's i++ runs,
                            // and DO marks the step as done.
                            i = TRIALNUM;
                            process_type = ProcessType.DO;
                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)//エラーコードを受信した時
                        {
                            // An error reply is retried. Only when it comes on the last of the
                            // TRIALNUM passes does the method give up with process_type TOP.
                            if (i == TRIALNUM - 1)
                            {
                                process_type = ProcessType.TOP;//アプリ終了後再実行する
                                return false;
                            }

                        }
                        else if (error_code == ErrorCode.TIMEOUT)//タイムアウトエラー時
                        {
                            // Timeouts follow the same rule. With TRIALNUM of 3, for example,
                            // timeouts on passes 0 and 1 are retried, and a third timeout on pass
                            // 2 returns false.
                            if (i == TRIALNUM - 1)
                            {
                                process_type = ProcessType.TOP;//アプリ終了後再実行する
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.DISCONNECT)//このエラーの時はプロジェクタとの通信が切れているので
                        {
                            // On disconnect, initNetwork in COMPATIBLE mode is tried up to
                            // CONNECT_TRIALNUM times, pausing WAIT_TIME after each attempt and
                            // stopping once okNetWork is true.
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                //ネットワークの切断＆接続を試みる
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }
                            // If no reconnect succeeded, the method returns false with RE_BOOT. If
                            // one did, the next pass sends the address again; a reconnect on the
                            // last pass ends the loop without SUCCESS and falls through to the
                            // read-back or the isCorrect test.
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // For no response the network is shut down first and the code waits
                            // WAIT_TIME, then runs the same reconnect loop as for a disconnect.
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                //ネットワークの切断＆接続を試みる
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else
                        {
                            // The remaining codes end the method with false. NULL (status 0 after
                            // the address) and any unlisted code give CLOSE, and NOT_SETCOMMAND
                            // (setSE1 did not send) gives TOP.
                            if (error_code == ErrorCode.NULL)
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                            else if (error_code == ErrorCode.NOT_SETCOMMAND)
                            {
                                process_type = ProcessType.TOP;//アプリ終了後再実行する
                                return false;
                            }
                            else
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                        }

                        #endregion


                    }
                    // Only when check is true is the block read from the ROM and compared with
                    // writeData.
                    if (check)
                    {
                        #region ペアであるかどうかをチェック
                        // rcv_status is reset once before the read-back passes, not before each
                        // pass.
                        rcv_status = -1;
                        // The read-back makes up to TRIALNUM getSE1 requests. Unlike the write
                        // loop, GET_ERRORCODE and TIMEOUT here never return false, so running out
                        // of passes just leaves isCorrect as it was.
                        for (int k = 0; k < TRIALNUM; k++)
                        {
                            timeout_timer.Start();
                            System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                            // getSE1 requests the block at the same OFFSET1 address. After the
                            // wait, the code reads the reply from rcvData, rcvLength bytes long.
                            if (getSE1(OFFSET1))
                            {
                                do
                                {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag);
                                if (timeout_timer.Enabled)
                                {
                                    timeout_timer.Stop();
                                }
                                System.Threading.Thread.Sleep(300);
                                switch (rcv_status)
                                {
                                    #region Normal
                                    case 0:
                                        //■■■■■ Normal ■■■■■
                                        #region 取り出したStringsを解析
                                        //つまりはちゃんとかけてるかを見る
                                        //とりあえずてきとーに転送すればいいや
                                        //で　うまくいかない時はだめ押しでチェックを入れると

                                        byte[] projData = new byte[rcvLength];//全て
                                        // The reply is copied out of the shared rcvData buffer
                                        // before the comparison. A zero rcvLength gives an empty
                                        // copy.
                                        for (int n = 0; n < rcvLength; n++)
                                            projData[n] = rcvData[n];
                                        // Only a reply of exactly 256 bytes is compared. Any other
                                        // length leaves isCorrect unchanged, and the pass still
                                        // counts as SUCCESS.
                                        if (rcvLength == 256)
                                        {
                                            // isCorrect stays true only if every one of the 256
                                            // bytes equals the byte written. Once a mismatch makes
                                            // it false, no later comparison in this call sets it
                                            // back to true.
                                            for (int n = 0; n < 256; n++)
                                            {
                                                if (projData[n] == writeData[n] && isCorrect == true)
                                                {
                                                    isCorrect = true;
                                                }
                                                else
                                                    isCorrect = false;
                                            }
                                        }
                                        #endregion
                                        // A status-0 reply is SUCCESS whatever the comparison
                                        // found; the comparison result is carried only in
                                        // isCorrect.
                                        this.error_code = ErrorCode.SUCCESS;
                                        break;
                                    #endregion

                                    #region Error 受信ｴﾗｰ
                                    // An error reply to the read-back gives GET_ERRORCODE, which
                                    // the decision block simply retries.
                                    case 1:
                                        this.error_code = ErrorCode.GET_ERRORCODE;
                                        break;
                                    #endregion

                                    case 2: //Timeout
                                        this.error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 3: //Disconnect
                                        this.error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:
                                        this.error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                // If getSE1 did not send, the result is NOT_SETCOMMAND, which ends
                                // the method with TOP as in the write loop.
                                if (timeout_timer.Enabled)
                                {
                                    timeout_timer.Stop();
                                }
                                this.error_code = ErrorCode.NOT_SETCOMMAND;
                            }

                            #region エラーコードを見て次のアクションを決める
                            // Same decision rules as the write loop, except that GET_ERRORCODE and
                            // TIMEOUT have no final give-up.
                            if (error_code == ErrorCode.SUCCESS)//正常に処理できた時
                            {
                                // Setting k to TRIALNUM ends the read-back after one status-0
                                // reply.
                                k = TRIALNUM;
                                process_type = ProcessType.DO;
                            }
                            else if (error_code == ErrorCode.GET_ERRORCODE)//エラーコードを受信した時
                            {

                            }
                            else if (error_code == ErrorCode.TIMEOUT)//タイムアウトエラー時
                            {

                            }
                            else if (error_code == ErrorCode.DISCONNECT)
                            {
                                // A disconnect during read-back runs the same reconnect loop and
                                // returns false with RE_BOOT if okNetWork never becomes true.
                                for (int j = 0; j < CONNECT_TRIALNUM; j++)
                                {
                                    //ネットワークの切断＆接続を試みる
                                    initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                    System.Threading.Thread.Sleep(WAIT_TIME);
                                    if (okNetWork)
                                        break;
                                }
                                if (!okNetWork)
                                {
                                    process_type = ProcessType.RE_BOOT;
                                    return false;
                                }
                            }
                            else if (error_code == ErrorCode.NOT_RESPONSE)
                            {
                                // No response during read-back: shut down, wait WAIT_TIME, then
                                // reconnect as in the write loop.
                                shutDownNetwork();
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                for (int j = 0; j < CONNECT_TRIALNUM; j++)
                                {
                                    //ネットワークの切断＆接続を試みる
                                    initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                    System.Threading.Thread.Sleep(WAIT_TIME);
                                    if (okNetWork)
                                        break;
                                }
                                if (!okNetWork)
                                {
                                    process_type = ProcessType.RE_BOOT;
                                    return false;
                                }
                            }
                            else
                            {
                                // The remaining codes end the method as in the write loop:
                                // NOT_SETCOMMAND with TOP, and anything else with CLOSE.
                                if (error_code == ErrorCode.NULL)
                                {
                                    process_type = ProcessType.CLOSE;
                                    return false;
                                }
                                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                                {
                                    process_type = ProcessType.TOP;//アプリ終了後再実行する
                                    return false;
                                }
                                else
                                {
                                    process_type = ProcessType.CLOSE;
                                    return false;
                                }
                            }


                            #endregion
                        }
                        #endregion
                    }
                    else
                    {
                        isCorrect = true;//一括転送モードの時は，チェックをしないため
                    }
                    // A matching read-back, or no check at all, ends the three-trial loop. A
                    // mismatch sends the address and data again.
                    if (isCorrect == true)
                        break;//完璧にかけてたらリトライかけない

                }
            }
            // False here can only come from a read-back mismatch, because every other failure
            // either returned earlier or left isCorrect true. This line is also reached straight
            // from the bank check, with isCorrect still true.
            return isCorrect;
        }

        /// <summary>
        /// Performs the same address-then-data write and optional read-back as writeEachP1ToSPIROM,
        /// but for one of six L2PRO profile tables whose per-color bases are fixed below. Returns
        /// true for a written and, with check, matching block, and false when retries give up, with
        /// process_type set for the caller.
        /// </summary>
        public Boolean writeEachL2ProToSPIROM(int color, ushort offset, bool check, byte profile_type)
        {

            // The projector type is read from Program.mainCtrl. For ZEUS_Z1, NX9, NX7 and NX5, the
            // call goes to the 4-byte-per-entry variant, and its result is returned unchanged.
            if(Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                return writeEachL2ProToSPIROM_ZEUS(color, offset, check, profile_type);
            }


            ushort SEI_L2PRO_BASE_RED, SEI_L2PRO_BASE_GREEN, SEI_L2PRO_BASE_BLUE;
            byte[] writeData = new byte[256];
            int data_length = 256;
            ushort dacVal;
            Boolean isCorrect = true;
 
            // profile_type 1 to 6 picks the base addresses. In each profile, green is red plus
            // 0x27 and blue is green plus 0x27, so each color owns 39 block addresses. Each
            // profile starts 0x75 (117 = 3 × 39) after the previous one.
            switch (profile_type)
            {
                case 1:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x2098; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x20BF;
                    SEI_L2PRO_BASE_BLUE = 0x20E6;
                    break;
                case 2:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x210D; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x2134;
                    SEI_L2PRO_BASE_BLUE = 0x215B;
                    break;
                case 3:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x2182; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x21A9;
                    SEI_L2PRO_BASE_BLUE = 0x21D0;
                    break;
                case 4:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x21F7; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x221E;
                    SEI_L2PRO_BASE_BLUE = 0x2245;
                    break;
                case 5:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x226C; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x2293;
                    SEI_L2PRO_BASE_BLUE = 0x22BA;
                    break;
                case 6:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x22E1; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x2308;
                    SEI_L2PRO_BASE_BLUE = 0x232F;
                    break;
                // Profile 0, or any value above 6, writes into profile 1's area.
                default:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x2098; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x20BF;
                    SEI_L2PRO_BASE_BLUE = 0x20E6;
                    break;
            }

            #region 転送データをセットする

            // Uses the same 2-bytes-per-entry packing as the P1 table, but entries at or past
            // L2PROLUT_LENGTH are sent as 0, so a table shorter than the block area is padded. For
            // example, offset 2 with i 7 reads entry (512+7)/2 = 259 and sends its low byte.
            for (int i = 0; i < data_length; i++)
            {
                switch (color)
                {
                    case 0:
                        if ((offset * 256 + i) / 2 < L2PROLUT_LENGTH)
                            dacVal = l2proRed[((offset * 256 + i) / 2)];
                        else
                            dacVal = 0;
                        break;
                    case 1:
                        if ((offset * 256 + i) / 2 < L2PROLUT_LENGTH)
                            dacVal = l2proGreen[((offset * 256 + i) / 2)];
                        else
                            dacVal = 0;
                        break;
                    case 2:
                        if ((offset * 256 + i) / 2 < L2PROLUT_LENGTH)
                            dacVal = l2proBlue[((offset * 256 + i) / 2)];
                        else
                            dacVal = 0;
                        break;
                    default:
                        dacVal = 0;
                        break;
                };

                // The high byte goes first and the low byte second, as for the P1 table.
                if (i % 2 == 0) //Top側byteを作る
                {
                    writeData[i] = (byte)((dacVal & 0xFF00) >> 8);
                }
                else //Bottom側byteを作る
                {
                    writeData[i] = (byte)(dacVal & 0x00FF);
                }
            }
            #endregion

            #region SetP1サーチ
            // The block address is the profile's color base plus the block number. For example,
            // profile 2, green, offset 5 gives 0x2134 + 5 = 0x2139.
            ushort OFFSET1 = 0;
            switch (color)
            {
                case 0:
                    OFFSET1 = (ushort)(SEI_L2PRO_BASE_RED + offset);
                    break;
                case 1:
                    OFFSET1 = (ushort)(SEI_L2PRO_BASE_GREEN + offset);
                    break;
                case 2:
                    OFFSET1 = (ushort)(SEI_L2PRO_BASE_BLUE + offset);
                    break;
                default:
                    OFFSET1 = 0;
                    break;
            };
            #endregion
            // Up to three full write trials, ended early once isCorrect is true. The exchange
            // inside follows the same rules as the P1 path.
            for (int write_trial = 0; write_trial < 3; write_trial++)
            {
                // -1 is not a case of the status switch, so a reply that never updates it ends up
                // as NOT_RESPONSE.
                rcv_status = -1;
                int i;

                // Each pass sends the address with setSE1 and, on an accepted status-1 reply,
                // sends the data with setData.
                for (i = 0; i < TRIALNUM; i++)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                    // A false return from setSE1 skips the wait and becomes NOT_SETCOMMAND.
                    if (setSE1(OFFSET1))
                    {
                        // Polls rcv_flag every SN_NUM ms until it reads false.
                        do
                        {
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        // Fixed 300 ms pause after the address reply.
                        System.Threading.Thread.Sleep(300);
                        switch (rcv_status)
                        {
                            #region Normal
                            // Status 0 here becomes NULL, which the decision block turns into
                            // CLOSE with a false return.
                            case 0:
                                //■■■■■ Normal ■■■■■
                                this.error_code = ErrorCode.NULL;
                                break;
                            #endregion

                            #region Error 受信ｴﾗｰ
                            // The address is accepted for data when the status is 1 and returnCode
                            // is E_EXE_PROTECT, PARAM_VAL or NORMAL.
                            case 1:
                                //■■■■■ Receive Error ■■■■■
                                if (returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                {
                                    timeout_timer.Start();
                                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                    // Sends the 256 packed bytes to the address just set.
                                    setData(writeData, 256);
                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);

                                    } while (rcv_flag);
                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    // The data reply is judged on the rcv_status left after the
                                    // wait; it is not reset to -1 before setData.
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            //■■■■■ Normal ■■■■■
                                            this.error_code = ErrorCode.NULL;
                                            break;
                                        // PARAM_VAL or NORMAL after the data means SUCCESS, the
                                        // only way this loop ends with DO.
                                        case 1:
                                            //■■■■■ Receive Error ■■■■■
                                            if (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                            {
                                                this.error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                this.error_code = ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case 2:
                                            //■■■■■ Timeout ■■■■■
                                            this.error_code = ErrorCode.TIMEOUT;
                                            break;
                                        case 3:
                                            //■■■■■ Disconnect ■■■■■
                                            this.error_code = ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            //■■■■■ Not Response ■■■■■
                                            //受信データが無応答の場合はやはりそのコマンドを再度送信する
                                            this.error_code = ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else
                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            #endregion

                            // Timeout, disconnect and unknown statuses after the address map to
                            // the same codes as after the data.
                            case 2: //Timeout
                                this.error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3: //Disconnect
                                this.error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                this.error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        // Stops the timer that was started for a command setSE1 did not send.
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        this.error_code = ErrorCode.NOT_SETCOMMAND;
                    }
                    #region エラーコードを見て次のアクションを決める
                    // SUCCESS ends the pass loop, errors and timeouts are retried, link failures
                    // reconnect, and every other code returns false.
                    if (error_code == ErrorCode.SUCCESS)//正常に処理できた時
                    {
                        // Setting i to TRIALNUM, together with the loop's i++, ends the inner
                        // loop.
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)//エラーコードを受信した時
                    {
                        // Gives up with TOP only when the error reply came on the final pass.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;//アプリ終了後再実行する
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.TIMEOUT)//タイムアウトエラー時
                    {
                        // Timeouts are retried the same way, giving up with TOP only on the final
                        // pass.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;//アプリ終了後再実行する
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)//このエラーの時はプロジェクタとの通信が切れているので
                    {
                        // Reconnect attempts, each followed by a WAIT_TIME pause, until okNetWork
                        // reports success.
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            //ネットワークの切断＆接続を試みる
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        // If all CONNECT_TRIALNUM attempts failed, return false with RE_BOOT.
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // For no response the network is shut down before reconnecting, which the
                        // disconnect case does not do.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            //ネットワークの切断＆接続を試みる
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        // A failed reconnect leads to RE_BOOT; a successful one lets the next pass
                        // resend the address.
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else
                    {
                        // NULL and unlisted codes give CLOSE and NOT_SETCOMMAND gives TOP, all
                        // with a false return.
                        if (error_code == ErrorCode.NULL)
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = ProcessType.TOP;//アプリ終了後再実行する
                            return false;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                    }

                    #endregion


                }

                // With check set, the block is read back and compared; without it, the trial
                // counts as correct.
                if (check)
                {
                    #region ペアであるかどうかをチェック
                    rcv_status = -1;
                    // Read-back passes call getSE1 on the same address up to TRIALNUM times,
                    // stopping after a status-0 reply.
                    for (int k = 0; k < TRIALNUM; k++)
                    {
                        timeout_timer.Start();
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        if (getSE1(OFFSET1))
                        {
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            // Same 300 ms pause as after the address command.
                            System.Threading.Thread.Sleep(300);
                            switch (rcv_status)
                            {
                                #region Normal
                                case 0:
                                    //■■■■■ Normal ■■■■■
                                    #region 取り出したStringsを解析
                                    //つまりはちゃんとかけてるかを見る
                                    //とりあえずてきとーに転送すればいいや
                                    //で　うまくいかない時はだめ押しでチェックを入れると

                                    byte[] projData = new byte[rcvLength];//全て
                                    // Copies rcvLength bytes out of rcvData into a buffer sized
                                    // from rcvLength.
                                    for (int n = 0; n < rcvLength; n++)
                                        projData[n] = rcvData[n];
                                    // Only a full 256-byte reply is compared. The first mismatch
                                    // turns isCorrect false, and it stays false.
                                    if (rcvLength == 256)
                                    {
                                        for (int n = 0; n < 256; n++)
                                        {
                                            if (projData[n] == writeData[n] && isCorrect == true)
                                            {
                                                isCorrect = true;
                                            }
                                            else
                                                isCorrect = false;
                                        }
                                    }
                                    #endregion
                                    // SUCCESS ends the read-back loop even when the bytes differ.
                                    // The mismatch is reported through isCorrect and starts the
                                    // next write trial.
                                    this.error_code = ErrorCode.SUCCESS;
                                    break;
                                #endregion

                                #region Error 受信ｴﾗｰ
                                // An error reply to the read-back is retried on the next pass,
                                // with no give-up.
                                case 1:
                                    //■■■■■ Receive Error ■■■■■
                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                    break;
                                #endregion

                                case 2: //Timeout
                                    this.error_code = ErrorCode.TIMEOUT;
                                    break;
                                case 3: //Disconnect
                                    this.error_code = ErrorCode.DISCONNECT;
                                    break;
                                default:
                                    this.error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // getSE1 did not send: the timer is stopped, and the decision block
                            // returns false with TOP.
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            this.error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        #region エラーコードを見て次のアクションを決める
                        // On SUCCESS, k is set to TRIALNUM to end the read-back loop, and
                        // process_type becomes DO.
                        if (error_code == ErrorCode.SUCCESS)//正常に処理できた時
                        {
                            k = TRIALNUM;
                            process_type = ProcessType.DO;
                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)//エラーコードを受信した時
                        {
                        }
                        else if (error_code == ErrorCode.TIMEOUT)//タイムアウトエラー時
                        {
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // Disconnect: run the reconnect loop, and return false with RE_BOOT if
                            // okNetWork stays false.
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                //ネットワークの切断＆接続を試みる
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // No response: shut down, wait WAIT_TIME, then reconnect.
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                //ネットワークの切断＆接続を試みる
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else
                        {
                            // Other codes end the method as in the write loop: NULL and unlisted
                            // codes with CLOSE, NOT_SETCOMMAND with TOP.
                            if (error_code == ErrorCode.NULL)
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                            else if (error_code == ErrorCode.NOT_SETCOMMAND)
                            {
                                process_type = ProcessType.TOP;//アプリ終了後再実行する
                                return false;
                            }
                            else
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                        }


                        #endregion
                    }
                    #endregion
                }
                else
                {
                    isCorrect = true;//一括転送モードの時は，チェックをしないため
                }
                // Stops retrying once a trial is correct; otherwise writes the same block again,
                // up to three trials in all.
                if (isCorrect == true)
                    break;//完璧にかけてたらリトライかけない

            }
            // False here comes only from a read-back mismatch; other failures returned earlier or
            // left isCorrect true.
            return isCorrect;
        }

        /// <summary>
        /// 4-byte-per-entry variant of writeEachL2ProToSPIROM, which calls it for ZEUS_Z1, NX9, NX7
        /// and NX5. It uses the same address-then-data exchange, read-back and retry rules, but one
        /// 256-byte block holds only 64 entries, and the six profiles use their own base addresses.
        /// </summary>
        public Boolean writeEachL2ProToSPIROM_ZEUS(int color, ushort offset, bool check, byte profile_type)
        {

            ushort SEI_L2PRO_BASE_RED, SEI_L2PRO_BASE_GREEN, SEI_L2PRO_BASE_BLUE;
            byte[] writeData = new byte[256];
            int data_length = 256;
            uint dacVal;
            Boolean isCorrect = true;

            // Color bases here are 0x4E (78) apart and profiles 0xEA (234 = 3 × 78) apart. 78
            // blocks of 64 entries hold 4992 entries, the same count as 39 blocks of 128 in the
            // 2-byte layout. Any profile outside 1 to 6 uses profile 1.
            switch (profile_type)
            {
                case 1:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x1C06; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x1C54;
                    SEI_L2PRO_BASE_BLUE = 0x1CA2;
                    break;
                case 2:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x1CF0; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x1D3E;
                    SEI_L2PRO_BASE_BLUE = 0x1D8C;
                    break;
                case 3:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x1DDA; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x1E28;
                    SEI_L2PRO_BASE_BLUE = 0x1E76;
                    break;
                case 4:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x1EC4; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x1F12;
                    SEI_L2PRO_BASE_BLUE = 0x1F60;
                    break;
                case 5:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x1FAE; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x1FFC;
                    SEI_L2PRO_BASE_BLUE = 0x204A;
                    break;
                case 6:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x2098; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x20E6;
                    SEI_L2PRO_BASE_BLUE = 0x2134;
                    break;
                default:
                    //---------------------------- L2PRO ROM
                    SEI_L2PRO_BASE_RED = 0x1C06; //RED0000状態
                    SEI_L2PRO_BASE_GREEN = 0x1C54;
                    SEI_L2PRO_BASE_BLUE = 0x1CA2;
                    break;
            }

            #region 転送データをセットする

            // Steps 4 bytes at a time, reading entry (offset*256 + i)/4, so block offset covers
            // entries offset*64 to offset*64 + 63. For example, offset 2 with i 8 reads entry
            // (512+8)/4 = 130. Entries at or past L2PROLUT_LENGTH are sent as 0.
            for (int i = 0; i < data_length; i+=4)
            {
                switch (color)
                {
                    case 0:
                        // Multiplying the entry by 256u shifts it up one byte into a uint, so
                        // 0x1234 becomes 0x00123400.
                        if ((offset * 256 + i) / 4 < L2PROLUT_LENGTH)
                            dacVal = l2proRed[((offset * 256 + i) / 4)] * 256u;
                        else
                            dacVal = 0;
                        break;
                    case 1:
                        if ((offset * 256 + i) / 4 < L2PROLUT_LENGTH)
                            dacVal = l2proGreen[((offset * 256 + i) / 4)] * 256u;
                        else
                            dacVal = 0;
                        break;
                    case 2:
                        if ((offset * 256 + i) / 4 < L2PROLUT_LENGTH)
                            dacVal = l2proBlue[((offset * 256 + i) / 4)] * 256u;
                        else
                            dacVal = 0;
                        break;
                    default:
                        dacVal = 0;
                        break;
                };

                    // The four bytes go out most significant first. The top byte uses
                    // MG0_DATA_LENGTH as its shift count, while the others use 16, 8 and 0, so for
                    // 0x00123400 the last three bytes are 0x12, 0x34 and 0x00.
                    writeData[i] = (byte)((dacVal & 0xFF000000) >> MG0_DATA_LENGTH);
                    writeData[i + 1] = (byte)((dacVal & 0x00FF0000) >> 16);
                    writeData[i + 2] = (byte)((dacVal & 0x0000FF00) >> 8);
                    writeData[i + 3] = (byte)(dacVal & 0x000000FF);
            }
            #endregion

            #region SetP1サーチ
            // The block address is base plus offset as before. For example, profile 1, blue,
            // offset 10 gives 0x1CA2 + 10 = 0x1CAC.
            ushort OFFSET1 = 0;
            switch (color)
            {
                case 0:
                    OFFSET1 = (ushort)(SEI_L2PRO_BASE_RED + offset);
                    break;
                case 1:
                    OFFSET1 = (ushort)(SEI_L2PRO_BASE_GREEN + offset);
                    break;
                case 2:
                    OFFSET1 = (ushort)(SEI_L2PRO_BASE_BLUE + offset);
                    break;
                default:
                    OFFSET1 = 0;
                    break;
            };
            #endregion
            // Three write trials, each made of the address and data exchange loop and an optional
            // read-back, as in the 2-byte path.
            for (int write_trial = 0; write_trial < 3; write_trial++)
            {
                // -1 matches no status case, so an unanswered command ends as NOT_RESPONSE.
                rcv_status = -1;
                int i;

                for (i = 0; i < TRIALNUM; i++)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                    // Sends the address command; on status 1 with an accepted returnCode, the
                    // 256-byte block follows through setData.
                    if (setSE1(OFFSET1))
                    {
                        do
                        {
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag);
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        // 300 ms pause before judging the address reply.
                        System.Threading.Thread.Sleep(300);
                        switch (rcv_status)
                        {
                            #region Normal
                            // Status 0 after the address command becomes NULL, which leads to
                            // CLOSE with a false return.
                            case 0:
                                //■■■■■ Normal ■■■■■
                                this.error_code = ErrorCode.NULL;
                                break;
                            #endregion

                            #region Error 受信ｴﾗｰ
                            case 1:
                                //■■■■■ Receive Error ■■■■■
                                if (returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                {
                                    timeout_timer.Start();
                                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                    // The data sent is the 4-byte-per-entry buffer, and setData
                                    // still receives exactly 256 bytes.
                                    setData(writeData, 256);
                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);

                                    } while (rcv_flag);
                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            //■■■■■ Normal ■■■■■
                                            this.error_code = ErrorCode.NULL;
                                            break;
                                        // SUCCESS only when returnCode after the data is PARAM_VAL
                                        // or NORMAL.
                                        case 1:
                                            //■■■■■ Receive Error ■■■■■
                                            if (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                            {
                                                this.error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                this.error_code = ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case 2:
                                            //■■■■■ Timeout ■■■■■
                                            this.error_code = ErrorCode.TIMEOUT;
                                            break;
                                        case 3:
                                            //■■■■■ Disconnect ■■■■■
                                            this.error_code = ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            //■■■■■ Not Response ■■■■■
                                            //受信データが無応答の場合はやはりそのコマンドを再度送信する
                                            this.error_code = ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else
                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            #endregion

                            // Other address-reply statuses map to TIMEOUT, DISCONNECT or
                            // NOT_RESPONSE.
                            case 2: //Timeout
                                this.error_code = ErrorCode.TIMEOUT;
                                break;
                            case 3: //Disconnect
                                this.error_code = ErrorCode.DISCONNECT;
                                break;
                            default:
                                this.error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        // Stops the timer for a command that setSE1 did not send.
                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }
                        this.error_code = ErrorCode.NOT_SETCOMMAND;
                    }
                    #region エラーコードを見て次のアクションを決める
                    // Same outcome rules as the 2-byte path: end on SUCCESS, retry errors and
                    // timeouts, reconnect on link failures, and return false otherwise.
                    if (error_code == ErrorCode.SUCCESS)//正常に処理できた時
                    {
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE)//エラーコードを受信した時
                    {
                        // An error reply gives up with TOP only on the final pass.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;//アプリ終了後再実行する
                            return false;
                        }

                    }
                    else if (error_code == ErrorCode.TIMEOUT)//タイムアウトエラー時
                    {
                        // A timeout gives up with TOP only on the final pass.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = ProcessType.TOP;//アプリ終了後再実行する
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)//このエラーの時はプロジェクタとの通信が切れているので
                    {
                        // Reconnect up to CONNECT_TRIALNUM times with a WAIT_TIME pause after each
                        // attempt.
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            //ネットワークの切断＆接続を試みる
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // No response: shut the network down, wait, then reconnect.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int j = 0; j < CONNECT_TRIALNUM; j++)
                        {
                            //ネットワークの切断＆接続を試みる
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else
                    {
                        // NULL and unlisted codes give CLOSE and NOT_SETCOMMAND gives TOP, each
                        // returning false.
                        if (error_code == ErrorCode.NULL)
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = ProcessType.TOP;//アプリ終了後再実行する
                            return false;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return false;
                        }
                    }

                    #endregion


                }
                // Read-back and compare only when check is true.
                if (check)
                {
                    #region ペアであるかどうかをチェック
                    rcv_status = -1;
                    // Up to TRIALNUM getSE1 read-backs of the same block address.
                    for (int k = 0; k < TRIALNUM; k++)
                    {
                        timeout_timer.Start();
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        // On a false return from getSE1, the pass becomes NOT_SETCOMMAND and the
                        // method returns false with TOP.
                        if (getSE1(OFFSET1))
                        {
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            System.Threading.Thread.Sleep(300);
                            switch (rcv_status)
                            {
                                #region Normal
                                case 0:
                                    //■■■■■ Normal ■■■■■
                                    #region 取り出したStringsを解析
                                    //つまりはちゃんとかけてるかを見る
                                    //とりあえずてきとーに転送すればいいや
                                    //で　うまくいかない時はだめ押しでチェックを入れると

                                    byte[] projData = new byte[rcvLength];//全て
                                    for (int n = 0; n < rcvLength; n++)
                                        projData[n] = rcvData[n];
                                    // Only a 256-byte reply is compared; a mismatch sets isCorrect
                                    // false for the rest of the call.
                                    if (rcvLength == 256)
                                    {
                                        for (int n = 0; n < 256; n++)
                                        {
                                            if (projData[n] == writeData[n] && isCorrect == true)
                                            {
                                                isCorrect = true;
                                            }
                                            else
                                                isCorrect = false;
                                        }
                                    }
                                    #endregion
                                    // A status-0 read-back counts as SUCCESS whatever the
                                    // comparison found.
                                    this.error_code = ErrorCode.SUCCESS;
                                    break;
                                #endregion

                                #region Error 受信ｴﾗｰ
                                // An error reply is retried with no final give-up.
                                case 1:
                                    //■■■■■ Receive Error ■■■■■
                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                    break;
                                #endregion

                                case 2: //Timeout
                                    this.error_code = ErrorCode.TIMEOUT;
                                    break;
                                case 3: //Disconnect
                                    this.error_code = ErrorCode.DISCONNECT;
                                    break;
                                default:
                                    this.error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // Stops the timer when getSE1 did not send.
                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }
                            this.error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        #region エラーコードを見て次のアクションを決める
                        // SUCCESS sets k to TRIALNUM and process_type to DO, ending the read-back
                        // loop.
                        if (error_code == ErrorCode.SUCCESS)//正常に処理できた時
                        {
                            k = TRIALNUM;
                            process_type = ProcessType.DO;
                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)//エラーコードを受信した時
                        {
                        }
                        else if (error_code == ErrorCode.TIMEOUT)//タイムアウトエラー時
                        {
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // Disconnect: reconnect, or return false with RE_BOOT.
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                //ネットワークの切断＆接続を試みる
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // No response: shut down, wait WAIT_TIME, then reconnect.
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int j = 0; j < CONNECT_TRIALNUM; j++)
                            {
                                //ネットワークの切断＆接続を試みる
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                    break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else
                        {
                            // Other codes end the method with CLOSE, or with TOP for
                            // NOT_SETCOMMAND.
                            if (error_code == ErrorCode.NULL)
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                            else if (error_code == ErrorCode.NOT_SETCOMMAND)
                            {
                                process_type = ProcessType.TOP;//アプリ終了後再実行する
                                return false;
                            }
                            else
                            {
                                process_type = ProcessType.CLOSE;
                                return false;
                            }
                        }


                        #endregion
                    }
                    #endregion
                }
                else
                {
                    isCorrect = true;//一括転送モードの時は，チェックをしないため
                }
                // A correct trial stops the loop; otherwise the block is written again, up to
                // three trials in all.
                if (isCorrect == true)
                    break;//完璧にかけてたらリトライかけない

            }
            // False here comes only from a read-back mismatch.
            return isCorrect;
        }

        #endregion
    }
}
