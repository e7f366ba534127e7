/*
 * Reads the red, green and blue lookup tables of one LUT type from the projector block by block
 * into in-memory ushort arrays, and writes a 256-byte M2 block built from nine 16-bit dataM2
 * words. Each operation first calls setToCompatible and stops unless process_type is then DO,
 * calls sendN_Comp once, and calls setToCEDIA only when it runs to its end. Every command follows
 * one pattern: start timeout_timer, sleep, send, spin until rcv_flag is false, stop the timer,
 * then map rcv_status to an ErrorCode. That ErrorCode picks a retry, a reconnect through
 * initNetwork, or an early return, and process_type (DO, TOP, CLOSE or RE_BOOT) is how the outcome
 * reaches the caller. Four projector types are read by a second method that uses other command
 * words and a big-endian byte layout.
 */
using System;
using Network_Library;

using FileIO_Library;

using System.Timers;
using System.Threading;




using System.IO.Ports;

using System.Drawing.Imaging;


namespace AppCtrl
{
    /// <summary>
    /// AppControl
    /// アプリケーション動作制御メイン
    /// 
    /// Version : 1.1.0.0
    /// </summary>
    public partial class AppControl
    {
        #region ■ readLutFromSAX
        /// <summary>
        /// Reads all three colour tables of the given type into the matching arrays, or into their
        /// _backup twins when backup is true. type 0 fills the l2pro arrays from 40 blocks, type 1
        /// the l2ip arrays and type 2 the p1 arrays from 32 blocks each; any other type sends the
        /// type 2 commands but stores nothing. The outcome is reported only through process_type
        /// and error_code, and the calling thread is held by sleeps and polling for the whole read.
        /// </summary>
        public void readLutFromSAX(int type, bool backup)
        {
            // ZEUS_Z1, NX9, NX7 and NX5 use other command words and a different byte layout, so
            // they are handed to readLutFromSAX_ZEUS and none of the code below runs for them.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                // Without this return the code below would also run, switch modes again and read
                // the tables a second time with the wrong command words.
                readLutFromSAX_ZEUS(type, backup);
                return;
            }

            // コンパチブルモードへセット
            setToCompatible();
            // setToCompatible reports failure through process_type. Any value other than DO means
            // the projector is not in compatible mode, so no read command may be sent.
            if (process_type != ProcessType.DO)
            {
                // Returning here leaves process_type exactly as setToCompatible set it, and
                // setToCEDIA at the end of the method is not called.
                return;
            }

            // Sent once, after compatible mode is confirmed and before the first block command; it
            // is not repeated for later blocks or for retries.
            Program.mainCtrl.sendN_Comp();

            // Command word for the current block: the colour and type base chosen by the switch
            // below, plus the block number.
            ushort uComm;

            // Number of blocks read per colour; the block number is added to the command word and
            // also sets where the block's entries land in the target array.
            int loopMax;

            // Type 0 reads 40 blocks and every other type reads 32. With 128 entries per block that is
            // 5120 or 4096 slots, and the L2PROLUT_LENGTH check below still limits every store.
            switch (type)
            {
                // Panel1のLUT
                case 0:
                    // Type 0 is the largest read: 3 colours times 40 blocks gives 120 block
                    // commands, against 96 for every other type.
                    loopMax = 40;
                    break;
                case 1:
                    loopMax = 32;
                    break;
                case 2:
                    loopMax = 32;
                    break;
                default:
                    // Unknown types still read 32 blocks per colour; the storing code further down
                    // has no branch for them.
                    loopMax = 32;
                    break;
            }

            // 対象LUT選択用ループ
            for (int color = 0; color < 3; color++)
            {

                // 40ブロック(or32ブロック)分のLUTデータを読み出す
                for (int lutBlock = 0; lutBlock < loopMax; lutBlock++)
                {
                    // Base command per colour and type: the high byte steps by one per colour
                    // (red, green, blue) and by four per type, so type 0 uses 0x2C, 0x2D, 0x2E,
                    // type 1 uses 0x30, 0x31, 0x32 and type 2 uses 0x34, 0x35, 0x36. The low byte
                    // is left zero for the block number.
                    switch (color)
                    {
                        // Red
                        case 0:
                            // Panel1
                            if (type == 0)
                            {
                                // Type 0 red starts at 0x2C00, so its 40 blocks are requested as
                                // 0x2C00 through 0x2C27.
                                uComm = 0x2C00;
                            }
                            // L2IP
                            else if (type == 1)
                            {
                                uComm = 0x3000;
                            }
                            // L2PRO
                            else if (type == 2)
                            {
                                uComm = 0x3400;
                            }
                            // L1IP
                            else
                            {
                                // Types above 2 fall here and get the same command word as type 2.
                                uComm = 0x3400;
                            }
                            break;

                        // Green
                        case 1:
                            // Panel1
                            if (type == 0)
                            {
                                uComm = 0x2D00;
                            }
                            // L2IP
                            else if (type == 1)
                            {
                                // Example: type 1, green, block 5 becomes 0x3100 + 5 = 0x3105 once
                                // the block number is added below.
                                uComm = 0x3100;
                            }
                            // L2PRO
                            else if (type == 2)
                            {
                                uComm = 0x3500;
                            }
                            else
                            {
                                uComm = 0x3500;
                            }
                            break;

                        // Blue
                        case 2:
                            // Panel1
                            if (type == 0)
                            {
                                uComm = 0x2E00;
                            }
                            // L2IP
                            else if (type == 1)
                            {
                                uComm = 0x3200;
                            }
                            // L2PRO
                            else if (type == 2)
                            {
                                uComm = 0x3600;
                            }
                            // L1IP
                            else
                            {
                                uComm = 0x3600;
                            }
                            break;

                        default:
                            uComm = 0x3150;
                            break;
                    }
                    // The block number only fills the low byte: 40 blocks add at most 0x27, so the
                    // colour and type byte is never changed. Example: type 2, blue, block 31 gives
                    // 0x3600 + 31 = 0x361F.
                    uComm = (ushort)(uComm + lutBlock);

                    // Cleared once per block, before the retries start, so a status left over from
                    // the previous block is not read as this block's result; -1 is not the success
                    // value 0 tested below.
                    rcv_status = -1;

                    // 再送処理
                    for (int trial = 0; trial < TRIALNUM; trial++)
                    {

                        // タイムアウトの開始
                        timeout_timer.Start();

                        // 256データに対する通信開始タイムアウト用のwait
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                        // getC11 sends the read command for this block. A false return means no
                        // command went out, so the reply wait is skipped and the trial is classed
                        // NOT_SETCOMMAND, which ends the whole read with process_type TOP.
                        if (getC11(uComm))
                        {
                            // 受信コマンド(ステータス応答)待ち
                            while (true)
                            {
                                // 指定時間待機
                                System.Threading.Thread.Sleep(SN_NUM);

                                // rcv_flag stays true while a reply is pending. This loop has no
                                // exit of its own: it checks every SN_NUM milliseconds and ends
                                // only when other code clears the flag.
                                if (rcv_flag == true)
                                {
                                    // まだ受信していない時は待つ
                                    continue;
                                }
                                else
                                {
                                    // 受信した時は待つのを解除
                                    break;
                                }
                            }

                            // タイムアウトの停止
                            if (timeout_timer.Enabled == true)
                            {
                                // 起動中だったら それを止める							
                                timeout_timer.Stop();
                            }

                            // Fixed 300 ms pause after the reply, before rcv_status and rcvData
                            // are used. It is paid on every block that gets a reply, so a type 0
                            // read spends at least 120 × 0.3 = 36 seconds here.
                            System.Threading.Thread.Sleep(300);

                            // 受信ステータス
                            switch (rcv_status)
                            {
                                // コマンド受信応答
                                case 0:
                                    // rcvData[] ... LUTの値が入っている 受信したLUTの値(rcvData)を保存

                                    for (int addr = 0; addr < rcvLength; addr = addr + 2)
                                    {
                                        // Routes the received bytes by colour and then by type
                                        // into one of eighteen arrays: three colours, three types,
                                        // and a live or a _backup copy of each.
                                        switch (color)
                                        {
                                            // Red
                                            case 0:
                                                {
                                                    // Panel1
                                                    if (type == 0)
                                                    {
                                                        // backup only picks the _backup array; the bounds
                                                        // check, slot arithmetic and byte order are the same
                                                        // in both branches.
                                                        if (backup == true)
                                                        {
                                                            // Entries past L2PROLUT_LENGTH are dropped rather
                                                            // than written. Each block advances the slot by 128,
                                                            // so block 39 starts at slot 39 × 128 = 4992 and its
                                                            // entries are stored only if L2PROLUT_LENGTH is
                                                            // larger than that.
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                // addr steps by two, so rcvData[addr] and
                                                                // rcvData[addr + 1] are the two halves of one entry.
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // The first byte is the low byte, as writeEachLutToSAX sends it, so bytes 0x34 and
                                                                // 0x12 give 0x1234. Block 2 with addr 10 lands in
                                                                // slot (2 * 256 + 10) / 2 = 261.
                                                                l2proRed_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Same bounds check and byte order as the backup
                                                            // branch, but the value goes to the live l2proRed
                                                            // table.
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2proRed[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 1)
                                                    {
                                                        // type 1 stores into the l2ip arrays, under the same
                                                        // L2PROLUT_LENGTH bound as type 0.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // Example: block 0 with addr 254 writes slot 254 >>
                                                                // 1 = 127, the last slot filled by the first block;
                                                                // block 1 starts at slot 128.
                                                                l2ipRed_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipRed[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 2)
                                                    {
                                                        // type 2 fills the p1 arrays with the same slot
                                                        // arithmetic as types 0 and 1.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // Example: block 31 with addr 0 writes slot (31 ×
                                                                // 256) >> 1 = 3968, the first slot of the last type
                                                                // 2 block.
                                                                p1Red_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Red[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                }
                                                // Leaves the colour switch only; the addr loop goes
                                                // on with the next byte pair.
                                                break;

                                            // Green
                                            case 1:
                                                {
                                                    // Panel1
                                                    if (type == 0)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // Green mirrors red exactly: same type routing, same
                                                                // bounds check and same low-byte-first order; only
                                                                // the destination arrays differ.
                                                                l2proGreen_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2proGreen[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 1)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipGreen_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // Green type 1 live table; slot for block 2, addr 4
                                                                // is (512 + 4) >> 1 = 258.
                                                                l2ipGreen[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 2)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Green_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Green[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }

                                                    // This break sits inside the case's braces, unlike
                                                    // red and blue, but it leaves the colour switch all
                                                    // the same.
                                                    break;
                                                }

                                            // Blue
                                            case 2:
                                                {
                                                    // Panel1
                                                    if (type == 0)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // Blue follows the same pattern as red and green,
                                                                // writing the l2pro, l2ip or p1 blue arrays by type.
                                                                l2proBlue_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2proBlue[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 1)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipBlue_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                // Blue type 1 live table; each entry is rebuilt from
                                                                // the pair with the first byte as the low byte.
                                                                l2ipBlue[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 2)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Blue_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Blue[((lutBlock * 256) + addr) >> 1] = (ushort)((byte2 << 8) + byte1);
                                                            }
                                                        }
                                                    }
                                                }
                                                // Leaves the colour switch; the addr loop continues
                                                // until rcvLength bytes have been walked.
                                                break;

                                            default:
                                                continue;
                                        }
                                    }
                                    // 成功
                                    error_code = ErrorCode.SUCCESS;

                                    // Reached after the copy loop, so this block's entries are
                                    // already stored when the result check below moves on to the
                                    // next block.
                                    break;
                                // エラー応答(エラーコードが入っている process_codeの確認が必要)
                                case RCV_GETERROR_PROTOCOL:
                                    // An error reply from the projector; the result check below
                                    // tries the same block command again.
                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;

                                // タイムアウト検出
                                case RCV_TIME_OUT:
                                    // A timeout is retried like an error reply, without touching
                                    // the network connection.
                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                // 切断
                                case RCV_COM_DISCONNECT:
                                    // A dropped connection leads to reconnect attempts before the
                                    // same block is retried.
                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                // 応答なし
                                default:
                                    // Any status not listed above counts as no response, which
                                    // shuts the network down and reconnects before retrying.
                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // タイムアウトの停止
                            if (timeout_timer.Enabled == true)
                            {
                                // 起動中だったら それを止める							
                                timeout_timer.Stop();
                            }

                            // 変換失敗
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // Decides what follows each trial: SUCCESS moves to the next block, error
                        // replies and timeouts send the same command again, disconnects and
                        // non-responses reconnect first, and the remaining codes end the read.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            // Setting trial to TRIALNUM would also end the loop; the break exits
                            // at once with process_type DO, so the next block is requested.
                            trial = TRIALNUM;
                            process_type = ProcessType.DO;
                            break;
                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)
                        {
                            // Goes to the next trial with the same command word; the network is
                            // left as it is.
                            continue;
                        }
                        else if (error_code == ErrorCode.TIMEOUT)
                        {
                            // Same handling as an error reply: the same block is requested again
                            // on the next trial.
                            continue;
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // プロジェクタ再接続
                            // (1)切断検出したら n回 コネクト動作
                            // (2)それでも失敗したらプロジェクタの再起動
                            for (int connect_trial = 0; connect_trial < CONNECT_TRIALNUM; connect_trial++)
                            {
                                // Reopens the link in compatible command mode; okNetWork tells
                                // whether it succeeded.
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);

                                // Gives the new connection WAIT_TIME ms before okNetWork is
                                // checked.
                                System.Threading.Thread.Sleep(WAIT_TIME);

                                if (okNetWork == true)
                                {
                                    break;
                                }
                            }

                            // okNetWork is still false only if all CONNECT_TRIALNUM attempts
                            // failed; the read then stops with RE_BOOT and without setToCEDIA. If
                            // the link came back, the trial loop continues and the same block is
                            // requested again.
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // NW切り直した後に待つ
                            shutDownNetwork();
                            // Unlike the disconnect case, the existing link is shut down first and
                            // the code waits WAIT_TIME ms before the reconnect attempts.
                            System.Threading.Thread.Sleep(WAIT_TIME);

                            // プロジェクタ再接続
                            // (1)異常応答検出したら n回 コネクト動作
                            // (2)それでも失敗したらプロジェクタの再起動
                            for (int connect_trial = 0; connect_trial < CONNECT_TRIALNUM; connect_trial++)
                            {
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);

                                System.Threading.Thread.Sleep(WAIT_TIME);

                                if (okNetWork == true)
                                {
                                    break;
                                }
                            }

                            // After a non-response, failing every reconnect attempt also ends the
                            // read with RE_BOOT; a successful reconnect retries the block.
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            // NULL ends the read with CLOSE, leaving the arrays with whatever
                            // blocks were already stored.
                            process_type = ProcessType.CLOSE;
                            return;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            // getC11 could not send the command; the read ends with TOP and the
                            // projector stays in compatible mode, since setToCEDIA is only reached
                            // after all colours and blocks.
                            process_type = ProcessType.TOP;
                            return;
                        }
                        else
                        {
                            // Any other error code closes the process; setToCEDIA is skipped here
                            // as well.
                            process_type = ProcessType.CLOSE;
                            return;
                        }


                    }
                }

            }
            // 通常画素モードへ復帰させる
            setToCEDIA();
        }
        #endregion

        #region ■ readLutFromSAX ZEUS
        /// <summary>
        /// Reads the three colour tables with the same sequence, retries and recovery as
        /// readLutFromSAX, which calls it for ZEUS_Z1, NX9, NX7 and NX5. Its command bases are
        /// 0x400 lower and its entries are big-endian. type 0 replies are read as 4-byte words
        /// giving one entry each, the other types as 2-byte entries; type 0 still fills the l2pro
        /// arrays, type 1 the l2ip arrays and type 2 the p1 arrays, with _backup arrays when backup
        /// is true.
        /// </summary>
        public void readLutFromSAX_ZEUS(int type, bool backup)
        {
            // コンパチブルモードへセット
            setToCompatible();
            // Same precondition as readLutFromSAX: nothing is sent unless setToCompatible left
            // process_type at DO, and an early return here skips setToCEDIA.
            if (process_type != ProcessType.DO)
            {
                return;
            }

            // Sent once after compatible mode is confirmed, before the first block command.
            Program.mainCtrl.sendN_Comp();

            ushort uComm;

            int loopMax;

            // Block counts match readLutFromSAX: 40 per colour for type 0 and 32 for every other
            // type.
            switch (type)
            {
                // Panel1のLUT
                case 0:
                    loopMax = 40;
                    break;
                case 1:
                    loopMax = 32;
                    break;
                case 2:
                    loopMax = 32;
                    break;
                default:
                    loopMax = 32;
                    break;
            }

            // 対象LUT選択用ループ
            for (int color = 0; color < 3; color++)
            {

                // 40ブロック(or32ブロック)分のLUTデータを読み出す
                for (int lutBlock = 0; lutBlock < loopMax; lutBlock++)
                {
                    // Each base is 0x400 below its readLutFromSAX counterpart: red type 0 is
                    // 0x2800 here and 0x2C00 there. The high byte still steps by one per colour
                    // and by four per type.
                    switch (color)
                    {
                        // Red
                        case 0:
                            // Panel1
                            if (type == 0)
                            {
                                // Type 0 red blocks are requested as 0x2800 through 0x2827.
                                uComm = 0x2800;
                            }
                            // L2IP
                            else if (type == 1)
                            {
                                uComm = 0x2C00;
                            }
                            // L2PRO
                            else if (type == 2)
                            {
                                uComm = 0x3000;
                            }
                            // L1IP
                            else
                            {
                                // Types above 2 reuse the type 2 word, as in readLutFromSAX.
                                uComm = 0x3000;
                            }
                            break;

                        // Green
                        case 1:
                            // Panel1
                            if (type == 0)
                            {
                                uComm = 0x2900;
                            }
                            // L2IP
                            else if (type == 1)
                            {
                                uComm = 0x2D00;
                            }
                            // L2PRO
                            else if (type == 2)
                            {
                                uComm = 0x3100;
                            }
                            else
                            {
                                uComm = 0x3100;
                            }
                            break;

                        // Blue
                        case 2:
                            // Panel1
                            if (type == 0)
                            {
                                uComm = 0x2A00;
                            }
                            // L2IP
                            else if (type == 1)
                            {
                                uComm = 0x2E00;
                            }
                            // L2PRO
                            else if (type == 2)
                            {
                                uComm = 0x3200;
                            }
                            // L1IP
                            else
                            {
                                uComm = 0x3200;
                            }
                            break;

                        default:
                            uComm = 0x3150;
                            break;
                    }
                    // Example: type 1, blue, block 10 gives 0x2E00 + 10 = 0x2E0A.
                    uComm = (ushort)(uComm + lutBlock);

                    // Cleared once per block so a previous block's status is not taken as this
                    // block's reply.
                    rcv_status = -1;

                    // 再送処理
                    for (int trial = 0; trial < TRIALNUM; trial++)
                    {

                        // タイムアウトの開始
                        timeout_timer.Start();

                        // 256データに対する通信開始タイムアウト用のwait
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                        // Same send-and-wait sequence as readLutFromSAX; a false return skips the
                        // wait and ends the read with TOP.
                        if (getC11(uComm))
                        {
                            // 受信コマンド(ステータス応答)待ち
                            while (true)
                            {
                                // 指定時間待機
                                System.Threading.Thread.Sleep(SN_NUM);

                                // Spins every SN_NUM ms until other code clears rcv_flag; there is
                                // no other way out of this loop.
                                if (rcv_flag == true)
                                {
                                    // まだ受信していない時は待つ
                                    continue;
                                }
                                else
                                {
                                    // 受信した時は待つのを解除
                                    break;
                                }
                            }

                            // タイムアウトの停止
                            if (timeout_timer.Enabled == true)
                            {
                                // 起動中だったら それを止める							
                                timeout_timer.Stop();
                            }

                            // The same fixed 300 ms pause per replied block as the other read.
                            System.Threading.Thread.Sleep(300);

                            // 受信ステータス
                            switch (rcv_status)
                            {
                                // コマンド受信応答
                                case 0:
                                    // rcvData[] ... LUTの値が入っている 受信したLUTの値(rcvData)を保存

                                    for (int addr = 0; addr < rcvLength; addr = addr + (type == 0 ? 4 : 2))
                                    {
                                        // addr steps by 4 for type 0 and by 2 otherwise, so a
                                        // 256-byte block stride holds 64 type 0 entries or 128
                                        // entries of the other types. The slot shift below, >> 2
                                        // or >> 1, must match this step or entries would land in
                                        // the wrong slots.
                                        switch (color)
                                        {
                                            // Red
                                            case 0:
                                                {
                                                    // Panel1
                                                    if (type == 0)
                                                    {
                                                        if (backup == true)
                                                        {
                                                            // Example: block 1 with addr 8 maps to slot (256 +
                                                            // 8) >> 2 = 66. With 40 blocks of 256 bytes the
                                                            // highest slot reached is 39 × 64 + 63 = 2559.
                                                            if ((((lutBlock * 256) + addr) >> 2) < L2PROLUT_LENGTH)
                                                            {
                                                                // rcvData[addr] and rcvData[addr + 3] are not read;
                                                                // only the two middle bytes of each 4-byte word make
                                                                // the entry.
                                                                ushort byte1 = (ushort)rcvData[addr + 1];
                                                                ushort byte2 = (ushort)rcvData[addr + 2];
                                                                // writeEachLutToSAX_ZEUS sends each entry as a 4-byte word, the value times 256,
                                                                // most significant byte first: slot (lutBlock * 256 + addr) / 4 gets
                                                                // rcvData[addr + 1] in the high byte and rcvData[addr + 2] in the low byte.
                                                                l2proRed_backup[((lutBlock * 256) + addr) >> 2] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 2) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr + 1];
                                                                ushort byte2 = (ushort)rcvData[addr + 2];
                                                                l2proRed[((lutBlock * 256) + addr) >> 2] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 1)
                                                    {
                                                        // Other types keep 2-byte entries, but here the
                                                        // first byte is the high byte: bytes 0x12 then 0x34
                                                        // give 0x1234, the reverse of readLutFromSAX.
                                                        if (backup == true)
                                                        {
                                                            // Slot arithmetic matches readLutFromSAX: block 3
                                                            // with addr 6 is slot (768 + 6) >> 1 = 387.
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipRed_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipRed[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 2)
                                                    {
                                                        // type 2 fills the p1 arrays, high byte first.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Red_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Red[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                }
                                                break;

                                            // Green
                                            case 1:
                                                {
                                                    // Panel1
                                                    if (type == 0)
                                                    {
                                                        // Green type 0 uses the same 4-byte word layout and
                                                        // >> 2 slot shift as red.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 2) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr + 1];
                                                                ushort byte2 = (ushort)rcvData[addr + 2];
                                                                l2proGreen_backup[((lutBlock * 256) + addr) >> 2] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 2) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr + 1];
                                                                ushort byte2 = (ushort)rcvData[addr + 2];
                                                                l2proGreen[((lutBlock * 256) + addr) >> 2] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 1)
                                                    {
                                                        // Green type 1 uses 2-byte big-endian entries into
                                                        // the l2ip arrays.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipGreen_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipGreen[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 2)
                                                    {
                                                        // Green type 2 writes the p1 arrays with the same
                                                        // layout as type 1.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Green_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Green[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }

                                                    // Leaves the colour switch from inside the case
                                                    // braces.
                                                    break;
                                                }

                                            // Blue
                                            case 2:
                                                {
                                                    // Panel1
                                                    if (type == 0)
                                                    {
                                                        // Blue type 0 repeats the 4-byte layout: high byte
                                                        // from addr + 1, low byte from addr + 2.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 2) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr + 1];
                                                                ushort byte2 = (ushort)rcvData[addr + 2];
                                                                l2proBlue_backup[((lutBlock * 256) + addr) >> 2] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 2) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr + 1];
                                                                ushort byte2 = (ushort)rcvData[addr + 2];
                                                                l2proBlue[((lutBlock * 256) + addr) >> 2] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 1)
                                                    {
                                                        // Blue type 1 uses 2-byte big-endian entries into
                                                        // the l2ip arrays.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipBlue_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                l2ipBlue[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                    else if (type == 2)
                                                    {
                                                        // Blue type 2 writes the p1 arrays, high byte first.
                                                        if (backup == true)
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Blue_backup[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((((lutBlock * 256) + addr) >> 1) < L2PROLUT_LENGTH)
                                                            {
                                                                ushort byte1 = (ushort)rcvData[addr];
                                                                ushort byte2 = (ushort)rcvData[addr + 1];
                                                                p1Blue[((lutBlock * 256) + addr) >> 1] = (ushort)((byte1 << 8) + byte2);
                                                            }
                                                        }
                                                    }
                                                }
                                                break;

                                            default:
                                                continue;
                                        }
                                    }
                                    // 成功
                                    error_code = ErrorCode.SUCCESS;

                                    // SUCCESS is set after the whole addr loop, so the stored
                                    // entries are in place before the next block is requested.
                                    break;
                                // エラー応答(エラーコードが入っている process_codeの確認が必要)
                                case RCV_GETERROR_PROTOCOL:
                                    // An error reply; the result check below retries the same
                                    // command.
                                    error_code = ErrorCode.GET_ERRORCODE;
                                    break;

                                // タイムアウト検出
                                case RCV_TIME_OUT:
                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                // 切断
                                case RCV_COM_DISCONNECT:
                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                // 応答なし
                                default:
                                    // Any unlisted status is treated as no response, leading to a
                                    // network restart and retry.
                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // タイムアウトの停止
                            if (timeout_timer.Enabled == true)
                            {
                                // 起動中だったら それを止める							
                                timeout_timer.Stop();
                            }

                            // 変換失敗
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // Same outcome handling as readLutFromSAX: success moves on, error replies
                        // and timeouts retry, disconnects and non-responses reconnect, and other
                        // codes return early without setToCEDIA.
                        if (error_code == ErrorCode.SUCCESS)
                        {
                            trial = TRIALNUM;
                            process_type = ProcessType.DO;
                            break;
                        }
                        else if (error_code == ErrorCode.GET_ERRORCODE)
                        {
                            // Retries the same block with the network left as it is.
                            continue;
                        }
                        else if (error_code == ErrorCode.TIMEOUT)
                        {
                            continue;
                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // プロジェクタ再接続
                            // (1)切断検出したら n回 コネクト動作
                            // (2)それでも失敗したらプロジェクタの再起動
                            for (int connect_trial = 0; connect_trial < CONNECT_TRIALNUM; connect_trial++)
                            {
                                // Reopens the link in compatible command mode; okNetWork reports
                                // the result.
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);

                                System.Threading.Thread.Sleep(WAIT_TIME);

                                if (okNetWork == true)
                                {
                                    break;
                                }
                            }

                            // After all CONNECT_TRIALNUM attempts fail the read stops with
                            // RE_BOOT; otherwise the same block is retried.
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // NW切り直した後に待つ
                            shutDownNetwork();
                            // The old link is shut down and the code waits WAIT_TIME ms before
                            // reconnecting.
                            System.Threading.Thread.Sleep(WAIT_TIME);

                            // プロジェクタ再接続
                            // (1)異常応答検出したら n回 コネクト動作
                            // (2)それでも失敗したらプロジェクタの再起動
                            for (int connect_trial = 0; connect_trial < CONNECT_TRIALNUM; connect_trial++)
                            {
                                initNetwork(CmdProc.CommandMode.COMPATIBLE);

                                System.Threading.Thread.Sleep(WAIT_TIME);

                                if (okNetWork == true)
                                {
                                    break;
                                }
                            }

                            // Failing every reconnect after a non-response also ends with RE_BOOT.
                            if (okNetWork == false)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        else if (error_code == ErrorCode.NULL)
                        {
                            // NULL ends the read with CLOSE.
                            process_type = ProcessType.CLOSE;
                            return;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            // getC11 could not send the command; the read ends with TOP and the
                            // projector stays in compatible mode.
                            process_type = ProcessType.TOP;
                            return;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE;
                            return;
                        }


                    }
                }

            }
            // 通常画素モードへ復帰させる
            setToCEDIA();
        }
        #endregion

        #region ■ writeM2ToSPIROM
        /// <summary>
        /// Sends the nine dataM2 words to the projector as a 256-byte block in two exchanges: an
        /// SE1 command carrying the bank from setM2BankNo, then, if the SE1 reply has an accepted
        /// return code, the data itself through setData. Only the reply to the data decides
        /// success. Unlike the LUT reads, an error reply or timeout that lasts to the final trial
        /// ends with process_type TOP.
        /// </summary>
        public void writeM2ToSPIROM()
        {
            // Bank argument for the SE1 command, taken from setM2BankNo.
            ushort uBank;

            // The buffer always has 256 bytes; only the first 18 carry dataM2 values.
            byte[] data_m2 = new byte[256];

            // Used both as the fill length and as the byte count passed to setData, so it must not
            // exceed data_m2.Length.
            int loopMax = 256;

            // コンパチブルモードへセット
            setToCompatible();
            // Nothing is built or sent unless compatible mode left process_type at DO.
            if (process_type != ProcessType.DO)
            {
                return;

            }

            // Sent once, after compatible mode is confirmed and before SE1.
            Program.mainCtrl.sendN_Comp();

            ushort x;
            // Fills data_m2 with dataM2 words high byte first: dataM2[0] = 0xABCD gives data_m2[0]
            // = 0xAB and data_m2[1] = 0xCD.
            for (int i = 0; i < loopMax; i++)
            {
                // i below 18 covers dataM2[0] to dataM2[8] through i / 2, so dataM2 must hold at
                // least nine words; i = 17 takes the low byte of dataM2[8].
                if (i < 18)
                {
                    x = dataM2[(int)(i / 2)];
                    // 上位データ
                    if (i % 2 == 0)
                    {

                        data_m2[i] = (byte)((x & 0xFF00) >> 8);
                    }
                    // 下位データ
                    else
                    {
                        data_m2[i] = (byte)(x & 0x00FF);
                    }
                }
                else
                {
                    // new byte[256] is already zeroed, so this only makes the padding of bytes 18
                    // to 255 explicit.
                    data_m2[i] = 0;
                }

            }

            // バンク情報 … L1IP()かL2PROかを決めて返ってくる type: 0: L2IP, 1: L2PRO
            uBank = setM2BankNo();
            // setM2BankNo returning 0x2CC9 stops the write with TOP before SE1 is sent; compatible
            // mode stays set, as setToCEDIA is not reached.
            if (uBank == (ushort)0x2CC9)
            {
                process_type = ProcessType.TOP;
                return;
            }

            // Cleared once before the trials so an older status is not read as the SE1 reply.
            rcv_status = -1;

            // 再送処理
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // タイムアウトの開始
                timeout_timer.Start();

                // 256データに対する通信開始タイムアウト用のwait
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // SE1コマンドを送信
                if (setSE1(uBank))
                {
                    // 受信待ち
                    while (true)
                    {
                        // 指定時間待機
                        System.Threading.Thread.Sleep(SN_NUM);

                        // rcv_flag stays true while the SE1 reply is pending; the loop ends only
                        // when other code clears it.
                        if (rcv_flag == true)
                        {
                            // まだ受信していない時は待つ
                            continue;
                        }
                        else
                        {
                            // 受信した時は待つのを解除
                            break;
                        }
                    }

                    // タイムアウトの停止
                    if (timeout_timer.Enabled == true)
                    {
                        // 起動中だったら それを止める							
                        timeout_timer.Stop();
                    }

                    // Waits 2 seconds after the SE1 reply, much longer than the 300 ms per LUT
                    // block, before rcv_status is examined.
                    System.Threading.Thread.Sleep(2000);

                    // 受信ステータス
                    switch (rcv_status)
                    {
                        // コマンド受信応答
                        case RCV_GETDATA_SUCCESS:
                            // A data reply to SE1 maps to NULL, which the handling below turns
                            // into process_type CLOSE.
                            error_code = ErrorCode.NULL;
                            break;

                        // プロセス完了通知
                        case RCV_GETERROR_PROTOCOL:
                            // The write continues only when the SE1 return code is E_EXE_PROTECT,
                            // PARAM_VAL or NORMAL; any other code gives GET_ERRORCODE. The single
                            // | evaluates all three comparisons, and the result is the same as
                            // with ||.
                            if (returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                // The timer was stopped after the SE1 reply, so it is restarted
                                // for the data exchange.
                                timeout_timer.Start();

                                // 256データに対する通信開始タイムアウト用のwait
                                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                                // Sends all 256 bytes of data_m2; the reply is awaited in the same
                                // polling way as the SE1 reply, but without the 2-second pause.
                                setData(data_m2, (int)loopMax);
                                // 受信待ち
                                while (true)
                                {
                                    // 指定時間待機
                                    System.Threading.Thread.Sleep(SN_NUM);

                                    // Same wait as for SE1: the loop ends only when rcv_flag is
                                    // cleared.
                                    if (rcv_flag == true)
                                    {
                                        // まだ受信していない時は待つ
                                        continue;
                                    }
                                    else
                                    {
                                        // 受信した時は待つのを解除
                                        break;
                                    }
                                }

                                // タイムアウトの停止
                                if (timeout_timer.Enabled == true)
                                {
                                    // 起動中だったら それを止める							
                                    timeout_timer.Stop();
                                }

                                // Second status check; this reply, not the SE1 one, decides
                                // whether the write succeeded.
                                switch (rcv_status)
                                {
                                    case RCV_NO_PROCESSING:
                                        break;
                                    // コマンド受信応答
                                    case RCV_GETDATA_SUCCESS:
                                        // A data reply at this step also maps to NULL and so ends
                                        // the write with CLOSE.
                                        error_code = ErrorCode.NULL;
                                        break;

                                    // Here only PARAM_VAL and NORMAL count as success;
                                    // E_EXE_PROTECT, accepted after SE1, becomes GET_ERRORCODE at
                                    // this step.
                                    case RCV_GETERROR_PROTOCOL:
                                        // 処理完了読み出し
                                        if (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0 | returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                            break;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                            break;
                                        }
                                    // 切断
                                    case RCV_COM_DISCONNECT:
                                        // A disconnect during the data step leads to reconnects
                                        // and a new trial that starts again with SE1.
                                        error_code = ErrorCode.DISCONNECT;
                                        break;

                                    // 応答なし
                                    default:
                                        // Unlisted statuses become NOT_RESPONSE, which restarts
                                        // the network before the next trial.
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                // The SE1 reply carried a code outside the accepted three, so
                                // setData is not called on this trial.
                                error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            }
                            break;

                        // タイムアウト検出
                        case RCV_TIME_OUT:
                            // A timeout on the SE1 reply; the trial is retried unless it was the
                            // last one.
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        // 切断
                        case RCV_COM_DISCONNECT:
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        // 応答なし
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // タイムアウトの停止
                    if (timeout_timer.Enabled == true)
                    {
                        // 起動中だったら それを止める							
                        timeout_timer.Stop();
                    }

                    // 変換失敗
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Each new trial starts again from SE1, so a retried write resends both the bank
                // command and the data.
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting trial to TRIALNUM would also end the loop; the break leaves it at
                    // once with process_type DO, and setToCEDIA then runs.
                    trial = TRIALNUM;       // トライアルを終了させる
                    process_type = ProcessType.DO;
                    break;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Earlier trials fall to the end of the loop body and retry; only the last one
                    // returns. For example, were TRIALNUM 3, trials 0 and 1 retry and trial 2 ends
                    // with TOP.
                    if (trial == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    // Timeouts follow the same rule: retry until the last trial, then end with
                    // TOP.
                    if (trial == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // プロジェクタ再接続
                    // (1)切断検出したら n回 コネクト動作
                    // (2)それでも失敗したらプロジェクタの再起動
                    for (int connect_trial = 0; connect_trial < CONNECT_TRIALNUM; connect_trial++)
                    {
                        // Reopens the link in compatible command mode; okNetWork reports the
                        // result.
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork == true)
                        {
                            break;
                        }
                    }

                    // All CONNECT_TRIALNUM attempts failed, so the write ends with RE_BOOT; after
                    // a successful reconnect the next trial starts with SE1.
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // NW切り直した後に待つ
                    shutDownNetwork();
                    // The old link is shut down and the code waits WAIT_TIME ms before
                    // reconnecting.
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    // プロジェクタ再接続
                    // (1)異常応答検出したら n回 コネクト動作
                    // (2)それでも失敗したらプロジェクタの再起動
                    for (int connect_trial = 0; connect_trial < CONNECT_TRIALNUM; connect_trial++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);

                        System.Threading.Thread.Sleep(WAIT_TIME);

                        if (okNetWork == true)
                        {
                            break;
                        }
                    }

                    // Failing every reconnect after a non-response also ends the write with
                    // RE_BOOT.
                    if (okNetWork == false)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // A data reply at either step ends the write here with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // setSE1 could not send the command; the write ends with TOP and the projector
                    // stays in compatible mode.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any other code closes the process without returning to normal mode.
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

            // 通常画素モードへ復帰させる
            setToCEDIA();
        }
        #endregion
    }
}
