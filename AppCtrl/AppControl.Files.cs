/*
 * Moves file headers to and from fixed byte offsets and wraps the FileIO loaders and savers that
 * read or write this class's curve, picture, gamma and calibration fields. It also drives the
 * device over LAN. Each command builder fills the shared ctrlCmd, sends it through lanController
 * and raises rcv_flag. A caller such as getModelName_Comp then sleeps until the receive, error,
 * timeout or disconnect handler, or offRcvFlag, clears that flag, and maps the rcv_status left
 * behind to an ErrorCode and a retry, reconnect or process_type change. Builders send only when
 * lanController is already in their command mode, which setCompatible and setCEDIA switch.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Timers;

// C#用 ネットワークライブラリ
using Network_Library;
// 共通用 ライブラリ
using System.Threading;
using FileIO_Library;
// AppSettingファイル処理用 ライブラリ
using AppSetingInfoFile;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Writes the color-profile header into the caller's existing buffer; ref is not used to
        /// replace it. Layout: year 0-1, month 2-3, day 4-5, author 6-35, model 36-49, profile
        /// 50-59, major 80-81, minor 82-83, filter 84, description 85-126. So the buffer needs at
        /// least 127 bytes, or Array.Copy throws. Bytes 60 to 79 are never written and keep
        /// whatever the buffer held.
        /// </summary>
        public void changeHeaderToBytes(h_ColorProf h_cp, ref byte[] file_header)
        {
            Array.Copy(h_cp.year, 0, file_header, 0, 2);
            Array.Copy(h_cp.month, 0, file_header, 2, 2);
            Array.Copy(h_cp.day, 0, file_header, 4, 2);
            Array.Copy(h_cp.author, 0, file_header, 6, 30);
            Array.Copy(h_cp.model_name, 0, file_header, 36, 14);
            Array.Copy(h_cp.profile_name, 0, file_header, 50, 10);
            // Offset jumps from 60 to 80 here, so this copy and the ones after it must keep these
            // exact offsets to match changeBytesToHeader.
            Array.Copy(h_cp.major_ver, 0, file_header, 80, 2);
            Array.Copy(h_cp.minor_ver, 0, file_header, 82, 2);
            Array.Copy(h_cp.filter_type, 0, file_header, 84, 1);
            Array.Copy(h_cp.description, 0, file_header, 85, 42);
        }
        /// <summary>
        /// The exact mirror of the writer above with the same offsets. Every field array of h_cp
        /// must already be allocated at least as long as its slice. The bytes land in those arrays,
        /// so the caller sees them even though h_cp itself is passed by value.
        /// </summary>
        public void changeBytesToHeader(byte[] file_header, h_ColorProf h_cp)
        {
            Array.Copy(file_header, 0, h_cp.year, 0, 2);
            Array.Copy(file_header, 2, h_cp.month, 0, 2);
            Array.Copy(file_header, 4, h_cp.day, 0, 2);
            Array.Copy(file_header, 6, h_cp.author, 0, 30);
            Array.Copy(file_header, 36, h_cp.model_name, 0, 14);
            Array.Copy(file_header, 50, h_cp.profile_name, 0, 10);
            Array.Copy(file_header, 80, h_cp.major_ver, 0, 2);
            Array.Copy(file_header, 82, h_cp.minor_ver, 0, 2);
            Array.Copy(file_header, 84, h_cp.filter_type, 0, 1);
            Array.Copy(file_header, 85, h_cp.description, 0, 42);

        }

        /// <summary>
        /// Calibration-log header: year, month and day as above, model 6-19, serial 20-27, one byte
        /// each for the two banks at 28 and 29, then gamma_step and color_level. The buffer must
        /// cover offset 31 as well as AUTHOR_LENGTH.
        /// </summary>
        public void changeHeaderToBytes(h_CalibLog h_cl, ref byte[] file_header)
        {
            Array.Copy(h_cl.year, 0, file_header, 0, 2);
            Array.Copy(h_cl.month, 0, file_header, 2, 2);
            Array.Copy(h_cl.day, 0, file_header, 4, 2);
            Array.Copy(h_cl.model_name, 0, file_header, 6, 14);
            Array.Copy(h_cl.serial_num, 0, file_header, 20, 8);
            Array.Copy(h_cl.m2_bank, 0, file_header, 28, 1);
            Array.Copy(h_cl.p1_bank, 0, file_header, 29, 1);
            // gamma_step goes to offset AUTHOR_LENGTH, not a literal. The reader below uses the
            // same constant, so both sides stay paired if it changes.
            Array.Copy(h_cl.gamma_step, 0, file_header, AUTHOR_LENGTH, 1);
            Array.Copy(h_cl.color_level, 0, file_header, 31, 1);
        }
        /// <summary>
        /// Reverse of the log writer. Destination arrays in h_cl must be preallocated, and any
        /// bytes past each copied slice are left untouched.
        /// </summary>
        public void changeBytesToHeader(byte[] file_header, h_CalibLog h_cl)
        {
            Array.Copy(file_header, 0, h_cl.year, 0, 2);
            Array.Copy(file_header, 2, h_cl.month, 0, 2);
            Array.Copy(file_header, 4, h_cl.day, 0, 2);
            Array.Copy(file_header, 6, h_cl.model_name, 0, 14);
            Array.Copy(file_header, 20, h_cl.serial_num, 0, 8);
            Array.Copy(file_header, 28, h_cl.m2_bank, 0, 1);
            Array.Copy(file_header, 29, h_cl.p1_bank, 0, 1);
            Array.Copy(file_header, AUTHOR_LENGTH, h_cl.gamma_step, 0, 1);
            Array.Copy(file_header, 31, h_cl.color_level, 0, 1);
        }

        /// <summary>
        /// Calibration-data header shares the log's first 30 bytes of layout. It then stores a
        /// 4-byte m2_bank_flag at offset AUTHOR_LENGTH, so the buffer must reach AUTHOR_LENGTH+4.
        /// </summary>
        public void changeHeaderToBytes(h_CalibData h_cd, ref byte[] file_header)
        {
            Array.Copy(h_cd.year, 0, file_header, 0, 2);
            Array.Copy(h_cd.month, 0, file_header, 2, 2);
            Array.Copy(h_cd.day, 0, file_header, 4, 2);
            Array.Copy(h_cd.model_name, 0, file_header, 6, 14);
            Array.Copy(h_cd.serial_num, 0, file_header, 20, 8);
            Array.Copy(h_cd.m2_bank, 0, file_header, 28, 1);
            Array.Copy(h_cd.p1_bank, 0, file_header, 29, 1);
            Array.Copy(h_cd.m2_bank_flag, 0, file_header, AUTHOR_LENGTH, 4);
        }
        /// <summary>
        /// Mirror of the data-header writer. m2_bank is read back here, and saveCalibData later
        /// branches on its first byte.
        /// </summary>
        public void changeBytesToHeader(byte[] file_header, h_CalibData h_cd)
        {
            Array.Copy(file_header, 0, h_cd.year, 0, 2);
            Array.Copy(file_header, 2, h_cd.month, 0, 2);
            Array.Copy(file_header, 4, h_cd.day, 0, 2);
            Array.Copy(file_header, 6, h_cd.model_name, 0, 14);
            Array.Copy(file_header, 20, h_cd.serial_num, 0, 8);
            Array.Copy(file_header, 28, h_cd.m2_bank, 0, 1);
            Array.Copy(file_header, 29, h_cd.p1_bank, 0, 1);
            Array.Copy(file_header, AUTHOR_LENGTH, h_cd.m2_bank_flag, 0, 4);
        }

        /// <summary>
        /// Saves the header bytes together with the six curve arrays held in the l2pro and l2ip
        /// fields. The result is whatever FileIO reports.
        /// </summary>
        public bool saveColorProfile(string path, byte[] header)
        {
            return FileIO.SaveColorProfileData(path, header, l2proRed, l2proGreen, l2proBlue, l2ipRed, l2ipGreen, l2ipBlue);
        }

        /// <summary>
        /// Loads header and curves by ref, so on return the l2pro and l2ip fields and header may
        /// refer to arrays supplied by the loader.
        /// </summary>
        public bool openColorProfile(string path, ref byte[] header)
        {
            return FileIO.OpenColorProfileData(path, ref header, ref l2proRed, ref l2proGreen, ref l2proBlue, ref l2ipRed, ref l2ipGreen, ref l2ipBlue);
        }

        /// <summary>
        /// The file format is chosen by the connected device type. X75 uses the MK5 writer, and
        /// every other PJ_Type uses MK6.
        /// </summary>
        public bool savePictureData(string path)
        {
            bool result;

            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
            {
                result = FileIO.SavePictureAdjustData_MK5(path, jpd_param);
            }
            else
            {
                result = FileIO.SavePictureAdjustData_MK6(path, jpd_param);
            }

            return result;
        }

        /// <summary>
        /// Clears jpd_param before loading, so any field the loader leaves unset reads as null
        /// rather than a previous file's value. The same PJ_Type test as savePictureData picks the
        /// matching reader.
        /// </summary>
        public bool openPictureData(string path)
        {
            initJPDParam();
            bool result;

            if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
            {
                result = FileIO.OpenPictureAdjustData_MK5(path, ref jpd_param);
            }
            else
            {
                result = FileIO.OpenPictureAdjustData_MK6(path, ref jpd_param);
            }

            return result;
        }

        /// <summary>
        /// Builds a local struct from the caller's arrays instead of using jgd_param, so saving
        /// does not change the loaded gamma state. The arrays themselves are shared, not copied.
        /// </summary>
        public bool saveGammaData(string path, ref ushort[] red, ref ushort[] green, ref ushort[] blue)
        {
            FileIO.st_jgd_parame jgdParam;
            jgdParam.red = red;
            jgdParam.green = green;
            jgdParam.blue = blue;
            return FileIO.SaveGammaData(path, ref jgdParam);
        }

        /// <summary>
        /// jgd_param is reset first for the same reason as in openPictureData, then filled by
        /// reference from the file.
        /// </summary>
        public bool openGammaData(string path)
        {
            initJGDParam();
            return FileIO.OpenGammaData(path, ref jgd_param);
        }

        /// <summary>
        /// The log pairs the header with six measurement arrays from the measureVal fields; no
        /// conversion happens here.
        /// </summary>
        public bool saveCalibLog(string path, byte[] header)
        {
            return FileIO.SaveCaribLog(path, header, measureVal_GR, measureVal_GG, measureVal_GB, measureVal_CX, measureVal_CY, measureVal_CZ);
        }

        /// <summary>
        /// The first byte of m2_bank in the main controller's calibration-data header decides which
        /// M2 set is written. When it equals HEADER_LENGTH, dataM2_result is saved; otherwise the
        /// working dataM2 is saved.
        /// </summary>
        public bool saveCalibData(string path, byte[] header)
        {
            bool result;
            if (Program.mainCtrl.h_calibData.m2_bank[0] == HEADER_LENGTH)
            {
                result = FileIO.SaveCaribData(path, header, p1Red, p1Green, p1Blue, dataM2_result);
            }
            else
            {
                result = FileIO.SaveCaribData(path, header, p1Red, p1Green, p1Blue, dataM2);
            }
            return result;
        }

        /// <summary>
        /// Writes the same format as saveCalibData but always uses the dataM2_init set, so the
        /// initial values are stored apart from the adjusted ones.
        /// </summary>
        public bool saveInitCalibData(string path, byte[] header)
        {
            return FileIO.SaveCaribData(path, header, p1Red, p1Green, p1Blue, dataM2_init);
        }


        /// <summary>
        /// The file's M2 values are loaded into dataM2_result, and the first 9 are then mirrored
        /// into dataM2. Both arrays therefore need at least 9 elements. The copy runs even when the
        /// open returned false, using whatever dataM2_result then holds.
        /// </summary>
        public bool openCalibData(string path, ref byte[] header)
        {
            bool result = FileIO.OpenCaribData(path, ref header, ref p1Red, ref p1Green, ref p1Blue, ref dataM2_result);
            for (int i = 0; i < 9; i++)
            {
                dataM2[i] = dataM2_result[i];
            }
            
            return result;
        }

        /// <summary>
        /// Counterpart of saveInitCalibData: it fills dataM2_init and leaves dataM2 and
        /// dataM2_result alone.
        /// </summary>
        public bool openInitCalibData(string path, ref byte[] header)
        {
            return FileIO.OpenCaribData(path, ref header, ref p1Red, ref p1Green, ref p1Blue, ref dataM2_init);
        }

        /// <summary>
        /// Nulls every picture-adjust field, so a later load starts from an empty record. Call it
        /// before any open that should not mix in old values.
        /// </summary>
        public void initJPDParam()
        {
            jpd_param.pmpm = null;
            jpd_param.pman = null;
            jpd_param.pmdi = null;
            jpd_param.pmpr = null;
            jpd_param.pmcl = null;
            jpd_param.pmcc = null;
            jpd_param.pmgr = null;
            jpd_param.pmgg = null;
            jpd_param.pmgb = null;
            jpd_param.pmor = null;
            jpd_param.pmog = null;
            jpd_param.pmob = null;
            jpd_param.pmgt = null;
            jpd_param.pmfw = null;
            jpd_param.pmfr = null;
            jpd_param.pmfg = null;
            jpd_param.pmfb = null;
            jpd_param.pmcn = null;
            jpd_param.pmbr = null;
            jpd_param.pmco = null;
            jpd_param.pmti = null;
            jpd_param.pmrn = null;
            jpd_param.pmmn = null;
            jpd_param.pmbn = null;
            jpd_param.pmgc = null;
            jpd_param.pmgf = null;
            jpd_param.pmdr = null;
            jpd_param.pmdg = null;
            jpd_param.pmdb = null;
            jpd_param.pmrw = null;
            jpd_param.pmrr = null;
            jpd_param.pmrg = null;
            jpd_param.pmrb = null;
            jpd_param.pmkw = null;
            jpd_param.pmkr = null;
            jpd_param.pmkg = null;
            jpd_param.pmkb = null;
            jpd_param.pmcb = null;
            jpd_param.pmar = null;
            jpd_param.pmao = null;
            jpd_param.pmay = null;
            jpd_param.pmag = null;
            jpd_param.pmac = null;
            jpd_param.pmab = null;
            jpd_param.pmam = null;
            jpd_param.pmhr = null;
            jpd_param.pmho = null;
            jpd_param.pmhy = null;
            jpd_param.pmhg = null;
            jpd_param.pmhc = null;
            jpd_param.pmhb = null;
            jpd_param.pmhm = null;
            jpd_param.pmsr = null;
            jpd_param.pmso = null;
            jpd_param.pmsy = null;
            jpd_param.pmsg = null;
            jpd_param.pmsc = null;
            jpd_param.pmsb = null;
            jpd_param.pmsm = null;
            jpd_param.pmlr = null;
            jpd_param.pmlo = null;
            jpd_param.pmly = null;
            jpd_param.pmlg = null;
            jpd_param.pmlc = null;
            jpd_param.pmlb = null;
            jpd_param.pmlm = null;
            jpd_param.pmcm = null;
            jpd_param.pmcd = null;
            jpd_param.pmla = null;
            jpd_param.pmlp = null;
            jpd_param.pmma = null;
            jpd_param.pmus = null;
            jpd_param.pmrp = null;
            jpd_param.pmen = null;
            jpd_param.pmdy = null;
            jpd_param.pmst = null;
            jpd_param.pmme = null;
            jpd_param.pmgm = null;
            jpd_param.pmll = null;
            jpd_param.pmtm = null;
            jpd_param.pmtl = null;
        }

        /// <summary>
        /// Clears the three gamma channel arrays so openGammaData starts from an empty record.
        /// </summary>
        public void initJGDParam()
        {
            jgd_param.red = null;
            jgd_param.blue = null;
            jgd_param.green = null;
        }

        // Compatibleから名前を取得
        public void getModelName_Comp()
        {
            // -1 matches no case in the switch below. If the wait ends through the timer before
            // any handler writes a status, the result falls to NOT_RESPONSE.
            rcv_status = -1;
            // トライアル
            for (int k = 0; k < TRIALNUM; k++)
            {
                // The timer is started before the send, so its period bounds the sleep, the send
                // and the wait together.
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (getModelNameCommand())
                {
                    // Statusが戻ってくるまで待機
                    do
                    {
                        // Busy-waits in 10 ms steps. Any handler in this file or offRcvFlag ends
                        // it by clearing rcv_flag.
                        Thread.Sleep(10);
                    } while (rcv_flag);

                    // Stops the timeout once a reply arrived, so it cannot fire into the next
                    // trial's wait.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }

                    // Maps the raw status stored by the handlers: 0 from RecieveData, and the
                    // other values as the handlers cast them from ErrorCode.
                    switch (rcv_status)
                    {
                        case 0:
                            // get model name
                            modelName = new byte[NAME_LENGTH];
                            // A shorter reply is padded with ASCII spaces (0x20). For example, a
                            // 5-byte reply fills indexes 0-4 from rcvData and the rest with 0x20.
                            // A longer reply is cut to NAME_LENGTH bytes.
                            if (rcvLength <= NAME_LENGTH)
                            {
                                for (int i = 0; i < NAME_LENGTH; i++)
                                {
                                    if (i < rcvLength)
                                    {
                                        modelName[i] = rcvData[i];
                                    }
                                    else
                                    {
                                        modelName[i] = 0x20;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < NAME_LENGTH; i++)
                                {
                                    modelName[i] = rcvData[i];
                                }
                            }
                            // All three headers receive the same array instance, so a later change
                            // to one header's model_name bytes shows in the other two.
                            h_colorProf.model_name = modelName;
                            h_calibData.model_name = modelName;
                            h_calibLog.model_name = modelName;
                            error_code = ErrorCode.SUCCESS;
                            break;
                        case 1:
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2:
                            error_code = ErrorCode.TIMEOUT;
                            break;
                        case 3:
                            error_code = ErrorCode.DISCONNECT;
                            break;
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // The builder returned false because the link is not in COMPATIBLE mode. No
                    // reply is awaited, and the evaluation below sends the flow to TOP.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // 評価
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting k to TRIALNUM ends the for loop after this pass. Trials that only
                    // see GET_ERRORCODE or TIMEOUT run out with process_type unchanged and
                    // error_code left at the last failure.
                    k = TRIALNUM;       // ループを抜ける
                    process_type = ProcessType.DO;
                }
                else if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                {
                    // 再トライ
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // After a disconnect, up to CONNECT_TRIALNUM reconnect attempts are made. Each
                    // waits WAIT_TIME before checking okNetWork, which ProcessDisConnect set to
                    // false.
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                        {
                            break;
                        }
                    }
                    if (!okNetWork)
                    {
                        // Reconnection failed, so the caller is told to confirm a restart and the
                        // trial loop is abandoned.
                        process_type = ProcessType.RE_BOOT;
                        return; //再起動確認
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // With no response at all, the link is torn down first and then rebuilt in
                    // COMPATIBLE mode with the same retry pattern as the disconnect case.
                    shutDownNetwork();
                    Thread.Sleep(WAIT_TIME);
                    for (int i = 0; i < CONNECT_TRIALNUM; i++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        Thread.Sleep(WAIT_TIME);
                        if (okNetWork)
                        {
                            break;
                        }
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT;
                        return; //再起動確認
                    }
                }
                else if (error_code == ErrorCode.NULL)
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;
                    return;
                }
                // switch出来たいので
                else
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
        }

        /// <summary>
        /// Sends the sendN request up to TRIALNUM times with the same start, wait and stop pattern
        /// as getModelName_Comp. Nothing here reads rcv_status or ends the loop early, and only the
        /// send-failure path sets error_code.
        /// </summary>
        public void sendN_Comp()
        {
            rcv_status = -1;
            // トライアル
            for (int k = 0; k < TRIALNUM; k++)
            {

                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                if (sendN())
                {
                    // Statusが戻ってくるまで待機
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag);

                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
            }
        }

        //=========================================================================
        // AppControl : checkDynamicIris
        // 概要：Dynamic Irisの状態確認
        // 戻り値: 
        //         bool : 開放[true]、動作中[false]
        // 引　数：無し
        // その他：無し
        //=========================================================================
        public bool checkDynamicIris()
        {
            // Queries the device first, then reads adjParam.dynamicIris from the main controller.
            // It returns true only when those bytes decode to exactly "0"; any padding or other
            // value gives false.
            getLensApertureStatus();
            if (Encoding.ASCII.GetString(Program.mainCtrl.adjParam.dynamicIris) == "0")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //=========================================================================
        // AppControl : checkColorProfile
        // 概要：現在のガンマカテゴリーを確認
        // 戻り値: 
        //         bool : OFF[true]、ON[false]
        // 引　数：無し
        // その他：無し
        //=========================================================================
        public bool checkColorProfile()
        {
            // After querying, only the exact ASCII string "09" in adjParam.colorProfile yields
            // false; every other value, including a differently padded one, yields true.
            getColorProfile();
            if (Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile) == "09")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //================================================
        // 以下Private メンバ
        //================================================

        private void offRcvFlag(object sender, ElapsedEventArgs e)
        {
            // Has the signature of a System.Timers Elapsed handler. It only releases the wait loop
            // and leaves rcv_status as it was, which is how a silent device ends up as
            // NOT_RESPONSE.
            if (rcv_flag)
            {
                rcv_flag = false;
            }
        }

        /// <summary>
        /// Receive callback: stores the reply and marks success. rcvLength records the requested
        /// length, not the length of the array GetData returned.
        /// </summary>
        private void RecieveData(int length)
        {
            // 値で受け取る
            // データの長さを読み取って受け取る
            rcvData = new byte[length];
            // Replaces the array allocated on the line above, so the earlier allocation is not
            // used.
            rcvData = lanController.GetData(length);
            rcvLength = length;

            // Data and status are stored before rcv_flag is cleared, because the waiting loop
            // reads them as soon as the flag drops.
            rcv_status = 0;
            rcv_flag = false;
        }

        /// <summary>
        /// Keeps the device's error detail in returnCode and reports GET_ERRORCODE as the raw
        /// status, which the callers treat as retryable.
        /// </summary>
        private void ProcessErrorCode(CmdProc.ErrorParam code)
        {
            returnCode = code;

            rcv_status = (int)ErrorCode.GET_ERRORCODE;
            rcv_flag = false;
        }

        private void ProcessTimeout()
        {
            rcv_status = (int)ErrorCode.TIMEOUT;
            rcv_flag = false;
        }

        /// <summary>
        /// Closes the link and clears okNetWork before releasing the waiter, so the caller's
        /// reconnect loop starts from a known disconnected state.
        /// </summary>
        private void ProcessDisConnect()
        {
            lanController.DisConnect();
            okNetWork = false;
            rcv_status = (int)ErrorCode.DISCONNECT;
            rcv_flag = false;
        }

        // set command mode
        // コールバック内で実行しないでください
        public void setCompatible()
        {
            // Already in COMPATIBLE mode: no mode-change reply will come, so the flag is cleared
            // at once and a caller waiting on it does not block.
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                rcv_flag = false;   // 解除
                return;
            }

            // The mode change is acknowledged asynchronously, so rcv_flag is raised for the caller
            // to wait on until the callback clears it.
            lanController.SetCommandMode(COMPATIBLE);
            rcv_flag = true;        // RcvコールバックがあるまでWait
        }
        
        // set command mode
        // コールバック内で実行しないでください
        public void setCEDIA()
        {
            // Same pattern as setCompatible, for CEDIA mode.
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                rcv_flag = false;   // 解除
                return;
            }

            lanController.SetCommandMode(CEDIA);
            rcv_flag = true;        // RcvコールバックがあるまでWait
        }

        /// <summary>
        /// Passes raw bytes to the controller and raises rcv_flag, so the caller can wait for the
        /// reply like any command.
        /// </summary>
        public void setData(byte[] data, int length)
        {
            lanController.SetData(data, length);
            rcv_flag = true;
        }

        /// <summary>
        /// The ten builders in this file share ctrlCmd, so each call overwrites the previous
        /// command. Each sends only in its required mode and otherwise clears rcv_flag and returns
        /// false, so a waiting caller does not block.
        /// </summary>
        private bool getGetStatusCommand()
        {
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // param1, param2はnullを入れる
                byte[] param1 = null;
                byte[] param2 = null;

                ctrlCmd.cmd = GetStatusCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                // Doubles the integer value of Read and casts it back. The result need not be a
                // named TimeOutType member.
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                // rcv_flag is raised after SendCommand returns.
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Same as the status query but with ModelNameCommand. getModelName_Comp pads or cuts its
        /// reply to NAME_LENGTH bytes.
        /// </summary>
        private bool getModelNameCommand()
        {
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // param1, param2はnullを入れる
                byte[] param1 = null;
                byte[] param2 = null;

                ctrlCmd.cmd = ModelNameCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Set command: param 0-9 selects the field arrays param0 to param9. Here param1 and param2
        /// name those fields, since this method has no locals with those names. Any other value
        /// sends a null first parameter.
        /// </summary>
        private bool setUserEntryDataCommand(int param)
        {
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // param2はnullを入れる
                byte[] param0_8;
                switch (param)
                {
                    case 0: param0_8 = param0; break;
                    case 1: param0_8 = param1; break;
                    case 2: param0_8 = param2; break;
                    case 3: param0_8 = param3; break;
                    case 4: param0_8 = param4; break;
                    case 5: param0_8 = param5; break;
                    case 6: param0_8 = param6; break;
                    case 7: param0_8 = param7; break;
                    case 8: param0_8 = param8; break;
                    case 9: param0_8 = param9; break;
                    default: param0_8 = null; break;
                }

                byte[] param2nd = null;

                ctrlCmd.cmd = UserEntryDataCommand;
                ctrlCmd.param1 = param0_8;
                ctrlCmd.param2 = param2nd;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Same selection and framing as setUserEntryDataCommand, but sends UserEditFlagCommand.
        /// </summary>
        private bool setUserEditFlagCommand(int param)
        {
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // param2はnullを入れる
                byte[] param0_8;
                switch (param)
                {
                    case 0: param0_8 = param0; break;
                    case 1: param0_8 = param1; break;
                    case 2: param0_8 = param2; break;
                    case 3: param0_8 = param3; break;
                    case 4: param0_8 = param4; break;
                    case 5: param0_8 = param5; break;
                    case 6: param0_8 = param6; break;
                    case 7: param0_8 = param7; break;
                    case 8: param0_8 = param8; break;
                    case 9: param0_8 = param9; break;
                    default: param0_8 = null; break;
                }
                byte[] param2nd = null;

                ctrlCmd.cmd = UserEditFlagCommand;
                ctrlCmd.param1 = param0_8;
                ctrlCmd.param2 = param2nd;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Sends the current adjParam.gammaCalibResult bytes as the single parameter, so they must
        /// be filled before this call.
        /// </summary>
        private bool setGammaResultCommand()
        {
            if (lanController.GetCommandMode().CompareTo(COMPATIBLE) == 0)
            {
                // param2はnullを入れる
                byte[] param1 = adjParam.gammaCalibResult;
                byte[] param2 = null;

                ctrlCmd.cmd = GammaResultCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// CEDIA-mode query: the command is always PmCommand, and paramType picks the sub-command
        /// sent as the parameter. Case 0 sends PmCommand as its own parameter. 7 has no case, so 7
        /// and anything above 8 send null.
        /// </summary>
        private bool getPmCommand(byte paramType)
        {
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // param2はnullを入れる
                byte[] param0_4;
                switch (paramType)
                {
                    case 0: param0_4 = PmCommand; break;
                    case 1: param0_4 = PrCommand; break;
                    case 2: param0_4 = ClCommand; break;
                    case 3: param0_4 = GtCommand; break;
                    case 4: param0_4 = CmCommand; break;
                    case 5: param0_4 = LaCommand; break;
                    case 6: param0_4 = LpCommand; break;
                    case 8: param0_4 = ColorTempCommand; break;
                    default: param0_4 = null; break;
                }

                byte[] param2 = null;

                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = param0_4;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Fixed CEDIA query that sends PmCommand with DiCommand as its parameter. It has no
        /// selector.
        /// </summary>
        private bool getDiCommand()
        {
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // param2はnullを入れる
                byte[] param1 = DiCommand;
                byte[] param2 = null;

                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }

        /// <summary>
        /// Second CEDIA selector with its own table: 0-4 map to the five listed sub-commands, and
        /// any other value sends null.
        /// </summary>
        private bool getPmCommand4(byte paramType)
        {
            if (lanController.GetCommandMode().CompareTo(CEDIA) == 0)
            {
                // param2はnullを入れる
                byte[] param0_4;
                switch (paramType)
                {
                    case 0: param0_4 = PmCommand; break;
                    case 1: param0_4 = FwCommand; break;
                    case 2: param0_4 = KwCommand; break;
                    case 3: param0_4 = RwCommand; break;
                    case 4: param0_4 = CoCommand; break;
                    default: param0_4 = null; break;
                }

                byte[] param2 = null;

                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = param0_4;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0; // 毎フレーム送信
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = (CmdProc.TimeOutType)((int)CmdProc.TimeOutType.Read * 2);   // setコマンドならWrite、getコマンドならRead

                lanController.ParamNum = 1;

                // 送受信
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;

                return true;

            }

            rcv_flag = false;
            return false;
        }
    }
}
