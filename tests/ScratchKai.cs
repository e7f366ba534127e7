using System.Text;
using AppCtrl;
using Xunit;
using Xunit.Abstractions;
public class ScratchKai
{
    ITestOutputHelper o; public ScratchKai(ITestOutputHelper o) { this.o = o; }
    string H(PjSession s, string k) { var b = s.Pj[k]; return b == null ? "null" : Encoding.ASCII.GetString(b); }
    [Fact]
    public void Kai()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; int v;
            c.getModelType(); c.getVersion(); o.WriteLine("kai " + c.OkVersionKai + " " + c.process_type);
            c.OkVersionKai = true;
            c.setAutoTrans(2, 1); c.setAutoTrans(0x0A, 2);
            o.WriteLine("CT " + H(s, "PM CT") + " PR " + H(s, "PM PR") + " AT " + H(s, "PM AT") + " AF " + H(s, "PM AF"));
            c.getPctAdjParam(0x8); o.WriteLine("ct " + (c.adjParam.contentType == null ? "null" : Encoding.ASCII.GetString(c.adjParam.contentType)) + " " + c.error_code + " " + c.process_type); c.getAutoTrans_Ctype(out v); o.WriteLine("at " + v + " " + c.error_code); c.NotAutoTrans(); o.WriteLine("not " + c.contettype_before + " " + c.colorprofile_before + " CT " + H(s, "PM CT") + " PR " + H(s, "PM PR") + " " + c.process_type);
            c.BackAutoTrans(); o.WriteLine("back CT " + H(s, "PM CT") + " PR " + H(s, "PM PR") + " " + c.process_type);
            c.getHDRInfo(out v); o.WriteLine("hdr " + v);
        }
    }
}
