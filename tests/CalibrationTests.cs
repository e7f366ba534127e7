using System;
using System.IO;
using System.Linq;
using AppCtrl;
using Xunit;

// The calibration run (doCalib) through AppControl against the two stand-ins, and the arithmetic under it.
public class CalibrationTests
{
    // calib_readings.txt: a display with sRGB primaries, red 1.25x and blue 0.8x too bright, gamma 2.2
    // over a black of 0.05, in the order doCalib measures with 9 gamma steps: 15 log patches, the
    // gamma steps of red, green and blue, W R G B, 15 log patches.
    static readonly double[] K = { 1.25, 1, 0.8 };
    static readonly double[] SY = { 21.26, 71.52, 7.22 };
    static readonly string[] Display = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../calib_readings.txt"));

    static string UseReadings(string[] lines)
    {
        string f = Path.Combine(Path.GetTempPath(), "calib_readings.txt");
        File.WriteAllLines(f, lines);
        Environment.SetEnvironmentVariable("COLORIMETER_READINGS", f);
        return f;
    }

    static void Measure(AppControl c, double[] to, int i)
    {
        c.getValue(0, AppControl.measureType.BACK_XYZ);
        if (to != null) to[i] = c.Y_val / 1000;
    }

    static int Reg(ProjectorStub.Projector pj, int adrs)
    {
        return Convert.ToInt32(System.Text.Encoding.ASCII.GetString(pj["C01 " + adrs.ToString("X4")]), 16);
    }

    // DoCalib's stages for OTHER, as it calls them (gamma 9 steps).
    [Fact]
    public void DoCalibWritesCorrectionsComputedFromTheReadings()
    {
        using (PjSession s = new PjSession("XHK1"))
        {
            AppControl c = s.Ctrl;
            c.getModelType(); c.getVersion();
            c.source_type = AppControl.SourceType._2D60Hz;
            c.gammaCalibType = 1;
            UseReadings(Display);
            c.sensor_type = AppControl.SensorType.SPYDER5;
            c.initSensor();
            c.initCalib();
            // 0: log before
            c.setSaxPattern(0, true); c.setToCompatible();
            double[] grey = new double[15];
            for (int i = 0; i < 15; i++) { c.logCalib(i); Measure(c, grey, i); }
            c.setToCEDIA(); c.setSaxPattern(0, false);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            for (int i = 7; i < 15; i++) Assert.True(grey[i] > grey[i - 1]);
            // 1: gamma, 2: colour
            int n = c.startCalib();
            Assert.Equal(9, n);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < n; j++) { c.gammaCalib(i, j); Measure(c, new[] { c.measureVal_GR, c.measureVal_GG, c.measureVal_GB }[i], j); }
            for (int i = 0; i < 4; i++)
            {
                c.colorCalib(i); Measure(c, c.measureVal_CY, i);
                c.measureVal_CX[i] = c.X_val / 1000; c.measureVal_CZ[i] = c.Z_val / 1000;
            }
            c.stopCalib();
            // 3: corrections computed and written
            for (int j = 0; j < 3; j++) c.makeP1Data(j);
            c.setToCompatible(); c.sendN_Comp();
            for (int j = 0; j < 3; j++)
                for (int k = 0; k < 32; k++) c.writeEachLutToSAX(2, false, j, k);
            c.setToCEDIA();
            c.makeM2Data();
            c.readMatrixFromSAX((int)AppControl.CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, true);
            c.readMatrixFromSAX((int)AppControl.CedSAXMatrix.COLOR_PCT_MATRIX, false);
            c.makeM0Data();
            c.writeMatrixToSAX((int)AppControl.CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, false);
            c.writeMatrixToSAX((int)AppControl.CedSAXMatrix.COLOR_CORRECT_MATRIX, false);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);

            // M2 undoes the primaries' gains: diag(lum / k), lum the primaries' Y over white's.
            double lum = Enumerable.Range(0, 3).Sum(i => SY[i] * K[i]) / 100;
            for (int i = 0; i < 9; i++)
                Assert.InRange((short)Reg(s.Pj, 48 + i), i % 4 == 0 ? lum / K[i / 3] * 4096 - 12 : -8, i % 4 == 0 ? lum / K[i / 3] * 4096 + 12 : 8);
            // M0 keeps M2 x M1 (M1 identity in the stand-in) within full scale.
            Assert.InRange(Reg(s.Pj, 36), 32768 * K[2] / lum - 60, 32768 * K[2] / lum + 60);
            Assert.Equal(Reg(s.Pj, 36), Reg(s.Pj, 38));
            // P1 inverts the gamma 2.2 curve: level 4095 (target 1.0) at the top, level 2048 (target 1/32) at 65535 / 32^(1/2.2).
            for (int j = 0; j < 3; j++)
            {
                byte[] lut = s.Pj["C11 " + (0x3400 + 0x100 * j + 16).ToString("X4")];
                ushort at2048 = (ushort)(lut[0] | lut[1] << 8);
                Assert.InRange(at2048, 65535 * Math.Pow(1 / 32d, 1 / 2.2) * 0.98, 65535 * Math.Pow(1 / 32d, 1 / 2.2) * 1.02);
                lut = s.Pj["C11 " + (0x3400 + 0x100 * j + 31).ToString("X4")];
                Assert.InRange(lut[254] | lut[255] << 8, 65000, 65535);
            }
        }
    }

    static AppControl Offline(AppControl.ProjectorType type)
    {
        AppControl c = new AppControl();
        Program.mainCtrl = c;
        c.PJ_Type = type;
        c.initCalib();
        return c;
    }

    [Fact]
    public void IdealDisplayGivesIdentityM2AndUnityM0()
    {
        AppControl c = Offline(AppControl.ProjectorType.OTHER);
        double[] w = { 95.05, 100, 108.9 };
        for (int i = 1; i < 4; i++)
        {
            c.measureVal_CX[i] = c.coeff_calc[i - 1] * 100; c.measureVal_CY[i] = c.coeff_calc[i + 2] * 100; c.measureVal_CZ[i] = c.coeff_calc[i + 5] * 100;
        }
        c.makeM2Data();
        for (int i = 0; i < 9; i++) Assert.InRange((short)c.dataM2[i], i % 4 == 0 ? 4094 : -2, i % 4 == 0 ? 4096 : 2);
        c.makeM0Data();
        Assert.InRange(c.dataM0[0], 32760, 32768);
        // no primaries measured: identity
        c.measureVal_CY = new double[4];
        c.dataM2[1] = 7;
        c.makeM2Data();
        Assert.Equal(new ushort[] { 4096, 0, 0, 0, 4096, 0, 0, 0, 4096 }, c.dataM2);
    }

    // A linear display: the spline through the steps is a line, so P1 is the target table itself;
    // a gamma 2.2 display on an NX model gives the inverse curve.
    [Theory]
    [InlineData(AppControl.ProjectorType.OTHER, 1.0, 1024, 1024)]
    [InlineData(AppControl.ProjectorType.OTHER, 1.0, 4095, 65535)]
    [InlineData(AppControl.ProjectorType.NX9, 2.2, 3000, 46281)]
    public void P1InvertsTheMeasuredGamma(AppControl.ProjectorType type, double gamma, int level, int expected)
    {
        AppControl c = Offline(type);
        c.gammaCalibType = 3;
        c.initCalib();
        for (int j = 0; j < 17; j++) c.measureVal_GG[j] = 3 + 80 * Math.Pow(c.GammaSteps17[j] / 255d, gamma);
        c.makeP1Data(1);
        Assert.InRange(c.p1Green[level], expected * 0.99 - 2, expected * 1.01 + 2);
        Assert.True(Enumerable.Range(1, 4095).All(i => c.p1Green[i] >= c.p1Green[i - 1] || i == 2049));
    }

    [Fact]
    public void ColorProfileOfSrgbMapsWhiteToFullScale()
    {
        AppControl c = Offline(AppControl.ProjectorType.OTHER);
        double[,] prim = { { 0.64, 0.33 }, { 0.30, 0.60 }, { 0.15, 0.06 } };
        Assert.True(c.makeColorProfile(prim, new double[,] { { 0.3127, 0.3290 } }, 2.2));
        // corner r=g=b=16 is white; r=16 alone is red: X = 0.4124 / 0.95047
        Assert.InRange(c.l2proGreen[4912], 65400, 65535);
        Assert.InRange(c.l2proRed[4912], 65400, 65535);
        Assert.InRange(c.l2proRed[4096], 0.4124 / 0.95047 * 65535 - 200, 0.4124 / 0.95047 * 65535 + 200);
        Assert.InRange(c.l2ipRed[4095], 32700, 32768);
        Assert.False(c.makeColorProfile(prim, new double[,] { { 0.3127, 0 } }, 2.2));
    }

    [Theory]
    [InlineData(95.047, 100, 108.883, 6504, 0.0032)]
    [InlineData(109.85, 100, 35.58, 2856, 0)]
    public void ColourTemperatureOfIlluminants(double x, double y, double z, double ct, double duv)
    {
        double t, d;
        Assert.Equal(1, Offline(AppControl.ProjectorType.OTHER).calcColotTemp(x, y, z, out t, out d));
        Assert.InRange(t, ct - 30, ct + 30);
        Assert.InRange(d, duv - 0.0005, duv + 0.0005);
        Assert.Equal(0, new AppControl().calcColotTemp(0, 0, 0, out t, out d));
        Assert.Equal(-1, t);
    }

    // doCalib takes Y_val == -1 as a failed reading (retry or cancel) and a process_type other
    // than DO as a lost link (back to the top menu).
    [Fact]
    public void FailedReadingAndDroppedLink()
    {
        using (PjSession s = new PjSession("XHK1"))
        {
            AppControl c = s.Ctrl;
            string f = UseReadings(new[] { "1 2 3" });
            c.sensor_type = AppControl.SensorType.SPYDER5;
            c.initSensor();
            Measure(c, null, 0);
            Assert.Equal(2, c.Y_val / 1000, 6);
            File.Delete(f);
            Measure(c, null, 0);
            Assert.Equal(-1, c.Y_val);
            c.shutDownSensor();
            c.sensor_type = AppControl.SensorType.SPYDER5;
            c.initSensor();
            Assert.False(c.OkConnectSensor);
            Assert.Equal(AppControl.SensorType.NOT_SENSOR, c.sensor_type);

            c.source_type = AppControl.SourceType._2D60Hz;
            c.setSaxPattern(0, true);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            // the pattern register (000A on OTHER) refused with an error code on every try
            s.Pj["C01 ????"] = s.Pj["C01 000A"] = null;
            c.setSaxPattern(1, true);
            Assert.Equal(AppControl.ProcessType.CLOSE, c.process_type);
            s.Pj.Stop();
            Assert.Equal(0d, c.logCalib(14));
            Assert.NotEqual(AppControl.ProcessType.DO, c.process_type);
            Assert.False(c.OkNetWork);
        }
    }
}
