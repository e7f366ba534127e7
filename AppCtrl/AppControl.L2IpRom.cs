/*
 * Reads and writes a connected device's SPI-ROM through the network command layer, and also
 * computes viewing-environment correction offsets. Every ROM step uses the same handshake: start
 * timeout_timer, wait WAIT_TIME_CMP, and issue getSE1 or setSE1 with a ROM address. A write then
 * also sends 256 bytes with setData. The code then polls until rcv_flag turns false and maps
 * rcv_status to an ErrorCode, which decides whether to retry, reconnect through initNetwork, or
 * return false early with process_type set. The steps pass results to each other through the
 * shared fields rcv_status, rcv_flag, rcvData, rcvLength, returnCode, error_code and process_type.
 * calcEnvParam only does arithmetic on the environment fields.
 */
using System;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        // ネットワーク処理

        /// <summary>
        /// SPI-ROMにバージョンを書き込む。
        /// </summary>
        /// <returns>実行の成否。通信エラーが起きたときにはfalse。ここではアドレスの確認はしない</returns>
        public bool writeVersionToSPIROM()
        {
            // The address is fixed at 0x3F00 below, and the same address is used both to read the
            // current version block and to write the new one.
            UInt16 address;                // SPI-ROMのアドレス
            // Receives the 256 bytes read from the ROM. If no read attempt reaches SUCCESS it
            // stays all zero, which makes pjVersion 0 and forces the write below.
            Byte[] versionData = new byte[256];

            // 書き込む先のアドレスを指定
            address = 0x3F00; // 0x003F00

            // Reset once before the retry loop, not on each attempt. If no reply ever updates it,
            // the switch below falls into default and reports NOT_RESPONSE.
            rcv_status = -1;

            // エラーで、リトライが0ならば何もしない。それ以外の場合はリトライ
            for (int i = 0; i < TRIALNUM; ++i)
            {
                // Started before each command and stopped on every path below, whether the reply
                // wait ended or the command could not be sent.
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);

                // A false return means the read request for this address could not be issued. That
                // path skips the reply wait and becomes NOT_SETCOMMAND.
                if (getSE1(address))
                {
                    // rcv_flagがfalseになるまで待つ（受信イベント）
                    do
                    {
                        // Polls every SN_NUM ms. The loop has no time limit of its own and ends
                        // only when rcv_flag turns false, so whatever handles the reply must clear
                        // that flag.
                        System.Threading.Thread.Sleep(SN_NUM);
                    } while (rcv_flag == true);

                    // Stops the timer only if it is still running, so it is idle before the next
                    // attempt starts it again.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    System.Threading.Thread.Sleep(300);

                    // For a read, status 0 is the only case that takes data from rcvData. Statuses
                    // 1, 2 and 3 map to GET_ERRORCODE, TIMEOUT and DISCONNECT, and any other
                    // value, including the -1 set before the loop, maps to NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:
                            // Copies exactly 256 bytes, so rcvData must hold at least that many.
                            // rcvLength is not checked on this path.
                            for (int j = 0; j < (versionData.Length); ++j)
                            {
                                versionData[j] = rcvData[j];
                            }
                            error_code = AppControl.ErrorCode.SUCCESS;
                            break;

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

                // 各エラーごとの処理
                if (error_code == AppControl.ErrorCode.SUCCESS)
                {
                    // エラーコード==0ならばリトライしない。
                    i = TRIALNUM;
                    // Setting i to TRIALNUM makes the loop's ++i end the retries. DO records that
                    // the read went through.
                    process_type = AppControl.ProcessType.DO;
                }
                else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                {
                    // そのままリトライ
                }
                else if (error_code == AppControl.ErrorCode.TIMEOUT)
                {
                    // そのままリトライ
                }
                else if (error_code == AppControl.ErrorCode.DISCONNECT)
                {
                    // DISCONNECT tries to bring the link back in COMPATIBLE mode up to
                    // CONNECT_TRIALNUM times. It waits WAIT_TIME after each try and stops at the
                    // first try that leaves okNetWork true.
                    for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        //おまじない
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                        {
                            break;
                        }
                    }
                    // If every reconnect failed, the method gives up with RE_BOOT. If one
                    // succeeded, the loop moves on to its next attempt; when this was the last
                    // attempt, the loop ends without data and versionData stays zero.
                    if (!okNetWork)
                    {
                        process_type = AppControl.ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                {
                    // NOT_RESPONSE first closes the network and waits, then runs the same
                    // reconnect loop as the DISCONNECT branch.
                    shutDownNetwork();
                    //おまじない
                    System.Threading.Thread.Sleep(WAIT_TIME);
                    for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                    {
                        initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                        //おまじない
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                        {
                            break;
                        }
                    }
                    // Same outcome as the DISCONNECT branch: if no reconnect worked, the method
                    // returns false with RE_BOOT.
                    if (!okNetWork)
                    {
                        process_type = AppControl.ProcessType.RE_BOOT;
                        return false;
                    }
                }
                else if (error_code == AppControl.ErrorCode.NULL)
                {
                    process_type = AppControl.ProcessType.CLOSE;
                    return false;
                }
                else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                {
                    // A command that could not be issued ends the method at once with TOP and is
                    // not retried.
                    process_type = AppControl.ProcessType.TOP;
                    return false;
                }
                else
                {
                    process_type = AppControl.ProcessType.CLOSE;
                    return false;
                }

            }

            // バージョンの確認
            int pjVersion;
            bool writeFlag;

            // Packs the first three bytes big-endian into one number. For example, the bytes 0x10,
            // 0x03, 0x0F give 0x10030F = 1049359.
            pjVersion = versionData[0] * 0x10000 + versionData[1] * 0x100 + versionData[2];

            // 1049360 is 0x100310, the packed form of the first three bytes written below. A lower
            // value is treated as older and a higher one as newer.
            if (( 1049360 ) > pjVersion)
            {
                writeFlag = true;
            }
            else if ((1049360) < pjVersion)
            {
                writeFlag = false;
            }
            else
            {
                // When the first three bytes are equal, only a fourth byte of 0 counts as older.
                // For example, 0x10.0x03.0x10.0x00 is rewritten, while 0x10.0x03.0x10.0x01 is left
                // alone.
                if (versionData[3] < 1)
                {
                    writeFlag = true;
                }
                else
                {
                    writeFlag = false;
                }
            }

            // Only bytes 0 to 3 are replaced. The other 252 bytes sent back are exactly those read
            // from the ROM, or zeros if no read succeeded.
            if (writeFlag)
            {
                // 0x10.0x03.0x10.0x01 より古いとき書き込む
                versionData[0] = 0x10;
                versionData[1] = 0x03;
                versionData[2] = 0x10;
                versionData[3] = 0x01;

                // Reset once before the write retries, as in the read loop.
                rcv_status = -1;
                // エラーで、リトライが0ならば何もしない。それ以外の場合はリトライ
                for (int i = 0; i < TRIALNUM; ++i)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                    // setSE1 selects the ROM address for writing. The block itself is sent later
                    // through setData, and only if the reply to this step allows it.
                    if (setSE1( address))
                    {
                        // rcv_flagがfalseになるまで待つ（受信イベント）
                        do
                        {
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag == true);

                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        System.Threading.Thread.Sleep(300);

                        // After setSE1 the statuses are read differently than after getSE1. Status
                        // 0 becomes NULL, which ends the method with CLOSE, while status 1 with an
                        // accepted returnCode is the path that goes on to send data.
                        switch (rcv_status)
                        {
                            case 0:
                                error_code = AppControl.ErrorCode.NULL;
                                break;

                            case 1:
                                // PARAM_VAL, E_EXE_PROTECT and NORMAL all let the data be sent.
                                // Any other returnCode becomes GET_ERRORCODE and counts toward the
                                // retry limit.
                                if (returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.E_EXE_PROTECT || returnCode == CmdProc.ErrorParam.NORMAL)
                                {
                                    // ここでライトができないことをOKにしている。
                                    timeout_timer.Start();
                                    // The data step uses the same timer-and-poll handshake as the
                                    // address step, but no 300 ms pause follows before rcv_status
                                    // is read.
                                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                    //TCP/IP通信
                                    setData(versionData, 256);
                                    // rcv_flagがfalseになるまで待つ（受信イベント）
                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    } while (rcv_flag == true);

                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }

                                    // The data reply is judged more strictly. E_EXE_PROTECT, which
                                    // the address step accepts, is not SUCCESS here and becomes
                                    // GET_ERRORCODE.
                                    switch (rcv_status)
                                    {
                                        // Status 0 after setData also maps to NULL and ends the
                                        // method with CLOSE.
                                        case 0:
                                            error_code = AppControl.ErrorCode.NULL;
                                            break;

                                        case 1:
                                            if (returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.NORMAL)
                                            {

                                                error_code = AppControl.ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                            }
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
                                    // Leaves the outer switch with error_code holding the
                                    // data-step result, which the checks below act on.
                                    break;
                                }
                                else
                                {
                                    // The address step was rejected, so no data is sent in this
                                    // attempt.
                                    error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                    break;
                                }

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

                    // 各エラーごとの処理
                    if (error_code == AppControl.ErrorCode.SUCCESS)
                    {
                        // エラーコード==0ならばリトライしない。
                        i = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                    {
                        // Unlike the read loop, GET_ERRORCODE on the final write attempt returns
                        // false with TOP instead of falling through. Earlier attempts simply
                        // retry.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.TIMEOUT)
                    {
                        // TIMEOUT follows the same rule: the code retries until the last attempt,
                        // then returns false with TOP.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.DISCONNECT)
                    {
                        // Reconnect handling matches the read loop. After a successful reconnect,
                        // the next attempt sends both setSE1 and setData again.
                        for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                    {
                        // Closes the network before reconnecting, as in the read loop's
                        // NOT_RESPONSE branch.
                        shutDownNetwork();
                        //おまじない
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NULL)
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return false;
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return false;
                    }
                }

            }

            // Reached after a successful write, and also when the stored version needed no write.
            return true;
        }

        /// <summary>
        /// SPI-ROMにL2IPを書き込む
        /// </summary>
        /// <param name="color">色 0=R, 1=G, 2=B</param>
        /// <param name="offset">L2IPの値へのオフセット（0 ～ 255）</param>
        /// <param name="check">SPI-ROMから書き込んだ値を読んで確認するかどうか（true:確認する false:確認しない）</param>
        /// <returns>正しく終了すればtrue。書き込んだ値がおかしいと判定されるか、ネットワークエラーが発生したときにはfalse</returns>
        public bool writeEachL2IPToSPIROM(int color, ushort offset, bool check, byte profile_type)
        {
            // ZEUS用の特別バージョン
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                // The four listed projector types go to the _ZEUS variant, which takes the same
                // arguments and whose result is returned directly. All other types run the code
                // below, which uses the same steps and addresses.
                return writeEachL2IPToSPIROM_ZEUS(color, offset, check, profile_type);
            }

            // ZEUS用ではないときの処理
            UInt16 l2ip;                // L2IPの値

            // Base ROM addresses of the R, G and B tables for the selected profile, set by the
            // switch below.
            UInt16 l2ip00_address;
            UInt16 l2ip01_address;
            UInt16 l2ip02_address;

            // l2ip表で使うデータ構造(256Byte単位、1行＞128Byte)
            Byte[] l2ipData = new byte[256];
            // 256 is the number of bytes built and sent per call, which is 128 two-byte table
            // entries.
            int timing_count = l2ipData.Length;
            UInt16 addr;

            // Starts true, and only the read-back comparison can make it false. When check is
            // false it is forced to true.
            bool retVal = true;

            // Profiles 1 to 6 each get three bases 0x20 apart, for R, G and B, and each profile
            // starts 0x60 after the previous one. For example, profile 3 gives 0x28F0, 0x2910 and
            // 0x2930. Any other profile_type, including 0, falls back to the profile 1 addresses.
            switch (profile_type)
            {
                case 1:
                    l2ip00_address = 0x2830;
                    l2ip01_address = 0x2850;
                    l2ip02_address = 0x2870;
                    break;
                case 2:
                    l2ip00_address = 0x2890;
                    l2ip01_address = 0x28B0;
                    l2ip02_address = 0x28D0;
                    break;
                case 3:
                    l2ip00_address = 0x28F0;
                    l2ip01_address = 0x2910;
                    l2ip02_address = 0x2930;
                    break;
                case 4:
                    l2ip00_address = 0x2950;
                    l2ip01_address = 0x2970;
                    l2ip02_address = 0x2990;
                    break;
                case 5:
                    l2ip00_address = 0x29B0;
                    l2ip01_address = 0x29D0;
                    l2ip02_address = 0x29F0;
                    break;
                case 6:
                    l2ip00_address = 0x2A10;
                    l2ip01_address = 0x2A30;
                    l2ip02_address = 0x2A50;
                    break;
                default:
                    l2ip00_address = 0x2830;
                    l2ip01_address = 0x2850;
                    l2ip02_address = 0x2870;
                    break;
            }


            // 256Byte分の書き込みデータを作成
            for (int c2ip = 0; c2ip < timing_count; c2ip++)
            {
                // Each call covers 128 table entries, from index offset*128 to offset*128+127, and
                // each entry is read twice, once per byte. For example, offset 2 with c2ip 5 reads
                // entry (512+5)/2 = 258. The chosen table must therefore hold at least
                // (offset+1)*128 entries.
                if (color == 0)
                {
                    l2ip = (UInt16)(l2ipRed[(offset * 256 + c2ip) / 2]);
                }
                else if (color == 1)
                {
                    l2ip = (UInt16)(l2ipGreen[(offset * 256 + c2ip) / 2]);
                }
                else if (color == 2)
                {
                    l2ip = (UInt16)(l2ipBlue[(offset * 256 + c2ip) / 2]);
                }
                else
                {
                    // A color outside 0 to 2 gives an all-zero buffer, and address 0 below.
                    l2ip = 0;
                }

                // 偶数か奇数かに応じて上位バイトか下位バイトかを決める
                if ((c2ip % 2) == 0)
                {
                    // Even positions get the high byte and odd positions the low byte, so entries
                    // are stored big-endian. For example, 0x1234 becomes 0x12 followed by 0x34.
                    l2ipData[c2ip] = (Byte)((l2ip & 0xFF00) >> 8);
                }
                else
                {
                    l2ipData[c2ip] =(Byte)(l2ip & 0x00FF);
                }

            }

            // 書き込む先のアドレスを指定
            // R の場合
            if (color == 0)
            {
                // The ROM address is the color base plus offset, one address per 256-byte block.
                // For example, profile 2, G, offset 5 gives 0x28B0 + 5 = 0x28B5.
                addr = (UInt16)(l2ip00_address + offset);
            }
            // G の場合
            else if (color == 1)
            {
                addr = (UInt16)(l2ip01_address + offset);
            }
            // B の場合
            else if (color == 2)
            {
                addr = (UInt16)(l2ip02_address + offset);
            }
            else
            {
                addr = 0;
            }

            // エラーで、リトライが０ならば何もしない。それ以外の場合はリトライ
            for (int loopcount = 0; loopcount < 3; loopcount++)
            {
                // Each pass of the outer loop, at most three, writes the block and, if check is
                // true, reads it back. The loop stops after the first pass that leaves retVal
                // true.
                rcv_status = -1;

                for (int i = 0; i < TRIALNUM; ++i)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                    // Address step: setSE1 with the target ROM address. Its reply decides whether
                    // l2ipData is sent.
                    if (setSE1(addr))
                    {
                        // rcv_flagがfalseになるまで待つ（受信イベント）
                        do
                        {
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag == true);

                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        System.Threading.Thread.Sleep(300);

                        // Status handling matches the write step in writeVersionToSPIROM. Status 0
                        // becomes NULL and ends with CLOSE; status 1 with PARAM_VAL, E_EXE_PROTECT
                        // or NORMAL goes on to setData; 2 and 3 become TIMEOUT and DISCONNECT;
                        // anything else becomes NOT_RESPONSE.
                        switch (rcv_status)
                        {
                            case 0:
                                error_code = AppControl.ErrorCode.NULL;
                                break;

                            case 1:
                                if (returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.E_EXE_PROTECT || returnCode == CmdProc.ErrorParam.NORMAL)
                                {
                                    // ここでライトができないことをOKにしている。
                                    timeout_timer.Start();
                                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                    //TCP/IP通信
                                    setData(l2ipData, 256);
                                    // rcv_flagがfalseになるまで待つ（受信イベント）
                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    } while (rcv_flag == true);

                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }

                                    // After the data step, only PARAM_VAL or NORMAL counts as
                                    // SUCCESS.
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            error_code = AppControl.ErrorCode.NULL;
                                            break;

                                        case 1:
                                            if (returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.NORMAL)
                                            {

                                                error_code = AppControl.ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                            }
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
                                    break;
                                }
                                else
                                {
                                    error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                    break;
                                }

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

                    // 各エラーごとの処理
                    if (error_code == AppControl.ErrorCode.SUCCESS)
                    {
                        // エラーコード==0ならばリトライしない。
                        i = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT retry until the last of TRIALNUM attempts,
                        // then return false with TOP. The outer three-pass loop is not used to
                        // recover from these failures.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.TIMEOUT)
                    {
                        if (i == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.DISCONNECT)
                    {
                        // A successful reconnect leads to another attempt of this inner loop. If
                        // this was the last attempt, the loop ends without a confirmed write and
                        // control still moves on to the check below.
                        for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                    {
                        // Closes the network before the reconnect loop, unlike the DISCONNECT
                        // branch.
                        shutDownNetwork();
                        //おまじない
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NULL)
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return false;
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return false;
                    }
                }

                // Verification reads the same address back with getSE1 and compares the reply with
                // l2ipData byte by byte.
                if (check == true)
                {
                    rcv_status = -1;

                    // リトライ回数分
                    for (int i = 0; i < TRIALNUM; ++i)
                    {
                        timeout_timer.Start();
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        if (getSE1(addr))
                        {
                            // rcv_flagがfalseになるまで待つ（受信イベント）
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag == true);

                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }

                            System.Threading.Thread.Sleep(300);

                            // Only status 0 compares data. Statuses 1 and 2 retry quietly, and if
                            // every read fails that way, the loop ends with retVal unchanged.
                            switch (rcv_status)
                            {
                                case 0:
                                    // 受信データをコピーして比較
                                    byte[] cmpareData = new byte[rcvLength];
                                    // Copies rcvLength bytes out of rcvData into a buffer of the
                                    // same length. A length of 0 gives an empty copy.
                                    for (int j = 0; j < rcvLength; j++)
                                    {
                                        cmpareData[j] = rcvData[j];
                                    }
                                    // The comparison runs only for a 256-byte reply. Any other
                                    // length leaves retVal as it was and still counts as SUCCESS.
                                    if (rcvLength == 256)
                                    {
                                        for (int j = 0; j < 256; ++j)
                                        {
                                            // Once any byte differs, retVal stays false for the
                                            // rest of the comparison, so a single mismatch fails
                                            // the whole block.
                                            if (cmpareData[j] == l2ipData[j] && retVal == true)
                                            {
                                                retVal = true;
                                            }
                                            else
                                            {
                                                retVal = false;
                                            }

                                        }
                                    }
                                    error_code = AppControl.ErrorCode.SUCCESS;
                                    break;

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

                        // 各エラーごとの処理
                        if (error_code == AppControl.ErrorCode.SUCCESS)
                        {
                            // エラーコード==0ならばリトライしない。
                            i = TRIALNUM;
                            // A completed read ends the verify loop whether or not the bytes
                            // matched. The match result is kept only in retVal.
                            process_type = AppControl.ProcessType.DO;
                        }
                        else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                        {
                            // そのままリトライ
                        }
                        else if (error_code == AppControl.ErrorCode.TIMEOUT)
                        {
                            // そのままリトライ
                        }
                        else if (error_code == AppControl.ErrorCode.DISCONNECT)
                        {
                            // Same reconnect policy as the write loop: up to CONNECT_TRIALNUM
                            // tries, and RE_BOOT with false if none succeeds.
                            for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                                //おまじない
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = AppControl.ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                        {
                            // Closes the network first, then reconnects as in the other
                            // NOT_RESPONSE branches.
                            shutDownNetwork();
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                                //おまじない
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = AppControl.ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == AppControl.ErrorCode.NULL)
                        {
                            process_type = AppControl.ProcessType.CLOSE;
                            return false;
                        }
                        else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                        else
                        {
                            process_type = AppControl.ProcessType.CLOSE;
                            return false;
                        }
                    }
                }
                else
                {
                    // check == false のときは、正常に書き込んだものとして扱う
                    retVal = true;
                }

                // The outer loop ends when retVal is true, after a matching read or when check is
                // false. If retVal is false, another pass writes the same block to the same
                // address again.
                if (retVal)
                {
                    break;
                }
            }

            // False here means the comparison in the last pass found a difference. Network
            // failures have already returned false earlier.
            return retVal;
        }

        /// <summary>
        /// SPI-ROMにL2IPを書き込む
        /// </summary>
        /// <param name="color">色 0=R, 1=G, 2=B</param>
        /// <param name="offset">L2IPの値へのオフセット（0 ～ 255）</param>
        /// <param name="check">SPI-ROMから書き込んだ値を読んで確認するかどうか（true:確認する false:確認しない）</param>
        /// <returns>正しく終了すればtrue。書き込んだ値がおかしいと判定されるか、ネットワークエラーが発生したときにはfalse</returns>
        public bool writeEachL2IPToSPIROM_ZEUS(int color, ushort offset, bool check, byte profile_type)
        {
            // ZEUS用の書き込みの場合

            UInt16 l2ip;                // L2IPの値

            // Same address layout as writeEachL2IPToSPIROM: three color bases 0x20 apart per
            // profile, with each profile 0x60 after the previous one.
            UInt16 l2ip00_address;
            UInt16 l2ip01_address;
            UInt16 l2ip02_address;

            // l2ip表で使うデータ構造(256Byte単位、1行＞128Byte)
            Byte[] l2ipData = new byte[256];
            // 256 bytes per call, built from 128 two-byte entries.
            int timing_count = l2ipData.Length;
            UInt16 addr;

            // Only the read-back comparison can set this to false. With check false it is forced
            // to true after the write.
            bool retVal = true;

            switch (profile_type)
            {
                case 1:
                    l2ip00_address = 0x2830;
                    l2ip01_address = 0x2850;
                    l2ip02_address = 0x2870;
                    break;
                case 2:
                    l2ip00_address = 0x2890;
                    l2ip01_address = 0x28B0;
                    l2ip02_address = 0x28D0;
                    break;
                case 3:
                    l2ip00_address = 0x28F0;
                    l2ip01_address = 0x2910;
                    l2ip02_address = 0x2930;
                    break;
                case 4:
                    l2ip00_address = 0x2950;
                    l2ip01_address = 0x2970;
                    l2ip02_address = 0x2990;
                    break;
                case 5:
                    l2ip00_address = 0x29B0;
                    l2ip01_address = 0x29D0;
                    l2ip02_address = 0x29F0;
                    break;
                case 6:
                    l2ip00_address = 0x2A10;
                    l2ip01_address = 0x2A30;
                    l2ip02_address = 0x2A50;
                    break;
                // An unknown profile_type, including 0, uses the profile 1 addresses.
                default:
                    l2ip00_address = 0x2830;
                    l2ip01_address = 0x2850;
                    l2ip02_address = 0x2870;
                    break;
            }

            // 256Byte分の書き込みデータを作成
            for (int c2ip = 0; c2ip < timing_count; c2ip++)
            {
                // Builds the 256-byte block from 128 entries starting at entry offset*128. For
                // example, offset 0 uses entries 0 to 127 and offset 1 uses entries 128 to 255.
                if (color == 0)
                {
                    l2ip = (UInt16)(l2ipRed[(offset * 256 + c2ip) / 2]);
                }
                else if (color == 1)
                {
                    l2ip = (UInt16)(l2ipGreen[(offset * 256 + c2ip) / 2]);
                }
                else if (color == 2)
                {
                    l2ip = (UInt16)(l2ipBlue[(offset * 256 + c2ip) / 2]);
                }
                else
                {
                    // A color outside 0 to 2 gives zeros here and address 0 below.
                    l2ip = 0;
                }

                // 偶数か奇数かに応じて上位バイトか下位バイトかを決める
                if ((c2ip % 2) == 0)
                {
                    // The high byte goes to even positions and the low byte to odd positions. For
                    // example, the entry 0xABCD is stored as 0xAB followed by 0xCD.
                    l2ipData[c2ip] = (Byte)((l2ip & 0xFF00) >> 8);
                }
                else
                {
                    l2ipData[c2ip] = (Byte)(l2ip & 0x00FF);
                }

            }

            // 書き込む先のアドレスを指定
            // R の場合
            if (color == 0)
            {
                // Address = color base + offset. For example, profile 1, B, offset 3 gives 0x2870
                // + 3 = 0x2873.
                addr = (UInt16)(l2ip00_address + offset);
            }
            // G の場合
            else if (color == 1)
            {
                addr = (UInt16)(l2ip01_address + offset);
            }
            // B の場合
            else if (color == 2)
            {
                addr = (UInt16)(l2ip02_address + offset);
            }
            else
            {
                addr = 0;
            }

            // エラーで、リトライが０ならば何もしない。それ以外の場合はリトライ
            for (int loopcount = 0; loopcount < 3; loopcount++)
            {
                // Up to three write-and-verify passes. The outer loop ends early once a pass
                // leaves retVal true.
                rcv_status = -1;

                for (int i = 0; i < TRIALNUM; ++i)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                    // Address step for the write. The data is sent only if the reply status is 1
                    // with an accepted returnCode.
                    if (setSE1(addr))
                    {
                        // rcv_flagがfalseになるまで待つ（受信イベント）
                        do
                        {
                            // Busy-waits in SN_NUM ms steps until rcv_flag turns false. The loop
                            // has no other exit.
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag == true);

                        if (timeout_timer.Enabled)
                        {
                            timeout_timer.Stop();
                        }

                        System.Threading.Thread.Sleep(300);

                        switch (rcv_status)
                        {
                            case 0:
                                error_code = AppControl.ErrorCode.NULL;
                                break;

                            case 1:
                                // Accepting E_EXE_PROTECT here lets setData be attempted even when
                                // the device reports that code. The data step below does not
                                // accept it.
                                if (returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.E_EXE_PROTECT || returnCode == CmdProc.ErrorParam.NORMAL)
                                {
                                    // ここでライトができないことをOKにしている。
                                    timeout_timer.Start();
                                    // Restarts the timer for the data step, because it was stopped
                                    // after the address reply.
                                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                                    //TCP/IP通信
                                    setData(l2ipData, 256);

                                    // rcv_flagがfalseになるまで待つ（受信イベント）
                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    } while (rcv_flag == true);

                                    if (timeout_timer.Enabled)
                                    {
                                        timeout_timer.Stop();
                                    }

                                    // Data-step mapping: status 1 with PARAM_VAL or NORMAL gives
                                    // SUCCESS, status 0 gives NULL and therefore CLOSE, and the
                                    // other statuses map as for the address step.
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            error_code = AppControl.ErrorCode.NULL;
                                            break;

                                        case 1:
                                            if (returnCode == CmdProc.ErrorParam.PARAM_VAL || returnCode == CmdProc.ErrorParam.NORMAL)
                                            {

                                                error_code = AppControl.ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                            }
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
                                    // Leaves the outer switch with error_code set by the data
                                    // step.
                                    break;
                                }
                                else
                                {
                                    error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                    break;
                                }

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

                    // 各エラーごとの処理
                    if (error_code == AppControl.ErrorCode.SUCCESS)
                    {
                        // エラーコード==0ならばリトライしない。
                        i = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE on the final attempt ends the method with TOP and false.
                        // Earlier attempts retry.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.TIMEOUT)
                    {
                        // TIMEOUT is handled like GET_ERRORCODE: it retries until the last
                        // attempt, then returns TOP and false.
                        if (i == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.DISCONNECT)
                    {
                        // Reconnect policy matches the other loops: up to CONNECT_TRIALNUM
                        // initNetwork tries, then RE_BOOT and false if none succeeds.
                        for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                    {
                        // Closes the network before reconnecting, unlike the DISCONNECT branch.
                        shutDownNetwork();
                        //おまじない
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork)
                            {
                                break;
                            }
                        }
                        if (!okNetWork)
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NULL)
                    {
                        // NULL comes from a status 0 reply to setSE1 or setData and ends the
                        // method with CLOSE.
                        process_type = AppControl.ProcessType.CLOSE;
                        return false;
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = AppControl.ProcessType.TOP;
                        return false;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return false;
                    }
                }

                // Read-back verification of the same address, skipped when check is false.
                if (check == true)
                {
                    rcv_status = -1;

                    // リトライ回数分
                    for (int i = 0; i < TRIALNUM; ++i)
                    {
                        timeout_timer.Start();
                        System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                        // Reads back the block at addr. The reply bytes are expected in rcvData
                        // with their count in rcvLength.
                        if (getSE1(addr))
                        {
                            // rcv_flagがfalseになるまで待つ（受信イベント）
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag == true);

                            if (timeout_timer.Enabled)
                            {
                                timeout_timer.Stop();
                            }

                            System.Threading.Thread.Sleep(300);

                            // Only status 0 compares bytes. GET_ERRORCODE and TIMEOUT retry
                            // quietly, and the other codes go through the shared reconnect or exit
                            // handling.
                            switch (rcv_status)
                            {
                                case 0:
                                    // 受信データをコピーして比較
                                    byte[] cmpareData = new byte[rcvLength];
                                    for (int j = 0; j < rcvLength; j++)
                                    {
                                        cmpareData[j] = rcvData[j];
                                    }
                                    // Only a 256-byte reply is compared. Other lengths count as a
                                    // finished read without changing retVal.
                                    if (rcvLength == 256)
                                    {
                                        for (int j = 0; j < 256; ++j)
                                        {
                                            // A single differing byte sets retVal to false, and it
                                            // stays false for the rest of the comparison.
                                            if (cmpareData[j] == l2ipData[j] && retVal == true)
                                            {
                                                retVal = true;
                                            }
                                            else
                                            {
                                                retVal = false;
                                            }

                                        }
                                    }
                                    error_code = AppControl.ErrorCode.SUCCESS;
                                    break;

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

                        // 各エラーごとの処理
                        if (error_code == AppControl.ErrorCode.SUCCESS)
                        {
                            // エラーコード==0ならばリトライしない。
                            i = TRIALNUM;
                            // Ends the verify loop after one completed read, matched or not.
                            process_type = AppControl.ProcessType.DO;
                        }
                        else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                        {
                            // そのままリトライ
                        }
                        else if (error_code == AppControl.ErrorCode.TIMEOUT)
                        {
                            // そのままリトライ
                        }
                        else if (error_code == AppControl.ErrorCode.DISCONNECT)
                        {
                            for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                                //おまじない
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = AppControl.ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                        {
                            // The same shut-down-then-reconnect sequence as in the write loop.
                            shutDownNetwork();
                            //おまじない
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int j = 0; j < CONNECT_TRIALNUM; ++j)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.COMPATIBLE);
                                //おまじない
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!okNetWork)
                            {
                                process_type = AppControl.ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (error_code == AppControl.ErrorCode.NULL)
                        {
                            process_type = AppControl.ProcessType.CLOSE;
                            return false;
                        }
                        else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return false;
                        }
                        else
                        {
                            process_type = AppControl.ProcessType.CLOSE;
                            return false;
                        }
                    }
                }
                else
                {
                    // check == false のときは、正常に書き込んだものとして扱う
                    retVal = true;
                }

                // Stops after a pass that leaves retVal true. Otherwise the block is rewritten and
                // rechecked, for up to three passes in all.
                if (retVal)
                {
                    break;
                }
            }

            // Network failures have already returned false, so a false result here comes only from
            // the comparison.
            return retVal;
        }


        // オンオフディレー関連


        private const int MIN_PT_OFS = -16; // 下方向シフト最大
        /// <summary>
        /// Limits for offset_pt after rounding. Values outside ±16 are clamped at the end of
        /// calcEnvParam.
        /// </summary>
        private const int MAX_PT_OFS = 16; // 上方向シフト最大
        /// <summary>
        /// These bounds apply to both offset_dl and offset_bl.
        /// </summary>
        private const int MIN_CR_OFS = -7; // DL/BLの補正の下限
        private const int MAX_CR_OFS = 7; // DL/BLの補正の上限

        /// <summary>
        /// 視聴環境のオンオフディレー補正値の算出
        /// 表示オフセット値 = 3 - 3 × (視聴距離 / スクリーンサイズ × 100 / 3.74)
        /// </summary>
        /// <param name="offset_pt">PTのオフセット</param>
        /// <param name="offset_dl">DLのオフセット</param>
        /// <param name="offset_bl">BLのオフセット</param>
        /// <param name="offset_color">色のオフセット</param>
        /// <returns>暗環境時の照度 ÷ 明環境時の照度</returns>
        public double calcEnvParam(out short offset_pt, out short offset_dl, out short offset_bl, out short offset_color)
        {
            // Ratio of env_dark to env_bright. It is also the return value and drives the
            // dark-environment correction.
            double value = 0.0;

            // BLのオフセット（視聴環境BLオフセットの算出）
            if (this.env_bright != 0.0)             // 〔γ〕= 暗環境時の照度 ÷ 明環境時の照度
            {
                value = this.env_dark / this.env_bright;
            }
            else
            {
                // An env_bright of 0 gives a ratio of 0, which skips the dark correction below
                // because that correction requires a ratio above 0.005.
                value = 0.0;
            }

            // off is 0 when viewing_distance / screen_size × 100 equals 3.74, positive when that
            // ratio is smaller, and negative when it is larger. For example, a ratio of 0.0187
            // gives 3 - 3 × 0.5 = 1.5.
            double off = 0.0;           // オフセット値（単位：マクロ）

            // オフセットの計算
            if (this.screen_size > 0 || this.viewing_distance > 0)
            {
                // 3=1.8/0.6　→　0.6マクロのオフセットは1.8μmのオフセット
                off = 3 - 3 * ((this.viewing_distance / this.screen_size * 100.0) / 3.74); 
            }
            else
            {
                // Reached only when neither screen_size nor viewing_distance is above 0.
                off = 0.0;
            }

            // An off of 0.25 or less in magnitude leaves PT, DL and BL at 0.
            if (Math.Abs(off) > 0.25)
            {
                // オフセットが0.25を超えるときにオフセットを算出
                offset_pt = (Int16)Math.Round(off / 0.6 * 1, 0);
                // Worked example with off = 1.5: off / 0.6 = 2.5, so offset_pt = Math.Round(2.5) =
                // 2, because Math.Round rounds halves to the even number. offset_dl =
                // Math.Round(-2.5) = -2, and offset_bl = Math.Round(-10) = -10, which is later
                // clamped to -7.
                offset_dl = (Int16)Math.Round(off / 0.6 * - 1, 0);
                offset_bl = (Int16)Math.Round(off / 0.6 * - 4.0, 0);
            }
            else
            {
                offset_pt = 0;
                offset_dl = 0;
                offset_bl = 0;
            }

            // 暗環境の補正
            if (this.env_dark >= 2 && value > 0.005)
            {
                // The dark correction needs env_dark of at least 2 and a ratio above 0.005. It
                // adds 1 to offset_dl before clamping, so a value of 7 becomes 8 and is clamped
                // back to 7.
                offset_dl = (Int16)(offset_dl + 1);
                if (value < 0.015)
                {
                    // Rises quadratically from 0 at a ratio of 0.005 to 16 at 0.015. For example,
                    // 0.01 gives (0.5)² × 16 = 4. The cast to Int16 truncates toward zero.
                    offset_color = (Int16)(Math.Pow((100 * (value - 0.005)), 2) * 16.0);
                }
                else if (value < 0.045)
                {
                    // Continues from 16 at 0.015 to 32 at 0.045, with no jump at 0.015: (-3)² × 16
                    // / -9 + 32 = 16. For example, 0.03 gives (-1.5)² × 16 / -9 + 32 = 28.
                    offset_color = (Int16)(Math.Pow((100 * (value - 0.045)), 2) * 16.0 / -9.0 + 32.0);
                }
                else
                {
                    // Ratios of 0.045 and above are fixed at 32.
                    offset_color = 32;
                }
            }
            else
            {
                // Without the dark correction, offset_color is 0 and offset_dl keeps its
                // distance-based value.
                offset_color = 0;
            }

            // ここから丸め込み

            if (offset_pt > MAX_PT_OFS)
            {
                // Clamping runs after the dark correction, so every out parameter ends inside its
                // bounds. PT uses ±16.
                offset_pt = MAX_PT_OFS;
            }

            if (offset_pt < MIN_PT_OFS)
            {
                offset_pt = MIN_PT_OFS;
            }

            // DL is clamped to ±7, which also catches the +1 added by the dark correction.
            if (offset_dl > MAX_CR_OFS)
            {
                offset_dl = MAX_CR_OFS;
            }

            if (offset_dl < MIN_CR_OFS)
            {
                offset_dl = MIN_CR_OFS;
            }

            // BL is clamped to ±7. Its ×4 scale makes this limit apply at much smaller values of
            // off than for PT or DL; for example, off = 1.2 already gives -8, which is clamped to
            // -7.
            if (offset_bl > MAX_CR_OFS)
            {
                offset_bl = MAX_CR_OFS;
            }

            if (offset_bl < MIN_CR_OFS)
            {
                offset_bl = MIN_CR_OFS;
            }

            // The color offset uses the MIN_CL and MAX_CL limits rather than the CR bounds.
            if (offset_color > MAX_CL)
            {
                offset_color = (Int16)(MAX_CL);
            }

            if(offset_color < MIN_CL){
                offset_color = (Int16)(MIN_CL);
            }

            // Returns the raw illuminance ratio, not an offset. The offsets reach the caller only
            // through the out parameters.
            return value;
        }

    }
}
