/*
 * Sends picture-adjustment, environment and projection-condition settings to the projector and
 * checks the outcome of each one. Every sending method runs the same attempt: start timeout_timer,
 * pause, send one command, sleep-poll until rcv_flag clears, then turn rcv_status and returnCode
 * into error_code. These methods work only through fields shared across the AppControl partial
 * class (rcv_status, rcv_flag, rcvData, returnCode, error_code, process_type, okNetWork), and they
 * report results mainly by leaving process_type at DO, RE_BOOT, CLOSE or TOP. The setZ50 and
 * setGammaResultCommand sends need setToCompatible first and reconnect with initNetwork mode 1;
 * setIEportFilterType and setPctAdjParam switch back with setToCEDIA afterwards. The other sends
 * reconnect with mode 0, and setEnvParam and setJPD also need a passing checkENV or checkJPD after
 * a NORMAL response before they stop retrying.
 */
using System.Text;
using System.Threading;
using Network_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        #region 通信異常判定用プロセス

        /// <summary>
        /// ｺﾝﾊﾟﾃ通信設定用プロセス
        /// </summary>
        /// <param name="profile_type"></param>
        public void setIEportFilterType(byte profile_type)
        {
            // The starting value is always replaced, because every case of the switch below,
            // including the default, assigns data.
            byte data=0x00;

            // Maps profile_type 1–6 to the byte that setZ50 sends. Any other value, including 0,
            // falls to the default and sends the same byte as 1. For example, 0x06 gives 0x22 and
            // 0x09 gives 0x0E.
            switch ((int)profile_type)
            {
                case 0x01:
                    data = 0x0E;    //SOLID Polish
                    break;
                case 0x02:
                    data = 0x0F;
                    break;
                case 0x03:
                    data = 0x10;
                    break;
                case 0x04:
                    data = 0x11;
                    break;
                case 0x05:
                    data = 0x12;
                    break;
                case 0x06:
                    data = 0x22;    // SLEAR_LIGHT MAT
                    break;
                default:
                    data = 0x0E;    //SOLID Polish
                    break;
            }
            // This must run before the check below, because whether anything is sent depends on
            // the process_type that setToCompatible leaves behind.
            setToCompatible();                                            //ｺﾝﾊﾟﾃ通信へ切り替え

            //コンパティに接続できない場合は、OSDを設定する必要が無いので終了する。
            if (process_type != ProcessType.DO)
            {
                // A connection that did not reach DO means the projector could not be reached
                // in compatible mode, so nothing is sent and process_type is left as
                // setToCompatible set it.
                return;
            }

            // E506の前とE506の後の命令を２つ送付できないので対策
            //	E506のwait時間を追加
            Program.mainCtrl.sendN_Comp();      //通電しないで、Colorimeterの機体検索等に進まないように

            // レスポンス受信完了フラグ設定
            rcv_status = -1;      // 動作前の通信状態を初期化

            // Makes up to TRIALNUM attempts. Success ends the loop by setting i, GET_ERRORCODE and
            // TIMEOUT fall through to the next attempt, and NULL, NOT_SETCOMMAND or a failed
            // reconnect return early. If every attempt ends in GET_ERRORCODE or TIMEOUT, the loop
            // runs out without setting process_type, and setToCEDIA still runs.
            for (int i = 0; i < TRIALNUM; i++)
            {
                // Started at the top of each attempt. Both branches below stop it if it is still
                // running, so no attempt leaves it running into the next Start.
                timeout_timer.Start();                  // タイムアウト監視用

                // The wait runs before every attempt, including the first, so each retry costs
                // another WAIT_TIME_CMP before the command goes out again.
                System.Threading.Thread.Sleep(WAIT_TIME_CMP); //インフォE506の前E506の後の命令を２つ送付時のWait時間追加

                // True means the command went out and a response is awaited. False skips the wait
                // and becomes NOT_SETCOMMAND, which ends the method with TOP and no reconnect.
                if (setZ50(data))
                {
                    // This loop neither clears rcv_flag nor counts its passes, so it lasts exactly
                    // as long as the flag stays set by the send and response handling.
                    do
                    {
                        // With a 10 ms step, a response that finishes just after a check is seen
                        // up to 10 ms later.
                        System.Threading.Thread.Sleep(10);   // レスポンス受信完了までWaitする CPUがサボらないように
                    }
                    while (rcv_flag);

                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    // Maps rcv_status as follows: 0 gives NULL; 1 gives SUCCESS or GET_ERRORCODE
                    // depending on returnCode; 2 gives TIMEOUT; 3 gives DISCONNECT; 4 and any
                    // other value give NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:                  // 初期化状態
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:                  // 受信完了状態
                            // A completed response still fails unless returnCode is NORMAL. Any
                            // other code becomes GET_ERRORCODE, which is retried rather than
                            // treated as a network fault.
                            if (returnCode == CmdProc.ErrorParam.NORMAL)    //受信結果はエラーチェック    
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }

                            break;

                        case 2:                  // タイムアウト状態
                            // A timeout is retried as it stands, without any reconnect.
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:                  // 切断状態
                            // A disconnect is reported through rcv_status 3 and leads to the
                            // reconnect loop below.
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        case 4:                  // ACK連続受信エラー                               
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;

                        // This also covers rcv_status still being -1 from before the loop. A
                        // response state that was never set is therefore treated like repeated ACK
                        // errors: shut down, then reconnect.
                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // 受信していない場合        
                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // Reached only when setZ50 reported that nothing was sent.
                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // ここまで来たら受信判定して結果毎での遷移

                if (error_code == ErrorCode.SUCCESS)         //フローの全結果判定ON
                {
                    // Setting i to TRIALNUM makes the for condition fail after the increment, so
                    // success ends the retries without a break.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                (error_code == ErrorCode.TIMEOUT))
                {
                    // 必要ならここでその他処理

                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Makes up to CONNECT_TRIALNUM reconnect tries in mode 1, WAIT_TIME apart, and
                    // stops at the first one that leaves okNetWork true. After a successful
                    // reconnect the outer loop resends the same byte on its next attempt, if any
                    // attempts remain.
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)1);
                        System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                        // okNetWork is read after the pause and is the only test of whether the
                        // reconnect worked.
                        if (okNetWork == true)
                        { break; }
                    }
                    // The RE_BOOT return skips the setToCEDIA at the end of the method.
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // 受信成功せず ACK連続エラー
                    shutDownNetwork();
                    // Unlike the disconnect branch, this one first shuts the link down and waits
                    // WAIT_TIME before running the same mode-1 reconnect loop.
                    System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト                     

                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)1);
                        System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NULL)  //ネットワーク異常あり
                {
                    // rcv_status 0 ends the method at once with CLOSE, with no retry and no
                    // reconnect.
                    process_type = ProcessType.CLOSE; return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)  //ネットワーク異常あり
                {
                    // A send that did not go out ends everything with TOP. The remaining attempts
                    // are not tried.
                    process_type = ProcessType.TOP; return;
                }
                else
                {
                    process_type = ProcessType.CLOSE; return;
                }
            }// データ転送フロー繰り返し

            // Reached after success, or after all attempts ended in GET_ERRORCODE, TIMEOUT or a
            // recovered connection fault. Every early return above skips this switch back.
            setToCEDIA();                                                  //対応OSD通信へ切り替え
        }
        
        #endregion

		#region setPctAdjParam
        /// <summary>
        /// 調整モード送付
        /// </summary>
        /// <param name="param"></param>
        public void setPctAdjParam(byte param)
        {
            // Runs before either branch. The default branch sends setPM and reconnects with mode 0
            // in this mode, while the 0x07 branch moves to compatible mode only after the switch.
            setToCEDIA();                                                  //対応OSD通信へ切り替え

            // Stays 0x00 unless param is 0x07. Only the 0x07 path reaches the setZ50 send that
            // uses data.
            byte data = 0x00;
            // レスポンス受信完了フラグ設定
            rcv_status = -1;

            // For param 0x07 the switch only works out data and then falls out into the
            // compatible-mode send below. Every other param sends setPM and returns from inside
            // the switch.
            switch ((int)param)
            {
                case 0x07:
                    string getColor;
                    // colorProfile is decoded as ASCII text, so the profile must arrive as two
                    // characters such as "0A", matched exactly and in upper case by the cases
                    // below.
                    if (Program.mainCtrl.adjParam.colorProfile != null)    //前転送が成功した場合はOSDからColorPrifileを読み取る
                    {
                        getColor = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.colorProfile);
                    }
                    else
                    {
                        getColor = "";
                    }
                    // Models in this list send the profile code unchanged as the byte. Every other
                    // model goes through the remapping table in the else branch.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1
            // BlackHawk start
            || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
            // End
                    {

                        // Maps "00"–"16" and "1E"–"22" to the byte of the same hex value; for
                        // example, "1F" gives 0x1F. Any other text, such as "17" or lower-case
                        // "0a", gives 0x0E.
                        switch (getColor)
                        {
                            case "00":
                                data = 0x00;

                                break;
                            case "01":
                                data = 0x01;
                                break;
                            case "02":
                                data = 0x02;
                                break;
                            case "03":
                                data = 0x03;
                                break;
                            case "04":
                                data = 0x04;
                                break;
                            case "05":
                                data = 0x05;
                                break;
                            case "06":
                                data = 0x06;
                                break;

                            case "07":
                                data = 0x07;
                                break;
                            case "08":
                                data = 0x08;
                                break;
                            case "09":
                                data = 0x09;
                                break;

                            case "0A":
                                data = 0x0A;
                                break;
                            case "0B":
                                data = 0x0B;
                                break;
                            case "0C":
                                data = 0x0C;
                                break;
                            case "0D":
                                data = 0x0D;
                                break;
                            case "0E":
                                data = 0x0E;
                                break;
                            case "0F":
                                data = 0x0F;
                                break;
                            case "10":
                                data = 0x10;
                                break;
                            case "11":
                                data = 0x11;
                                break;
                            case "12":
                                data = 0x12;
                                break;                                
                            case "13":
                                data = 0x13;
                                break;
                            case "14":
                                data = 0x14;
                                break;
                            case "15":
                                data = 0x15;
                                break;
                            case "16":
                                data = 0x16;
                                break; 
                            //BlackHawk Start
                            case "1E": //30
                                data = 0x1E;
                                break; 
                            case "1F": //31
                                data = 0x1F;
                                break; 
                            case "20": //32
                                data = 0x20;
                                break; 
                            case "21": //33
                                data = 0x21;
                                break; 
                            case "22": //34
                                data = 0x22;
                                break;
                            //BlackHawk End
                            default:
                                // The default gives the same byte as the "0E" case, so once it is
                                // sent an unknown profile looks the same as "0E".
                                data = 0x0E;
                                break;
                        }

                    }
                    else
                    {                        
                        // These models use a different numbering. Only "01", "02", "06", "07" and
                        // "0B"–"0D" keep their value. For example, "03" gives 0x05, "04" gives
                        // 0x03, "0A" gives 0x08, "0E" gives 0x10 and "00" gives 0x0E. Codes above
                        // "12", including "1E"–"22", fall to 0x0E.
                        switch (getColor)
                        {
                            case "00":
                                data = 0x0E;

                                break;
                            case "01":
                                data = 0x01;
                                break;
                            case "02":
                                data = 0x02;
                                break;
                            case "03":
                                data = 0x05;
                                break;
                            case "04":
                                data = 0x03;
                                break;
                            case "05":
                                data = 0x04;
                                break;
                            case "06":
                                data = 0x06;
                                break;
                            case "07":
                                data = 0x07;
                                break;
                            case "08":
                                data = 0x09;
                                break;
                            case "09":
                                data = 0x0A;
                                break;
                            case "0A":
                                data = 0x08;
                                break;
                            case "0B":
                                data = 0x0B;
                                break;
                            case "0C":
                                data = 0x0C;
                                break;
                            case "0D":
                                data = 0x0D;
                                break;
                            case "0E":
                                data = 0x10;
                                break;
                            case "0F":
                                data = 0x11;
                                break;
                            case "10":
                                data = 0x12;
                                break;
                            case "11":
                                data = 0x13;
                                break;
                            case "12":
                                data = 0x14;
                                break;
                            default:
                                // In this table, unknown codes send the same byte as "00".
                                data = 0x0E;
                                break;
                        }
                    }
                    // Leaves the outer switch with data set, so execution continues at
                    // setToCompatible.
                    break;
                default:
                    // Uses the same retry pattern as the compatible-mode sends, but sends setPM in
                    // the current mode. It waits a fixed 100 ms before each attempt, polls every
                    // SN_NUM, and reconnects with initNetwork mode 0.
                    for (int i = 0; i < TRIALNUM; i++)
                    {
                        timeout_timer.Start();                  // タイムアウト監視用
                        System.Threading.Thread.Sleep(100);

                        // param goes to setPM unchanged; data is not used on this path.
                        if (setPM(param))
                        {
                            do
                            {
                                // The poll step here is SN_NUM instead of the fixed 10 ms used by
                                // setIEportFilterType.
                                System.Threading.Thread.Sleep(SN_NUM);
                            }
                            while (rcv_flag);

                            // タイムアウト監視中なら、タイマ停止
                            if (timeout_timer.Enabled)
                                timeout_timer.Stop();
                            // There is no case 4 here, but 4 reaches the default and still becomes
                            // NOT_RESPONSE, as in the other methods.
                            switch (rcv_status)
                            {
                                case 0:                  // 初期化状態
                                    error_code = ErrorCode.NULL;
                                    break;

                                case 1:                  // 受信完了状態
                                    if (returnCode == CmdProc.ErrorParam.NORMAL)    //受信結果はエラーチェック    
                                    {
                                        error_code = ErrorCode.SUCCESS;
                                    }
                                    else
                                    {
                                        error_code = ErrorCode.GET_ERRORCODE;
                                    }

                                    break;

                                case 2:                  // タイムアウト状態
                                    error_code = ErrorCode.TIMEOUT;
                                    break;

                                case 3:                  // 切断状態
                                    error_code = ErrorCode.DISCONNECT;
                                    break;

                                default:
                                    error_code = ErrorCode.NOT_RESPONSE;
                                    break;
                            }
                        }
                        else
                        {
                            // 受信していない場合        
                            // タイムアウト監視中なら、タイマ停止
                            if (timeout_timer.Enabled)
                                timeout_timer.Stop();

                            // A send that did not go out skips the wait and the status check
                            // entirely.
                            error_code = ErrorCode.NOT_SETCOMMAND;
                        }

                        // ここまで来たら受信判定して結果毎での遷移

                        if (error_code == ErrorCode.SUCCESS)         //フローの全結果判定ON
                        {
                            // Ends the retries. The return after the loop follows, so for this
                            // branch DO is the only result left for the caller.
                            i = TRIALNUM;
                            process_type = ProcessType.DO;
                        }
                        else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                        (error_code == ErrorCode.TIMEOUT))
                        {
                            // 必要ならここでその他処理

                        }
                        else if (error_code == ErrorCode.DISCONNECT)
                        {
                            // Reconnects in mode 0, the mode this branch sends in, rather than the
                            // mode 1 used by the compatible-mode loops.
                            for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                            {
                                // Errorなので再接続してみる
                                initNetwork((CmdProc.CommandMode)0);
                                System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                                if (okNetWork == true)
                                { break; }
                            }
                            if (okNetWork == false)
                            { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                        }
                        else if (error_code == ErrorCode.NOT_RESPONSE)
                        {
                            // 受信成功せず ACK連続エラー
                            shutDownNetwork();
                            System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト                     

                            for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                            {
                                // Errorなので再接続してみる
                                initNetwork((CmdProc.CommandMode)0);
                                System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                                if (okNetWork == true)
                                { break; }
                            }
                            if (okNetWork == false)
                            { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                        }
                        else if (error_code == ErrorCode.NULL)  //ネットワーク異常あり
                        {
                            // NULL ends this branch at once with CLOSE.
                            process_type = ProcessType.CLOSE; return;
                        }
                        else if (error_code == ErrorCode.NOT_SETCOMMAND)  //ネットワーク異常あり
                        {
                            // A send that did not go out ends with TOP, and the remaining attempts
                            // are skipped.
                            process_type = ProcessType.TOP; return;
                        }
                        else
                        {
                            process_type = ProcessType.CLOSE; return;
                        }
                    }// データ転送フロー繰り返し
                    // Returns unconditionally after the loop. Params other than 0x07 therefore
                    // never reach the compatible-mode send, and when every attempt ends in
                    // GET_ERRORCODE or TIMEOUT, process_type is left as it was.
                    return;
            }


            // Reached only on the 0x07 path. If the switch to compatible mode fails, the method
            // stops below before any byte is sent.
            setToCompatible();                                            //ｺﾝﾊﾟﾃ通信へ切り替え

            if (process_type != ProcessType.DO)
            {
                // This return skips both the send and the setToCEDIA at the end.
                return;
            }

            // E506の前とE506の後の命令を２つ送付できないので対策
            //	E506のwait時間を追加
            Program.mainCtrl.sendN_Comp();

            // レスポンス受信完了フラグ設定
            rcv_status = -1;      // 動作前の通信状態を初期化

            // Uses the same send-and-check loop as setIEportFilterType, with the byte from the
            // colour-profile table and SN_NUM as the poll step.
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();                  // タイムアウト監視用
                System.Threading.Thread.Sleep(WAIT_TIME_CMP); //インフォE506の前E506の後の命令を２つ送付時のWait時間追加
                // data is the byte chosen by the model-dependent table above.
                if (setZ50(data))
                {
                    do
                    {
                        System.Threading.Thread.Sleep(SN_NUM);
                    }
                    while (rcv_flag);

                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    // Maps rcv_status the same way as the other compatible-mode loops; the -1 set
                    // before the loop also lands in the default.
                    switch (rcv_status)
                    {
                        case 0:                  // 初期化状態
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:                  // 受信完了状態
                            if (returnCode == CmdProc.ErrorParam.NORMAL)    //受信結果はエラーチェック    
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }

                            break;

                        case 2:                  // タイムアウト状態
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:                  // 切断状態
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        case 4:                  // ACK連続受信エラー                               
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;

                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // 受信していない場合        
                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // ここまで来たら受信判定して結果毎での遷移

                if (error_code == ErrorCode.SUCCESS)         //フローの全結果判定ON
                {
                    // Ends the loop through the for condition, so control goes on to setToCEDIA.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                (error_code == ErrorCode.TIMEOUT))
                {
                    // 必要ならここでその他処理

                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in mode 1 because this loop sends in compatible mode.
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)1);
                        System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // 受信成功せず ACK連続エラー
                    shutDownNetwork();
                    // The link is shut down and WAIT_TIME passes before the reconnect loop starts.
                    System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト                     

                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)1);
                        System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    // After a failed reconnect the method returns with RE_BOOT and skips the final
                    // setToCEDIA.
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NULL)  //ネットワーク異常あり
                {
                    process_type = ProcessType.CLOSE; return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)  //ネットワーク異常あり
                {
                    // A send that did not go out ends with TOP.
                    process_type = ProcessType.TOP; return;
                }
                else
                {
                    process_type = ProcessType.CLOSE; return;
                }

            }// データ転送フロー繰り返し
            // Runs only after success or after all attempts are used up. Every early return skips
            // it.
            setToCEDIA();            //OSD通信へ切り替え
        }

        #endregion
        /// <summary>
        /// ガンマ補正結果送信
        /// </summary>
        public void setGammaCalibResult()
        {
            // 前回ステータスをアイドルに戻す
            rcv_status=-1;
            // Compatible mode is required here. Unlike the other compatible-mode sends in this
            // file, no sendN_Comp call comes before the send.
            setToCompatible();
            if (process_type != ProcessType.DO)
            {
                // Returns without sending when the switch to compatible mode did not leave
                // process_type at DO.
                return;
            }

            // Reset again after setToCompatible, so the loop starts from -1 whatever that call
            // left in rcv_status.
            rcv_status = -1;      // 動作前の通信状態を初期化

            // Makes up to TRIALNUM sends of setGammaResultCommand, reconnecting in mode 1. This
            // method never calls setToCEDIA on any path.
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();                  // タイムアウト監視用
                System.Threading.Thread.Sleep(WAIT_TIME_CMP); //インフォE306の前E306の後の命令を２つ送付時のWait時間追加
                // ガンマ補正結果の送信
                if (setGammaResultCommand())
                {
                    do
                    {
                        // Sleep-polls every SN_NUM until rcv_flag clears; nothing here caps the
                        // number of passes.
                        System.Threading.Thread.Sleep(SN_NUM);
                    }
                    while (rcv_flag);

                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // Only 1 with a NORMAL returnCode counts as success. 2 is retried, 3 and 4
                    // lead to reconnects, and 0 closes.
                    switch (rcv_status)
                    {
                        case 0:                  // 初期化状態
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:                  // 受信完了状態
                            if (returnCode == CmdProc.ErrorParam.NORMAL)    //受信結果はエラーチェック    
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }

                            break;

                        case 2:                  // タイムアウト状態
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:                  // 切断状態
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        case 4:                  // ACK連続受信エラー                               
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;

                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // 受信していない場合 
                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // ここまで来たら受信判定して結果毎での遷移

                if (error_code == ErrorCode.SUCCESS)     //フローの全結果判定ON
                {
                    // Ends the loop through the for condition, and the method returns normally.
                    i = TRIALNUM;
                    process_type = ProcessType.DO;
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                         (error_code == ErrorCode.TIMEOUT))
                {
                    // 必要ならここでその他処理

                }
                else if (error_code == ErrorCode.DISCONNECT)     //ネットワーク異常あり
                {
                    // On disconnect, tries up to CONNECT_TRIALNUM mode-1 reconnects. If all of
                    // them fail, the method ends with RE_BOOT.
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)1);
                        System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)     //ネットワーク異常あり
                {
                    // 受信成功せず ACK連続エラー
                    shutDownNetwork();
                    // Waits WAIT_TIME after shutDownNetwork before the first reconnect.
                    System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト   
                                  
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)1);
                        System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    // RE_BOOT is set only when every reconnect try left okNetWork false.
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NULL)     //ネットワーク異常あり
                {
                    // rcv_status 0 ends the method with CLOSE and no retry.
                    process_type = ProcessType.CLOSE; return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)     //ネットワーク異常あり
                {
                    // A send that did not go out ends with TOP.
                    process_type = ProcessType.TOP; return;
                }
                else
                {
                    process_type = ProcessType.CLOSE; return;
                }

            }// データ転送フロー繰り返し
        }


        /// <summary>
        /// ENV設定
        /// </summary>
        /// <param name="param">設定項目</param>
        /// <param name="sw">true:算出値 false:元の値</param>
        public void setEnvParam(byte param, bool sw)
        {
            // For these models the first send is preceded by a one-time pause: 3500 ms when param
            // is 0x01 and 350 ms otherwise. Other models start sending at once.
            if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500  || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1
                // BlackHawk Start
                || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                // End
            {
                if (param == 0x01)  //lens aperture
                {
                   System.Threading.Thread.Sleep(3500);
                }
                else
                {
                   System.Threading.Thread.Sleep(350); 
                }
                
            }

            // レスポンス受信完了フラグ設定
            rcv_status = -1;      // 動作前の通信状態を初期化
            // Each attempt writes with setPM4 and, on a NORMAL response, reads the value back
            // through checkENV. A mismatch sends the write again on the next attempt.
            for (int i = 0; i < TRIALNUM; i++)
            {
                timeout_timer.Start();                  // タイムアウト監視用
                // Adds 100 ms before every attempt, on top of the one-time model pause above.
                System.Threading.Thread.Sleep(100);

                // sw picks calculated or original values. checkENV gets the same param and sw, so
                // it compares against the same table.
                if (setPM4(param,sw))
                {
                    do
                    {
                        // Polls in 10 ms steps until rcv_flag clears.
                        System.Threading.Thread.Sleep(10);   // レスポンス受信完了までWaitする CPUがサボらないように
                    }
                    while (rcv_flag);

                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // Maps rcv_status like the other write loops: 1 with NORMAL gives SUCCESS, and
                    // -1, 4 or unknown values give NOT_RESPONSE.
                    switch (rcv_status)
                    {
                        case 0:                  // 初期化状態
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:                  // 受信完了状態
                            if (returnCode == CmdProc.ErrorParam.NORMAL)    //受信結果はエラーチェック    
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }

                            break;

                        case 2:                  // タイムアウト状態
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:                  // 切断状態
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        case 4:                  // ACK連続受信エラー                               
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;

                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // 受信していない場合        
                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // ここまで来たら受信判定して結果毎での遷移

                if (error_code == ErrorCode.SUCCESS)         //フローの全結果判定ON
                {
                    // エラーチェックを行ってからループを抜ける
                    if (checkENV(param, sw))
                    {
                        // Only a confirmed read-back ends the retries. A NORMAL write that fails
                        // checkENV counts as one used attempt.
                        i = TRIALNUM;
                        // checkENV reuses rcv_status, rcv_flag and timeout_timer, so it runs only
                        // after this attempt's timer is stopped. When it returns false, it may
                        // already have set process_type to RE_BOOT, CLOSE or TOP. This branch does
                        // not look at that and goes on to the next attempt.
                        process_type = ProcessType.DO;
                    }
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                (error_code == ErrorCode.TIMEOUT))
                {
                    // 必要ならここでその他処理

                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in mode 0, matching the mode setPM4 is sent in.
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)0);
                        System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // 受信成功せず ACK連続エラー
                    shutDownNetwork();
                    // Shuts down, then waits WAIT_TIME before the mode-0 reconnect loop.
                    System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト                     

                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)0);
                        System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NULL)  //ネットワーク異常あり
                {
                    // rcv_status 0 ends with CLOSE and no retry.
                    process_type = ProcessType.CLOSE; return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)  //ネットワーク異常あり
                {
                    // A setPM4 send that did not go out ends with TOP.
                    process_type = ProcessType.TOP; return;
                }
                else
                {
                    process_type = ProcessType.CLOSE; return;
                }

            }// データ転送フロー繰り返し
        }

        /// <summary>
        /// 投写条件転送
        /// </summary>
        /// <param name="cmdType"></param>
        public void setJPD(EnvCmdType cmdType)
        {
            // fix dark offset and gain
            if (cmdType == EnvCmdType.DR ||
                cmdType == EnvCmdType.DG ||
                cmdType == EnvCmdType.DB)
            {
                // DR, DG and DB return without sending anything and without changing process_type.
                return;
            }

            // Holds the send result first, then, after a NORMAL response, the checkJPD result.
            bool retVal;
            rcv_status = -1;
            // Makes up to TRIALNUM attempts. Each sends the condition for cmdType and needs
            // checkJPD to pass before stopping.
            for (int i = 0; i < TRIALNUM; i++)
            {
                // The timer starts before the pre-send wait below, so for LA, CL and EN the 2800
                // ms pause runs while the timeout watch is already going.
                timeout_timer.Start();


                if (cmdType == EnvCmdType.LA)
                {              

                    // LA, CL and EN wait 2800 ms before every attempt, so each retry adds another
                    // 2800 ms.
                    System.Threading.Thread.Sleep(2800);


                }
                else if (cmdType == EnvCmdType.CL)
                {
                    System.Threading.Thread.Sleep(2800);
                }
                else if (cmdType == EnvCmdType.EN)
                {              
                    System.Threading.Thread.Sleep(2800);
                }
                else if (cmdType == EnvCmdType.CM)
                {
                    // CM waits 350 ms only on the listed models. Other command types, and CM on
                    // other models, send with no pause.
                    if (Program.mainCtrl.PJ_Type == ProjectorType.X700 || Program.mainCtrl.PJ_Type == ProjectorType.X500  || Program.mainCtrl.PJ_Type == ProjectorType.X750 || Program.mainCtrl.PJ_Type == ProjectorType.X550 || Program.mainCtrl.PJ_Type == ProjectorType.ZEUS_Z1 || Program.mainCtrl.PJ_Type == ProjectorType.NX9 || Program.mainCtrl.PJ_Type == ProjectorType.NX7 || Program.mainCtrl.PJ_Type == ProjectorType.NX5)
                        System.Threading.Thread.Sleep(350);
                }

                // X75 sends through setPM3_MK5 and every other model through setPM3_MK6. Both only
                // report whether the send went out.
                if (Program.mainCtrl.PJ_Type == ProjectorType.X75)
                {
                    // 投写条件を送信
                    retVal = setPM3_MK5(cmdType);
                }
                else
                {
                    // 投写条件を送信
                    retVal = setPM3_MK6(cmdType);
                }
                // A false send skips the wait and becomes NOT_SETCOMMAND, which ends the method
                // with TOP.
                if (retVal)
                {
                    do
                    {
                        System.Threading.Thread.Sleep(10);   // レスポンス受信完了までWaitする CPUがサボらないように
                    }
                    while (rcv_flag);

                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();
                    // Maps rcv_status in the same way as the other write loops.
                    switch (rcv_status)
                    {
                        case 0:                  // 初期化状態
                            error_code = ErrorCode.NULL;
                            break;

                        case 1:                  // 受信完了状態
                            if (returnCode == CmdProc.ErrorParam.NORMAL)    //受信結果はエラーチェック    
                            {
                                error_code = ErrorCode.SUCCESS;
                            }
                            else
                            {
                                error_code = ErrorCode.GET_ERRORCODE;
                            }
                            break;

                        case 2:                  // タイムアウト状態
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:                  // 切断状態
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        case 4:                  // ACK連続受信エラー                               
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;

                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // 受信していない場合 
                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // ここまで来たら受信判定して結果毎での遷移

                if (error_code == ErrorCode.SUCCESS)     //フローの全結果判定ON
                {
                    // retVal is reused for the check result. If it is false, process_type is not
                    // changed and the loop resends on the next attempt.
                    retVal=checkJPD(cmdType);
                    if(retVal)
                    {
                        i = TRIALNUM;
                        process_type = ProcessType.DO;
                    }
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                         (error_code == ErrorCode.TIMEOUT))
                {
                    // 必要ならここでその他処理
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in mode 0. If every try fails, the method ends with RE_BOOT.
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)0);
                        System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // 受信成功せず ACK連続エラー
                    shutDownNetwork();
                    // Waits WAIT_TIME after shutting down before trying to reconnect.
                    System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト                     

                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)0);
                        System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NULL)  //ネットワーク異常あり
                {
                    // rcv_status 0 ends with CLOSE.
                    process_type = ProcessType.CLOSE; return;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)  //ネットワーク異常あり
                {
                    // A send that did not go out ends with TOP.
                    process_type = ProcessType.TOP; return;
                }
                else
                {
                    process_type = ProcessType.CLOSE; return;
                }

            }// データ転送フロー繰り返し
        }

        /// <summary>
        /// アジャスト名を送付された前転送パラメータのアジャスト名に差し替える
        /// </summary>
        public void setJPD_AdjustName()
        {
            // Does nothing unless jpd_param.pmux is set. pmux is passed unchanged to
            // setPMAdjustName.
            if (jpd_param.pmux != null)
            {
                // Keeps its initial value when pictureMode is null. That value is none of the six
                // codes tested below, so nothing is renamed.
                string getColor = "";
                if (Program.mainCtrl.adjParam.pictureMode != null)    //OSDからColorPrifileを読み取る
                {
                    // Decoded as ASCII, so the mode must arrive as two upper-case hex characters.
                    getColor = System.Text.Encoding.ASCII.GetString(Program.mainCtrl.adjParam.pictureMode);
                }

                // SharpLight mode only
                if (getColor == "0C" || getColor == "0D" || getColor == "0E" || getColor == "0F" || getColor == "10" || getColor == "11")
                {
                    // Only the six strings "0C"–"11" reach this point. All are valid hex, so
                    // TryParse succeeds and the result is 0–5; for example, "0E" gives 14 − 12 =
                    // 2.
                    int sl_mode_no = 0;
                    // Controller(0x0C-0x17) -> Project(0x00-0x0B)
                    if (int.TryParse(getColor, System.Globalization.NumberStyles.AllowHexSpecifier, null, out sl_mode_no))
                        sl_mode_no -= 0x0C;
                    // setPMAdjustName receives the zero-based index, not the controller's code.
                    setPMAdjustName(sl_mode_no, jpd_param.pmux);
                }
            }
        }

        /// <summary>
        /// Reads back the setting chosen by cmdType and compares the bytes with the expected value,
        /// taken from envCalcParam when sw is true and from envOriginParam otherwise. A match sets
        /// process_type to DO and returns true. Every other return yields false, while process_type
        /// may be set to RE_BOOT, CLOSE or TOP on connection faults.
        /// </summary>
        public bool checkENV(byte cmdType, bool sw)
        {
            // Set true only in the rcv_status 0 case, and the SUCCESS branch then returns at once.
            // Every later return therefore gives false.
            bool retVal=false;
            // Replaced in every case of the switch below before any comparison, so its starting
            // contents are never compared.
            byte[] targetVal=new byte[2];

            rcv_status = -1;      // 動作前の通信状態を初期化
            // Makes TRIALNUM - 1 reads, one fewer than the write loops. If TRIALNUM is 1, the body
            // never runs and false is returned.
            for (int i = 0; i < (TRIALNUM - 1); i++)
            {
                timeout_timer.Start();                  // タイムアウト監視用
                // Waits 100 ms before each read.
                System.Threading.Thread.Sleep(100);

                // 投写条件を受信
                if (getPmCommand4(cmdType))
                {
                    do
                    {
                        System.Threading.Thread.Sleep(10);   // レスポンス受信完了までWaitする CPUがサボらないように
                    }
                    while (rcv_flag);

                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    // The meanings differ here: 0 is the state that carries data and is compared
                    // with the target, while 1 counts as GET_ERRORCODE. 2, 3 and 4 keep the
                    // meanings used by the write methods.
                    switch (rcv_status)
                    {
                        case 0:                  // 初期化状態
                            {
                                // Copies the first rcvLength bytes of the shared receive buffer,
                                // so the comparison covers exactly the length of the latest
                                // response.
                                byte[] revJPD = new byte[rcvLength];
                                for (int j = 0; j < rcvLength; ++j)
                                {
                                    revJPD[j] = rcvData[j];

                                }
                                // cmdType 0–4 selects pictureMode, pictureTone, darkLevel,
                                // brightLevel or color from the table that sw picks; for example,
                                // cmdType 2 with sw false compares against
                                // envOriginParam.darkLevel.
                                switch (cmdType)
                                {
                                    case 0://動作モード
                                        if (sw)
                                        {
                                            targetVal = envCalcParam.pictureMode;
                                        }
                                        else
                                        {
                                            targetVal = envOriginParam.pictureMode;
                                        }
                                        break;
                                    case 1://動作モード2
                                        if (sw)
                                        {
                                            targetVal = envCalcParam.pictureTone;
                                        }
                                        else
                                        {
                                            targetVal = envOriginParam.pictureTone;
                                        }
                                        break;
                                    case 2://暗室調整
                                        if (sw)
                                        {
                                            targetVal = envCalcParam.darkLevel;
                                        }
                                        else
                                        {
                                            targetVal = envOriginParam.darkLevel;
                                        }
                                        break;
                                    case 3://明所調整
                                        if (sw)
                                        {
                                            targetVal = envCalcParam.brightLevel;
                                        }
                                        else
                                        {
                                            targetVal = envOriginParam.brightLevel;
                                        }
                                        break;
                                    case 4:
                                        if (sw)
                                        {
                                            targetVal = envCalcParam.color;
                                        }
                                        else
                                        {
                                            targetVal = envOriginParam.color;
                                        }
                                        break;
                                    default:
                                        // Any cmdType other than 0–4 compares against null.
                                        targetVal = null;
                                        break;
                                }

                                // A mismatch still counts as a successful read, so the error
                                // branches below are skipped and the loop reads again.
                                if (ArrayEquals(revJPD, targetVal) == true)
                                {
                                    retVal = true;
                                }
                                else
                                {
                                    retVal = false;
                                }

                                // Set whether or not the values matched. Only retVal separates a
                                // match from a mismatch.
                                error_code = ErrorCode.SUCCESS;
                            }
                            break;

                        case 1:                  // 受信完了状態
                            error_code = ErrorCode.GET_ERRORCODE;//コマンドに対して成功していない

                            break;

                        case 2:                  // タイムアウト状態
                            // A timeout is retried without reconnecting.
                            error_code = ErrorCode.TIMEOUT;
                            break;

                        case 3:                  // 切断状態
                            error_code = ErrorCode.DISCONNECT;
                            break;

                        case 4:                  // ACK連続受信エラー                               
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;

                        default:
                            error_code = ErrorCode.NOT_RESPONSE;
                            break;
                    }
                }
                else
                {
                    // 受信していない場合 
                    // タイムアウト監視中なら、タイマ停止
                    if (timeout_timer.Enabled)
                        timeout_timer.Stop();

                    error_code = ErrorCode.NOT_SETCOMMAND;
                }

                // ここまで来たら受信判定して結果毎での遷移

                if (error_code == ErrorCode.SUCCESS)     //フローの全結果判定ON
                {
                    // A match sets DO and returns true. A mismatch moves on to the next read with
                    // no reconnect.
                    if (retVal)
                    {
                        i = TRIALNUM - 1;
                        process_type = ProcessType.DO;
                        return retVal;
                    }
                }
                else if ((error_code == ErrorCode.GET_ERRORCODE) ||
                         (error_code == ErrorCode.TIMEOUT))
                {
                    // 必要ならここでその他処理
                }
                else if (error_code == ErrorCode.DISCONNECT)
                {
                    // Reconnects in mode 0. If every try fails, process_type becomes RE_BOOT and
                    // false is returned.
                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)0);
                        System.Threading.Thread.Sleep(WAIT_TIME);                    // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return retVal; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NOT_RESPONSE)
                {
                    // 受信成功せず ACK連続エラー
                    shutDownNetwork();
                    // Shuts down, then waits WAIT_TIME before the reconnect loop.
                    System.Threading.Thread.Sleep(WAIT_TIME);                   // 0.25secウェイト                     

                    for (int cnt = 0; cnt < CONNECT_TRIALNUM; cnt++)          // CONNECT_TRIALNUM回確認する
                    {
                        // Errorなので再接続してみる
                        initNetwork((CmdProc.CommandMode)0);
                        System.Threading.Thread.Sleep(WAIT_TIME);               // 0.25secウェイト
                        if (okNetWork == true)
                        { break; }
                    }
                    if (okNetWork == false)
                    { process_type = ProcessType.RE_BOOT; return retVal; }     // 通信確立できなかったので再起動
                }
                else if (error_code == ErrorCode.NULL)  //ネットワーク異常あり
                {
                    // rcv_status is never 0 on this path, because 0 becomes SUCCESS here, so this
                    // NULL branch is not reached through the mapping above.
                    process_type = ProcessType.CLOSE; return retVal;
                }
                else if (error_code == ErrorCode.NOT_SETCOMMAND)  //ネットワーク異常あり
                {
                    // A read request that did not go out ends with TOP and false.
                    process_type = ProcessType.TOP; return retVal;
                }
                else
                {
                    process_type = ProcessType.CLOSE; return retVal;
                }
            }// データ転送フロー繰り返し
            // Reached when none of the TRIALNUM - 1 reads matched. In that case process_type is
            // left as it was.
            return retVal;
        }
    }
}
