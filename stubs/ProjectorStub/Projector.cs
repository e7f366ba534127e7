using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Text;
using System.Threading;

//=========================================================================
// ProjectorStub : stands in for the projector, a device, on 127.0.0.1.
// It speaks the wire format written at the top of CmdProc.cs and keeps the projector's state
// in memory, seeded from projector.txt beside it; the model code (Z0A) comes from the command
// line:  mono ProjectorStub.exe <port> <model code>
// A set stores, a get answers what is stored, what it does not hold answers error code 3.
// A set with a length answers 1 (ready) and stores the next D line, answering 2.
//=========================================================================
namespace ProjectorStub
{
    public class Projector
    {
        private const int OK = 0, READY = 1, STORED = 2, NOT_HELD = 3;
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private Dictionary<string, byte[]> state = new Dictionary<string, byte[]>();
        private List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private string pending;

        public static void Main(string[] args)
        {
            new Projector().Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("projector stand-in on 127.0.0.1:" + args[0] + ", model " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        //--- returns the port listened on (port 0: a free one)
        public int Start(int port, string model)
        {
            foreach (string l in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "projector.txt")))
            {
                int i = l.IndexOf('=');
                if (i > 0 && l[0] != '#')
                {
                    string v = l.Substring(i + 1);
                    state[l.Substring(0, i)] = v.StartsWith("0x") ? Bytes(v.Substring(2)) : Latin1.GetBytes(v);
                }
            }
            state["Z0A"] = Latin1.GetBytes(model);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        //--- what the projector holds under a key (null: nothing); tests set or drop what it holds
        public byte[] this[string key]
        {
            get { lock (state) return state.ContainsKey(key) ? state[key] : null; }
            set { lock (state) if (value == null) state.Remove(key); else state[key] = value; }
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients) foreach (TcpClient c in clients) c.Close();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients) clients.Add(c);
                    new Thread(Serve) { IsBackground = true }.Start(c);
                }
            }
            catch (SocketException) { }
        }

        private void Serve(object o)
        {
            try
            {
                NetworkStream ns = ((TcpClient)o).GetStream();
                StreamReader r = new StreamReader(ns, Encoding.ASCII);
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    string reply;
                    lock (state) reply = Answer(line.Split(' '));
                    if (reply == null) continue;
                    byte[] b = Encoding.ASCII.GetBytes(reply + "\n");
                    ns.Write(b, 0, b.Length);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        //--- keys: command and parameters as text, joined by one space; '?' in a held key fits any character
        private string Answer(string[] f)
        {
            if (f[0] == "M")
            {
                state["MODE"] = Latin1.GetBytes(f[1]);
                return "E " + OK;
            }
            if (f[0] == "D")
            {
                if (pending == null) return null;       // data nobody announced: no answer
                state[pending] = Bytes(f[1]);
                pending = null;
                return "E " + STORED;
            }
            string key = Latin1.GetString(Bytes(f[1]));
            if (f[2] != "-") key += " " + Latin1.GetString(Bytes(f[2]));
            if (f[3] != "-") key += " " + Latin1.GetString(Bytes(f[3]));
            int len = int.Parse(f[4]);
            string held = Held(key, f[0] == "G" || len > 0);
            if (held == null) return "E " + NOT_HELD;
            if (f[0] == "G")
            {
                byte[] v = state.ContainsKey(key) ? state[key] : state[held];
                if (len > 0) Array.Resize(ref v, len);
                return "R " + (v.Length == 0 ? "-" : new SoapHexBinary(v).ToString());
            }
            if (len > 0)
            {
                pending = key;
                return "E " + READY;
            }
            string val = key.Substring(held.Length);
            state[key.Substring(0, held.Length)] = Latin1.GetBytes(val.StartsWith(" ") ? val.Substring(1) : val);
            return "E " + OK;
        }

        //--- the longest held key that fits the whole text, or its start
        private string Held(string text, bool whole)
        {
            string best = null;
            foreach (string k in state.Keys)
            {
                if (k.Length > text.Length || (whole && k.Length != text.Length) || (best != null && k.Length <= best.Length)) continue;
                int i = 0;
                while (i < k.Length && (k[i] == '?' || k[i] == text[i])) i++;
                if (i == k.Length) best = k;
            }
            return best;
        }

        private static byte[] Bytes(string hex)
        {
            return hex == "-" ? new byte[0] : SoapHexBinary.Parse(hex).Value;
        }
    }
}
