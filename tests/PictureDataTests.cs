using System;
using System.IO;
using System.Text;
using AppCtrl;
using FileIO_Library;
using Xunit;
using Xunit.Abstractions;

public class PictureDataTests
{
    readonly ITestOutputHelper o;
    public PictureDataTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Probe_Jpd()
    {
        using (var s = new PjSession("B2A1"))
        {
            var c = s.Ctrl;
            c.getModelType();
            o.WriteLine("type " + c.PJ_Type + " pt " + c.process_type);
            var t0 = DateTime.Now;
            c.getJPD(ref c.jpd_param);
            o.WriteLine("getJPD " + (DateTime.Now - t0) + " pt " + c.process_type);
            foreach (var f in typeof(FileIO.st_parame).GetFields())
            {
                var v = (byte[])f.GetValue(c.jpd_param);
                o.WriteLine(f.Name + "=" + (v == null ? "null" : Encoding.ASCII.GetString(v)));
            }
        }
    }
}
