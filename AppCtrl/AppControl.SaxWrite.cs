/*
 * Reads matrix coefficients from a projector and writes lookup-table blocks into its ROM, one
 * request and reply exchange at a time. Each exchange starts timeout_timer and sends a command:
 * getC01 with a read address, or setC11 with a ROM address followed by setData with a 256-byte
 * block. It then spins until rcv_flag is false and maps the shared rcv_status and returnCode into
 * error_code. A retry loop turns error_code into the shared process_type: DO on success, a network
 * reconnect on disconnect or no response, and TOP, CLOSE or RE_BOOT when it gives up.
 * writeEachLutToSAX sends ZEUS_Z1, NX9, NX7 and NX5 projectors to writeEachLutToSAX_ZEUS, which
 * packs bytes and picks addresses differently, and every method blocks its thread with
 * Thread.Sleep while waiting.
 */
using System;
using System.Text;
using System.Timers;
using Network_Library;
using System.Globalization;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// プロジェクタ L2PROLUT の行列データ読み込み ZEUSZ1対応
        /// </summary>
        /// <param name="type">行列データの指定</param>
        public void readMatrixFromSAX_ZEUS(int type, bool backup)
        {
            // setToCompatible runs before the process_type check, so it is called even when the
            // method returns straight away, while only the normal end of the method reaches the
            // matching setToCEDIA call.
            setToCompatible();

            // Does nothing unless the shared state is DO, so a TOP, CLOSE or RE_BOOT left by an
            // earlier call also stops this read.
            if (process_type != AppControl.ProcessType.DO) return;
            Program.mainCtrl.sendN_Comp();

            ushort addrInput;
            /* 行列長さ */
            int matrixRange;
            // The l2proLut matrix has 3 coefficients; l2ipLut, l1Lut and any other type value read
            // 9.
            switch (type)
            {
                case (int)LUT_TYPE.l2proLut:
                    matrixRange = 3;
                    break;
                case (int)LUT_TYPE.l2ipLut:
                    matrixRange = 9;
                    break;
                case (int)LUT_TYPE.l1Lut:
                    matrixRange = 9;
                    break;
                default:
                    matrixRange = 9;
                    break;
            }
            for (int i = 0; i < matrixRange; i++)
            {
                // Each coefficient has its own read address: l2proLut uses 0x34 to 0x36, l2ipLut
                // 0x37 to 0x3F, and l1Lut or any other type 0x40 to 0x48. For example, l2ipLut
                // with i = 4 reads address 0x3B.
                switch (type)
                {
                    case (int)LUT_TYPE.l2proLut:
                        addrInput = (ushort)(0x34 + i);
                        break;
                    case (int)LUT_TYPE.l2ipLut:
                        addrInput = (ushort)(0x37 + i);
                        break;
                    case (int)LUT_TYPE.l1Lut:
                        addrInput = (ushort)(0x40 + i);
                        break;
                    default:
                        addrInput = (ushort)(0x40 + i);
                        break;
                }
                // rcv_status is reset once per coefficient, before the retries, not at the start
                // of each trial.
                rcv_status = AppControl.RCV_NO_PROCESSING;
                // Up to TRIALNUM attempts per coefficient; a success ends the loop early by
                // setting trial to TRIALNUM.
                for (int trial = 0; trial < TRIALNUM; trial++)
                {
                    // The timer starts before the WAIT_TIME_CMP pause and the send, and stops
                    // after the reply wait, so one timeout window covers all three.
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(AppControl.WAIT_TIME_CMP);
                    // getC01 returning false becomes NOT_SETCOMMAND, which abandons the whole read
                    // with process_type TOP and no retry.
                    if (getC01(addrInput) == true)
                    {
                        // Busy-waits in SN_NUM-millisecond sleeps while rcv_flag is true; nothing
                        // in this method changes rcv_flag, so the wait ends only when code
                        // elsewhere clears it.
                        do
                            System.Threading.Thread.Sleep(SN_NUM);
                        while (rcv_flag == true);
                        // Stops the timer only if it is still running; the Enabled check avoids
                        // stopping a timer that has already ended.
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        switch (rcv_status)
                        {
                            case AppControl.RCV_GETDATA_SUCCESS:
                                // Copies exactly rcvLength bytes from the shared receive buffer so
                                // the parsed text covers only the current reply.
                                byte[] temp = new byte[rcvLength];
                                for (int j = 0; j < rcvLength; j++)
                                {
                                    temp[j] = rcvData[j];
                                }
                                // The reply is ASCII hex with no prefix: "01F4" parses to 0x01F4 =
                                // 500. Empty text, non-hex characters, a "0x" prefix or more than
                                // four significant digits make TryParse fail, and the coefficient
                                // is then stored as 0 while the result still counts as SUCCESS.
                                if (!UInt16.TryParse(System.Text.Encoding.ASCII.GetString(temp), NumberStyles.AllowHexSpecifier, null, out UInt16 inputtemp))
                                {
                                    inputtemp = 0;
                                }
                                // Results go to dataM0 for l2proLut, dataM1 for l2ipLut and dataM2
                                // for l1Lut or any other type; the backup flag redirects only
                                // l1Lut, into dataM2_backup.
                                switch (type)
                                {
                                    case (int)LUT_TYPE.l2proLut:
                                        dataM0[i] = inputtemp;
                                        break;
                                    case (int)LUT_TYPE.l2ipLut:
                                        dataM1[i] = inputtemp;
                                        break;
                                    case (int)LUT_TYPE.l1Lut:
                                        if (backup)
                                        {
                                            dataM2_backup[i] = inputtemp;
                                        }
                                        else
                                        {
                                            dataM2[i] = inputtemp;
                                        }
                                        break;
                                    default:
                                        dataM2[i] = inputtemp;
                                        break;
                                }
                                error_code = AppControl.ErrorCode.SUCCESS;
                                break;
                            case AppControl.RCV_GETERROR_PROTOCOL:
                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                break;
                            case AppControl.RCV_TIME_OUT:
                                error_code = AppControl.ErrorCode.TIMEOUT;
                                break;
                            case AppControl.RCV_COM_DISCONNECT:
                                error_code = AppControl.ErrorCode.DISCONNECT;
                                break;
                            // Any rcv_status not listed above, such as the RCV_NO_PROCESSING set
                            // before the retries, becomes NOT_RESPONSE and leads to a network
                            // restart.
                            default:
                                error_code = AppControl.ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                    }
                    // GET_ERRORCODE and TIMEOUT only retry. If the last trial also fails this way,
                    // the coefficient keeps its previous value and the method moves on to the next
                    // index with process_type still DO.
                    if (error_code == AppControl.ErrorCode.SUCCESS)
                    {
                        // Setting trial to TRIALNUM ends the retry loop after this pass.
                        trial = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                    {
                    }
                    else if (error_code == AppControl.ErrorCode.TIMEOUT)
                    {
                    }
                    else if (error_code == AppControl.ErrorCode.DISCONNECT)
                    {
                        // A disconnect triggers up to CONNECT_TRIALNUM reconnects in COMPATIBLE
                        // mode, each followed by a WAIT_TIME pause. After a successful reconnect
                        // the same coefficient is requested again on the next trial, or skipped if
                        // this was the last one.
                        for (int i_nw_reconnect = 0; i_nw_reconnect < CONNECT_TRIALNUM; i_nw_reconnect++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                            if (okNetWork)
                                break;
                        }

                        // If every reconnect fails, process_type becomes RE_BOOT and the method
                        // returns without reading the remaining coefficients.
                        if (!(okNetWork))
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                    {
                        // No response is handled like a disconnect, except that the network is
                        // shut down first so that the reconnects start from a closed connection.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                        for (int i_nw_reconnect = 0; i_nw_reconnect < CONNECT_TRIALNUM; i_nw_reconnect++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        if (!(okNetWork))
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NULL)
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                    {
                        // NOT_SETCOMMAND returns at once with TOP; the remaining trials and
                        // coefficients are not attempted.
                        process_type = AppControl.ProcessType.TOP;
                        return;
                    }
                    else
                    {

                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                }
            }

            // Reached only when the loop runs to the end; each return above leaves setToCEDIA
            // uncalled.
            setToCEDIA();
        }
        /*  プロジェクタの行列ＲＯＭへ行列値を書き込み  */
        /// <param name="type">行列データの指定</param>
        /// <param name="color">独立チャンネルの指定</param>
        /// <param name="offset">ＲＯＭ領域アドレスオフセット値</param>
        public void writeEachLutToSAX(int type, bool backup, int color, int offset)
        {
            // ZEUS_Z1, NX9, NX7 and NX5 projectors use writeEachLutToSAX_ZEUS, which packs entries
            // in big-endian order and writes 0x400 lower in the address space; other projector
            // types fall through to the packing below.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {

                writeEachLutToSAX_ZEUS(type, backup, color, offset);
                return;
            }

            ushort addrStart;
            // One ROM block is always 256 bytes, and each write sends exactly one block.
            byte[] setdataExchange = new byte[256];
            int offsetMax;

            // offsetMax is the highest block index accepted: 40 for l2proLut, giving 41 blocks,
            // and 32 for the others, giving 33 blocks.
            switch (type)
            {
                case (int)LUT_TYPE.l2proLut:
                    offsetMax = 40;
                    break;
                case (int)LUT_TYPE.l2ipLut:
                    offsetMax = 32;
                    break;
                case (int)LUT_TYPE.l1Lut:
                    offsetMax = 32;
                    break;
                default:
                    offsetMax = 32;
                    break;
            }
            // An offset above offsetMax sends nothing and leaves process_type untouched, so the
            // caller gets no failure signal.
            if (offset <= offsetMax)
            {

                /* ＲＯＭデータ整理 */
                ushort miniBuffer;
                // Each ushort entry fills two bytes, so byte i reads entry (offset*256 + i)/2 and
                // block offset covers entries offset*128 to offset*128+127. For offset 2 and i = 5
                // that is entry 258, high byte.
                for (int i = 0; i < 256; i++)
                {
                    switch (color)
                    {
                        case (int)CHANNEL.RED:
                            if (type == (int)LUT_TYPE.l2proLut)
                            {

                                if (backup == true)
                                {
                                    // Only the l2proLut tables are checked against
                                    // L2PROLUT_LENGTH; indexes past the end read as 0, padding the
                                    // last block with zeros. The l2ipLut and l1Lut tables are read
                                    // at the computed index directly, so the caller must keep
                                    // offset within their length.
                                    if ((((offset * 256) + i) / 2) < L2PROLUT_LENGTH) miniBuffer = l2proRed_backup[(((offset * 256) + i) / 2)];
                                    else miniBuffer = 0;
                                }
                                else if ((((offset * 256) + i) / 2) < L2PROLUT_LENGTH) miniBuffer = l2proRed[(((offset * 256) + i) / 2)];
                                else miniBuffer = 0;
                            }
                            else if (type == (int)LUT_TYPE.l2ipLut)
                            {
                                if (backup == true) miniBuffer = l2ipRed_backup[(((offset * 256) + i) / 2)];
                                else miniBuffer = l2ipRed[(((offset * 256) + i) / 2)];
                            }
                            else if (type == (int)LUT_TYPE.l1Lut)
                            {
                                if (backup == true) miniBuffer = p1Red_backup[(((offset * 256) + i) / 2)];
                                else miniBuffer = p1Red[(((offset * 256) + i) / 2)];
                            }
                            else miniBuffer = 0;
                            break;
                        case (int)CHANNEL.GREEN:
                            if (type == (int)LUT_TYPE.l2proLut)
                            {

                                if (backup == true)
                                {
                                    if ((((offset * 256) + i) / 2) < L2PROLUT_LENGTH) miniBuffer = l2proGreen_backup[(((offset * 256) + i) / 2)];
                                    else miniBuffer = 0;
                                }
                                else if ((((offset * 256) + i) / 2) < L2PROLUT_LENGTH) miniBuffer = l2proGreen[(((offset * 256) + i) / 2)];
                                else miniBuffer = 0;
                            }
                            else if (type == (int)LUT_TYPE.l2ipLut)
                            {
                                if (backup == true) miniBuffer = l2ipGreen_backup[(((offset * 256) + i) / 2)];
                                else miniBuffer = l2ipGreen[(((offset * 256) + i) / 2)];
                            }
                            else if (type == (int)LUT_TYPE.l1Lut)
                            {
                                if (backup == true) miniBuffer = p1Green_backup[(((offset * 256) + i) / 2)];
                                else miniBuffer = p1Green[(((offset * 256) + i) / 2)];
                            }
                            else miniBuffer = 0;
                            break;
                        case (int)CHANNEL.BLUE:
                            if (type == (int)LUT_TYPE.l2proLut)
                            {

                                if (backup == true)
                                {
                                    if ((((offset * 256) + i) / 2) < L2PROLUT_LENGTH) miniBuffer = l2proBlue_backup[(((offset * 256) + i) / 2)];
                                    else miniBuffer = 0;
                                }
                                else if ((((offset * 256) + i) / 2) < L2PROLUT_LENGTH) miniBuffer = l2proBlue[(((offset * 256) + i) / 2)];
                                else miniBuffer = 0;
                            }
                            else if (type == (int)LUT_TYPE.l2ipLut)
                            {
                                if (backup == true) miniBuffer = l2ipBlue_backup[(((offset * 256) + i) / 2)];
                                else miniBuffer = l2ipBlue[(((offset * 256) + i) / 2)];
                            }
                            else if (type == (int)LUT_TYPE.l1Lut)
                            {
                                if (backup == true) miniBuffer = p1Blue_backup[(((offset * 256) + i) / 2)];
                                else miniBuffer = p1Blue[(((offset * 256) + i) / 2)];
                            }
                            else miniBuffer = 0;
                            break;
                        default:
                            // An unknown color makes every byte 0, and the block is still sent to
                            // the default address 0x3400 + offset.
                            miniBuffer = 0;
                            break;
                    }
                    // Little-endian packing: the even byte gets the low 8 bits and the odd byte
                    // the high 8 bits, so entry 0x1234 goes out as 34 12.
                    if (i % 2 == 0)
                    {
                        setdataExchange[i] = (byte)(miniBuffer & 0x00FF);
                    }
                    else
                    {
                        setdataExchange[i] = (byte)((miniBuffer & 0xFF00) >> 8);
                    }
                }

                /* 送信アドレス */
                switch (color)
                {
                    // Base addresses step by 0x100 per color: l2proLut 0x2C00/0x2D00/0x2E00,
                    // l2ipLut 0x3000/0x3100/0x3200, and l1Lut or any other type
                    // 0x3400/0x3500/0x3600 for red/green/blue.
                    case (int)CHANNEL.RED:
                        if (type == (int)LUT_TYPE.l2proLut)
                        {
                            addrStart = (ushort)0x2C00;
                        }
                        else if (type == (int)LUT_TYPE.l2ipLut)
                        {
                            addrStart = (ushort)0x3000;
                        }
                        else if (type == (int)LUT_TYPE.l1Lut)
                        {
                            addrStart = (ushort)0x3400;
                        }
                        else
                        {
                            addrStart = (ushort)0x3400;
                        }
                        break;
                    case (int)CHANNEL.GREEN:
                        if (type == (int)LUT_TYPE.l2proLut)
                        {
                            addrStart = (ushort)0x2D00;
                        }
                        else if (type == (int)LUT_TYPE.l2ipLut)
                        {
                            addrStart = (ushort)0x3100;
                        }
                        else if (type == (int)LUT_TYPE.l1Lut)
                        {
                            addrStart = (ushort)0x3500;
                        }
                        else
                        {
                            addrStart = (ushort)0x3500;
                        }
                        break;
                    case (int)CHANNEL.BLUE:
                        if (type == (int)LUT_TYPE.l2proLut)
                        {
                            addrStart = (ushort)0x2E00;
                        }
                        else if (type == (int)LUT_TYPE.l2ipLut)
                        {
                            addrStart = (ushort)0x3200;
                        }
                        else if (type == (int)LUT_TYPE.l1Lut)
                        {
                            addrStart = (ushort)0x3600;
                        }
                        else
                        {
                            addrStart = (ushort)0x3600;
                        }
                        break;
                    default:
                        addrStart = (ushort)0x3400;
                        break;
                }
                // The block index is added to the base as is, one address per 256-byte block:
                // l2proLut green with offset 3 writes to 0x2D03.
                addrStart += (ushort)offset;
                rcv_status = AppControl.RCV_NO_PROCESSING;
                for (int trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(AppControl.WAIT_TIME_CMP);
                    // The write has two phases: setC11 sends the ROM address, and only a
                    // qualifying reply to it lets setData send the packed block.
                    if (setC11(addrStart) == true)
                    {
                        do
                            System.Threading.Thread.Sleep(SN_NUM);
                        while (rcv_flag == true);
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        System.Threading.Thread.Sleep(300);
                        switch (rcv_status)
                        {
                            // RCV_GETDATA_SUCCESS is treated as NULL here, which closes the process further
                            // down.
                            case AppControl.RCV_GETDATA_SUCCESS:
                                error_code = AppControl.ErrorCode.NULL;
                                break;
                            case AppControl.RCV_GETERROR_PROTOCOL:
                                // The data block is sent only when the address reply is
                                // RCV_GETERROR_PROTOCOL carrying one of these three return codes. Any other
                                // return code counts as a protocol error.
                                if (returnCode == Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT ||
                                    returnCode == Network_Library.CmdProc.ErrorParam.PARAM_VAL ||
                                    returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                {
                                    // The timer is restarted for the data phase, so the block
                                    // transfer gets its own timeout window.
                                    timeout_timer.Start();
                                    System.Threading.Thread.Sleep(AppControl.WAIT_TIME_CMP);
                                    // Sends all 256 bytes of the packed block for every type, to
                                    // the address set in the first phase.
                                    setData(setdataExchange, 256);
                                    do
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    while (rcv_flag == true);
                                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                                    switch (rcv_status)
                                    {
                                        // Here RCV_GETDATA_SUCCESS leads to CLOSE, while RCV_GETERROR_PROTOCOL with
                                        // one of the same three return codes is the only result
                                        // counted as SUCCESS.
                                        case AppControl.RCV_GETDATA_SUCCESS:
                                            error_code = AppControl.ErrorCode.NULL;
                                            break;
                                        case AppControl.RCV_GETERROR_PROTOCOL:
                                            if (returnCode == Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT ||
                                                returnCode == Network_Library.CmdProc.ErrorParam.PARAM_VAL ||
                                                returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                            {
                                                error_code = AppControl.ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case AppControl.RCV_TIME_OUT:
                                            error_code = AppControl.ErrorCode.TIMEOUT;
                                            break;
                                        case AppControl.RCV_COM_DISCONNECT:
                                            error_code = AppControl.ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else
                                {
                                    error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case AppControl.RCV_TIME_OUT:
                                error_code = AppControl.ErrorCode.TIMEOUT;
                                break;
                            case AppControl.RCV_COM_DISCONNECT:
                                error_code = AppControl.ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = AppControl.ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                    }
                    // Unlike the read, GET_ERRORCODE and TIMEOUT give up on the last trial with
                    // process_type TOP; earlier trials resend both the address and the block.
                    if (error_code == AppControl.ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.TIMEOUT)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.DISCONNECT)
                    {
                        // Reconnect handling is the same as in the read. If a reconnect succeeds
                        // on the last trial, the loop ends without success and process_type is
                        // left as it was.
                        for (int i_nw_reconnect = 0; i_nw_reconnect < CONNECT_TRIALNUM; i_nw_reconnect++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                            if (okNetWork)
                                break;
                        }

                        if (!(okNetWork))
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                    {
                        // Shuts the network down before reconnecting, then retries the whole
                        // address and data exchange on the next trial.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                        for (int i_nw_reconnect = 0; i_nw_reconnect < CONNECT_TRIALNUM; i_nw_reconnect++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        if (!(okNetWork))
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NULL)
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                    {
                        // setC11 failed to send the address; the method returns with TOP and does
                        // not retry.
                        process_type = AppControl.ProcessType.TOP;
                        return;
                    }
                    else
                    {

                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                }
            }
        }
        /*  ---------------------- ZEUS ------------------------- */
        public void writeEachLutToSAX_ZEUS(int type, bool backup, int color, int offset)
        {
            // Uses the same block protocol, accepted return codes and retry handling as
            // writeEachLutToSAX. It differs in using big-endian byte order, 32-bit words for
            // l2proLut and ROM bases 0x400 lower.
            ushort addrStart;
            byte[] setdataExchange = new byte[256];
            int offsetMax;

            switch (type)
            {
                case (int)LUT_TYPE.l2proLut:
                    offsetMax = 40;
                    break;
                case (int)LUT_TYPE.l2ipLut:
                    offsetMax = 32;
                    break;
                case (int)LUT_TYPE.l1Lut:
                    offsetMax = 32;
                    break;
                default:
                    offsetMax = 32;
                    break;
            }
            // Same limits as the other variant: blocks 0 to 40 for l2proLut and 0 to 32 for the
            // rest; a larger offset sends nothing.
            if (offset <= offsetMax)
            {

                /* ＲＯＭデータ整理 */
                uint miniBuffer;
                // miniBuffer is a uint because l2proLut entries are widened to 32-bit words before
                // packing.
                for (int i = 0; i < 256; i++)
                {
                    switch (color)
                    {
                        case (int)CHANNEL.RED:
                            if (type == (int)LUT_TYPE.l2proLut)
                            {
                                if (backup == true)
                                {
                                    // For l2proLut each entry takes four bytes, so byte i reads
                                    // entry (offset*256 + i)/4 and a block holds 64 entries. The
                                    // entry is multiplied by 256, shifting it up one byte, so
                                    // entry 0x0123 becomes 0x00012300.
                                    if ((((offset * 256) + i) / 4) < L2PROLUT_LENGTH) miniBuffer = l2proRed_backup[(((offset * 256) + i) / 4)] * 256u;
                                    else miniBuffer = 0;
                                }
                                else if ((((offset * 256) + i) / 4) < L2PROLUT_LENGTH) miniBuffer = l2proRed[(((offset * 256) + i) / 4)] * 256u;
                                else miniBuffer = 0;
                            }
							else if (type == (int)LUT_TYPE.l2ipLut)
							{
								// l2ipLut and l1Lut keep two bytes per entry, entry (offset*256 +
								// i)/2, giving 128 entries per block. These tables have no length
								// check here, so offset must stay within them.
								if (backup == true) miniBuffer = l2ipRed_backup[(((offset * 256) + i) / 2)];
								else miniBuffer = l2ipRed[(((offset * 256) + i) / 2)];
							}
							else if (type == (int)LUT_TYPE.l1Lut)
							{
								if (backup == true) miniBuffer = p1Red_backup[(((offset * 256) + i) / 2)];
								else miniBuffer = p1Red[(((offset * 256) + i) / 2)];
							}
							else miniBuffer = 0;
                            break;
                        case (int)CHANNEL.GREEN:
                            if (type == (int)LUT_TYPE.l2proLut)
                            {
                                if (backup == true)
                                {
                                    if ((((offset * 256) + i) / 4) < L2PROLUT_LENGTH) miniBuffer = l2proGreen_backup[(((offset * 256) + i) / 4)] * 256u;
                                    else miniBuffer = 0;
                                }
                                else if ((((offset * 256) + i) / 4) < L2PROLUT_LENGTH) miniBuffer = l2proGreen[(((offset * 256) + i) / 4)] * 256u;
                                else miniBuffer = 0;
                            }
							else if (type == (int)LUT_TYPE.l2ipLut)
							{
								if (backup == true) miniBuffer = l2ipGreen_backup[(((offset * 256) + i) / 2)];
								else miniBuffer = l2ipGreen[(((offset * 256) + i) / 2)];
							}
							else if (type == (int)LUT_TYPE.l1Lut)
							{
								if (backup == true) miniBuffer = p1Green_backup[(((offset * 256) + i) / 2)];
								else miniBuffer = p1Green[(((offset * 256) + i) / 2)];
							}
							else miniBuffer = 0;
							break;
                        case (int)CHANNEL.BLUE:
                            if (type == (int)LUT_TYPE.l2proLut)
                            {
                                if (backup == true)
                                {
                                    if ((((offset * 256) + i) / 4) < L2PROLUT_LENGTH) miniBuffer = l2proBlue_backup[(((offset * 256) + i) / 4)] * 256u;
                                    else miniBuffer = 0;
                                }
                                else if ((((offset * 256) + i) / 4) < L2PROLUT_LENGTH) miniBuffer = l2proBlue[(((offset * 256) + i) / 4)] * 256u;
                                else miniBuffer = 0;
                            }
							else if (type == (int)LUT_TYPE.l2ipLut)
							{
								if (backup == true) miniBuffer = l2ipBlue_backup[(((offset * 256) + i) / 2)];
								else miniBuffer = l2ipBlue[(((offset * 256) + i) / 2)];
							}
							else if (type == (int)LUT_TYPE.l1Lut)
							{
								if (backup == true) miniBuffer = p1Blue_backup[(((offset * 256) + i) / 2)];
								else miniBuffer = p1Blue[(((offset * 256) + i) / 2)];
							}
							else miniBuffer = 0;
							break;
                        default:
                            miniBuffer = 0;
                            break;
                    }
                    // Packing depends on type, so for l2proLut the loop counter is not advanced
                    // one byte at a time.
                    switch (type)
                    {
                        case (int)LUT_TYPE.l2proLut:
                            // Big-endian 32-bit word: 0x00012300 is written as 00 01 23 00.
                            // Because i is advanced by 3 here and by 1 in the loop, i stays a
                            // multiple of 4. Therefore (offset*256 + i)/4 steps through
                            // consecutive entries and i + 3 never passes 255.
                            setdataExchange[i] = (byte)((miniBuffer & 0xFF000000) >> 24);
                            setdataExchange[i + 1] = (byte)((miniBuffer & 0x00FF0000) >> 16);
                            setdataExchange[i + 2] = (byte)((miniBuffer & 0x0000FF00) >> 8);
                            setdataExchange[i + 3] = (byte)((miniBuffer & 0x000000FF));
                            i += 3;
                            break;
                        case (int)LUT_TYPE.l2ipLut:
                        case (int)LUT_TYPE.l1Lut:
                            // Big-endian 16-bit packing, the reverse of the non-ZEUS variant: the
                            // even byte gets bits 8 to 15, so entry 0x1234 goes out as 12 34.
                            if (i % 2 == 0)
                            {
                                setdataExchange[i] = (byte)((miniBuffer & 0x0000FF00) >> 8);
                            }
                            else
                            {
                                setdataExchange[i] = (byte)(miniBuffer & 0x00FF);
                            }
                            break;

                        // Any other type writes no bytes, so the zero-initialised block is sent
                        // unchanged.
                        default:
                            break;
                    }
                }

                /* 送信アドレス */
                switch (color)
                {
                    // Bases are l2proLut 0x2800/0x2900/0x2A00, l2ipLut 0x2C00/0x2D00/0x2E00, and
                    // l1Lut or any other type 0x3000/0x3100/0x3200; an unknown color uses 0x3000.
                    case (int)CHANNEL.RED:
                        if (type == (int)LUT_TYPE.l2proLut)
                        {
                            addrStart = (ushort)0x2800;
                        }
                        else if (type == (int)LUT_TYPE.l2ipLut)
                        {
                            addrStart = (ushort)0x2C00;
                        }
                        else if (type == (int)LUT_TYPE.l1Lut)
                        {
                            addrStart = (ushort)0x3000;
                        }
                        else
                        {
                            addrStart = (ushort)0x3000;
                        }
                        break;
                    case (int)CHANNEL.GREEN:
                        if (type == (int)LUT_TYPE.l2proLut)
                        {
                            addrStart = (ushort)0x2900;
                        }
                        else if (type == (int)LUT_TYPE.l2ipLut)
                        {
                            addrStart = (ushort)0x2D00;
                        }
                        else if (type == (int)LUT_TYPE.l1Lut)
                        {
                            addrStart = (ushort)0x3100;
                        }
                        else
                        {
                            addrStart = (ushort)0x3100;
                        }
                        break;
                    case (int)CHANNEL.BLUE:
                        if (type == (int)LUT_TYPE.l2proLut)
                        {
                            addrStart = (ushort)0x2A00;
                        }
                        else if (type == (int)LUT_TYPE.l2ipLut)
                        {
                            addrStart = (ushort)0x2E00;
                        }
                        else if (type == (int)LUT_TYPE.l1Lut)
                        {
                            addrStart = (ushort)0x3200;
                        }
                        else
                        {
                            addrStart = (ushort)0x3200;
                        }
                        break;
                    default:
                        addrStart = (ushort)0x3000;
                        break;
                }
                // The offset is added directly: l1Lut blue with offset 5 writes to 0x3205.
                addrStart += (ushort)offset;
                rcv_status = AppControl.RCV_NO_PROCESSING;
                for (int trial = 0; trial < TRIALNUM; trial++)
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(AppControl.WAIT_TIME_CMP);
                    if (setC11(addrStart) == true)
                    {
                        do
                            System.Threading.Thread.Sleep(SN_NUM);
                        while (rcv_flag == true);
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        System.Threading.Thread.Sleep(300);
                        switch (rcv_status)
                        {
                            // A data reply to the address command maps to NULL, which closes the
                            // process below.
                            case AppControl.RCV_GETDATA_SUCCESS:
                                error_code = AppControl.ErrorCode.NULL;
                                break;
                            case AppControl.RCV_GETERROR_PROTOCOL:
                                // Only E_EXE_PROTECT, PARAM_VAL or NORMAL in returnCode lets the
                                // block be sent; any other return code becomes GET_ERRORCODE and
                                // is retried.
                                if (returnCode == Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT ||
                                    returnCode == Network_Library.CmdProc.ErrorParam.PARAM_VAL ||
                                    returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                {
                                    // A separate timeout window covers the data phase.
                                    timeout_timer.Start();
                                    System.Threading.Thread.Sleep(AppControl.WAIT_TIME_CMP);
                                    setData(setdataExchange, 256);
                                    do
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    while (rcv_flag == true);
                                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                                    switch (rcv_status)
                                    {
                                        // A data reply to the block also maps to NULL and ends
                                        // with CLOSE.
                                        case AppControl.RCV_GETDATA_SUCCESS:
                                            error_code = AppControl.ErrorCode.NULL;
                                            break;
                                        case AppControl.RCV_GETERROR_PROTOCOL:
                                            if (returnCode == Network_Library.CmdProc.ErrorParam.E_EXE_PROTECT ||
                                                returnCode == Network_Library.CmdProc.ErrorParam.PARAM_VAL ||
                                                returnCode == Network_Library.CmdProc.ErrorParam.NORMAL)
                                            {
                                                // SUCCESS requires the data reply to carry one of
                                                // the same three return codes accepted for the
                                                // address.
                                                error_code = AppControl.ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                            }
                                            break;
                                        case AppControl.RCV_TIME_OUT:
                                            error_code = AppControl.ErrorCode.TIMEOUT;
                                            break;
                                        case AppControl.RCV_COM_DISCONNECT:
                                            error_code = AppControl.ErrorCode.DISCONNECT;
                                            break;
                                        default:
                                            error_code = AppControl.ErrorCode.NOT_RESPONSE;
                                            break;
                                    }

                                }
                                else
                                {
                                    error_code = AppControl.ErrorCode.GET_ERRORCODE;
                                }
                                break;
                            case AppControl.RCV_TIME_OUT:
                                error_code = AppControl.ErrorCode.TIMEOUT;
                                break;
                            case AppControl.RCV_COM_DISCONNECT:
                                error_code = AppControl.ErrorCode.DISCONNECT;
                                break;
                            default:
                                error_code = AppControl.ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        error_code = AppControl.ErrorCode.NOT_SETCOMMAND;
                    }
                    // Success sets trial to TRIALNUM so the loop stops after this pass, and
                    // process_type becomes DO.
                    if (error_code == AppControl.ErrorCode.SUCCESS)
                    {
                        trial = TRIALNUM;
                        process_type = AppControl.ProcessType.DO;
                    }
                    else if (error_code == AppControl.ErrorCode.GET_ERRORCODE)
                    {
                        // GET_ERRORCODE and TIMEOUT retry until the last trial, then return with
                        // TOP.
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.TIMEOUT)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = AppControl.ProcessType.TOP;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.DISCONNECT)
                    {
                        // Up to CONNECT_TRIALNUM reconnects in COMPATIBLE mode; RE_BOOT if none
                        // succeeds, otherwise the next trial resends the address and the block.
                        for (int i_nw_reconnect = 0; i_nw_reconnect < CONNECT_TRIALNUM; i_nw_reconnect++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                            if (okNetWork)
                                break;
                        }

                        if (!(okNetWork))
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_RESPONSE)
                    {
                        // The network is shut down first, then reconnected as for a disconnect.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                        for (int i_nw_reconnect = 0; i_nw_reconnect < CONNECT_TRIALNUM; i_nw_reconnect++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(AppControl.WAIT_TIME);
                            if (okNetWork)
                                break;
                        }
                        if (!(okNetWork))
                        {
                            process_type = AppControl.ProcessType.RE_BOOT;
                            return;
                        }
                    }
                    else if (error_code == AppControl.ErrorCode.NULL)
                    {
                        // CLOSE for NULL, which here comes from an RCV_GETDATA_SUCCESS reply in
                        // either phase.
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == AppControl.ErrorCode.NOT_SETCOMMAND)
                    {
                        // The address command could not be sent; the method returns to TOP without
                        // retrying.
                        process_type = AppControl.ProcessType.TOP;
                        return;
                    }
                    else
                    {
                        process_type = AppControl.ProcessType.CLOSE;
                        return;
                    }
                }
            }
        }
	}
}
