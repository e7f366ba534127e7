/*
 * Writes one 256-byte slice of the P1 correction tables (p1Red, p1Green, p1Blue) to a device
 * address over the network link, and can read it back to compare. importEachP1ToSPIROM passes
 * ZEUS_Z1, NX9, NX7 and NX5 projectors to importEachP1ToSPIROM_ZEUS, which runs the same sequence;
 * other types run it inline. Each call maps num to a block of three color base addresses and packs
 * 128 table words big-endian into a buffer. It then sends setSE1 with the address and setData with
 * the bytes, and with check set it reads back through getSE1. Every step waits on rcv_flag, reads
 * rcv_status and returnCode, and then retries, reconnects through initNetwork or returns false.
 * The outcome comes back as the bool result plus the shared error_code and process_type fields.
 */
using System;
using Network_Library;
using Sensor_Library;
using System.Windows.Forms;
using FileIO_Library;
using Icon_Library;

namespace AppCtrl
{
    #region Module of Ethernet
    public partial class AppControl
    {

        #region P1 Correction Bypass Setting

        /// <summary>
        /// Writes the slice chosen by color, offset and num, and makes up to three passes when
        /// check is set and the read-back differs. Returns true when the write succeeded and, with
        /// check, the comparison left data_ok true. Returns false on a bad num, a hard error or
        /// three failed comparisons. error_code and process_type describe the last step reached, so
        /// callers read them after a false result.
        /// </summary>
        public bool importEachP1ToSPIROM(int color, ushort offset, bool check, byte num)
        {
            // The projector type comes from the shared Program.mainCtrl instance rather than from
            // this object, so the branch follows whatever type that instance holds.
            if ((Program.mainCtrl.PJ_Type == AppControl.ProjectorType.ZEUS_Z1) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX9) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX7) ||
                (Program.mainCtrl.PJ_Type == AppControl.ProjectorType.NX5))
            {
                // The ZEUS method's result is returned as is, and its error_code and process_type
                // stay as it left them.
                return importEachP1ToSPIROM_ZEUS(color, (ushort)offset, check, num);
            }
            else
            {

                // address starts as the red base for the block and is later replaced by the final
                // address for the chosen color; address_G and address_B hold the green and blue
                // bases.
                ushort address;
                ushort address_G;
                ushort address_B;
                // Outgoing buffer: 256 bytes built from 128 consecutive 16-bit table words.
                Byte[] data = new Byte[256];
                int DATA_SIZE = 256;
                // num counts blocks from 1; zero is rejected at once, before error_code or
                // process_type are touched.
                if (num == 0)
                {
                    return false;
                }
                // Blocks are 0x60 apart, and inside a block the red, green and blue bases are 0x20
                // apart. Example: num 3 selects case 2, giving 0x2D90, 0x2DB0 and 0x2DD0.
                switch (num - 1)
                {
                    case 0:
                        address = 0x2CD0;
                        address_G = 0x2CF0;
                        address_B = 0x2D10;
                        break;
                    case 1:
                        address = 0x2D30;
                        address_G = 0x2D50;
                        address_B = 0x2D70;
                        break;
                    case 2:
                        address = 0x2D90;
                        address_G = 0x2DB0;
                        address_B = 0x2DD0;
                        break;
                    case 3:
                        address = 0x2DF0;
                        address_G = 0x2E10;
                        address_B = 0x2E30;
                        break;
                    case 4:
                        address = 0x2E50;
                        address_G = 0x2E70;
                        address_B = 0x2E90;
                        break;
                    case 5:
                        address = 0x2EB0;
                        address_G = 0x2ED0;
                        address_B = 0x2EF0;
                        break;
                    case 6:
                        address = 0x2F10;
                        address_G = 0x2F30;
                        address_B = 0x2F50;
                        break;
                    case 7:
                        address = 0x2F70;
                        address_G = 0x2F90;
                        address_B = 0x2FB0;
                        break;
                    case 8:
                        address = 0x2FD0;
                        address_G = 0x2FF0;
                        address_B = 0x3010;
                        break;
                    case 9:
                        address = 0x3030;
                        address_G = 0x3050;
                        address_B = 0x3070;
                        break;
                    case 10:
                        address = 0x3090;
                        address_G = 0x30B0;
                        address_B = 0x30D0;
                        break;
                    case 11:
                        address = 0x30F0;
                        address_G = 0x3110;
                        address_B = 0x3130;
                        break;
                    case 12:
                        address = 0x3150;
                        address_G = 0x3170;
                        address_B = 0x3190;
                        break;
                    case 13:
                        address = 0x31B0;
                        address_G = 0x31D0;
                        address_B = 0x31F0;
                        break;
                    case 14:
                        address = 0x3210;
                        address_G = 0x3230;
                        address_B = 0x3250;
                        break;
                    case 15:
                        address = 0x3270;
                        address_G = 0x3290;
                        address_B = 0x32B0;
                        break;
                    // Any num above 16 lands here; the zero bases are caught by the test below.
                    default:
                        address = 0;
                        address_G = 0;
                        address_B = 0;
                        break;
                }
                // All three bases are set together, so a zero in any one means the default case
                // was taken. This exit records NOT_SETCOMMAND but leaves process_type as it was.
                if (((address == 0) | (address_G == 0)) | (address_B == 0))
                {
                    this.error_code = ErrorCode.NOT_SETCOMMAND;
                    return false;
                }
                // Each buffer byte i takes half of table word (offset*256 + i)/2, so each pair of
                // bytes shares one word. Example: offset 2 reads words 256 through 383, and bytes
                // 0 and 1 both come from word 256.
                for (int i = 0; i < DATA_SIZE; i++)
                {
                    ushort dat;
                    switch (color)
                    {
                        case 0:
                            dat = this.p1Red[((offset * 256) + i) / 2];
                            break;

                        case 1:
                            dat = this.p1Green[((offset * 256) + i) / 2];
                            break;

                        case 2:
                            dat = this.p1Blue[((offset * 256) + i) / 2];
                            break;

                        // A color outside 0 to 2 fills the buffer with zeros, and the address
                        // switch below then yields 0 for the same color.
                        default:
                            dat = 0;
                            break;
                    }
                    // Even indexes take the high byte and odd ones the low byte, so the word
                    // 0x1234 is sent as 0x12 then 0x34.
                    if (i % 2 == 0)
                    {
                        data[i] = (byte)((dat & 0xFF00) >> 8);
                    }
                    else
                    {
                        data[i] = (byte)(dat & 0xFF);
                    }
                }
                // The final address is the color's base plus offset, one address step per 256-byte
                // slice. Example: num 3, color 1, offset 2 gives 0x2DB0 + 2 = 0x2DB2. Because the
                // bases are 0x20 apart, offsets up to 0x1F keep the address below the next color's
                // base.
                switch (color)
                {
                    case 0:
                        // Red keeps the base already in address; green and blue replace it with
                        // their own base plus offset.
                        address += offset;
                        break;

                    case 1:
                        address = (ushort)(address_G + offset);
                        break;

                    case 2:
                        address = (ushort)(address_B + offset);
                        break;

                    default:
                        address = 0;
                        break;
                }

                // data_ok is set once here, before the passes. After that it changes only through
                // the read-back comparison, or it is forced true when check is false.
                bool data_ok = true;
                for (int i = 0; i < 3; i++)  //repeat until normal data comparing
                {
                    // rcv_status is set to -1 before the first trial of the pass. A -1 still
                    // present after a wait falls to the default branch of the status switch and
                    // becomes NOT_RESPONSE.
                    rcv_status = -1;
                    // Each step is tried up to TRIALNUM times. Setting trial to TRIALNUM ends the
                    // attempts early once error_code is SUCCESS.
                    for (int trial = 0; trial < this.TRIALNUM; trial++)
                    {
                        // The timer is started before the command is sent and runs through the
                        // wait; afterwards it is stopped only if it is still enabled.
                        this.timeout_timer.Start();
                        System.Threading.Thread.Sleep(50);
                        // setSE1 sends the target address. A false return means the command was
                        // not sent; that case becomes NOT_SETCOMMAND below, and no reply is
                        // awaited.
                        if (this.setSE1(address))
                        {
                            do
                            {
                                // Polls every SN_NUM milliseconds while rcv_flag stays true. The
                                // body runs at least once, and the loop ends only when rcv_flag
                                // reads false.
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);
                            if (this.timeout_timer.Enabled)
                            {
                                this.timeout_timer.Stop();
                            }
                            // A fixed 300 ms pause follows the reply before rcv_status is read.
                            System.Threading.Thread.Sleep(300);
                            // Status 0 maps to NULL and 2 to TIMEOUT, 3 to DISCONNECT, anything
                            // else including the initial -1 to NOT_RESPONSE, while 1 means a
                            // return code that is inspected further.
                            switch (rcv_status)
                            {
                                // After the address command, status 0 counts as a failure (NULL),
                                // which ends the method below with CLOSE; in the read-back phase
                                // the same status is the success case.
                                case 0:
                                    this.error_code = ErrorCode.NULL;
                                    break;

                                case 1:
                                    // The address step accepts three return codes: E_EXE_PROTECT,
                                    // PARAM_VAL and NORMAL. Any other code becomes GET_ERRORCODE
                                    // and the data is not sent.
                                    if (((this.returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0) | 
                                         (this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0)) ||
                                          (this.returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                    {
                                        this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL);
                                        // The data step is guarded by a fresh timer start and the
                                        // same wait pattern as the address step.
                                        this.timeout_timer.Start();
                                        System.Threading.Thread.Sleep(50);
                                        // The 256 bytes go out only after the address step was
                                        // accepted. The data step's outcome is judged from
                                        // rcv_status after the wait.
                                        this.setData(data, DATA_SIZE);
                                        do
                                        {
                                            System.Threading.Thread.Sleep(SN_NUM);
                                        } while (rcv_flag);
                                        if (this.timeout_timer.Enabled)
                                        {
                                            this.timeout_timer.Stop();
                                        }
                                        // The data reply uses the same status codes as the address
                                        // reply.
                                        switch (rcv_status)
                                        {
                                            case 0:
                                                this.error_code = ErrorCode.NULL;
                                                break;

                                            case 1:
                                                // The data step is narrower: only PARAM_VAL or
                                                // NORMAL make SUCCESS, so E_EXE_PROTECT, which was
                                                // accepted for the address, counts as GET_ERRORCODE
                                                // here.
                                                if ((this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) |
                                                    (this.returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                                {
                                                    this.error_code = ErrorCode.SUCCESS;
                                                }
                                                else
                                                {
                                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                                }
                                                break;

                                            case 2:
                                                this.error_code = ErrorCode.TIMEOUT;
                                                break;

                                            case 3:
                                                this.error_code = ErrorCode.DISCONNECT;
                                                break;

                                            default:
                                                this.error_code = ErrorCode.NOT_RESPONSE;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the address step returned a code outside
                                        // the accepted three.
                                        this.error_code = ErrorCode.GET_ERRORCODE;
                                    }
                                    break;

                                case 2:
                                    this.error_code = ErrorCode.TIMEOUT;
                                    break;

                                case 3:
                                    this.error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:
                                    this.error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // When setSE1 fails, no reply is awaited, and the timer is stopped if
                            // it is still running.
                            if (this.timeout_timer.Enabled)
                            {
                                this.timeout_timer.Stop();
                            }
                            this.error_code = ErrorCode.NOT_SETCOMMAND;
                        }
                        // SUCCESS is the only code that ends this retry loop early and sets DO.
                        if (this.error_code == ErrorCode.SUCCESS)
                        {
                            trial = this.TRIALNUM;
                            this.process_type = ProcessType.DO;
                        }
                        else if (this.error_code == ErrorCode.GET_ERRORCODE)
                        {
                            if (trial == (this.TRIALNUM - 1))
                            {
                                this.process_type = ProcessType.TOP;
                                return false;
                            }
                        }
                        else if (this.error_code == ErrorCode.TIMEOUT)
                        {
                            // TIMEOUT follows the same rule: retry until the last trial, then TOP
                            // and false.
                            if (trial == (this.TRIALNUM - 1))
                            {
                                this.process_type = ProcessType.TOP;
                                return false;
                            }
                        }
                        else if (this.error_code == ErrorCode.DISCONNECT)
                        {
                            // A disconnect triggers up to CONNECT_TRIALNUM reconnection attempts
                            // in COMPATIBLE mode, 250 ms apart, stopping at the first that leaves
                            // okNetWork true. The failed trial still counts, so the next trial
                            // resends the address.
                            for (int trial2 = 0; trial2 < this.CONNECT_TRIALNUM; trial2++)
                            {
                                this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(250);
                                if (this.okNetWork)
                                {
                                    break;
                                }
                            }
                            // If no attempt reconnected, RE_BOOT is set and the whole import
                            // stops.
                            if (!this.okNetWork)
                            {
                                this.process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else if (this.error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // For NOT_RESPONSE the link is shut down first and then rebuilt the
                            // same way as for a disconnect.
                            this.shutDownNetwork();
                            System.Threading.Thread.Sleep(250);
                            for (int trial3 = 0; trial3 < this.CONNECT_TRIALNUM; trial3++)
                            {
                                this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                System.Threading.Thread.Sleep(250);
                                if (this.okNetWork)
                                {
                                    break;
                                }
                            }
                            if (!this.okNetWork)
                            {
                                this.process_type = ProcessType.RE_BOOT;
                                return false;
                            }
                        }
                        else
                        {
                            // The remaining codes end the method with no retry: NULL gives CLOSE,
                            // NOT_SETCOMMAND gives TOP, and any other code gives CLOSE.
                            if (this.error_code == ErrorCode.NULL)
                            {
                                this.process_type = ProcessType.CLOSE;
                                return false;
                            }
                            if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                            {
                                this.process_type = ProcessType.TOP;
                                return false;
                            }
                            this.process_type = ProcessType.CLOSE;
                            return false;
                        }
                    }
                    // The read-back phase runs only after the write loop finished without
                    // returning, and it targets the same final address.
                    if (check)  //if check writing
                    {
                        rcv_status = -1;
                        for (int trial = 0; trial < this.TRIALNUM; trial++)
                        {
                            this.timeout_timer.Start();
                            System.Threading.Thread.Sleep(50);
                            // getSE1 requests the bytes stored at address; once the wait ends, the
                            // code reads the reply from rcvData and rcvLength.
                            if (this.getSE1(address))
                            {
                                do
                                {
                                    System.Threading.Thread.Sleep(SN_NUM);
                                } while (rcv_flag);
                                if (this.timeout_timer.Enabled)
                                {
                                    this.timeout_timer.Stop();
                                }
                                System.Threading.Thread.Sleep(300);
                                // In read-back, status 0 is the good case, and 1 through 3 map as
                                // in the write loop.
                                switch (rcv_status)
                                {
                                    case 0:
                                        {
                                            // The received bytes are copied out first, so the
                                            // comparison works on a snapshot of rcvLength bytes.
                                            byte[] localdata = new byte[this.rcvLength];
                                            for (int j = 0; j < this.rcvLength; j++)
                                            {
                                                localdata[j] = this.rcvData[j];
                                            }
                                            // Only a reply of exactly 256 bytes is compared. Any
                                            // other length leaves data_ok unchanged, while the
                                            // step still counts as SUCCESS.
                                            if (this.rcvLength == 256)
                                            {
                                                for (int k = 0; k < 256; k++)  
                                                {
                                                    // The test carries data_ok forward, so one mismatch
                                                    // keeps it false for every later byte. Example: a
                                                    // mismatch at byte 10 sets it false, and bytes 11 to
                                                    // 255 cannot set it back even if they match.
                                                    if ((localdata[k] == data[k]) & (data_ok))
                                                    {
                                                        data_ok = true;
                                                    }
                                                    else
                                                    {
                                                        data_ok = false;
                                                    }
                                                }
                                            }
                                            // SUCCESS here only means the read completed; whether
                                            // the bytes matched is carried separately in data_ok.
                                            this.error_code = ErrorCode.SUCCESS;
                                            break;
                                        }
                                    case 1:
                                        // Any returned error code on read-back maps to
                                        // GET_ERRORCODE, without checking which code it was.
                                        this.error_code = ErrorCode.GET_ERRORCODE;
                                        break;

                                    case 2:
                                        this.error_code = ErrorCode.TIMEOUT;
                                        break;

                                    case 3:
                                        this.error_code = ErrorCode.DISCONNECT;
                                        break;

                                    default:
                                        this.error_code = ErrorCode.NOT_RESPONSE;
                                        break;
                                }
                            }
                            else
                            {
                                if (this.timeout_timer.Enabled)
                                {
                                    this.timeout_timer.Stop();
                                }
                                this.error_code = ErrorCode.NOT_SETCOMMAND;
                            }
                            // A completed read sets DO and ends the trials early, as in the write
                            // loop.
                            if (this.error_code == ErrorCode.SUCCESS)
                            {
                                trial = this.TRIALNUM;
                                this.process_type = ProcessType.DO;
                            }
                            else if ((this.error_code != ErrorCode.GET_ERRORCODE) && (this.error_code != ErrorCode.TIMEOUT))
                            {
                                // Disconnects and non-responses are recovered the same way as in
                                // the write loop, with RE_BOOT when reconnection fails.
                                if (this.error_code == ErrorCode.DISCONNECT)
                                {
                                    for (int trial2 = 0; trial2 < this.CONNECT_TRIALNUM; trial2++)
                                    {
                                        this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                        System.Threading.Thread.Sleep(250);
                                        if (this.okNetWork)
                                        {
                                            break;
                                        }
                                    }
                                    if (!this.okNetWork)
                                    {
                                        this.process_type = ProcessType.RE_BOOT;
                                        return false;
                                    }
                                }
                                else if (this.error_code == ErrorCode.NOT_RESPONSE)
                                {
                                    this.shutDownNetwork();
                                    System.Threading.Thread.Sleep(250);
                                    for (int trial3 = 0; trial3 < this.CONNECT_TRIALNUM; trial3++)
                                    {
                                        this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                        System.Threading.Thread.Sleep(250);
                                        if (this.okNetWork)
                                        {
                                            break;
                                        }
                                    }
                                    if (!this.okNetWork)
                                    {
                                        this.process_type = ProcessType.RE_BOOT;
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Other read-back failures end the method as in the write
                                    // loop: CLOSE for NULL or unknown codes, TOP for
                                    // NOT_SETCOMMAND.
                                    if (this.error_code == ErrorCode.NULL)
                                    {
                                        this.process_type = ProcessType.CLOSE;
                                        return false;
                                    }
                                    if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                                    {
                                        this.process_type = ProcessType.TOP;
                                        return false;
                                    }
                                    this.process_type = ProcessType.CLOSE;
                                    return false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without check no comparison is made, so data_ok is forced true and the
                        // first pass ends the outer loop.
                        data_ok = true;
                    }
                    // A false data_ok starts another pass, which resends the address, the same
                    // data and another read-back; after three passes the loop ends.
                    if (data_ok)   //if correct data
                    {
                        break;
                    }
                }
                // A false result here follows three passes that never left data_ok true. In that
                // case error_code and process_type may still read SUCCESS and DO from the last
                // step.
                return data_ok;

            }
        }

        /// <summary>
        /// Runs the full write and optional read-back for ZEUS_Z1, NX9, NX7 and NX5 projectors.
        /// importEachP1ToSPIROM calls it for those types, and calling it directly skips the type
        /// check. The address table, byte packing and retry rules are the same as in
        /// importEachP1ToSPIROM's inline path, so the two bodies must be edited together to keep
        /// all projector types in step.
        /// </summary>
        public bool importEachP1ToSPIROM_ZEUS(int color, ushort offset, bool check, byte num)
        {

            ushort address;
            ushort address_G;
            ushort address_B;
            Byte[] data = new Byte[256];
            int DATA_SIZE = 256;
            // num 0 returns false without changing error_code or process_type.
            if (num == 0)
            {
                return false;
            }
            // num 1 to 16 picks a block; for example, num 16 selects case 15 with bases 0x3270,
            // 0x3290 and 0x32B0. Larger values reach default.
            switch (num-1)
            {
                case 0:
                    address = 0x2CD0;
                    address_G = 0x2CF0;
                    address_B = 0x2D10;
                    break;
                case 1:
                    address = 0x2D30;
                    address_G = 0x2D50;
                    address_B = 0x2D70;
                    break;
                case 2:
                    address = 0x2D90;
                    address_G = 0x2DB0;
                    address_B = 0x2DD0;
                    break;
                case 3:
                    address = 0x2DF0;
                    address_G = 0x2E10;
                    address_B = 0x2E30;
                    break;
                case 4:
                    address = 0x2E50;
                    address_G = 0x2E70;
                    address_B = 0x2E90;
                    break;
                case 5:
                    address = 0x2EB0;
                    address_G = 0x2ED0;
                    address_B = 0x2EF0;
                    break;
                case 6:
                    address = 0x2F10;
                    address_G = 0x2F30;
                    address_B = 0x2F50;
                    break;
                case 7:
                    address = 0x2F70;
                    address_G = 0x2F90;
                    address_B = 0x2FB0;
                    break;
                case 8:
                    address = 0x2FD0;
                    address_G = 0x2FF0;
                    address_B = 0x3010;
                    break;
                case 9:
                    address = 0x3030;
                    address_G = 0x3050;
                    address_B = 0x3070;
                    break;
                case 10:
                    address = 0x3090;
                    address_G = 0x30B0;
                    address_B = 0x30D0;
                    break;
                case 11:
                    address = 0x30F0;
                    address_G = 0x3110;
                    address_B = 0x3130;
                    break;
                case 12:
                    address = 0x3150;
                    address_G = 0x3170;
                    address_B = 0x3190;
                    break;
                case 13:
                    address = 0x31B0;
                    address_G = 0x31D0;
                    address_B = 0x31F0;
                    break;
                case 14:
                    address = 0x3210;
                    address_G = 0x3230;
                    address_B = 0x3250;
                    break;
                case 15:
                    address = 0x3270;
                    address_G = 0x3290;
                    address_B = 0x32B0;
                    break;
                default:
                    address = 0;
                    address_G = 0;
                    address_B = 0;
                    break;
            }
            // A zero base means num was above 16, so NOT_SETCOMMAND is recorded before returning
            // false.
            if (((address == 0) | (address_G == 0)) | (address_B == 0))
            {
                this.error_code = ErrorCode.NOT_SETCOMMAND;
                return false;
            }
            // Packs 128 words starting at word offset*128, high byte first. Example: offset 0 and
            // color 0 put p1Red[0] into bytes 0 and 1, and p1Red[127] into bytes 254 and 255.
            for (int i = 0; i < DATA_SIZE; i++)
            {
                ushort dat;
                switch (color)
                {
                    case 0:
                        dat = this.p1Red[((offset * 256) + i) / 2];
                        break;

                    case 1:
                        dat = this.p1Green[((offset * 256) + i) / 2];
                        break;

                    case 2:
                        dat = this.p1Blue[((offset * 256) + i) / 2];
                        break;

                    default:
                        dat = 0;
                        break;
                }
                if (i % 2 == 0)
                {
                    data[i] = (byte)((dat & 0xFF00) >> 8);
                }
                else
                {
                    data[i] = (byte)(dat & 0xFF);
                }
            }
            // Adds offset to the chosen color's base, and an unknown color leaves address 0.
            // Example: num 1, color 2, offset 5 gives 0x2D10 + 5 = 0x2D15.
            switch (color)
            {
                case 0:
                    address += offset;
                    break;

                case 1:
                    address = (ushort)(address_G + offset);
                    break;

                case 2:
                    address = (ushort)(address_B + offset);
                    break;

                default:
                    address = 0;
                    break;
            }

            // Starts true. With check, only the byte comparison can clear it; without check, it is
            // forced true at the end of the pass.
            bool data_ok = true;
            // At most three passes of write then optional verify; each later pass resends the same
            // bytes to the same address.
            for (int i = 0; i < 3; i++)  //repeat until normal data comparing
            {
                // Set to -1 before the first trial of each pass; a -1 still present after a wait
                // falls to NOT_RESPONSE.
                rcv_status = -1;
                for (int trial = 0; trial < this.TRIALNUM; trial++)
                {
                    this.timeout_timer.Start();
                    System.Threading.Thread.Sleep(50);
                    // Address step: the command must be sent and answered with status 1 plus an
                    // accepted return code before the data goes out.
                    if (this.setSE1(address))
                    {
                        do
                        {
                            System.Threading.Thread.Sleep(SN_NUM);
                        } while (rcv_flag);
                        if (this.timeout_timer.Enabled)
                        {
                            this.timeout_timer.Stop();
                        }
                        System.Threading.Thread.Sleep(300);
                        // Same status mapping as the inline path: 0 is NULL here, 2 is TIMEOUT, 3
                        // is DISCONNECT and anything else is NOT_RESPONSE.
                        switch (rcv_status)
                        {
                            case 0:
                                this.error_code = ErrorCode.NULL;
                                break;

                            case 1:
                                // E_EXE_PROTECT, PARAM_VAL or NORMAL let the data step proceed;
                                // other codes become GET_ERRORCODE.
                                if (((this.returnCode.CompareTo(CmdProc.ErrorParam.E_EXE_PROTECT) == 0) | 
                                     (this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0)) ||
                                      (this.returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                {
                                    this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL);
                                    this.timeout_timer.Start();
                                    System.Threading.Thread.Sleep(50);
                                    // Sends the packed buffer; success is read from rcv_status and
                                    // returnCode after the wait.
                                    this.setData(data, DATA_SIZE);
                                    do
                                    {
                                        System.Threading.Thread.Sleep(SN_NUM);
                                    } while (rcv_flag);
                                    if (this.timeout_timer.Enabled)
                                    {
                                        this.timeout_timer.Stop();
                                    }
                                    switch (rcv_status)
                                    {
                                        case 0:
                                            this.error_code = ErrorCode.NULL;
                                            break;

                                        case 1:
                                            // For the data reply, only PARAM_VAL or NORMAL mean
                                            // SUCCESS.
                                            if ((this.returnCode.CompareTo(CmdProc.ErrorParam.PARAM_VAL) == 0) |
                                                (this.returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0))
                                            {
                                                this.error_code = ErrorCode.SUCCESS;
                                            }
                                            else
                                            {
                                                this.error_code = ErrorCode.GET_ERRORCODE;
                                            }
                                            break;

                                        case 2:
                                            this.error_code = ErrorCode.TIMEOUT;
                                            break;

                                        case 3:
                                            this.error_code = ErrorCode.DISCONNECT;
                                            break;

                                        default:
                                            this.error_code = ErrorCode.NOT_RESPONSE;
                                            break;
                                    }
                                }
                                else
                                {
                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                }
                                break;

                            case 2:
                                this.error_code = ErrorCode.TIMEOUT;
                                break;

                            case 3:
                                this.error_code = ErrorCode.DISCONNECT;
                                break;

                            default:
                                this.error_code = ErrorCode.NOT_RESPONSE;
                                break;
                        }
                    }
                    else
                    {
                        if (this.timeout_timer.Enabled)
                        {
                            this.timeout_timer.Stop();
                        }
                        // setSE1 refused: NOT_SETCOMMAND, which the checks below turn into TOP and
                        // a false return.
                        this.error_code = ErrorCode.NOT_SETCOMMAND;
                    }
                    // SUCCESS sets DO and pushes trial to TRIALNUM, so the for loop exits after
                    // this iteration.
                    if (this.error_code == ErrorCode.SUCCESS)
                    {
                        trial = this.TRIALNUM;
                        this.process_type = ProcessType.DO;
                    }
                    else if (this.error_code == ErrorCode.GET_ERRORCODE)
                    {
                        // Retryable codes return only on the last trial, and then with TOP.
                        if (trial == (this.TRIALNUM - 1))
                        {
                            this.process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (this.error_code == ErrorCode.TIMEOUT)
                    {
                        if (trial == (this.TRIALNUM - 1))
                        {
                            this.process_type = ProcessType.TOP;
                            return false;
                        }
                    }
                    else if (this.error_code == ErrorCode.DISCONNECT)
                    {
                        // Reconnects up to CONNECT_TRIALNUM times. The trial that hit the
                        // disconnect is used up, and the next one resends the address.
                        for (int trial2 = 0; trial2 < this.CONNECT_TRIALNUM; trial2++)
                        {
                            this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(250);
                            if (this.okNetWork)
                            {
                                break;
                            }
                        }
                        if (!this.okNetWork)
                        {
                            this.process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else if (this.error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // Unlike the disconnect branch, the network is shut down before
                        // reconnecting.
                        this.shutDownNetwork();
                        System.Threading.Thread.Sleep(250);
                        for (int trial3 = 0; trial3 < this.CONNECT_TRIALNUM; trial3++)
                        {
                            this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(250);
                            if (this.okNetWork)
                            {
                                break;
                            }
                        }
                        if (!this.okNetWork)
                        {
                            this.process_type = ProcessType.RE_BOOT;
                            return false;
                        }
                    }
                    else
                    {
                        // NULL, NOT_SETCOMMAND and any unhandled code all return false at once,
                        // with CLOSE, TOP and CLOSE respectively.
                        if (this.error_code == ErrorCode.NULL)
                        {
                            this.process_type = ProcessType.CLOSE;
                            return false;
                        }
                        if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                        {
                            this.process_type = ProcessType.TOP;
                            return false;
                        }
                        this.process_type = ProcessType.CLOSE;
                        return false;
                    }
                }
                // Verification reads the same address back with getSE1 and compares the bytes to
                // the buffer just sent.
                if (check)  //if check writing
                {
                    rcv_status = -1;
                    for (int trial = 0; trial < this.TRIALNUM; trial++)
                    {
                        this.timeout_timer.Start();
                        System.Threading.Thread.Sleep(50);
                        if (this.getSE1(address))
                        {
                            do
                            {
                                System.Threading.Thread.Sleep(SN_NUM);
                            } while (rcv_flag);
                            if (this.timeout_timer.Enabled)
                            {
                                this.timeout_timer.Stop();
                            }
                            System.Threading.Thread.Sleep(300);
                            switch (rcv_status)
                            {
                                case 0:
                                    {
                                        // Copies rcvLength bytes from rcvData before comparing.
                                        byte[] localdata = new byte[this.rcvLength];
                                        for (int j = 0; j < this.rcvLength; j++)
                                        {
                                            localdata[j] = this.rcvData[j];
                                        }
                                        // A reply whose length is not 256 is not compared, so
                                        // data_ok keeps its earlier value.
                                        if (this.rcvLength == 256)
                                        {
                                            for (int k = 0; k < 256; k++)  
                                            {
                                                // Equality is combined with the running data_ok, so
                                                // once a byte differs, data_ok stays false for the
                                                // rest of the comparison.
                                                if ((localdata[k] == data[k]) & (data_ok))
                                                {
                                                    data_ok = true;
                                                }
                                                else
                                                {
                                                    data_ok = false;
                                                }
                                            }
                                        }
                                        // The read itself succeeded; the match result lives only
                                        // in data_ok.
                                        this.error_code = ErrorCode.SUCCESS;
                                        break;
                                    }
                                case 1:
                                    // Any returned error code on read-back is treated as
                                    // GET_ERRORCODE.
                                    this.error_code = ErrorCode.GET_ERRORCODE;
                                    break;

                                case 2:
                                    this.error_code = ErrorCode.TIMEOUT;
                                    break;

                                case 3:
                                    this.error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:
                                    this.error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            if (this.timeout_timer.Enabled)
                            {
                                this.timeout_timer.Stop();
                            }
                            this.error_code = ErrorCode.NOT_SETCOMMAND;
                        }
                        if (this.error_code == ErrorCode.SUCCESS)
                        {
                            trial = this.TRIALNUM;
                            this.process_type = ProcessType.DO;
                        }
                        else if ((this.error_code != ErrorCode.GET_ERRORCODE) && (this.error_code != ErrorCode.TIMEOUT))
                        {
                            if (this.error_code == ErrorCode.DISCONNECT)
                            {
                                for (int trial2 = 0; trial2 < this.CONNECT_TRIALNUM; trial2++)
                                {
                                    this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                    System.Threading.Thread.Sleep(250);
                                    if (this.okNetWork)
                                    {
                                        break;
                                    }
                                }
                                if (!this.okNetWork)
                                {
                                    this.process_type = ProcessType.RE_BOOT;
                                    return false;
                                }
                            }
                            else if (this.error_code == ErrorCode.NOT_RESPONSE)
                            {
                                this.shutDownNetwork();
                                System.Threading.Thread.Sleep(250);
                                for (int trial3 = 0; trial3 < this.CONNECT_TRIALNUM; trial3++)
                                {
                                    this.initNetwork(CmdProc.CommandMode.COMPATIBLE);
                                    System.Threading.Thread.Sleep(250);
                                    if (this.okNetWork)
                                    {
                                        break;
                                    }
                                }
                                if (!this.okNetWork)
                                {
                                    this.process_type = ProcessType.RE_BOOT;
                                    return false;
                                }
                            }
                            else
                            {
                                if (this.error_code == ErrorCode.NULL)
                                {
                                    this.process_type = ProcessType.CLOSE;
                                    return false;
                                }
                                if (this.error_code == ErrorCode.NOT_SETCOMMAND)
                                {
                                    this.process_type = ProcessType.TOP;
                                    return false;
                                }
                                this.process_type = ProcessType.CLOSE;
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // No read-back was requested, so the pass is treated as matched.
                    data_ok = true;
                }
                // Stops after a matched pass; otherwise it writes again, up to three passes.
                if (data_ok)   //if correct data
                {
                    break;
                }
            }
            // true means the slice was written and, with check, compared equal. A false result
            // after three unmatched passes may still leave error_code at SUCCESS.
            return data_ok;
        }

        #endregion

    }
    #endregion
}
