/*
 * Moves tables of sixteen-bit M2 words between this program and a device's ROM over the network
 * command layer, one 256-byte block per bank. The write paths pack nine ushort words big-endian
 * into the first 18 bytes of a zeroed block, select a bank address with setSE1, then send the
 * block with setData. The backup paths select a bank with getSE1 and unpack a 256-byte reply into
 * nine words of dataM2_init at slot num * 9, which the import path can later write back with type
 * true. Every exchange relies on shared state (timeout_timer, rcv_flag, rcv_status, returnCode,
 * rcvData, rcvLength) and reports its outcome through error_code and process_type. Four projector
 * types route backup and import to _ZEUS variants with their own address ranges and 32 slots
 * instead of 16.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        // get data from SPIROM
        // SPIROM(0x2F000)にM2For16値を書き込み
        public void writeM2ToSPIROM_RtA()
        {
            // Writes the current nine words of dataM2 into the bank chosen by setM2BankNo and
            // leaves the outcome in process_type: DO after an accepted data write, otherwise TOP,
            // CLOSE or RE_BOOT. The block is a fixed 256 bytes because setData is later called
            // with length 0x100.
            byte[] data = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                // Bytes 0..17 carry dataM2[0..8], and each word i / 2 supplies two consecutive
                // bytes; for example, i = 6 and i = 7 both read dataM2[3].
                if (i < 18)
                {
                    UInt16 d = dataM2[i / 2];
                    if((i % 2) == 0)
                    {
                        // Even offsets take the high byte, so a word 0xABCD becomes data[0] = 0xAB
                        // and data[1] = 0xCD. This big-endian order matches how the backup methods
                        // rebuild words with tmp[i] << 8 plus the next byte.
                        data[i] = (byte)((d & 0xFF00) >> 8);
                    }
                    else
                    {
                        data[i] = (byte)(d & 0x00FF);
                    }
                }
                else
                {
                    // The remaining 238 bytes are sent as zero. The array already starts zeroed,
                    // so this only makes the padding explicit.
                    data[i] = 0x00;
                }
            }

            // バンク番号の設定 //
            ushort address = setM2BankNo();
            // The result of setM2BankNo serves as the bank address for setSE1. The value 0x2CC9
            // makes the method stop at once with TOP, before anything is sent.
            if (address == 0x2CC9)
            {
                process_type = ProcessType.TOP;
                return;
            }

            // rcv_status is set to -1 once, before the first attempt. The value -1 matches no case
            // in the switches below, so it would land in default, which is NOT_RESPONSE.
            rcv_status = -1;

            // Each attempt is a two-step exchange. First the bank is selected with setSE1; then,
            // only if that reply carries an accepted return code, the data block is sent. The loop
            // ends early through times = TRIALNUM on success, or through return on most failures.
            for (int times = 0; times < TRIALNUM; times++)
            {
                // set ROM command
                timeout_timer.Start();
                // The timer is started before the command is sent, so its running time covers the
                // sleep, the send and the wait that follows.
                Thread.Sleep(WAIT_TIME_CMP);
                if (setSE1(address))
                {
                    // Polls in SN_NUM-millisecond steps for as long as rcv_flag is true. This wait
                    // has no limit of its own; once it ends, rcv_status holds the classified
                    // reply.
                    do Thread.Sleep(SN_NUM); while (rcv_flag);
                    // Checking Enabled first leaves a timer that is already stopped untouched.
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    // A fixed 300 ms pause follows the wait in every attempt, before rcv_status is
                    // read.
                    Thread.Sleep(300);
                    // Status 0 is a plain reply, 1 a reply carrying a return code, 2 time over and
                    // 3 disconnect; any other value, including the initial -1, counts as no
                    // response.
                    switch (rcv_status)
                    {
                        // A plain reply to the bank selection maps to NULL, which the error
                        // handling below turns into CLOSE. The data block is not sent in this
                        // case.
                        case 0:	// RESPOND
                            error_code = ErrorCode.NULL;
                            break;
                        case 1: // SET ERROR
                            // The data block is sent only when the selection returned
                            // E_EXE_PROTECT, PARAM_VAL or NORMAL. Any other return code gives
                            // GET_ERRORCODE and another attempt.
                            if ((returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0) ||
                                (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) ||
                                (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                            {
                                // set LO data
                                timeout_timer.Start();
                                // The timer, stopped after the selection step, is started again so
                                // the data step's wait is timed as well.
                                Thread.Sleep(WAIT_TIME_CMP);
                                // Sends all 0x100 bytes of the packed block. The same rcv_flag
                                // wait and rcv_status switch then classify the device's answer to
                                // the data.
                                setData(data, 0x100);
                                do Thread.Sleep(SN_NUM); while (rcv_flag);
                                if (timeout_timer.Enabled) timeout_timer.Stop();
                                switch (rcv_status)
                                {
                                    case 2:	// TIME OVER
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 0:	// RESPOND
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1: // SET ERROR
                                        // Success is reached only here, through status 1 with
                                        // PARAM_VAL or NORMAL. E_EXE_PROTECT, accepted for the
                                        // bank step, is not accepted after the data step and gives
                                        // GET_ERRORCODE.
                                        if ((returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) ||
                                            (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
                                        break;
                                    case 3:	// DISCONNECT
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:// NOT RESPOND
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:	// TIME OVER
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:	// DISCONNECT
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:// NOT RESPOND
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // エラー処理
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting times to TRIALNUM makes this pass the last one, so a success leaves
                    // the loop with process_type DO and no further attempts.
                    times = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Return-code errors are retried, and only a failure on the last of TRIALNUM
                    // attempts turns into TOP. For example, if TRIALNUM were 3, failures at times
                    // 0 and 1 would loop again and a failure at times 2 would return.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    // Time-outs follow the same rule: they are retried until the last attempt,
                    // which gives TOP.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // A disconnect calls initNetwork in COMPATIBLE mode up to CONNECT_TRIALNUM
                    // times, WAIT_TIME apart, and stops at the first call after which okNetWork is
                    // true. If one succeeds, the outer loop tries the whole exchange again.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        // If no reconnect restored okNetWork, RE_BOOT is set and no further
                        // attempts are made.
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // Unlike a disconnect, a missing response first shuts the network down and
                    // waits WAIT_TIME. The reconnect that follows then starts from a fresh link.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE); // 万が一再送信していたら、再返答データが残るため
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // NULL, which means a plain reply to either step, ends the method with CLOSE
                    // instead of a retry.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // If setSE1 could not send the command at all, the method stops with TOP
                    // without retrying.
                    process_type = ProcessType.TOP;
                    return;
                }
                else
                {
                    // Any other error_code value ends the method with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }

            }
        }

        // get data from SPIROM
        // バックアップエリア
        public void backUpM2ToFile(int num)
        {
            // Reads one backup bank from the device and stores its nine words in dataM2_init at
            // slot num. The four listed projector types are handed to backUpM2ToFile_ZEUS, which
            // uses a different address range and 32 slots.
            if ((Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1) ||
                (Program.mainCtrl.PJ_Type == ProjectorType.NX9) ||
                (Program.mainCtrl.PJ_Type == ProjectorType.NX7) ||
                (Program.mainCtrl.PJ_Type == ProjectorType.NX5))
            {
                backUpM2ToFile_ZEUS(num);
                return;
            }

            ushort address;
            byte[] data = new byte[256];
            // Slot num 0..15 maps to address 0x2CB0 + num; for example, num 10 gives 0x2CBA. Any
            // other value, including a negative one, falls to 0x2CBF, the same address as slot 15.
            switch (num)
            {
                case 0: address = 0x2CB0; break;
                case 1: address = 0x2CB1; break;
                case 2: address = 0x2CB2; break;
                case 3: address = 0x2CB3; break;
                case 4: address = 0x2CB4; break;
                case 5: address = 0x2CB5; break;
                case 6: address = 0x2CB6; break;
                case 7: address = 0x2CB7; break;
                case 8: address = 0x2CB8; break;
                case 9: address = 0x2CB9; break;
                case 10: address = 0x2CBA; break;
                case 11: address = 0x2CBB; break;
                case 12: address = 0x2CBC; break;
                case 13: address = 0x2CBD; break;
                case 14: address = 0x2CBE; break;
                case 15: address = 0x2CBF; break;
                default: address = 0x2CBF; break;
            }

            // As in the write path, rcv_status starts at -1 before the first attempt, which the
            // switch treats as no response.
            rcv_status = -1;
            for (int times = 0; times < TRIALNUM; times++)
            {
                // set ROM command
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // getSE1 asks for the bank's contents. There is no second step here, because the
                // data arrives in the reply itself.
                if (getSE1(address))
                {
                    do Thread.Sleep(SN_NUM); while (rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:	// RESPOND
                            // The reply is copied out of the shared rcvData buffer into tmp, at
                            // the length rcvLength reports, before any check is made.
                            byte[] tmp = new byte[rcvLength];
                            for (int i = 0; i < rcvLength; i++)
                            {
                                tmp[i] = rcvData[i];
                            }
                            
                            // バンク番号の取得 //
                            if (rcvLength == 0x100)
                            {
                                // Only a reply of exactly 0x100 bytes is accepted. Any other
                                // length counts as GET_ERRORCODE and is retried like a rejected
                                // return code.
                                for (int i = 0; i < 0x100; i++)
                                {
                                    if (i < 18)
                                    {
                                        if ((i % 2) == 0)
                                        {
                                            // Rebuilds each word big-endian. The even byte,
                                            // shifted left by eight, replaces the stored word, and
                                            // the odd byte is added as its low half. For example,
                                            // num = 2 with bytes 0x12 and 0x34 at offsets 0 and 1
                                            // gives dataM2_init[18] = 0x1234, and offsets 16 and
                                            // 17 fill dataM2_init[26].
                                            dataM2_init[num * 9 + (i / 2)] = (ushort)( tmp[i] << 8);
                                        }
                                        else
                                        {
                                            // The += depends on the even byte having just
                                            // overwritten the word, so a previous value in this
                                            // slot never mixes into the result.
                                            dataM2_init[num * 9 + (i / 2)] += tmp[i];
                                        }
                                    }
                                    data[i] = tmp[i];
                                }
                                // Success is set only after all nine words of the slot have been
                                // rewritten, so a DO outcome means the slot holds this reply.
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 1: // SET ERROR
                            // A reply carrying a return code is not a valid read here. It counts
                            // as GET_ERRORCODE whatever the code is.
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:	// TIME OVER
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:	// DISCONNECT
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:// NOT RESPOND
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // エラー処理
                if (error_code == ErrorCode.SUCCESS)
                {
                    // A successful read ends the loop with DO, and dataM2_init already holds the
                    // new words by this point.
                    times = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Wrong-length replies and return-code replies are retried until the last of
                    // TRIALNUM attempts, which gives TOP.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // On disconnect, the network is reconnected up to CONNECT_TRIALNUM times and
                    // the read is tried again. RE_BOOT is set if no attempt restores okNetWork.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // On no response the link is shut down before reconnecting, so the next getSE1
                    // is sent on a fresh connection.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE); // 万が一再送信していたら、再返答データが残るため
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A failure to send getSE1 ends the read with TOP at once.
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

        /// <summary>
        /// Reads backup slot num for the projector types routed here. num 0..31 maps to 0x3330 +
        /// num (num 16 gives 0x3340), and anything else maps to 0x334F. A 256-byte reply fills
        /// dataM2_init[num * 9 .. num * 9 + 8], so slot 31 reaches index 287. The retry, reconnect
        /// and process_type rules are those of backUpM2ToFile.
        /// </summary>
        public void backUpM2ToFile_ZEUS(int num)
        {
            ushort address;
            byte[] data = new byte[256];
            switch (num)
            {
                case 0: address = 0x3330; break;
                case 1: address = 0x3331; break;
                case 2: address = 0x3332; break;
                case 3: address = 0x3333; break;
                case 4: address = 0x3334; break;
                case 5: address = 0x3335; break;
                case 6: address = 0x3336; break;
                case 7: address = 0x3337; break;
                case 8: address = 0x3338; break;
                case 9: address = 0x3339; break;
                case 10: address = 0x333A; break;
                case 11: address = 0x333B; break;
                case 12: address = 0x333C; break;
                case 13: address = 0x333D; break;
                case 14: address = 0x333E; break;
                case 15: address = 0x333F; break;

                case 16: address = 0x3340; break;
                case 17: address = 0x3341; break;
                case 18: address = 0x3342; break;
                case 19: address = 0x3343; break;
                case 20: address = 0x3344; break;
                case 21: address = 0x3345; break;
                case 22: address = 0x3346; break;
                case 23: address = 0x3347; break;
                case 24: address = 0x3348; break;
                case 25: address = 0x3349; break;
                case 26: address = 0x334A; break;
                case 27: address = 0x334B; break;
                case 28: address = 0x334C; break;
                case 29: address = 0x334D; break;
                case 30: address = 0x334E; break;
                case 31: address = 0x334F; break;

                default: address = 0x334F; break;
            }

            // rcv_status starts at -1 before the first attempt; left unchanged, it would be
            // classified as no response.
            rcv_status = -1;
            for (int times = 0; times < TRIALNUM; times++)
            {
                // set ROM command
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // The request is a single getSE1 to the slot's address, and its reply carries the
                // data.
                if (getSE1(address))
                {
                    // Waits in SN_NUM steps until rcv_flag clears. The 300 ms pause after it
                    // applies to every attempt.
                    do Thread.Sleep(SN_NUM); while (rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:	// RESPOND
                            // tmp takes a copy of rcvLength bytes from the shared receive buffer
                            // before the length is validated.
                            byte[] tmp = new byte[rcvLength];
                            for (int i = 0; i < rcvLength; i++)
                            {
                                tmp[i] = rcvData[i];
                            }

                            // バンク番号の取得 //
                            if (rcvLength == 0x100)
                            {
                                // The length must be exactly 0x100. Only bytes 0..17 become words;
                                // the rest are copied into data alone.
                                for (int i = 0; i < 0x100; i++)
                                {
                                    if (i < 18)
                                    {
                                        if ((i % 2) == 0)
                                        {
                                            // Words are rebuilt high byte first. For example, num
                                            // = 31 with bytes 0xAB and 0xCD at offsets 0 and 1
                                            // gives dataM2_init[279] = 0xABCD.
                                            dataM2_init[num * 9 + (i / 2)] = (ushort)(tmp[i] << 8);
                                        }
                                        else
                                        {
                                            dataM2_init[num * 9 + (i / 2)] += tmp[i];
                                        }
                                    }
                                    data[i] = tmp[i];
                                }
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        // A return-code reply is never a valid read and becomes GET_ERRORCODE.
                        case 1: // SET ERROR
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:	// TIME OVER
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:	// DISCONNECT
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:// NOT RESPOND
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // エラー処理
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Success ends the loop with DO, once the slot has been fully written.
                    times = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Return-code errors and wrong lengths are retried, and only the final
                    // attempt's failure gives TOP.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    // A time-out is retried the same way, ending in TOP only on the last attempt.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // On disconnect, initNetwork is tried up to CONNECT_TRIALNUM times, and the
                    // read is then repeated if okNetWork is true.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // On no response, the network is shut down and reopened before the read is
                    // repeated.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE); // 万が一再送信していたら、再返答データが残るため
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // If getSE1 could not be sent, the method stops with TOP and makes no further
                    // attempts.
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


        // get data from SPIROM
        // SPIROM(0x2F000)にM2For16値を書き込み
        public void importEachM2ToSPIROM(bool type, byte num)
        {
            // Writes one block of nine words to bank num (1..16). The words come from the live
            // dataM2 when type is false, or from backup slot num - 1 of dataM2_init when type is
            // true. The four listed projector types go to importEachM2ToSPIROM_ZEUS instead.
            if ((Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1) ||
                (Program.mainCtrl.PJ_Type == ProjectorType.NX9) ||
                (Program.mainCtrl.PJ_Type == ProjectorType.NX7) ||
                (Program.mainCtrl.PJ_Type == ProjectorType.NX5))
            {
                importEachM2ToSPIROM_ZEUS(type, num);
                return;
            }

            byte[] data = new byte[256];

            int size = 256;
            // num 0 returns at once and leaves process_type and error_code as they were. An
            // out-of-range num above 16 instead sets TOP further down.
            if (num == 0) return;
            for (int i = 0; i < size; i++)
            {
                if (i < 18)
                {
                    UInt16 d;
                    if (!type)
                    {
                        // With type false, dataM2[0..8] is packed exactly as writeM2ToSPIROM_RtA
                        // packs it.
                        d = dataM2[i / 2];
                    }
                    else
                    {
                        // With type true, nine words are read starting at (num - 1) * 9. Import
                        // counts num from 1 while backup slots count from 0, so import num 3 reads
                        // dataM2_init[18..26], the words stored by backup slot 2.
                        d = dataM2_init[i / 2 + ((num - 1) * 9)];
                    }
                    if ((i % 2) == 0)
                    {
                        // High byte first, matching the unpacking in the backup methods.
                        data[i] = (byte)((d & 0xFF00) >> 8);
                    }
                    else
                    {
                        data[i] = (byte)(d & 0x00FF);
                    }
                }
                else
                {
                    // Bytes 18..255 stay zero in the transmitted block.
                    data[i] = 0x00;
                }
            }

            // バンク番号の設定 //
            ushort address;
            // Bank num 1..16 maps to 0x2CA0 + (num - 1); for example, num 16 gives 0x2CAF. The
            // trailing comments repeat num.
            switch (num)
            {
                case 1: address = 0x2CA0; break;  // 1
                case 2: address = 0x2CA1; break;  // 2
                case 3: address = 0x2CA2; break;  // 3
                case 4: address = 0x2CA3; break;  // 4
                case 5: address = 0x2CA4; break;  // 5
                case 6: address = 0x2CA5; break;  // 6
                case 7: address = 0x2CA6; break;  // 7
                case 8: address = 0x2CA7; break;  // 8
                case 9: address = 0x2CA8; break;  // 9
                case 10: address = 0x2CA9; break; // 10
                case 11: address = 0x2CAA; break; // 11
                case 12: address = 0x2CAB; break; // 12
                case 13: address = 0x2CAC; break; // 13
                case 14: address = 0x2CAD; break; // 14
                case 15: address = 0x2CAE; break; // 15
                case 16: address = 0x2CAF; break; // 16
                default: address = 0; break;
            }
            // Any num above 16 leaves address at 0, so nothing is sent and process_type becomes
            // TOP. Because num is a byte, it cannot be negative.
            if (address == 0)
            {
                process_type = ProcessType.TOP;
                return;
            }

            // rcv_status is set to -1 before the first attempt, which the switches treat as no
            // response.
            rcv_status = -1;

            for (int times = 0; times < TRIALNUM; times++)
            {
                // set ROM command
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // A two-step exchange: select the bank with setSE1, then send the block with
                // setData, but only after an accepted return code.
                if (setSE1(address))
                {
                    do Thread.Sleep(SN_NUM); while (rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:	// RESPOND
                            // A plain reply to the selection ends in NULL and then CLOSE, without
                            // sending the data.
                            error_code = ErrorCode.NULL;
                            break;
                        case 1: // SET ERROR
                            // E_EXE_PROTECT, PARAM_VAL and NORMAL let the data step proceed. Any
                            // other return code gives GET_ERRORCODE and a retry.
                            if ((returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0) ||
                                (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) ||
                                (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                            {
                                // set LO data
                                timeout_timer.Start();
                                Thread.Sleep(WAIT_TIME_CMP);
                                // Sends all 0x100 bytes. The timer was restarted just before, so
                                // this wait is timed separately from the selection step.
                                setData(data, 0x100);
                                do Thread.Sleep(SN_NUM); while (rcv_flag);
                                if (timeout_timer.Enabled) timeout_timer.Stop();
                                switch (rcv_status)
                                {
                                    case 2:	// TIME OVER
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 0:	// RESPOND
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1: // SET ERROR
                                        // Only PARAM_VAL or NORMAL after the data step counts as
                                        // SUCCESS; E_EXE_PROTECT here gives GET_ERRORCODE.
                                        if ((returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) ||
                                            (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
                                        break;
                                    case 3:	// DISCONNECT
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:// NOT RESPOND
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:	// TIME OVER
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:	// DISCONNECT
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:// NOT RESPOND
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // エラー処理
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Success ends the loop on this pass with DO.
                    times = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Rejected return codes are retried until the last of TRIALNUM attempts, which
                    // gives TOP.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // On disconnect, up to CONNECT_TRIALNUM reconnects are tried in COMPATIBLE
                    // mode, WAIT_TIME apart, before the write is repeated.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // On no response the network is shut down first, so the repeat of both steps
                    // runs on a fresh connection.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE); // 万が一再送信していたら、再返答データが残るため
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // A plain reply to either step ends the method with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // If setSE1 could not be sent, the method gives up with TOP.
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

        /// <summary>
        /// Writes nine words to one of 32 banks for the projector types routed here. num 1..32 maps
        /// to 0x2CA0 + (num - 1), so num 17 gives 0x2CB0 and num 32 gives 0x2CBF. num 0 returns
        /// without changes, and num above 32 sets TOP. With type true, it reads dataM2_init from
        /// (num - 1) * 9, so num 32 uses indices 279..287, the slot that backUpM2ToFile_ZEUS fills
        /// for num 31.
        /// </summary>
        public void importEachM2ToSPIROM_ZEUS(bool type, byte num)
        {
            byte[] data = new byte[256];

            int size = 256;
            // num 0 leaves process_type untouched, while other invalid values set TOP after the
            // address lookup.
            if (num == 0) return;
            for (int i = 0; i < size; i++)
            {
                if (i < 18)
                {
                    UInt16 d;
                    if (!type)
                    {
                        d = dataM2[i / 2];
                    }
                    else
                    {
                        // type true selects the backup copy in slot num - 1; type false uses the
                        // live dataM2 words.
                        d = dataM2_init[i / 2 + ((num - 1) * 9)];
                    }
                    if ((i % 2) == 0)
                    {
                        // The word is split high byte first into each even and odd byte pair.
                        data[i] = (byte)((d & 0xFF00) >> 8);
                    }
                    else
                    {
                        data[i] = (byte)(d & 0x00FF);
                    }
                }
                else
                {
                    data[i] = 0x00;
                }
            }

            // バンク番号の設定 //
            ushort address;
            // Banks 1..16 share their addresses with the non-ZEUS import, and banks 17..32
            // continue upward from 0x2CB0.
            switch (num)
            {
                case 1: address = 0x2CA0; break;  // 1
                case 2: address = 0x2CA1; break;  // 2
                case 3: address = 0x2CA2; break;  // 3
                case 4: address = 0x2CA3; break;  // 4
                case 5: address = 0x2CA4; break;  // 5
                case 6: address = 0x2CA5; break;  // 6
                case 7: address = 0x2CA6; break;  // 7
                case 8: address = 0x2CA7; break;  // 8
                case 9: address = 0x2CA8; break;  // 9
                case 10: address = 0x2CA9; break; // 10
                case 11: address = 0x2CAA; break; // 11
                case 12: address = 0x2CAB; break; // 12
                case 13: address = 0x2CAC; break; // 13
                case 14: address = 0x2CAD; break; // 14
                case 15: address = 0x2CAE; break; // 15
                case 16: address = 0x2CAF; break; // 16

                case 17: address = 0x2CB0; break; // 17
                case 18: address = 0x2CB1; break; // 18
                case 19: address = 0x2CB2; break; // 19
                case 20: address = 0x2CB3; break; // 20
                case 21: address = 0x2CB4; break; // 21
                case 22: address = 0x2CB5; break; // 22
                case 23: address = 0x2CB6; break; // 23
                case 24: address = 0x2CB7; break; // 24
                case 25: address = 0x2CB8; break; // 25
                case 26: address = 0x2CB9; break; // 26
                case 27: address = 0x2CBA; break; // 27
                case 28: address = 0x2CBB; break; // 28
                case 29: address = 0x2CBC; break; // 29
                case 30: address = 0x2CBD; break; // 30
                case 31: address = 0x2CBE; break; // 31
                case 32: address = 0x2CBF; break; // 32
                default: address = 0; break;
            }
            // Address 0 marks a num outside 1..32, so nothing is sent and process_type becomes
            // TOP.
            if (address == 0)
            {
                process_type = ProcessType.TOP;
                return;
            }

            rcv_status = -1;

            for (int times = 0; times < TRIALNUM; times++)
            {
                // set ROM command
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // The bank is selected with setSE1 first; the block follows only after an accepted
                // return code.
                if (setSE1(address))
                {
                    do Thread.Sleep(SN_NUM); while (rcv_flag);
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    Thread.Sleep(300);
                    switch (rcv_status)
                    {
                        case 0:	// RESPOND
                            error_code = ErrorCode.NULL;
                            break;
                        case 1: // SET ERROR
                            // E_EXE_PROTECT, PARAM_VAL or NORMAL on the selection allows the data
                            // step. Any other code gives GET_ERRORCODE.
                            if ((returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0) ||
                                (returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) ||
                                (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                            {
                                // set LO data
                                timeout_timer.Start();
                                Thread.Sleep(WAIT_TIME_CMP);
                                // The 0x100-byte block is sent under a restarted timer, and its
                                // answer is classified by the same status switch.
                                setData(data, 0x100);
                                do Thread.Sleep(SN_NUM); while (rcv_flag);
                                if (timeout_timer.Enabled) timeout_timer.Stop();
                                switch (rcv_status)
                                {
                                    case 2:	// TIME OVER
                                        error_code = ErrorCode.TIMEOUT;
                                        break;
                                    case 0:	// RESPOND
                                        error_code = ErrorCode.NULL;
                                        break;
                                    case 1: // SET ERROR
                                        // SUCCESS comes only from PARAM_VAL or NORMAL after the
                                        // data step.
                                        if ((returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) ||
                                            (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                        {
                                            error_code = ErrorCode.SUCCESS;
                                        }
                                        else
                                        {
                                            error_code = ErrorCode.GET_ERRORCODE;
                                        }
                                        break;
                                    case 3:	// DISCONNECT
                                        error_code = ErrorCode.DISCONNECT;
                                        break;
                                    default:// NOT RESPOND
                                        error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2:	// TIME OVER
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:	// DISCONNECT
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:// NOT RESPOND
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // エラー処理
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Success stops the loop after this pass with DO.
                    times = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE)
                {
                    // Rejected return codes are retried, and only the last attempt's failure gives
                    // TOP.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.TIMEOUT)
                {
                    // A time-out is retried, and only the last attempt's time-out gives TOP.
                    if (times == TRIALNUM - 1)
                    {
                        process_type = ProcessType.TOP;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // On disconnect, reconnection is tried up to CONNECT_TRIALNUM times; if none
                    // succeeds, RE_BOOT is set.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // On no response, the network is closed and reopened before both steps are
                    // repeated.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);

                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE); // 万が一再送信していたら、再返答データが残るため
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork) break;
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    // A plain reply at either step ends the method with CLOSE.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A setSE1 that could not be sent ends the method with TOP.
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
}
