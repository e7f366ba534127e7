using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AppCtrl;
using Xunit;

// doCalib's own DoCalib_ZEUS, which runs only when a caller sets PJ_Type to ZEUS_Z1: the form is
// made but not shown (its Load starts no thread), so the sequence runs on the test thread and its
// Invoke calls run inline.
public class CalibrationZeusTests
{
    [Fact]
    public void DoCalibZeusWritesM2OfEachLdCurrentIntoItsBank()
    {
        // calib_readings.txt (see CalibrationTests), W R G B measured once per LD current type
        string[] d = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../calib_readings.txt"));
        string f = Path.Combine(Path.GetTempPath(), "calib_readings_zeus.txt");
        File.WriteAllLines(f, d.Take(42).Concat(Enumerable.Repeat(d.Skip(42).Take(4), 4).SelectMany(x => x)).Concat(d.Skip(46)));
        Environment.SetEnvironmentVariable("COLORIMETER_READINGS", f);
        using (PjSession s = new PjSession("XHK1"))
        {
            AppControl c = s.Ctrl;
            c.getModelType(); c.getVersion();
            c.PJ_Type = AppControl.ProjectorType.ZEUS_Z1;
            c.source_type = AppControl.SourceType._2D60Hz;
            c.gammaCalibType = 1; c.swGamma = c.swColor = true;
            c.sensor_type = AppControl.SensorType.SPYDER5;
            c.initSensor();
            s.Pj["PM LL"] = Encoding.ASCII.GetBytes("1"); s.Pj["PM CM"] = Encoding.ASCII.GetBytes("1");
            c.getPctAdjParam();                             // as setTarget: bank by cine filter and aperture
            c.initCalib();
            s.Pj["ZAL"] = Encoding.ASCII.GetBytes("006D");  // already at 1.5 A: the first LD step waits for nothing
            using (doCalib form = new doCalib())
            {
                IntPtr h = form.Handle;
                typeof(doCalib).GetMethod("DoCalib_ZEUS", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }
            foreach (Form r in Application.OpenForms.OfType<resultCalib>().ToList()) r.Close();
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);

            // HDR filter, aperture 0: 1.5 A bank 5, 2.0 A bank 1, 1.2 A bank 9, 0.9 A bank 13, each
            // M2 = diag(lum / k) as in CalibrationTests, high byte first
            double[] k = { 1.25, 1, 0.8 };
            double lum = (21.26 * 1.25 + 71.52 + 7.22 * 0.8) / 100;
            foreach (string bank in new[] { "2CA4", "2CA0", "2CA8", "2CAC" })
            {
                byte[] m2 = s.Pj["SE1 " + bank];
                for (int i = 0; i < 9; i++)
                {
                    short v = (short)(m2[2 * i] << 8 | m2[2 * i + 1]);
                    Assert.InRange(v, i % 4 == 0 ? lum / k[i / 3] * 4096 - 12 : -8, i % 4 == 0 ? lum / k[i / 3] * 4096 + 12 : 8);
                }
            }
            // P1 (LUT 0x3000 + 0x100 * colour, high byte first) inverts gamma 2.2: level 3000 as in CalibrationTests
            byte[] lut = s.Pj["C11 3117"];
            Assert.InRange(lut[112] << 8 | lut[113], 46281 * 0.98, 46281 * 1.02);
            // the calibration flag and the test pattern register back to 0, the LD current back at 2.5 A
            Assert.Equal("0000", Encoding.ASCII.GetString(s.Pj["C01 0016"]));
            Assert.Equal("0000", Encoding.ASCII.GetString(s.Pj["C01 0028"]));
            Assert.Equal("00B6", Encoding.ASCII.GetString(s.Pj["ZAL"]));
            // low latency and the command status, taken off for the run, back as they were
            Assert.Equal(new[] { "1", "1" }, new[] { Encoding.ASCII.GetString(s.Pj["PM LL"]), Encoding.ASCII.GetString(s.Pj["PM CM"]) });
        }
    }
}
