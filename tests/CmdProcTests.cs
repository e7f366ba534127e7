/*
 * Drives CmdProc against a local Projector over loopback: each test sends one command and blocks
 * until one of the four callbacks fires. Every callback goes to Done, which stores one string and
 * signals the event. Wait therefore sees data as ASCII text, an error as "E" plus its numeric
 * code, or the words "timeout" or "disconnect". xUnit builds a fresh instance per test. Dispose
 * disconnects the client before stopping the projector.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Network_Library;
using ProjectorStub;
using Xunit;

// CmdProc against the projector stand-in over loopback; every reply arrives through a callback.
public class CmdProcTests : IDisposable
{
    readonly Projector pj = new Projector();
    readonly CmdProc cp = new CmdProc();
    /// <summary>
    /// An AutoResetEvent resets itself when WaitOne returns, so each Wait takes one signal; a
    /// callback that fires with nobody waiting stays signalled for the next Wait.
    /// </summary>
    readonly AutoResetEvent got = new AutoResetEvent(false);
    /// <summary>
    /// Written by Done just before Set, and read by Wait only after WaitOne has returned.
    /// </summary>
    string what;

    public CmdProcTests()
    {
        // The string given to Start is what the Z0A query later answers with, and the port Start
        // returns is the one connected to.
        Assert.Equal(CmdProc.Result.OK, cp.Connect("127.0.0.1", pj.Start(0, "B2A1")));
        // The payload is fetched inside the callback, using the length n that the callback hands
        // over.
        cp.SetReceiveDataCallback(n => Done(Encoding.ASCII.GetString(cp.GetData(n))));
        cp.SetErrorCallback(c => Done("E" + (int)c));
        cp.SetTimeOutCallback(() => Done("timeout"));
        cp.SetDisConnectCallback(() => Done("disconnect"));
        cp.ParamNum = 1;
    }
    public void Dispose() { cp.DisConnect(); pj.Stop(); }

    void Done(string s) { what = s; got.Set(); }
    /// <summary>
    /// A five-second ceiling, so a callback that never comes fails the assertion instead of hanging
    /// the run.
    /// </summary>
    string Wait() { Assert.True(got.WaitOne(5000)); return what; }
    string Send(bool set, string cmd, string p1 = null, string p2 = null)
    {
        // The timeout is cast from 500 because TimeOutType is an enum; a missing p1 or p2 is
        // passed as null rather than as an empty array.
        cp.SendCommand(new CmdProc.CommandParam { b_set = set, cmd = Encoding.ASCII.GetBytes(cmd), timeout = (CmdProc.TimeOutType)500,
            param1 = p1 == null ? null : Encoding.ASCII.GetBytes(p1), param2 = p2 == null ? null : Encoding.ASCII.GetBytes(p2) });
        return Wait();
    }

    [Fact]
    public void Get_AnswersStoredData()
    {
        Assert.Equal("B2A1", Send(false, "Z0A"));
        // Changing the mode produces a reply of its own: an error callback with code 0, the same
        // acknowledgement a successful set gets.
        cp.SetCommandMode(CmdProc.CommandMode.COMPATIBLE);
        Assert.Equal("E0", Wait());
        Assert.Equal(CmdProc.CommandMode.COMPATIBLE, cp.GetCommandMode());
    }

    [Fact]
    public void Set_ThenGet_ReadsBack()
    {
        // A set has no data to return, so it is acknowledged through the error callback with code
        // 0.
        Assert.Equal("E0", Send(true, "C01", "012A 00FF"));
        Assert.Equal("00FF", Send(false, "C01", "012A"));
    }

    [Fact]
    public void UnknownCommand_ArrivesAsErrorCode() { Assert.Equal("E3", Send(false, "XYZ")); }

    [Fact]
    public void NoReply_EndsInTimeout()
    {
        // Send's own Wait consumes the reply to SC, so the next Wait can only see what follows the
        // raw SetData.
        Send(false, "SC");
        cp.SetData(new byte[] { 1, 2 }, 2);         // data nobody announced: the projector stays silent
        Assert.Equal("timeout", Wait());
    }

    [Fact]
    public void DroppedLink_EndsInDisconnect()
    {
        // Stopping the server drops the link while the client is still connected; Dispose calls
        // Stop on it a second time afterwards.
        pj.Stop();
        Assert.Equal("disconnect", Wait());
    }

    [Fact]
    public void Connect_NothingListening_IsNotOK()
    {
        // Binding port 0 makes the OS pick a free loopback port; stopping the listener releases
        // it, so nothing listens there when Connect runs.
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        // A separate CmdProc, so the fixture's own connection is left as it is.
        Assert.NotEqual(CmdProc.Result.OK, new CmdProc().Connect("127.0.0.1", port));
    }
}
