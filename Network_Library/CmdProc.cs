using System;
using System.Net.Sockets;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Text;
using System.Threading;

//=========================================================================
// CmdProc : the link to the projector (TCP).
// Wire format (ours): one ASCII line per message, ended by LF, fields split by one space;
// byte fields are hex digits, "-" when null or empty.
//   to the projector   G <cmd> <param1> <param2> <length>   get (b_set false)
//                      S <cmd> <param1> <param2> <length>   set (b_set true)
//                      D <data>                             raw data (SetData)
//                      M <mode>                             command mode change (number)
//     <length> is receive_data_length when data_transmit_times > 0, else 0. A get with a
//     length answers that many bytes; a set with a length announces the data of a D line.
//     ParamNum 0 and SendCommand_N leave the parameters out.
//   from the projector R <data>                             data       -> receive callback
//                      E <code>                             ErrorParam -> error callback
//   No line within the timeout (ms) -> timeout callback; the link closed -> disconnect
//   callback. Every callback runs on the receive thread.
//=========================================================================
namespace Network_Library
{
    public class CmdProc
    {
        public enum Result { OK, TIMEOUT, ERROR }

        public enum CommandMode { CEDIA = 0, COMPATIBLE = 1 }

        //--- NORMAL: done, E_EXE_PROTECT: ready for the data, PARAM_VAL: the data stored
        public enum ErrorParam { NORMAL = 0, E_EXE_PROTECT = 1, PARAM_VAL = 2 }

        //--- milliseconds
        public enum TimeOutType
        {
            Read = 3000, PJ_PROCESSING = 6000, _10000ms = 10000,
            C01 = 6000, CTM = 6000, FU = 6000, IF = 6000, IS = 6000, MG1 = 6000, N = 6000, SC = 6000,
            TP = 6000, Z05 = 6000, Z3B = 6000, Z3E = 6000, Z50 = 6000, ZE0 = 6000, ZE1 = 6000,
            C11 = 10000, MG0 = 10000, SE1 = 10000, V0 = 10000
        }

        public class CommandParam
        {
            public byte[] cmd;
            public byte[] param1;
            public byte[] param2;
            public bool b_set;
            public int data_transmit_times;
            public int receive_data_length;
            public TimeOutType timeout = TimeOutType.PJ_PROCESSING;
        }

        public delegate void SendReceiveDataToApp(int length);
        public delegate void SendErrorCodeToApp(ErrorParam code);
        public delegate void SendDisConnectToApp();
        public delegate void SendTimeOutToApp();

        private const int CONNECT_WAIT = 3000;

        private Socket sock;
        private CommandMode mode;
        private CommandMode? newMode;
        private volatile bool waiting;
        private int deadline;
        private int waitTime = (int)TimeOutType.PJ_PROCESSING;
        private byte[] rcvData = new byte[0];
        private SendReceiveDataToApp rcvCallback;
        private SendErrorCodeToApp errCallback;
        private SendDisConnectToApp disCallback;
        private SendTimeOutToApp toCallback;

        public byte ParamNum { get; set; }

        public void SetReceiveDataCallback(SendReceiveDataToApp cb) { rcvCallback = cb; }
        public void SetErrorCallback(SendErrorCodeToApp cb) { errCallback = cb; }
        public void SetDisConnectCallback(SendDisConnectToApp cb) { disCallback = cb; }
        public void SetTimeOutCallback(SendTimeOutToApp cb) { toCallback = cb; }

        public Result Connect(string ip, int port)
        {
            DisConnect();
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult ar = s.BeginConnect(ip, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(CONNECT_WAIT))
                {
                    s.Close();
                    return Result.TIMEOUT;
                }
                s.EndConnect(ar);
            }
            catch (SocketException)
            {
                s.Close();
                return Result.ERROR;
            }
            mode = CommandMode.CEDIA;      // until SetCommandMode is answered
            sock = s;
            Thread t = new Thread(ReceiveLoop);
            t.IsBackground = true;
            t.Start(s);
            return Result.OK;
        }

        public void DisConnect()
        {
            Socket s = sock;
            sock = null;
            waiting = false;
            if (s != null) s.Close();
        }

        public CommandMode GetCommandMode()
        {
            return mode;
        }

        //--- the mode changes when the projector answers NORMAL
        public void SetCommandMode(CommandMode m)
        {
            newMode = m;
            Send("M " + (int)m, (int)TimeOutType.PJ_PROCESSING);
        }

        public void SendCommand(CommandParam p)
        {
            SendParam(p, ParamNum > 0);
        }

        public void SendCommand_N(CommandParam p)
        {
            SendParam(p, false);
        }

        public void SetData(byte[] data, int length)
        {
            byte[] d = new byte[length];
            Array.Copy(data, d, length);
            Send("D " + Hex(d), waitTime);
        }

        public byte[] GetData(int length)
        {
            byte[] d = new byte[length];
            Array.Copy(rcvData, d, Math.Min(length, rcvData.Length));
            return d;
        }

        //================================================
        // private
        //================================================
        private void SendParam(CommandParam p, bool withParam)
        {
            waitTime = (int)p.timeout;
            Send((p.b_set ? "S " : "G ") + Hex(p.cmd) + " "
                + (withParam ? Hex(p.param1) + " " + Hex(p.param2) : "- -") + " "
                + (p.data_transmit_times > 0 ? p.receive_data_length : 0), waitTime);
        }

        private void Send(string line, int ms)
        {
            Socket s = sock;
            if (s == null) return;
            deadline = Environment.TickCount + ms;
            waiting = true;
            try
            {
                s.Send(Encoding.ASCII.GetBytes(line + "\n"));
            }
            catch (SocketException) { }         // the receive thread reports the lost link
            catch (ObjectDisposedException) { }
        }

        private void ReceiveLoop(object o)
        {
            Socket s = (Socket)o;
            byte[] buf = new byte[4096];
            StringBuilder line = new StringBuilder();
            try
            {
                while (true)
                {
                    if (s.Poll(20000, SelectMode.SelectRead))
                    {
                        int n = s.Receive(buf);
                        if (n == 0) break;
                        for (int i = 0; i < n; i++)
                        {
                            if (buf[i] != '\n') { line.Append((char)buf[i]); continue; }
                            Reply(line.ToString());
                            line.Length = 0;
                        }
                    }
                    else if (waiting && Environment.TickCount - deadline >= 0)
                    {
                        waiting = false;
                        newMode = null;
                        if (toCallback != null) toCallback();
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            if (s == sock && disCallback != null) disCallback();     // not after DisConnect
        }

        private void Reply(string line)
        {
            string[] f = line.Split(' ');
            waiting = false;
            if (f[0] == "R")
            {
                rcvData = Bytes(f[1]);
                if (rcvCallback != null) rcvCallback(rcvData.Length);
            }
            else if (f[0] == "E")
            {
                ErrorParam code = (ErrorParam)int.Parse(f[1]);
                if (newMode != null && code == ErrorParam.NORMAL) mode = newMode.Value;
                newMode = null;
                if (errCallback != null) errCallback(code);
            }
        }

        private static string Hex(byte[] b)
        {
            return (b == null || b.Length == 0) ? "-" : new SoapHexBinary(b).ToString();
        }

        private static byte[] Bytes(string hex)
        {
            return hex == "-" ? new byte[0] : SoapHexBinary.Parse(hex).Value;
        }
    }
}
