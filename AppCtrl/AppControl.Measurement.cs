/*
 * Drives a projector's test-pattern registers and a colour sensor through a measurement and
 * calibration sequence. Every projector command follows one pattern: setToCompatible, a send
 * helper (setC01, getZ3B or setZ3B), a busy wait on rcv_flag, mapping rcv_status to error_code,
 * then a retry, a network re-initialisation or an early return. Each early return leaves the next
 * step for the caller in process_type, and each command method returns at once unless process_type
 * is DO. A calibration run calls startCalib, then gammaCalib or colorCalib for each step, then
 * stopCalib; getValue reads the sensor and yields only -1 sentinels until initSensor has opened a
 * device.
 */
using System;
using System.Text;
using Network_Library;
using Sensor_Library;
using AppSetingInfoFile;
using System.Timers;

namespace AppCtrl
{
    /// <summary>
    /// 制御クラス
    /// </summary>
    public partial class AppControl
    {
        /// <summary>
        /// SetSaxPatternレベル復帰コマンド
        /// </summary>
        /// <param name="type">色温度</param>
        /// <param name="swOn">オンオフ切り替え</param>
        public void setSaxPattern(int type, bool swOn)
        {
            // backcolor stays 0 unless the pattern is being switched off; in that case the current
            // background colour is read from mainCtrl and later decides the background colour step
            // after setToCEDIA.
            int backcolor = 0;      //背景色
            // On models outside the ZEUS_Z1, NX9, NX7 and NX5 group the register stays SN_NUM; the
            // group overwrites it with 40 below.
            ushort registerNumber = SN_NUM;   //レジスターナンバー
            ushort registerValue = 40; //コントロールモード

            if (swOn == false)
            {
                Program.mainCtrl.getBackColor(out backcolor);
                //背景色待避
            }

            // setToCompatible must leave process_type at DO; any other value makes the method
            // return before sendN_Comp or any register write, leaving process_type for the caller
            // to act on.
            setToCompatible();
            if (process_type != ProcessType.DO) return;
            Program.mainCtrl.sendN_Comp();                                           //モードON

            // ZEUS_Z1, NX9, NX7 and NX5 form one group that sets register 356 before writing
            // register 40; the same list is tested again after the retry loop, so a model added to
            // the group must be added in both places.
            if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||     //チルト処理
                Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            {
                ushort registerNumberIST3NOSW = 356;

                // Switching on with type 0, 2 or 4 writes 0 to register 356 with the last argument
                // false, per the existing note; types 1, 3 and 5 leave it alone. Switching off
                // always writes 2. Each write is followed by 100 ms before the next command.
                if (swOn == true)
                {
                    switch (type)
                    {
                        case 5:
                            break;
                        case 0:
                        case 2:
                        case 4:
                            //チルトOFF
                            setCMSRegister(registerNumberIST3NOSW, 0, false);        //Tiltオフ。EXE終了時に戻さない
                            System.Threading.Thread.Sleep(100);
                            break;
                    }
                }
                else
                {
                    setCMSRegister(registerNumberIST3NOSW, 2, false);        //Tiltオン
                    System.Threading.Thread.Sleep(100);
                }

                // Example: type 3 switched on for an NX7 sends register 40 with value 19; the same
                // type on any other model sends register SN_NUM with value 53. Types outside 0 to
                // 5 send 0.
                registerNumber = 40;
                switch (type)
                {
                    case 0: registerValue = GstepCommand; break;
                    case 1: registerValue = 19; break;

                    case 2: registerValue = GstepCommand; break;
                    case 3: registerValue = 19; break;

                    case 4: registerValue = GstepCommand; break;
                    case 5: registerValue = 19; break;
                    default: registerValue = 0; break;
                }
            }
            else
            {
                switch (type)
                {
                    case 0: registerValue = GstepCommand; break;
                    case 1: registerValue = 21; break;

                    case 2: registerValue = 49; break;
                    case 3: registerValue = 53; break;

                    case 4: registerValue = 57; break;
                    case 5: registerValue = 61; break;
                    default: registerValue = 0; break;
                }
            }
            // Switching off replaces whatever the type chose with 0 when EnableInput is true and 3
            // otherwise, so when swOn is false the type has no effect on any value that is sent.
            if (swOn == false) 
            {
                        if (Program.mainCtrl.EnableInput == true)
                        {
                            registerValue = 0; //コントロールモード
                        }
                        else
                        {
                            registerValue = 3; //コントロールモード
                        }
                        //背景色復帰
            }

            // rcv_status is set to -1 once before the retry loop; if nothing updates it, the
            // default branch below maps it to NOT_RESPONSE.
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++) //内部リトライ処理
            {
                // Each try starts timeout_timer, waits WAIT_TIME_CMP ms and sends through setC01.
                // The do-while then sleeps SN_NUM ms per turn until rcv_flag is false, which
                // nothing in this method changes while it spins, and stops the timer if it is
                // still running.
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                if (setC01(registerNumber, registerValue) == true) //コマンド送信
                {
                    //受け取り待ちウェイト
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag == true);
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();

                    // rcv_status 0 becomes NULL; 1 is a reply whose returnCode must equal NORMAL;
                    // 2 is TIMEOUT; 3 is DISCONNECT; any other value is NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0: error_code = ErrorCode.NULL; break;
                        case 1:
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            {
                                // onSAXPattern changes only on a NORMAL reply, so a failed switch
                                // keeps its old value; setSaxPatternLevel sends nothing while it
                                // is false.
                                if (swOn == true)
                                {
                                    onSAXPattern = true;
                                }
                                else
                                {
                                    onSAXPattern = false;
                                }
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                // A reply with a non-NORMAL returnCode is retried like a timeout
                                // in the branch below.
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;
                        case 2: error_code = ErrorCode.TIMEOUT; break;
                        case 3: error_code = ErrorCode.DISCONNECT; break;
                        default: error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // Setting i to TRIALNUM ends the loop after this pass, and process_type DO lets
                // the steps after the loop run.
                if (error_code == ErrorCode.SUCCESS)    //エラー無し
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO; //終了
                }
                else if (error_code == ErrorCode.GET_ERRORCODE ||
                        error_code == ErrorCode.TIMEOUT)
                {
                    // When the last try fails too, the caller is told to close, as on a NULL reply.
                    if (i == TRIALNUM - 1)
                    {
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
                else if (error_code == ErrorCode.DISCONNECT)//通信異常
                {
                    //ネットワークを再初期化(リトライ回数規定数まで)
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // A dropped link is rebuilt with up to CONNECT_TRIALNUM calls to
                        // initNetwork in COMPATIBLE mode, WAIT_TIME ms apart, stopping at the
                        // first that sets okNetWork. Success falls through to the next try of the
                        // same command; failure sets RE_BOOT and returns.
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)//リトライ規定回数失敗
                    {
                        process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)//通信異常
                {
                    // NOT_RESPONSE differs from DISCONNECT only in closing the network with
                    // shutDownNetwork and waiting WAIT_TIME ms before the same reconnection loop.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    //ネットワークを再初期化(リトライ回数規定数まで)
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)  //正常終了
                {
                    // A NULL reply ends the sequence with CLOSE. Like every early return here, it
                    // skips setToCEDIA and the background colour step after the loop.
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // If setC01 could not send, TOP tells the caller to restart from the
                    // beginning; no further try is made here.
                    process_type = ProcessType.TOP;          //先頭に戻りやり直し
                    return;
                }
                else
                {
                    //CEDIAへ
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
                // Reached on success, or when the final try needed a reconnect that worked; the
                // 2000 ms pause comes before setToCEDIA switches the command mode back.
                System.Threading.Thread.Sleep(2000);
                setToCEDIA();
                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||    //チルト処理
                    Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                {
                    // The background colour step runs only for the tilt group when switching off,
                    // and setBackColor is called only when EnableInput is false and the saved
                    // backcolor is 0.
                    if (swOn == false)
                    {
                        if (Program.mainCtrl.EnableInput == false && backcolor == 0)
                        {
                            Program.mainCtrl.setBackColor(backcolor);       //背景色目表
                        }
                    }
                }
                return;
        }
        //2線方式階調印加0~4095
        /// <summary>
        /// SetSaxPatternレベルコマンド
        /// </summary>
        /// <param name="red">赤色</param>
        /// <param name="green">緑色</param>
        /// <param name="blue">青色</param>
        public void setSaxPatternLevel(ushort red, ushort green, ushort blue)
        {
            int i;
            ushort register = 0;
            ushort reg_val = 0;
            int step = 0;
            // Models outside the tilt group use the 2D and 3D registers, and ZEUS_Z1, NX9, NX7 and
            // NX5 use the Com registers; the first three of each set carry the levels for every
            // source, the second three only for 3D sources.
            ushort cmdhead2DR = 11;
            ushort cmdhead2DG = 12;
            ushort cmdhead2DB = 13;
            ushort cmdhead3DR = SN_NUM + 4;
            ushort cmdhead3DG = LOGSTEP + 0;
            ushort cmdhead3DB = 16;
            ushort cmdheadComR = 42;
            ushort cmdheadComG = 43;
            ushort cmdheadComB = 44;
            ushort cmdheadComR2 = 45;
            ushort cmdheadComG2 = 46;
            ushort cmdheadComB2 = 47;


            // Only onSAXPattern guards the sends: nothing is written until setSaxPattern has
            // switched the pattern on with a NORMAL reply.
            setToCompatible();

            if (onSAXPattern == false) return;

            // 3D sources write six registers, the same three levels twice into two register sets;
            // every other source writes three.
            if (source_type == SourceType._3D24Hz ||
                source_type == SourceType._3D60Hz)
            {
                step = 6;
            }
            else
            {
                step = 3;
            }
            
            for (i = 0; i < step; i++)
            {
                if (Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 ||     //チルト処理
                    Program.mainCtrl.PJ_Type == ProjectorType.NX9 ||
                    Program.mainCtrl.PJ_Type == ProjectorType.NX7 ||
                    Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                {
                    switch (i)
                    {
                        // Each level is masked with 0x00FFF to keep its low 12 bits, so 0x1ABC is
                        // sent as 0xABC. Example for a tilt model and a 3D source with red 0x0FF0
                        // and the rest 0: writes 42=0x0FF0, 43=0, 44=0, 45=0x0FF0, 46=0, 47=0.
                        case 0: register = cmdheadComR; reg_val = (ushort)(red & 0x00FFF); break;
                        case 1: register = cmdheadComG; reg_val = (ushort)(green & 0x00FFF); break;
                        case 2: register = cmdheadComB; reg_val = (ushort)(blue & 0x00FFF); break;
                                                                                        
                        case 3: register = cmdheadComR2; reg_val = (ushort)(red & 0x00FFF); break;
                        case 4: register = cmdheadComG2; reg_val = (ushort)(green & 0x00FFF); break;
                        case 5: register = cmdheadComB2; reg_val = (ushort)(blue & 0x00FFF); break;
                        default: register = cmdheadComG; reg_val = 0; break;
                    }

                }
                else
                {
                    switch (i)
                    {
                        // The same mapping for other models: a 2D source with red 0x0FF0 writes
                        // 11=0x0FF0, 12=0, 13=0.
                        case 0: register = cmdhead2DR; reg_val = (ushort)(red & 0x00FFF); break;
                        case 1: register = cmdhead2DG; reg_val = (ushort)(green & 0x00FFF); break;
                        case 2: register = cmdhead2DB; reg_val = (ushort)(blue & 0x00FFF); break;
                        case 3: register = cmdhead3DR; reg_val = (ushort)(red & 0x00FFF); break;
                        case 4: register = cmdhead3DG; reg_val = (ushort)(green & 0x00FFF); break;
                        case 5: register = cmdhead3DB; reg_val = (ushort)(blue & 0x00FFF); break;
                        default: register = cmdhead2DG; reg_val = 0; break;
                    }
                }

                // Each register gets its own retry loop with rcv_status reset to -1. A register
                // that keeps failing with an error reply or timeout for TRIALNUM tries is passed
                // over with process_type unchanged, and the next register is written.
                rcv_status = -1;
                for (int j = 0; j < TRIALNUM; j++) //内部リトライ処理
                {
                    timeout_timer.Start();
                    System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                    if (setC01(register, reg_val) == true) //コマンド送信
                    {
                        // Same wait as in setSaxPattern: SN_NUM ms per turn until rcv_flag is
                        // false, then the timer is stopped if still running.
                        do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag == true);//受け取り待ちウェイト
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        switch (rcv_status)
                        {
                            case 0: error_code = ErrorCode.NULL; break;
                            case 1:
                                if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                                { error_code = ErrorCode.SUCCESS; }
                                else
                                { error_code = ErrorCode.GET_ERRORCODE; }
                                break;
                            case 2: error_code = ErrorCode.TIMEOUT; break;
                            case 3: error_code = ErrorCode.DISCONNECT; break;
                            default: error_code = ErrorCode.NOT_RESPONSE; break;
                        }
                    }
                    else
                    {
                        // A failed send stops the timer before TOP is set below.
                        if (timeout_timer.Enabled == true) timeout_timer.Stop();
                        error_code = ErrorCode.NOT_SETCOMMAND;
                    }

                    if (error_code == ErrorCode.SUCCESS)    //エラー無し
                    {
                        // Ends only this register's loop; the outer loop goes on to the next
                        // register.
                        j = TRIALNUM;
                        process_type = ProcessType.DO; //終了
                    }
                    else if (error_code == ErrorCode.GET_ERRORCODE ||
                            error_code == ErrorCode.TIMEOUT)
                    {

                    }
                    else if (error_code == ErrorCode.DISCONNECT)//通信異常
                    {
                        //ネットワークを再初期化(リトライ回数規定数まで)
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            // Same reconnection rule as setSaxPattern: success retries the same
                            // register, while failure after CONNECT_TRIALNUM attempts returns with
                            // RE_BOOT and leaves the remaining registers unwritten.
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork) { break; }
                        }

                        if (!okNetWork)//リトライ規定回数失敗
                        {
                            process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                            return;
                        }

                    }
                    else if (error_code == ErrorCode.NOT_RESPONSE)//通信異常
                    {
                        // Closing the network first is what sets NOT_RESPONSE apart from
                        // DISCONNECT; the reconnection loop after it is the same.
                        shutDownNetwork();
                        System.Threading.Thread.Sleep(WAIT_TIME);

                        //ネットワークを再初期化(リトライ回数規定数まで)
                        for (int k = 0; k < CONNECT_TRIALNUM; k++)
                        {
                            initNetwork(CmdProc.CommandMode.COMPATIBLE);
                            System.Threading.Thread.Sleep(WAIT_TIME);
                            if (okNetWork) { break; }
                        }

                        if (!okNetWork)
                        {
                            process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                            return;
                        }
                        
                    }
                    else if (error_code == ErrorCode.NULL)  //正常終了
                    {
                        // NULL, NOT_SETCOMMAND and any other code return at once, so registers
                        // after the current one keep their previous levels. This method never
                        // calls setToCEDIA, so the mode set by setToCompatible lasts until a later
                        // call changes it, such as stopCalib.
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                    else if (error_code == ErrorCode.NOT_SETCOMMAND)
                    {
                        process_type = ProcessType.TOP;          //先頭に戻りやり直し
                        return;
                    }
                    else
                    {
                        //CEDIAへ
                        process_type = ProcessType.CLOSE;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// プロファイル名取得メソッド
        /// </summary>
        /// <param name="profile_num">プロファイル番号</param>
        /// <param name="profile_name">プロファイル名</param>
        public void getProfileName(byte profile_num, out string profile_name)
        {
            // "-" is what the caller gets whenever no reply data arrived, including every early
            // return.
            profile_name = "-";

            setToCompatible();
            // Same guard as setSaxPattern: nothing is sent unless setToCompatible leaves
            // process_type at DO.
            if (process_type != ProcessType.DO) return;
            Program.mainCtrl.sendN_Comp();                                           //モードON
            
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++) //内部リトライ処理
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                // getZ3B sends the request for this profile number; the reply bytes arrive through
                // rcvData and rcvLength.
                if (getZ3B(profile_num) == true)
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag == true);//受け取り待ちウェイト
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        // For this request a status of 0 carries data: rcvLength bytes of rcvData
                        // are copied and read as ASCII, so 0x41 0x42 0x43 0x44 gives "ABCD" and
                        // any byte above 0x7F becomes '?'. rcvLength must not exceed rcvData's
                        // length, or the copy throws IndexOutOfRangeException.
                        case 0:
                            {
                                byte[] array = new byte[rcvLength];
                                for (int j = 0; j < rcvLength; j++) { array[j] = rcvData[j]; }
                                profile_name = Encoding.ASCII.GetString(array);
                                error_code = ErrorCode.SUCCESS;
                                break;
                            }
                        // Status 1 counts as an error reply here, with no returnCode check, and is
                        // retried like a timeout.
                        case 1: error_code = ErrorCode.GET_ERRORCODE; break;
                        case 2: error_code = ErrorCode.TIMEOUT; break;
                        case 3: error_code = ErrorCode.DISCONNECT; break;
                        default: error_code = ErrorCode.NOT_RESPONSE; break;
                    }
                }
                else
                {
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }


                // After TRIALNUM error replies or timeouts the loop ends with profile_name still
                // "-", and setToCEDIA still runs.
                if (error_code == ErrorCode.SUCCESS)    //エラー無し
                {
                    i = TRIALNUM;
                    process_type = ProcessType.DO; //終了
                }
                else if (error_code == ErrorCode.GET_ERRORCODE ||
                        error_code == ErrorCode.TIMEOUT)
                {

                }
                else if (error_code == ErrorCode.DISCONNECT)//通信異常
                {
                    //ネットワークを再初期化(リトライ回数規定数まで)
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Same reconnection rule as the other commands: success retries the
                        // request, failure after CONNECT_TRIALNUM attempts returns with RE_BOOT.
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }

                    if (!okNetWork)//リトライ規定回数失敗
                    {
                        process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)//通信異常
                {
                    // NOT_RESPONSE closes the network and waits WAIT_TIME ms before reconnecting.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    //ネットワークを再初期化(リトライ回数規定数まで)
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }
                    
                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                        return;
                    }
                    
                }
                else if (error_code == ErrorCode.NULL)  //正常終了
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    // A request that could not be sent asks the caller to start over with TOP.
                    process_type = ProcessType.TOP;          //先頭に戻りやり直し
                    return;
                }
                else
                {
                    //CEDIAへ
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }
            // Reached only on success or after the retries ran out; the early returns above skip
            // this switch back to CEDIA.
            setToCEDIA();
            return;
        }



        /// <summary>
        /// プロファイル名設定メソッド
        /// </summary>
        /// <param name="profile_num">プロファイル番号</param>
        /// <param name="profile_name">プロファイル名</param>
        public void setProfileName(byte profile_num, byte[] profile_name)
        {    
            // Same guard as the other commands. profile_name goes to setZ3B unchanged, so this
            // method applies no length or encoding rule of its own.
            setToCompatible();
            if (process_type != ProcessType.DO) return;
            Program.mainCtrl.sendN_Comp();                                           //モードON


            
            rcv_status = -1;
            for (int i = 0; i < TRIALNUM; i++) //内部リトライ処理
            {
                timeout_timer.Start();
                System.Threading.Thread.Sleep(WAIT_TIME_CMP);
                if (setZ3B(profile_num, profile_name) == true) //コマンド送信
                {
                    do { System.Threading.Thread.Sleep(SN_NUM); } while (rcv_flag == true);  //受け取り待ちウェイト
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    switch (rcv_status)
                    {
                        // For a write, status 0 maps to NULL and ends with CLOSE, and status 1 is
                        // a reply whose returnCode must be NORMAL.
                        case 0: error_code = ErrorCode.NULL; break;
                        case 1:
                            if (returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0)
                            { error_code = ErrorCode.SUCCESS; }
                            else
                            { error_code = ErrorCode.GET_ERRORCODE; }
                            break;
                        case 2: error_code = ErrorCode.TIMEOUT; break;
                        case 3: error_code = ErrorCode.DISCONNECT; break;
                        default: error_code = ErrorCode.NOT_RESPONSE; break;
                    }

                }
                else
                {
                    // A failed send stops the timer and returns TOP below without another try.
                    if (timeout_timer.Enabled == true) timeout_timer.Stop();
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                if (error_code == ErrorCode.SUCCESS)    //エラー無し
                {
                    // Success ends the loop; an error reply or timeout on every try also ends it,
                    // and in both cases setToCEDIA runs.
                    i = TRIALNUM;
                    process_type = ProcessType.DO; //終了
                }
                else if (error_code == ErrorCode.GET_ERRORCODE ||
                        error_code == ErrorCode.TIMEOUT)
                {
                }
                else if (error_code == ErrorCode.DISCONNECT)//通信異常
                {
                    //ネットワークを再初期化(リトライ回数規定数まで)
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        // Reconnection as in the other commands; failure after CONNECT_TRIALNUM
                        // attempts returns with RE_BOOT.
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }

                    if (!okNetWork)//リトライ規定回数失敗
                    {
                        process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                        return;
                    }
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)//通信異常
                {
                    // NOT_RESPONSE closes the network before the same reconnection loop.
                    shutDownNetwork();
                    System.Threading.Thread.Sleep(WAIT_TIME);

                    //ネットワークを再初期化(リトライ回数規定数まで)
                    for (int j = 0; j < CONNECT_TRIALNUM; j++)
                    {
                        initNetwork(CmdProc.CommandMode.COMPATIBLE);
                        System.Threading.Thread.Sleep(WAIT_TIME);
                        if (okNetWork) { break; }
                    }


                    if (!okNetWork)
                    {
                        process_type = ProcessType.RE_BOOT; //再起動シーケンスへ
                        return;
                    }
                }
                else if (error_code == ErrorCode.NULL)  //正常終了
                {
                    process_type = ProcessType.CLOSE;
                    return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)
                {
                    process_type = ProcessType.TOP;          //先頭に戻りやり直し
                    return;
                }
                else
                {
                    //CEDIAへ
                    process_type = ProcessType.CLOSE;
                    return;
                }
            }

            // Reached only on success or exhausted retries; every early return skips it.
            setToCEDIA();
            return;
        }

        /// <summary>
        /// センサー接続初期化メソッド
        /// </summary>
        public void initSensor()
        {
            // Opening is skipped when a sensor is already open, but the LED blink below still runs
            // on every call.
            if (okConnectSensor == false)			//センサー
            {
                // The three Spyder models get the same settings except deviceType: calibType from
                // numA, measureType true, XYZ data, and r, g and b values of 2048. A sensor_type
                // without a case keeps the previous settings and deviceType, and still reaches
                // SLOpenDevice below.
                switch (sensor_type)
                {
                    case SensorType.SPYDER4:
                        setting_param.param_spyder.calibType = numA;//3にすればキャリブ用ファイル（参照ファイルの指定）
                        setting_param.param_spyder.measureType = true;
                        ctrlSensorLib.deviceType = SensorLib.DeviceType.DEVICE_SPYDER4;
                        data_type = SensorLib.DataType.DATA_TYPE_XYZ;
                        setting_param.param_spyder.r_val = 2048;
                        setting_param.param_spyder.g_val = 2048;
                        setting_param.param_spyder.b_val = 2048;
                        break;

                    case SensorType.SPYDER5:
                        setting_param.param_spyder.calibType = numA;//3にすればキャリブ用ファイル（参照ファイルの指定）
                        setting_param.param_spyder.measureType = true;
                        ctrlSensorLib.deviceType = SensorLib.DeviceType.DEVICE_SPYDER5;
                        data_type = SensorLib.DataType.DATA_TYPE_XYZ;
                        setting_param.param_spyder.r_val = 2048;
                        setting_param.param_spyder.g_val = 2048;
                        setting_param.param_spyder.b_val = 2048;
                        break;

                    case SensorType.SPYDERX:
                        setting_param.param_spyder.calibType = numA;//3にすればキャリブ用ファイル（参照ファイルの指定）
                        setting_param.param_spyder.measureType = true;
                        ctrlSensorLib.deviceType = SensorLib.DeviceType.DEVICE_SPYDERX;
                        data_type = SensorLib.DataType.DATA_TYPE_XYZ;
                        setting_param.param_spyder.r_val = 2048;
                        setting_param.param_spyder.g_val = 2048;
                        setting_param.param_spyder.b_val = 2048;
                        break;

                    case SensorType.I1PRO:
                        // I1PRO uses MeasureType 0 and a null ColorspaceType; MeasureType 0
                        // selects XYZ data, any other value selects SPC.
                        setting_param.param_i1ProParam.MeasureType = 0;
                        setting_param.param_i1ProParam.ColorspaceType = null;
                        ctrlSensorLib.deviceType = SensorLib.DeviceType.DEVICE_I1PRO;
                        if (setting_param.param_i1ProParam.MeasureType == 0)
                        {
                            data_type = SensorLib.DataType.DATA_TYPE_XYZ;
                        }
                        else
                        {
                            data_type = SensorLib.DataType.DATA_TYPE_SPC;
                        }
                        break;
                }

                // i1pro_connect_flag outlives okConnectSensor, so an i1Pro opened before counts as
                // connected without another SLOpenDevice call; the flag is cleared only when
                // opening fails or shutDownSensor runs.
                if (sensor_type == SensorType.I1PRO)		//i1Pro
                {
                    if (i1pro_connect_flag == true)
                    {
                        okConnectSensor = true;
                    }
                    else if (ctrlSensorLib.SLOpenDevice(setting_param) == 0)
                    {
                        okConnectSensor = true;
                        i1pro_connect_flag = true;
                    }
                    else
                    {
                        // A failed i1Pro open also closes the device through shutDownSensor. Both
                        // failure paths set sensor_type to NOT_SENSOR, which has no case above, so
                        // a later call reopens with the old settings unless sensor_type is set
                        // again first.
                        shutDownSensor();
                        okConnectSensor = false;
                        i1pro_connect_flag = false;
                        sensor_type = SensorType.NOT_SENSOR;
                    }
                }
                else
                {
                    // SLOpenDevice returning 0 is the only result treated as success.
                    if (ctrlSensorLib.SLOpenDevice(setting_param) == 0)
                    {
                        okConnectSensor = true;
                    }
                    else
                    {
                        okConnectSensor = false;
                        sensor_type = SensorType.NOT_SENSOR;
                    }
                }
            }

            if (okConnectSensor == true)					//センサー初期化
            {
                // The LED is switched on, held for DC_INITDONETIME ms and switched off;
                // onSensorLED follows only the calls that return 0.
                if (ctrlSensorLib.SLSetLED(true) == 0) onSensorLED = true;
                System.Threading.Thread.Sleep(DC_INITDONETIME);                //500

                if (ctrlSensorLib.SLSetLED(false) == 0) onSensorLED = false;
            }
        }
        /// <summary>
        /// センサー切断メソッド
        /// </summary>
        public void shutDownSensor()				//センサー接続クローズ
        {
            // The I1PRO check must run before sensor_type is reset to NOT_SENSOR; otherwise
            // i1pro_connect_flag would stay set and the next initSensor would treat the closed
            // i1Pro as connected without opening it.
            okConnectSensor = false;                                  
            ctrlSensorLib.SLCloseDevice();
            if (sensor_type == SensorType.I1PRO)
            {
                i1pro_connect_flag = false;
            }
            sensor_type = SensorType.NOT_SENSOR;
        }

        /// <summary>
        /// 測定メソッド
        /// </summary>
        /// <param name="sec">測定間隔</param>
        /// <param name="type">測定タイプ</param>
        public void getValue(double sec, measureType type)
        {
            // -1 in x_val, y_val, z_val and lux_val marks "no measurement". spc_val is never reset
            // here, so after a failure it keeps its last value.
            if (okConnectSensor == false)							//センサー
            {
                x_val = -1; y_val = -1; z_val = -1; lux_val = -1;
                return;
            }

            int ret_status;
            // The interval in seconds becomes milliseconds, so 2.5 gives 2500; for Spyder sensors
            // this value goes to SLGetMeasData unchanged.
            int measure_time = (int)(sec * 1000);//mSec

            switch (sensor_type)
            {
                case SensorType.SPYDER4:
                case SensorType.SPYDER5:
                case SensorType.SPYDERX:
                    // Spyder models only choose what to measure: measureType true for BACK_XYZ,
                    // false for FRONT_LUX, and unchanged for any other type. Their only sensor
                    // call is SLGetMeasData below.
                    if (type == measureType.BACK_XYZ)
                    {
                        setting_param.param_spyder.measureType = true;
                    }
                    else if (type == measureType.FRONT_LUX)
                    {
                        setting_param.param_spyder.measureType = false;
                    }
                    break;

                case SensorType.I1PRO:
                default:
                    // I1PRO and any other type trigger a measurement with up to three
                    // SLDoMeasurement calls 200 ms apart. Results 0 and 4 count as success, and a
                    // third failure sets the sentinels and returns. The out argument replaces
                    // measure_time with the value the library reports.
                    for (int i = 2; i >= 0; i--)
                    {
                        ret_status = ctrlSensorLib.SLDoMeasurement(setting_param, out measure_time);
                        if (ret_status == 0 ||
                            ret_status == 4)
                        {
                            break;
                        }
                        else
                        {
                            if (i == 0)
                            {
                                x_val = -1; y_val = -1; z_val = -1; lux_val = -1;
                                return;
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(200);
                            }
                        }
                    }
                    // A pause of GSTEP_ORIGIN ms follows a successful trigger, before the data is
                    // read.
                    System.Threading.Thread.Sleep(GSTEP_ORIGIN);
                    break;
            }


            // SLGetMeasData accepts the same two results, 0 and 4, as success.
            ret_status = ctrlSensorLib.SLGetMeasData(data_type, setting_param, measure_time);
            // With OkVersionKai set, a SpyderX back reading of exactly 0, 0, 0 counts as failed
            // whatever ret_status says: x, y and z become -1 and lux_val keeps its last value.
            if (Program.mainCtrl.OkVersionKai == true && sensor_type == SensorType.SPYDERX)//スパイダーX対応
            {
                if (type == measureType.BACK_XYZ)
                {
                    if (ctrlSensorLib.Xval == 0 && ctrlSensorLib.Yval == 0 && ctrlSensorLib.Zval == 0)
                    {
                        x_val = -1; y_val = -1; z_val = -1;
                        return;
                    }
                }
            }
            if (ret_status == 0 ||
                ret_status == 4)
            {
                // XYZ data is used by type. BACK_XYZ multiplies each value by 1000 before
                // calcSensorComp, so Xval 0.25 enters as 250. FRONT_LUX stores the raw Yval as
                // lux_val and leaves x, y and z as they were. Any other type sets all four
                // sentinels.
                if (data_type == SensorLib.DataType.DATA_TYPE_XYZ)
                {
                    if (type == measureType.BACK_XYZ)
                    {
                        double x, y, z;
                        calcSensorComp(ctrlSensorLib.Xval * 1000, ctrlSensorLib.Yval * 1000, ctrlSensorLib.Zval * 1000,
                                        out x, out y, out z);	//XYZ補正
                        x_val = x;
                        y_val = y;
                        z_val = z;
                    }
                    else if (type == measureType.FRONT_LUX)
                    {
                        lux_val = ctrlSensorLib.Yval;
                    }
                    else
                    {
                        x_val = -1; y_val = -1; z_val = -1; lux_val = -1;
                    }

                }
                else if (data_type == SensorLib.DataType.DATA_TYPE_SPC)
                {
                    // SPC data fills only spc_val. Any other data type copies the raw X, Y and Z
                    // without the 1000 factor or calcSensorComp.
                    spc_val = ctrlSensorLib.SPC;
                }
                else
                {
                    x_val = ctrlSensorLib.Xval;
                    y_val = ctrlSensorLib.Yval;
                    z_val = ctrlSensorLib.Zval;
                }
            }
            else
            {
                // A failed read sets all four sentinels but leaves spc_val unchanged.
                x_val = -1; y_val = -1; z_val = -1; lux_val = -1;
            }
        }


        /// <summary>
        /// センサ切り替えメソッド
        /// </summary>
        public void setLEDStatus(bool status)
        {
            // onSensorLED changes only when SLSetLED returns 0, so after a failed call it still
            // shows the last confirmed state.
            if (status == true)
            {
                if (ctrlSensorLib.SLSetLED(true) == 0) //ON
                {
                    onSensorLED = true;
                }
            }
            else
            {
                if (ctrlSensorLib.SLSetLED(false) == 0) //OFF
                {
                    onSensorLED = false;
                }
            }
        }

        /// <summary>
        /// 校正データ初期化メソッド
        /// </summary>
        public void initCalib()
        {
            // gammaCalibType sets the number of gamma steps: 0 and unknown values give
            // GSTEP_ORIGIN, 1 gives 9, 2 gives GSTEP_33, and 3 gives GstepCommand. startCalib
            // repeats this mapping and gammaCalib picks its step table by the same type, so all
            // three must change together.
            switch (gammaCalibType)
            {
                case 0:
                    measureVal_GR = new double[GSTEP_ORIGIN];
                    measureVal_GG = new double[GSTEP_ORIGIN];
                    measureVal_GB = new double[GSTEP_ORIGIN];
                    break;
                case 1:
                    measureVal_GR = new double[9];
                    measureVal_GG = new double[9];
                    measureVal_GB = new double[9];
                    break;
                case 2:
                    measureVal_GR = new double[GSTEP_33];
                    measureVal_GG = new double[GSTEP_33];
                    measureVal_GB = new double[GSTEP_33];
                    break;
                case 3:
                    measureVal_GR = new double[GstepCommand];
                    measureVal_GG = new double[GstepCommand];
                    measureVal_GB = new double[GstepCommand];                    
                    break;
                default:
                    measureVal_GR = new double[GSTEP_ORIGIN];
                    measureVal_GG = new double[GSTEP_ORIGIN];
                    measureVal_GB = new double[GSTEP_ORIGIN];
                    break;
            }

            // size repeats the mapping above, so the loop clears exactly the length that was
            // allocated.
            int size;
            switch (gammaCalibType)
            {
                case 0: size = GSTEP_ORIGIN; break;
                case 1: size = 9; break;
                case 2: size = GSTEP_33; break;
                case 3: size = GstepCommand; break;
                default: size = GSTEP_ORIGIN; break;
            }

            for (int i = 0; i < size; i++)
            {
                measureVal_GR[i] = 0;
                measureVal_GG[i] = 0;
                measureVal_GB[i] = 0;
            }

            //C更正 メンバ初期化
            measureVal_CX = new double[4];
            // The colour arrays always hold four entries, whatever gammaCalibType is.
            measureVal_CY = new double[4];
            measureVal_CZ = new double[4];
            for (int i = 0; i < 4; i++)
            {
                measureVal_CX[i] = 0;
                measureVal_CY[i] = 0;
                measureVal_CZ[i] = 0;
            }
        }
         /// <summary>
        /// 色校正開始メソッド
        /// </summary>
        public int startCalib()
        {
            // A controller in COMPATIBLE mode is switched to CEDIA first; a failed switch returns
            // 0.
            if (lanController.GetCommandMode() == CmdProc.CommandMode.COMPATIBLE)
            {
                setToCEDIA();
                if (process_type != ProcessType.DO) return 0;
            }

            //8到階調印加モードにする
            if (source_type == AppControl.SourceType._2D60Hz |
                source_type == AppControl.SourceType._2D24Hz |
                source_type == AppControl.SourceType._2D4K60Hz |
                source_type == AppControl.SourceType._2D4K24Hz)
            {
                // The source type picks the pattern: every 2D source uses type 1, 3D 24 Hz uses
                // type 3 and 3D 60 Hz uses type 5, all switched on. Any other source calls
                // setSaxPattern(1, false), which on success leaves onSAXPattern false, so later
                // level writes send nothing.
                setSaxPattern(1, true);
                if (process_type != ProcessType.DO) return 0;
            }
            else if (source_type == AppControl.SourceType._3D24Hz)
            {
                setSaxPattern(3, true);
                if (process_type != ProcessType.DO) return 0;
            }
            else if (source_type == AppControl.SourceType._3D60Hz)
            {
                setSaxPattern(5, true);
                if (process_type != ProcessType.DO) return 0;
            }
            else
            {
                setSaxPattern(1, false);
                if (process_type != ProcessType.DO) return 0;
            }

            // The method ends in compatible mode after sendN_Comp; a failed switch returns 0.
            setToCompatible();
            if (process_type != ProcessType.DO) return 0;
            Program.mainCtrl.sendN_Comp();

            // On success the method returns the gamma step count for gammaCalibType, the same
            // length initCalib allocates; 0 means a step failed and process_type says why.
            int size;
            switch (gammaCalibType)
            {
                case 0: size = GSTEP_ORIGIN; break;
                case 1: size = 9; break;
                case 2: size = GSTEP_33; break;
                case 3: size = GstepCommand; break;
                default: size = GSTEP_ORIGIN; break;
            }
            return size;
        }

         /// <summary>
        /// 色校正終了メソッド
        /// </summary>
        public void stopCalib()				//色校正終了
        {
                // The mode is switched to CEDIA before the pattern is turned off with type 0;
                // setSaxPattern then switches to compatible, sends, and returns to CEDIA itself
                // when it reaches the end.
                setToCEDIA();
                if (process_type != ProcessType.DO) return;
                setSaxPattern(0, false);
                return;
        }
        /// <summary>
        /// ガンマ調整メソッド
        /// </summary>
        /// <param name="color">色</param>
        /// <param name="step">ステップ</param>
        public double gammaCalib(int color, int step)
        {
            byte[] gammastep;
            // The table follows gammaCalibType, with unknown values falling back to
            // GAMMASTEP_ORIGIN; step must be a valid index into the chosen table, or
            // IndexOutOfRangeException is thrown.
            switch (gammaCalibType)
            {
                case 0: gammastep = GAMMASTEP_ORIGIN; break;
                case 1: gammastep = GammaSteps9; break;
                case 2: gammastep = GammaSteps33; break;
                case 3: gammastep = GammaSteps17; break;
                default: gammastep = GAMMASTEP_ORIGIN; break;
            }

            // Colors 0, 1 and 2 drive red, green or blue alone with the table value shifted left
            // by 4, so 20 becomes 320 and 255 becomes 4080, within setSaxPatternLevel's 12-bit
            // mask. Any other color sends nothing but still returns a wait time.
            if (color == 0)
            {
                setSaxPatternLevel((ushort)(gammastep[step] << 4), 0, 0);
                // 0 is returned when the write failed; every wait time below is at least 1, so the
                // two cannot be confused.
                if (process_type != ProcessType.DO) return 0;
            }
            else if (color == 1)
            {
                setSaxPatternLevel(0, (ushort)(gammastep[step] << 4), 0);
                if (process_type != ProcessType.DO) return 0;
            }
            else if (color == 2)
            {
                setSaxPatternLevel(0, 0, (ushort)(gammastep[step] << 4));
                if (process_type != ProcessType.DO) return 0;
            }
            double sec;
            // Darker steps get longer waits: a table value of 20 gives 4 s and 48 gives 3 s.
            // Values above 64 up to HEADER_LENGTH give 2 s, and larger values give 1 s.
            if (gammastep[step] <= 32)  //0~32
            {
                sec = 4;
            }
            else if (gammastep[step] <= 64) //33~64
            {
                sec = 3;
            }
            else if (gammastep[step] <= HEADER_LENGTH)//65~128
            {
                sec = 2;
            }
            else//129~255
            {
                sec = 1;
            }

            return sec;
        }
        /// <summary>
        /// 色調整メソッド
        /// </summary>
        /// <param name="step">ステップ</param>
        public double colorCalib(int step)
        {
            // Step 0 and any step outside 1 to 3 show all three channels at COLOR_MEASUREVAL
            // shifted left by 4; steps 1, 2 and 3 show red, green or blue alone at that level.
            if (step == 0)
            {
                setSaxPatternLevel((ushort)(COLOR_MEASUREVAL << 4), (ushort)(COLOR_MEASUREVAL << 4), (ushort)(COLOR_MEASUREVAL << 4));
                // As in gammaCalib, 0 reports a failed write and process_type says why.
                if (process_type != ProcessType.DO) return 0;
            }
            else if (step == 1)
            {
                setSaxPatternLevel((ushort)(COLOR_MEASUREVAL << 4), 0, 0);
                if (process_type != ProcessType.DO) return 0;
            }
            else if (step == 2)
            {
                setSaxPatternLevel(0, (ushort)(COLOR_MEASUREVAL << 4), 0);
                if (process_type != ProcessType.DO) return 0;
            }
            else if (step == 3)
            {
                setSaxPatternLevel(0, 0, (ushort)(COLOR_MEASUREVAL << 4));
                if (process_type != ProcessType.DO) return 0;
            }
            else 
            {
                 setSaxPatternLevel((ushort)(COLOR_MEASUREVAL << 4), (ushort)(COLOR_MEASUREVAL << 4), (ushort)(COLOR_MEASUREVAL << 4));
              if (process_type != ProcessType.DO) return 0;
            }

            double sec;
            // The wait depends only on COLOR_MEASUREVAL, so every step returns the same number of
            // seconds, with the same thresholds as gammaCalib.
            if (COLOR_MEASUREVAL <= 32)  //0~32
            {
                sec = 4;
            }
            else if (COLOR_MEASUREVAL <= 64) //33~64
            {
                sec = 3;
            }
            else if (COLOR_MEASUREVAL <= HEADER_LENGTH)//65~128
            {
                sec = 2;
            }
            else//129~255
            {
                sec = 1;
            }

            return sec;
        }
    }
}
