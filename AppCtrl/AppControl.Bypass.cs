/*
 * Turns logged colorimeter readings and built-in reference tables into screen points for gamma,
 * gamut and colour-temperature charts, and changes projector registers over the LAN connection.
 * Each register method reads the current word with getC01, waits on rcv_flag for the reply, and
 * parses the reply as ASCII hex text. It then changes specific bits and writes the word back with
 * setC01, retrying up to TRIALNUM times and reconnecting on a disconnect or a bad response.
 * Register outcomes are reported only through the shared error_code and process_type fields. The
 * wrapper methods switch to compatible mode and send N_Comp before their register steps, and
 * switch back to CEDIA afterwards. setCTCBypass keeps the register word in CtcBypassValue and
 * marks it with c11_18_valid, and resetCTCBypass writes that word back only while the flag is set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Timers;
using System.Text;
using System.Threading;

using Network_Library;
using Sensor_Library;
using FileIO_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        //メンバ関数定義---------------------
        public void logToPointF(bool log_type, float originX, float originY, float scale_gm, float scale_ct, float scale_csx, float scale_csy,
            ref PointF[] gamma, ref PointF[] cspace, ref PointF[] ctemp, ref PointF wpoint)
        {
            // Builds three point sets from one log table, with rows 0, 1 and 2 holding X, Y and Z:
            // nine gamma points from row 1, columns 6 to 14; six gamut points from columns 0 to 5;
            // and eight colour-temperature points from columns 7 to 14, plus wpoint from column
            // 14. Every point is offset from originX/originY, with y subtracted so larger values
            // plot higher on screen. The caller's gamma, cspace and ctemp arrays must already hold
            // at least 9, 6 and 8 entries.
            double[] lv_gamma = new double[9];
            double black, white, x, y;
            //CIE xy座標に変換　式(X1　Y1　Z1)→(X1/(X1+Y1+Z1)　Y1/(X1+Y1+Z1)　Z1/(X1+Y1+Z1))
            double[,] tmp;

            // log_type true selects log_after and false selects log_before; both are read with the
            // same column layout.
            if (log_type)
            {
                tmp = log_after;
            }
            else
            {
                tmp = log_before;
            }

            // black is the luminance (row 1) of column 6, the first gamma level. It is read before
            // the loop so that every level is offset by the same value.
            black = tmp[1, 0 + 6];
            // offsetDarkLevel
            for (int i = 0; i < 9; i++)
            {
                // With offsetDarkLevel set, black is subtracted from each level, but a level below
                // black is kept as read, so the subtraction never produces a negative result.
                // Level 0 itself becomes 0. Example: with black 0.2, a level of 5.2 becomes 5.0,
                // while a level of 0.1 stays 0.1.
                if (this.offsetDarkLevel)
                {
                    if (tmp[1, 0 + 6 + i] >= black)
                        lv_gamma[i] = tmp[1, 0 + 6 + i] - black;
                    else
                        lv_gamma[i] = tmp[1, 0 + 6 + i];
                }
                else
                {
                    lv_gamma[i] = tmp[1, 0 + 6 + i];
                }
            }

            // white is the ninth level after any dark offset, and every gamma level is normalised
            // against it.
            white = lv_gamma[0 + 8];
            //Gamma用PointF型に代入
            for (int j = 0; j < 9; j++)
            {
                // A zero white level would divide by zero, so all nine gamma points are set to
                // (0,0) instead.
                if (white != 0.0)
                {
                    // x steps evenly over j/8 of scale_gm, and y is the normalised level raised to
                    // 0.45. Example: a ratio of 0.25 at j = 4 gives 0.25^0.45 ≈ 0.536, so the
                    // point is (originX + 0.5·scale_gm, originY − 0.536·scale_gm).
                    gamma[j] = new PointF((float)(originX + ((double)j / 8.0) * scale_gm), (float)(originY - Math.Pow(((double)lv_gamma[0 + j] / white), 0.45) * scale_gm));
                }
                else
                {
                    gamma[j] = new PointF(0, 0);
                }
            }

            //色域
            double X, Y, Z;
            // Columns 0 to 5 become chromaticity x = X/(X+Y+Z) and y = Y/(X+Y+Z), scaled
            // separately by scale_csx and scale_csy.
            for (int j = 0; j < 6; j++)
            {
                X = tmp[0, j];
                Y = tmp[1, j];
                Z = tmp[2, j];
                // A zero sum makes x and y −1, which places the point at (originX − scale_csx,
                // originY + scale_csy).
                if ((X + Y + Z) != 0.0)
                {
                    x = X / (X + Y + Z);
                    y = Y / (X + Y + Z);
                }
                else
                {
                    x = -1;
                    y = -1;
                }
                cspace[j] = new PointF((float)(originX + x * scale_csx), (float)(originY - y * scale_csy));
            }

            //色温度
            double u_prime, v_prime, OriginalX, OriginalY;
            // Columns 7 to 14 use the same x/y formula as the gamut points. They are then shifted
            // by ct_originX/ct_originY before scaling by scale_ct. These columns overlap gamma
            // columns 7 to 14, so the same readings feed both charts.
            for (int j = 0; j < 8; j++)
            {
                X = tmp[0, 7 + j];
                Y = tmp[1, 7 + j];
                Z = tmp[2, 7 + j];
                if ((X + Y + Z) != 0.0)
                {
                    u_prime = (double)X / ((double)X + (double)Y + (double)Z);
                    v_prime = (double)Y / ((double)X + (double)Y + (double)Z);
                }
                else
                {
                    // The −1 fallback is also shifted by ct_origin before it is scaled.
                    u_prime = -1;
                    v_prime = -1;
                }
                ctemp[j] = new PointF((float)(originX + (u_prime - ct_originX) * scale_ct), (float)(originY - (v_prime - ct_originY) * scale_ct));

                // Column 14, the reading that also gives white for the gamma chart, yields wpoint
                // as well. wpoint is placed with the gamut scales scale_csx/scale_csy and without
                // the ct_origin shift.
                if (j == 7)
                {
                    OriginalX = u_prime;
                    OriginalY = v_prime;
                    wpoint = new PointF((float)(originX + OriginalX * scale_csx), (float)(originY - OriginalY * scale_csy));
                }
            }
            return;
        }

        /// <summary>
        /// Maps the reference table chosen by calc_type to screen points. It returns false without
        /// touching point when length differs from the table's row count. Otherwise it writes
        /// length points and returns true, so point must hold at least length entries.
        /// </summary>
        public bool doubleToPointF(AppControl.CalcType calc_type, int length, float scale_x, float scale_y, ref PointF[] point, float origin_x, float origin_y)
        {
            PointF temp;
            double[,] src;
            switch (calc_type)
            {
                case CalcType.CIE_XY:
                    src = CIEXY;
                    break;
                case CalcType.COLORTEMP:
                    src = COLOR_TEMP;
                    break;
                case CalcType.GAMMA22:
                    src = GAMMA22;
                    break;
                case CalcType.GAMMA26:
                    src = GAMMA26;
                    break;
                case CalcType.REC709:
                    src = REC709;
                    break;
                case CalcType.DCI:
                    src = DciPrimaries;
                    break;
                case CalcType.ADOBERGB:
                    src = ADOBE;
                    break;
                case CalcType.SRGB:
                    src = SrgbPrimaries;
                    break;
                case CalcType.BLACK_BODY_RADIATION:
                    src = BLACK_BODY_RADIATION;
                    break;
                default:
                    src = null;
                    break;
            }
            // length must equal the row count exactly: a 6-row table rejects both 5 and 7, so a
            // prefix of a table cannot be plotted.
            if (length != src.GetLength(0))
            {
                return false;
            }
            for (int loop = 0; loop < length; loop++)
            {
                // These tables hold x in column 0 and y in column 1 and are placed the same way as
                // the gamut points in logToPointF.
                if (calc_type != CalcType.COLORTEMP && calc_type != CalcType.BLACK_BODY_RADIATION)
                {
                    temp = new PointF((float)(origin_x + src[loop, 0] * scale_x), (float)(origin_y - src[loop, 1] * scale_y));
                }
                else if (calc_type == CalcType.COLORTEMP)
                {
                    // COLORTEMP rows are shifted by ct_originX/ct_originY before scaling, the same
                    // placement logToPointF uses for its ctemp points.
                    temp = new PointF((float)(origin_x + (src[loop, 0] - this.ct_originX) * scale_x), (float)(origin_y - (src[loop, 1] - this.ct_originY) * scale_y));
                }
                else if (calc_type == CalcType.BLACK_BODY_RADIATION)
                {
                    // BLACK_BODY_RADIATION rows take the plotted x and y from columns 1 and 2
                    // instead of 0 and 1, with the same ct_origin shift.
                    temp = new PointF((float)(origin_x + (src[loop, 1] - this.ct_originX) * scale_x), (float)(origin_y - (src[loop, 2] - this.ct_originY) * scale_y));
                }
                else
                {
                    temp = new PointF(0, 0);
                }
                point[loop] = temp;
            }
            return true;
        }

        /// <summary>
        /// Turns the RGB mute bits on or off by a read-modify-write of one register. The first loop
        /// reads the current word, the bits are then changed, and the second loop writes the word
        /// back; both loops share the same retry and reconnect handling. Results are left in
        /// error_code and process_type: DO on success, TOP when a command cannot be sent, RE_BOOT
        /// when reconnection fails, and CLOSE for the remaining outcomes that end the method.
        /// </summary>
        public void writeRGBMute(bool on)
        {
            ushort c01_01 = 0x12;
            ushort nx_c01_01 = 0x29;
            ushort c01_01_dat = 0;

            // ZEUS_Z1 and NX9/7/5 use the second address; every other PJ_Type uses the first.
            ushort reg_addr;
            //NX9/7/5もOTTOアドレスに変更
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                reg_addr = nx_c01_01;
            }
            else
            {
                reg_addr = c01_01;
            }

            //data取得
            for (int i = 0; i < TRIALNUM; i++)
            {
                // Each attempt starts timeout_timer and pauses WAIT_TIME_CMP milliseconds before
                // sending the read.
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);


                // getC01 returning false means the read was not sent; true means a reply is
                // pending and rcv_flag must be polled.
                if (getC01(reg_addr) == true)
                {
                    // Polls every 10 ms until rcv_flag is cleared. Nothing in this loop clears the
                    // flag, so the wait ends only when other code records a reply, an error or a
                    // timeout.
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag == true);

                    // Stop is called only when the timer is still enabled once the wait ends.
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            // rcvLength bytes are copied from rcvData and parsed as ASCII
                            // hexadecimal text; for example, the reply text 0A35 gives 0x0A35.
                            // Text that is not valid hex leaves the word at 0, but the attempt
                            // still counts as SUCCESS.
                            byte[] arrayData = new byte[rcvLength];
                            for (int k = 0; k < rcvLength; k++)
                            {
                                arrayData[k] = rcvData[k];
                            }

                            if (false == ushort.TryParse(Encoding.ASCII.GetString(arrayData), System.Globalization.NumberStyles.AllowHexSpecifier, null, out c01_01_dat))
                            {
                                c01_01_dat = 0;
                            }

                            error_code = ErrorCode.SUCCESS; break;
                        case 1://Error返信
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                // SUCCESS ends the loop by forcing i to TRIALNUM. Error replies and timeouts try
                // again on the next pass. A disconnect reconnects and then retries. A bad response
                // shuts the network down before reconnecting. A failed send, or any other code,
                // returns at once.
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            // Reconnects in CEDIA mode up to CONNECT_TRIALNUM times, waiting
                            // WAIT_TIME after each try and stopping at the first one that sets
                            // okNetWork. If none does, process_type becomes RE_BOOT and the method
                            // returns without writing.
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        {
                            // After an invalid response the connection is torn down and WAIT_TIME
                            // passes before the same reconnect loop used for a disconnect.
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }

            // Both branches set or clear the same low three bits (0x0007). Example: 0x0A35 becomes
            // 0x0A37 when on and 0x0A30 when off.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (on == true)
                    c01_01_dat |= 0b0000000000000111;
                else
                    c01_01_dat &= 0b1111111111111000;

            }
            else
            {
                if (on == true)
                    c01_01_dat |= 0x0007;
                else
                    c01_01_dat &= 0xFFF8;
            }

            //dataをセットする
            rcv_status = -1;
            // rcv_status was reset to −1 just before this loop; if no reply updates it, the status
            // switch maps −1 to NOT_RESPONSE.
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                Thread.Sleep(WAIT_TIME_CMP);
                // setC01 sends the modified word to the same address the read used.
                if (setC01(reg_addr, c01_01_dat) == true)
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag == true);

                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    // For the write, a plain reply (status 0) maps to ErrorCode.NULL, which ends
                    // the method with CLOSE. The reply counted as SUCCESS is an error reply
                    // (status 1) whose returnCode equals ErrorParam.NORMAL; any other returnCode
                    // becomes GET_ERRORCODE and is retried.
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            error_code = ErrorCode.NULL;
                            break;
                        case 1://Error返信
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
                                error_code = ErrorCode.SUCCESS;
                            else
                                error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Same retry and reconnect handling as the read loop. On SUCCESS the loop ends
                // with process_type DO and the method returns normally.
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int i2 = 0; i2 < CONNECT_TRIALNUM; i2++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork) break;
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }
        }

        /// <summary>
        /// Changes one reset control bit with the same read, modify and write steps, retry handling
        /// and result fields as writeRGBMute, but with its own register addresses and bit.
        /// </summary>
        public void writeDDR3Reset3(bool on)
        {
            ushort c02_11 = 0x11;
            ushort nx_c02_11 = 0x0A;
            ushort c02_11_dat = 0;

            // ZEUS_Z1 and NX9/7/5 use the second address, as in writeRGBMute.
            ushort reg_addr;

            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                reg_addr = nx_c02_11;
            }
            else
            {
                reg_addr = c02_11;
            }

            //data取得
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // A failed send stops the timer and maps to NOT_SETCOMMAND, which ends the method
                // with TOP.
                if (getC01(reg_addr) == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(10);
                    } while (rcv_flag == true);

                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            byte[] arrayData = new byte[rcvLength];
                            for (int k = 0; k < rcvLength; k++)
                            {
                                arrayData[k] = rcvData[k];
                            }

                            // The parsed word is the base for the bit change below; a reply that
                            // is not valid hex yields 0.
                            if (false == ushort.TryParse(Encoding.ASCII.GetString(arrayData), System.Globalization.NumberStyles.AllowHexSpecifier, null, out c02_11_dat))
                            {
                                c02_11_dat = 0;
                            }

                            error_code = ErrorCode.SUCCESS; break;
                        case 1://Error返信
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        {
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }

            // The bit sense differs by type. For ZEUS_Z1 and NX9/7/5, on clears bit 8 (0x0100) and
            // off sets it. For other types, on sets bit 6 (0x0040) and off clears it. Example with
            // a read value of 0x0140: on for the NX group gives 0x0040, while off for other types
            // gives 0x0100.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                if (on == true)
                    c02_11_dat &= 0b1111111011111111;
                else
                    c02_11_dat |= 0x100;
            }
            else
            {
                if (on == true)
                    c02_11_dat |= 0x0040;
                else
                    c02_11_dat &= 0xFFBF;
            }


            //dataをセットする
            rcv_status = -1;
            // Writes the changed word back using the same retry and reconnect rules as
            // writeRGBMute's write loop.
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                if (setC01(reg_addr, c02_11_dat) == true)
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag == true);

                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    // Only a status-1 reply whose returnCode is NORMAL counts as SUCCESS; a
                    // status-0 reply maps to NULL and ends the method with CLOSE.
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            error_code = ErrorCode.NULL;
                            break;
                        case 1://Error返信
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
                                error_code = ErrorCode.SUCCESS;
                            else
                                error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int i2 = 0; i2 < CONNECT_TRIALNUM; i2++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork) break;
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }
        }

        /// <summary>
        /// Runs the reset sequence in a fixed order: compatible mode and N_Comp, mute on, reset bit
        /// applied then released, a 450 ms pause, mute off, and finally CEDIA mode. process_type is
        /// not checked between steps, so every step runs even after an earlier one reports RE_BOOT
        /// or CLOSE.
        /// </summary>
        public void resetDDR()
        {
            setToCompatible();
            Program.mainCtrl.sendN_Comp();
            writeRGBMute(true);
            writeDDR3Reset3(true);
            writeDDR3Reset3(false);
            System.Threading.Thread.Sleep(450);
            writeRGBMute(false);
            setToCEDIA();
        }


        /// <summary>
        /// Reads the CTC register into the shared CtcBypassValue, sets bit 0 and writes the word
        /// back. c11_18_valid is cleared first and set only when the read reply parses as hex; that
        /// flag is what later lets resetCTCBypass write CtcBypassValue back.
        /// </summary>
        public void setCTCBypass()
        {
            // The default address is 0x17 + 1, that is 0x18; ZEUS_Z1 and NX9/7/5 use 0x70.
            ushort c11_18 = 0x17 + 1;
            ushort nx_c11_18 = 0x70;
            ushort reg_addr;

            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                reg_addr = nx_c11_18;
            }
            else
            {
                reg_addr = c11_18;
            }


            //data取得
            c11_18_valid = false;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // Same read, poll and status decoding as writeRGBMute, except that the result goes
                // into a field.
                if (getC01(reg_addr) == true)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(10);
                    } while (rcv_flag == true);

                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            byte[] arrayData = new byte[rcvLength];
                            for (int k = 0; k < rcvLength; k++)
                            {
                                arrayData[k] = rcvData[k];
                            }

                            // The reply is parsed straight into the CtcBypassValue field. A failed
                            // parse stores 0 and leaves c11_18_valid false, yet still counts as
                            // SUCCESS, so the bit-0 write below still runs.
                            if (false == ushort.TryParse(Encoding.ASCII.GetString(arrayData), System.Globalization.NumberStyles.AllowHexSpecifier, null, out CtcBypassValue))
                            {
                                CtcBypassValue = 0;
                            }
                            else
                            {
                                c11_18_valid = true;
                            }
                                error_code = ErrorCode.SUCCESS; break;
                        case 1://Error返信
                            error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        {
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            for (int k = 0; k < CONNECT_TRIALNUM; k++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }


            // Both branches OR in bit 0. Example: 0x0A34 becomes 0x0A35, and a word that already
            // has bit 0 set is unchanged.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                CtcBypassValue = (ushort)(CtcBypassValue | 0b0000000000000001);
            }
            else
            {
                CtcBypassValue = (ushort)(CtcBypassValue | 0x0001);
            }

            //dataをセットする
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // The write sends CtcBypassValue itself, so the field holds the word as it was
                // sent.
                if (setC01(reg_addr, CtcBypassValue) == true)
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag == true);

                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    // Status mapping is the same as the other write loops: only status 1 with a
                    // NORMAL returnCode is SUCCESS.
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            error_code = ErrorCode.NULL;
                            break;
                        case 1://Error返信
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
                                error_code = ErrorCode.SUCCESS;
                            else
                                error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int i2 = 0; i2 < CONNECT_TRIALNUM; i2++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork) break;
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }
        }

        /// <summary>
        /// Writes CtcBypassValue to the CTC register without reading it first. It does so only when
        /// c11_18_valid was set by an earlier setCTCBypass whose read parsed successfully.
        /// </summary>
        public void resetCTCBypass()
        {
            ushort c11_18 = 0x17 + 1;
            ushort nx_c11_18 = 0x70;
            ushort reg_addr;

            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                reg_addr = nx_c11_18;
            }
            else
            {
                reg_addr = c11_18;
            }

            // Without a parsed read there is nothing to write back, so the method returns and
            // leaves error_code and process_type unchanged.
            if (c11_18_valid == false) return;

            // The flag is cleared before the write, so a second call does nothing even if this
            // write fails.
            c11_18_valid = false;

            // The word is copied into a local ushort before the loop, so every retry sends the
            // same value.
            ushort c11_18_restore = CtcBypassValue;


            //dataをセットする
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                if (setC01(reg_addr, c11_18_restore) == true)
                {
                    do
                    {
                        Thread.Sleep(10);
                    } while (rcv_flag == true);

                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    // Status decoding and retry follow the other write loops; SUCCESS leaves
                    // process_type DO.
                    switch (rcv_status)
                    {
                        case 0://成功したとき
                            error_code = ErrorCode.NULL;
                            break;
                        case 1://Error返信
                            if (returnCode.CompareTo(Network_Library.CmdProc.ErrorParam.NORMAL) == 0)
                                error_code = ErrorCode.SUCCESS;
                            else
                                error_code = ErrorCode.GET_ERRORCODE;
                            break;
                        case 2://タイムアウト
                            error_code = ErrorCode.TIMEOUT; break;
                        case 3://切断された
                            error_code = ErrorCode.DISCONNECT; break;
                        default://不正な応答
                            error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                switch (error_code)
                {
                    case ErrorCode.SUCCESS:
                        i = TRIALNUM;	//break loop
                        process_type = ProcessType.DO;
                        break;
                    case ErrorCode.NULL:
                        process_type = ProcessType.CLOSE;
                        return;
                    case ErrorCode.GET_ERRORCODE:
                    case ErrorCode.TIMEOUT:
                        break;
                    case ErrorCode.DISCONNECT:
                        {
                            for (int i1 = 0; i1 < CONNECT_TRIALNUM; i1++)
                            {
                                initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                                System.Threading.Thread.Sleep(WAIT_TIME);
                                if (okNetWork) break;
                            }
                            if (!okNetWork)
                            {
                                process_type = ProcessType.RE_BOOT;
                                return;
                            }
                        }
                        break;
                    case ErrorCode.NOT_RESPONSE:
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        for (int i2 = 0; i2 < CONNECT_TRIALNUM; i2++)
                        {
                            initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork) break;
                        }
                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                        break;
                    case ErrorCode.NOT_SETCOMMAND:
                        process_type = ProcessType.TOP;
                        return;
                    default:
                        process_type = ProcessType.CLOSE;
                        return;
                }
            }
        }

        /// <summary>
        /// Wraps setCTCBypass in the same mode switch as resetDDR: compatible mode and N_Comp
        /// first, CEDIA afterwards, with no check of process_type in between.
        /// </summary>
        public void setBypass()
        {
            setToCompatible();
            Program.mainCtrl.sendN_Comp();
            setCTCBypass();
            setToCEDIA();
        }

        /// <summary>
        /// Wraps resetCTCBypass the same way; when c11_18_valid is false, only the mode switches
        /// and N_Comp take effect.
        /// </summary>
        public void resetBypass()
        {
            setToCompatible();
            Program.mainCtrl.sendN_Comp();
            resetCTCBypass();
            setToCEDIA();
        }

        /// <summary>
        /// Sends a read request (b_set false) built from PmCommand with DcCommand as its single
        /// parameter, but only when the LAN controller's command mode is CEDIA. After sending, it
        /// sets rcv_flag and returns true, so a caller can poll for the reply as the register
        /// methods do. In any other mode it clears rcv_flag and returns false, meaning nothing was
        /// sent.
        /// </summary>
        private bool getDC()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] str1, str2 = null;
                str1 = DcCommand;
                ctrlCmd.cmd = PmCommand;
                ctrlCmd.param1 = str1;
                ctrlCmd.param2 = str2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = Network_Library.CmdProc.TimeOutType.PJ_PROCESSING;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                // rcv_flag is set only after SendCommand returns; the caller's polling loop then
                // waits for other code to clear it.
                rcv_flag = true;
                return true;
            }
            rcv_flag = false;
            return false;
        }
    }
}
