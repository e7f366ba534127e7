using System;
using AppCtrl;
using ProjectorStub;
using Xunit;

// AppControl keeps its reply state in static fields and is reached as Program.mainCtrl, so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The projector stand-in on a free port and an AppControl connected to it, joined as Program and
// the top menu join them.
public sealed class PjSession : IDisposable
{
    public readonly Projector Pj = new Projector();
    public readonly AppControl Ctrl = new AppControl();

    public PjSession(string model = "B2A1")
    {
        Program.mainCtrl = Ctrl;
        Ctrl.IP_adrs = "127.0.0.1";
        Ctrl.portNum = Pj.Start(0, model);
        Ctrl.initNetwork(Network_Library.CmdProc.CommandMode.CEDIA);
        Assert.True(Ctrl.OkNetWork);
    }

    public void Dispose() { Ctrl.shutDownNetwork(); Pj.Stop(); }
}
