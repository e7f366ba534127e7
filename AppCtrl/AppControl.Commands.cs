/*
 * Builds and sends this class's device commands over lanController, and adds one blocking reader
 * for manual gamma data. Each private builder first checks that lanController's command mode
 * equals COMPATIBLE or CEDIA. On a match it fills the shared ctrlCmd object (command bytes, up to
 * two parameter arrays, set-or-query flag, transfer count, expected reply length and timeout
 * kind), sets lanController.ParamNum, hands ctrlCmd to the send call, raises rcv_flag and returns
 * true. On a mismatch it clears rcv_flag and returns false without sending. getManualGammaData
 * follows that order: it sends, waits for rcv_flag to fall, decodes the reply into twelve ushort
 * values, and picks process_type for retry or recovery.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        /// <summary>
        /// Sends Z50Command as a set whose single 4-byte param1 is built from two pieces. The first
        /// piece is the field chosen by param. The second is a field chosen by the ASCII text of
        /// Program.mainCtrl.adjParam.cineFilter.
        /// </summary>
        private bool setZ50(byte param)
        {
            // CompareTo gives 0 only when the current mode equals COMPATIBLE. The same guard opens
            // every builder below, with CEDIA in its place for the input, firmware, SS and SC
            // queries.
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                // Destination for both pieces. Array.Copy below fills it from index 0, so
                // param1_1.Length plus param2.Length must be at most 4, or Array.Copy throws
                // ArgumentException.
                byte[] param1 = new byte[4];
                byte[] param1_1;
                // Each case picks the field whose suffix is the case value in two hex digits, so
                // 10 takes param0A and 30 takes param1E. Values 23 to 29, 31 and anything above 34
                // have no case and fall to default, which sends the same bytes as 0.
                switch (param)
                {
                    case 0:
                        {
                            param1_1 = this.param00;
                            break;
                        }
                    case 1:
                        {
                            param1_1 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param1_1 = this.param02;
                            break;
                        }
                    case 3:
                        {
                            param1_1 = this.param03;
                            break;
                        }
                    case 4:
                        {
                            param1_1 = this.param04;
                            break;
                        }
                    case 5:
                        {
                            param1_1 = this.param05;
                            break;
                        }
                    case 6:
                        {
                            param1_1 = this.param06;
                            break;
                        }
                    case 7:
                        {
                            param1_1 = this.param07;
                            break;
                        }
                    case 8:
                        {
                            param1_1 = this.param08;
                            break;
                        }
                    case 9:
                        {
                            param1_1 = this.param09;
                            break;
                        }
                    case 10:
                        {
                            param1_1 = this.param0A;
                            break;
                        }
                    case 11:
                        {
                            param1_1 = this.param0B;
                            break;
                        }
                    case 12:
                        {
                            param1_1 = this.param0C;
                            break;
                        }
                    case 13:
                        {
                            param1_1 = this.param0D;
                            break;
                        }
                    case 14:
                        {
                            param1_1 = this.param0E;
                            break;
                        }
                    case 15:
                        {
                            param1_1 = this.param0F;
                            break;
                        }
                    case 16:
                        {
                            param1_1 = this.param10;
                            break;
                        }
                    case 17:
                        {
                            param1_1 = this.param11;
                            break;
                        }
                    case 18:
                        {
                            param1_1 = this.param12;
                            break;
                        }
                    case 19:
                        {
                            param1_1 = this.param13;
                            break;
                        }
                    case 20:
                        {
                            param1_1 = this.param14;
                            break;
                        }
                    case 21:
                        {
                            param1_1 = this.param15;
                            break;
                        }
                    case 22:
                        {
                            param1_1 = this.param16;
                            break;
                        }
                    case 30:
                        {
                            param1_1 = this.param1E;
                            break;
                        }
                    case 32:
                        {
                            param1_1 = this.param20;
                            break;
                        }
                    case 33:
                        {
                            param1_1 = this.param21;
                            break;
                        }
                    case 34:
                        {
                            param1_1 = this.param22;
                            break;
                        }
                    default:
                        {
                            param1_1 = this.param00;
                            break;
                        }
                }
                byte[] param2;
                // cineFilter is a byte array read as ASCII text. Only the exact strings "0" and
                // "1" select their own field. Any other text, including an empty array or one with
                // extra bytes, picks param00 just as "0" does.
                string cine_filter = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.cineFilter);
                switch (cine_filter)
                {
                    case "0":
                        param2 = param00;
                        break;
                    case "1":
                        param2 = param01;
                        break;
                    default:
                        param2 = param00;
                        break;
                }

                // Joins the two pieces: the param-selected bytes fill the start of param1 and the
                // cineFilter bytes follow at index param1_1.Length.
                Array.Copy(param1_1, 0, param1, 0, param1_1.Length);
                Array.Copy(param2, 0, param1, param1_1.Length, param2.Length);

                // Everything travels in param1, so the second parameter slot stays null.
                byte[] param2_NULL = null;

                // Overwrites every field of the shared ctrlCmd. Zero transmit times and zero
                // receive length are used by every command here except C11, SE1, MG0 and SSV0,
                // which set one transmission and a length instead.
                ctrlCmd.cmd = this.Z50Command;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.Z50;
                // ParamNum is 1 for every command in this file except setMG1, which sends no
                // parameters and uses 0.
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                // Raised after the send call returns. getManualGammaData spins on this flag until
                // other code lowers it.
                rcv_flag = true;
                return true;
            }
            else
            {
                // A mode mismatch lowers rcv_flag, so code polling it does not wait for a reply
                // that was never requested.
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends colorMapCmd as a set whose only parameter is param00, param01 or param02 for param
        /// 0 to 2. Any other value leaves param1 null, and the command is still sent with an empty
        /// first slot.
        /// </summary>
        private bool setZE0(byte param)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                switch (param)
                {
                    case 0:
                        {
                            param1 = this.param00;
                            break;
                        }
                    case 1:
                        {
                            param1 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param1 = this.param02;
                            break;
                        }
                    default:
                        {
                            param1 = null;
                            break;
                        }
                }
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.colorMapCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.ZE0;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends colorMapRgbCmd as a set carrying the three channel values as six ASCII hex
        /// characters in param1.
        /// </summary>
        private bool setZE1(byte red, byte green, byte blue)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                // Alignment 0 adds no padding and X2 gives two uppercase hex digits per byte. For
                // example, red 255, green 16 and blue 0 become "FF1000", which GetBytes turns into
                // six bytes.
                string str = string.Format("{0, 0:X2}{1, 0:X2}{2, 0:X2}", red, green, blue);
                param1 = System.Text.Encoding.ASCII.GetBytes(str);

                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.colorMapRgbCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.ZE1;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Queries inputInfo in CEDIA mode. paramType 0 sends the inputStatus bytes as the
        /// parameter, and any other value sends none. It returns as soon as SendCommand does,
        /// without reading a reply.
        /// </summary>
        private bool getIF(byte paramType)
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1;
                if (paramType == 0)
                {
                    param1 = inputStatus;
                }
                else
                {
                    param1 = null;
                }
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.inputInfo;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IF;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// getISHD and getISHL send the same query and differ only in the parameter that follows
        /// the command: hdStatus here, hlStatus there. Both use the IS timeout kind.
        /// </summary>
        private bool getISHD()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = hdStatus;
                byte[] param2_NULL = null;

                // inputStatus is the command itself here, whereas getIF sends the same bytes as a
                // parameter of inputInfo.
                ctrlCmd.cmd = this.inputStatus;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IS;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Same query as getISHD, with hlStatus as its parameter.
        /// </summary>
        private bool getISHL()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = hlStatus;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.inputStatus;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IS;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// getIFHR, getIFMC and getIFMF each send inputInfo as a query with one fixed parameter:
        /// HrCommand, matrixConfig or matrixFormat. They use the IF timeout kind, like getIF with
        /// paramType 0, but each carries a different parameter field.
        /// </summary>
        private bool getIFHR()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = HrCommand;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.inputInfo;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IF;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Same request shape as getIFHR, with matrixConfig as the parameter.
        /// </summary>
        private bool getIFMC()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = matrixConfig;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.inputInfo;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IF;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Same request shape as getIFHR, with matrixFormat as the parameter.
        /// </summary>
        private bool getIFMF()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = matrixFormat;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.inputInfo;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.IF;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Queries firmwareUpdate in CEDIA mode. paramType 0 attaches emulationMode, and any other
        /// value sends the command with no parameter.
        /// </summary>
        private bool getFU(byte paramType)
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1;
                if (paramType == 0)
                {
                    param1 = emulationMode;
                }
                else
                {
                    param1 = null;
                }
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.firmwareUpdate;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.FU;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends SsldCommand with versionRequest as a query. Unlike the other CEDIA requests, it
        /// declares a data block: one transmission of 0x12, that is 18, bytes, with the V0 timeout
        /// kind.
        /// </summary>
        private bool getSSV0()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = versionRequest;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.SsldCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 1;
                ctrlCmd.receive_data_length = 0x12;
                ctrlCmd.timeout = CmdProc.TimeOutType.V0;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Shares SsldCommand with getSSV0 but carries patternParam, declares no data block and
        /// uses the TP timeout kind.
        /// </summary>
        private bool getSSTP()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = patternParam;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.SsldCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.TP;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends ScCommand as a query with both parameter slots null and the SC timeout kind.
        /// </summary>
        private bool getSC()
        {
            if (0 == lanController.GetCommandMode().CompareTo(CEDIA))
            {
                byte[] param1 = null;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.ScCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.SC;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends infoQueryCmd as a bare query in COMPATIBLE mode with the Z05 timeout kind.
        /// </summary>
        private bool getZ05()
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = null;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.infoQueryCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.Z05;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends GammaResultCommand as a bare query with the CTM timeout kind, with no parameters
        /// and no declared data block.
        /// </summary>
        private bool getCTM()
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = null;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.GammaResultCommand;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.CTM;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sets the name of profile profnum. param1 selects the profile and param2 carries the
        /// caller's name bytes as given.
        /// </summary>
        private bool setZ3B(byte profnum, byte[] name)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                // Only profiles 1 to 6 have a field. 0 and values above 6 leave param1 null, yet
                // the name is still sent if its length passes the check below.
                switch (profnum)
                {
                    case 1:
                        {
                            param1 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param1 = this.param02;
                            break;
                        }
                    case 3:
                        {
                            param1 = this.param03;
                            break;
                        }
                    case 4:
                        {
                            param1 = this.param04;
                            break;
                        }
                    case 5:
                        {
                            param1 = this.param05;
                            break;
                        }
                    case 6:
                        {
                            param1 = this.param06;
                            break;
                        }
                    default:
                        {
                            param1 = null;
                            break;
                        }
                }

                // GetLength(0) is the array length, so a name longer than SN_NUM bytes is refused
                // before ctrlCmd is touched. A null name throws NullReferenceException here.
                if (name.GetLength(0) <= SN_NUM)
                {
                    byte[] param2 = name;
                    ctrlCmd.cmd = this.profileNameCmd;
                    ctrlCmd.param1 = param1;
                    ctrlCmd.param2 = param2;
                    ctrlCmd.b_set = true;
                    ctrlCmd.data_transmit_times = 0;
                    ctrlCmd.receive_data_length = 0;
                    ctrlCmd.timeout = CmdProc.TimeOutType.Z3B;
                    lanController.ParamNum = 1;
                    lanController.SendCommand(ctrlCmd);
                    rcv_flag = true;
                    return true;
                }
                // Reached only for an over-long name: nothing is sent, and rcv_flag is lowered as
                // on a mode mismatch.
                rcv_flag = false;
                return false;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Reads a profile name. It uses the same profile mapping as setZ3B (1 to 6, otherwise
        /// null) and sends it as a query with no second parameter.
        /// </summary>
        private bool getZ3B(byte profnum)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                switch (profnum)
                {
                    case 1:
                        {
                            param1 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param1 = this.param02;
                            break;
                        }
                    case 3:
                        {
                            param1 = this.param03;
                            break;
                        }
                    case 4:
                        {
                            param1 = this.param04;
                            break;
                        }
                    case 5:
                        {
                            param1 = this.param05;
                            break;
                        }
                    case 6:
                        {
                            param1 = this.param06;
                            break;
                        }
                    default:
                        {
                            param1 = null;
                            break;
                        }
                }
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.profileNameCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.Z3B;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends switchCmd as a set with param01 when sw is true and param00 when it is false.
        /// </summary>
        private bool setZ3E(bool sw)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                if (sw == true)
                {
                    param1 = this.param01;
                }
                else
                {
                    param1 = this.param00;
                }
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.switchCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.Z3E;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Writes data to register adrs with registerCmd. Both values travel as text in param1.
        /// </summary>
        private bool setC01(ushort adrs, ushort data)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                // This 9-byte array is replaced by the GetBytes result below, whose length comes
                // from the formatted text, not from this allocation.
                byte[] param1 = new byte[9];
                // X4 pads to four uppercase hex digits. For example, adrs 0x1A2B and data 10 give
                // "1A2B" and "000A".
                string adrs_str = string.Format("{0,0:X4}", adrs);
                string data_str = string.Format("{0,0:X4}", data);
                string spASCii = " ";
                // The joined text is passed to string.Format as a format string with no arguments.
                // Hex digits and a space contain no braces, so it comes back unchanged as "1A2B
                // 000A", which is nine ASCII bytes.
                string arrData = string.Format(adrs_str + spASCii + data_str);
                param1 = System.Text.Encoding.ASCII.GetBytes(arrData);
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.registerCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.C01;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Reads register adrs. It uses the same registerCmd with only the four hex digits of the
        /// address, so 255 becomes "00FF", and b_set is false.
        /// </summary>
        private bool getC01(ushort adrs)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                // Replaced by GetBytes below. X4 of any ushort yields exactly four digits, so
                // param1 always ends up four bytes long.
                byte[] param1 = new byte[4];
                string adrs_str = string.Format("{0,0:X4}", adrs);
                param1 = System.Text.Encoding.ASCII.GetBytes(adrs_str);
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.registerCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.C01;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends registerBlockCmd as a set for address adrs and declares one transmission of 256
        /// bytes. The address is the only parameter, and param2 stays null.
        /// </summary>
        private bool setC11(ushort adrs)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = new byte[4];
                string adrs_str = string.Format("{0,0:X4}", adrs);
                param1 = System.Text.Encoding.ASCII.GetBytes(adrs_str);
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.registerBlockCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 1;
                // Both setC11 and getC11 declare a 256-byte reply, so the set form also announces
                // a transfer.
                ctrlCmd.receive_data_length = 256;
                ctrlCmd.timeout = CmdProc.TimeOutType.C11;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Query counterpart of setC11: the request is identical except that b_set is false, and it
        /// still declares one transmission of 256 bytes.
        /// </summary>
        private bool getC11(ushort adrs)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = new byte[4];
                string adrs_str = string.Format("{0,0:X4}", adrs);
                param1 = System.Text.Encoding.ASCII.GetBytes(adrs_str);
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.registerBlockCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 1;
                ctrlCmd.receive_data_length = 256;
                ctrlCmd.timeout = CmdProc.TimeOutType.C11;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// sensorBlockCmd counterpart of setC11. It sends the address as four hex digits, declares
        /// one transmission of 256 bytes and uses the SE1 timeout kind.
        /// </summary>
        private bool setSE1(ushort adrs)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = new byte[4];
                string adrs_str = string.Format("{0,0:X4}", adrs);
                param1 = System.Text.Encoding.ASCII.GetBytes(adrs_str);
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.sensorBlockCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 1;
                ctrlCmd.receive_data_length = 256;
                ctrlCmd.timeout = CmdProc.TimeOutType.SE1;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Query counterpart of setSE1, differing only in b_set being false.
        /// </summary>
        private bool getSE1(ushort adrs)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = new byte[4];
                string adrs_str = string.Format("{0,0:X4}", adrs);
                param1 = System.Text.Encoding.ASCII.GetBytes(adrs_str);
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.sensorBlockCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 1;
                ctrlCmd.receive_data_length = 256;
                ctrlCmd.timeout = CmdProc.TimeOutType.SE1;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends notifyCmd as a set with no parameters through SendCommand_N rather than
        /// SendCommand. It is the only builder here that uses that send call.
        /// </summary>
        private bool sendN()
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = null;
                byte[] param2_NULL = null;

                ctrlCmd.cmd = this.notifyCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2_NULL;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.N;
                lanController.ParamNum = 1;
                lanController.SendCommand_N(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sets manual gamma for one target and channel. Each argument from 0 to 2 selects param00
        /// to param02 for param1 and param2 respectively, and any other value leaves that slot
        /// null. It declares one transmission of MG0_DATA_LENGTH bytes.
        /// </summary>
        private bool setMG0(byte target, byte channel)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                switch (target)
                {
                    case 0:
                        {
                            param1 = this.param00;
                            break;
                        }
                    case 1:
                        {
                            param1 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param1 = this.param02;
                            break;
                        }
                    default:
                        {
                            param1 = null;
                            break;
                        }
                }
                byte[] param2;
                switch (channel)
                {
                    case 0:
                        {
                            param2 = this.param00;
                            break;
                        }
                    case 1:
                        {
                            param2 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param2 = this.param02;
                            break;
                        }
                    default:
                        {
                            param2 = null;
                            break;
                        }
                }
                ctrlCmd.cmd = this.manualGammaCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 1;
                // getManualGammaData compares the received length against this same
                // MG0_DATA_LENGTH before decoding.
                ctrlCmd.receive_data_length = MG0_DATA_LENGTH;
                ctrlCmd.timeout = CmdProc.TimeOutType.MG0;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Query counterpart of setMG0, used by getManualGammaData. Here target and channel also
        /// accept 3, which selects param03, so the accepted range is 0 to 3 rather than 0 to 2.
        /// </summary>
        private bool getMG0(byte target, byte channel)
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1;
                switch (target)
                {
                    case 0:
                        {
                            param1 = this.param00;
                            break;
                        }
                    case 1:
                        {
                            param1 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param1 = this.param02;
                            break;
                        }
                    case 3:
                        {
                            param1 = this.param03;
                            break;
                        }
                    default:
                        {
                            param1 = null;
                            break;
                        }
                }
                byte[] param2;
                switch (channel)
                {
                    case 0:
                        {
                            param2 = this.param00;
                            break;
                        }
                    case 1:
                        {
                            param2 = this.param01;
                            break;
                        }
                    case 2:
                        {
                            param2 = this.param02;
                            break;
                        }
                    case 3:
                        {
                            param2 = this.param03;
                            break;
                        }
                    default:
                        {
                            param2 = null;
                            break;
                        }
                }
                ctrlCmd.cmd = this.manualGammaCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = false;
                ctrlCmd.data_transmit_times = 1;
                ctrlCmd.receive_data_length = MG0_DATA_LENGTH;
                ctrlCmd.timeout = CmdProc.TimeOutType.MG0;
                lanController.ParamNum = 1;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Sends manualGammaApplyCmd as a set with both slots null. This is the only builder that
        /// sets ParamNum to 0.
        /// </summary>
        private bool setMG1()
        {
            if (0 == lanController.GetCommandMode().CompareTo(COMPATIBLE))
            {
                byte[] param1 = null;
                byte[] param2 = null;

                ctrlCmd.cmd = this.manualGammaApplyCmd;
                ctrlCmd.param1 = param1;
                ctrlCmd.param2 = param2;
                ctrlCmd.b_set = true;
                ctrlCmd.data_transmit_times = 0;
                ctrlCmd.receive_data_length = 0;
                ctrlCmd.timeout = CmdProc.TimeOutType.MG1;
                lanController.ParamNum = 0;
                lanController.SendCommand(ctrlCmd);
                rcv_flag = true;
                return true;
            }
            else
            {
                rcv_flag = false;
                return false;
            }
        }

        /// <summary>
        /// Blocking read of twelve manual gamma values for one target and channel, tried up to
        /// TRIALNUM times. data stays null unless a reply of exactly MG0_DATA_LENGTH bytes arrives
        /// with rcv_status 0. error_code and process_type report the outcome.
        /// </summary>
        public void getManualGammaData(ushort target, ushort channel, out ushort[] data)
        {
            // data and rcv_status are reset once, before the loop. -1 matches no case below, so a
            // status that is never updated reads as NOT_RESPONSE.
            data = null;
            rcv_status = -1;
            for (int trial = 0; trial < TRIALNUM; trial++)
            {
                // The timer runs from before the request until the reply wait ends, and it is
                // stopped on both the sent and not-sent paths of each trial.
                timeout_timer.Start();
                // Pauses WAIT_TIME_CMP before every request, including the first.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // target and channel are cast to byte, so values above 255 wrap, and 257 becomes
                // 1. getMG0 returns false only when the mode is not COMPATIBLE.
                if (true == getMG0((byte)target, (byte)channel))
                {
                    // Polls every 10 ms until rcv_flag falls. Nothing inside the loop changes the
                    // flag, so the loop ends only when other code lowers it; it has no bound of
                    // its own.
                    do
                    {
                        System.Threading.Thread.Sleep(10);
                    } while (AppControl.rcv_flag);

                    // Stops the timer only if it is still running, leaving an already stopped
                    // timer untouched.
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // Maps rcv_status to error_code: 0 goes on to the length check, 1 to
                    // GET_ERRORCODE, 2 to TIMEOUT and 3 to DISCONNECT. Every other value,
                    // including the initial -1, maps to NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:
                            {
                                // A reply whose length differs from MG0_DATA_LENGTH counts as
                                // NOT_RESPONSE, which leads to a network shutdown and reconnect
                                // below.
                                if (MG0_DATA_LENGTH == rcvLength)
                                {
                                    data = new ushort[12];
                                    // Reads twelve consecutive 2-byte values from offsets 0, 2,
                                    // ..., 22, so rcvData must hold at least 24 bytes.
                                    // BitConverter uses the machine's byte order; on a
                                    // little-endian PC, bytes 0x34 and 0x12 give 0x1234.
                                    for (int i = 0; i < 12; ++i)
                                    {
                                        data[i] = BitConverter.ToUInt16(rcvData, i * 2);
                                    }
                                    error_code = ErrorCode.SUCCESS;
                                }
                                else
                                {
                                    error_code = ErrorCode.NOT_RESPONSE;
                                }
                                break;
                            }
                        case 1:
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                                break;
                            }
                        case 2:
                            {
                                error_code = ErrorCode.TIMEOUT;
                                break;
                            }
                        case 3:
                            {
                                error_code = ErrorCode.DISCONNECT;
                                break;
                            }
                        default:
                            {
                                error_code = ErrorCode.NOT_RESPONSE;
                                break;
                            }
                    }
                }
                else
                {
                    if (timeout_timer.Enabled)
                    {
                        timeout_timer.Stop();
                    }
                    // getMG0 returned false because the mode is not COMPATIBLE. No request went
                    // out, so no reply was awaited.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }
                if (error_code == ErrorCode.SUCCESS)
                {
                    // Setting trial to TRIALNUM ends the for loop after this pass, and DO reports
                    // success.
                    trial = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else
                {
                    // Device errors and timeouts simply retry on the next pass. Only on the last
                    // trial does process_type become CLOSE, and data then remains null.
                    if (error_code == ErrorCode.GET_ERRORCODE || error_code == ErrorCode.TIMEOUT)
                    {
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = ProcessType.CLOSE;
                        }
                    }
                    else if (error_code == ErrorCode.DISCONNECT)
                    {
                        //復帰ループ
                        for (int i = 0; i < CONNECT_TRIALNUM; i++)
                        {
                            // Reconnects in COMPATIBLE mode up to CONNECT_TRIALNUM times. It waits
                            // WAIT_TIME after each attempt and stops at the first attempt that
                            // leaves okNetWork true.
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
                            {
                                break;
                            }
                        }
                        // If every reconnect attempt failed, RE_BOOT is reported and the method
                        // returns without further trials.
                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                        // A successful reconnect still uses up this trial: the request repeats on
                        // the next pass, or CLOSE is set if this was the last trial.
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = ProcessType.CLOSE;
                        }
                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)
                    {
                        // Unlike the disconnect case, a missing or wrong-sized reply first shuts
                        // the network down and waits WAIT_TIME before running the same reconnect
                        // loop.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        //復帰ループ
                        for (int i = 0; i < CONNECT_TRIALNUM; i++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork == true)
                            {
                                break;
                            }
                        }
                        if (okNetWork == false)
                        {
                            process_type = ProcessType.RE_BOOT;
                            return;
                        }
                        if (trial == TRIALNUM - 1)
                        {
                            process_type = ProcessType.CLOSE;
                        }
                    }
                    else if (error_code == ErrorCode.NULL)
                    {
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        // A mode other than COMPATIBLE is not retried: TOP is reported and the
                        // method returns at once.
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
}
