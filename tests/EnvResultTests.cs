using System.Reflection;
using System.Text;
using AppCtrl;
using Xunit;

// Environment correction (envResult): the offsets from the room light, applied and restored.
public class EnvResultTests
{
    static object Call(object o, string name, params object[] a)
    {
        return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, a);
    }

    static string Held(PjSession s, string key) { return Encoding.ASCII.GetString(s.Pj[key]); }

    //--- as the screen does it: read, offsets on the read values, corrected sent, originals back
    [Fact]
    public void CorrectedValuesAreSentAndOriginalsRestored()
    {
        using (PjSession s = new PjSession("B2A1"))
        {
            AppControl c = s.Ctrl;
            c.screen_size = 100; c.viewing_distance = 2.5; c.env_dark = 5; c.env_bright = 200;
            envResult f = new envResult();
            short[] o = new short[4];
            c.calcEnvParam(out o[0], out o[1], out o[2], out o[3]);
            string[] names = { "offset_pt_val", "offset_dl_val", "offset_bl_val", "offset_cl_val" };
            for (int i = 0; i < 4; i++)
                typeof(envResult).GetField(names[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, o[i]);
            c.getEnvParam(false);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            Call(f, "setOSDVal", false);
            Call(f, "offsetEnvParam");
            for (byte i = 0; i < 5; i++) c.setEnvParam(i, true);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            Assert.Equal(new[] { "00", "0002", "FFFF", "FFF9", "0018" },
                new[] { Held(s, "PM PM"), Held(s, "PM FW"), Held(s, "PM KW"), Held(s, "PM RW"), Held(s, "PM CO") });
            for (byte i = 0; i < 5; i++) c.setEnvParam(i, false);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            Assert.Equal(new[] { "0000", "0000", "0000", "0000" },
                new[] { Held(s, "PM FW"), Held(s, "PM KW"), Held(s, "PM RW"), Held(s, "PM CO") });
            f.Dispose();
        }
    }

    //--- calcEnvParam: geometry offset (0 when small), dark correction parabolas and cap, the clamps
    [Theory]
    [InlineData(3.5, 3, 150, 0, 1, 0, 20)]      // |off| <= 0.25: no geometry offset; 2nd parabola
    [InlineData(2.5, 2, 180, 2, -1, -7, 5)]     // 1st parabola (value < 0.015)
    [InlineData(2.5, 5, 200, 2, -1, -7, 24)]    // 2nd parabola, above 16
    [InlineData(20, 10, 100, -16, 7, 7, 32)]    // cap 32; PT, DL and BL clamped
    [InlineData(3.74, 5, 0, 0, 0, 0, 0)]        // env_bright 0: ratio 0, no dark correction
    [InlineData(3.74, 1.5, 10, 0, 0, 0, 0)]     // env_dark below 2: no dark correction
    public void CalcEnvParam(double dist, double dark, double bright, int pt, int dl, int bl, int cl)
    {
        AppControl c = new AppControl();
        c.screen_size = 100; c.viewing_distance = dist; c.env_dark = dark; c.env_bright = bright;
        short p, d, b, k;
        double r = c.calcEnvParam(out p, out d, out b, out k);
        Assert.Equal(bright == 0 ? 0 : dark / bright, r);
        Assert.Equal(new[] { pt, dl, bl, cl }, new int[] { p, d, b, k });
    }
}
