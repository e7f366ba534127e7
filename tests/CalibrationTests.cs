using System;
using System.IO;
using System.Linq;
using AppCtrl;
using Xunit;

// The calibration run (doCalib) through AppControl against the two stand-ins, and the arithmetic under it.
public class CalibrationTests
{
    // A display with sRGB chromaticities, red 1.25x and blue 0.8x too bright, gamma 2.2, in the
    // order doCalib measures: 15 log patches, gamma steps of red, green and blue, W R G B, 15 log patches.
    static readonly double[] K = { 1.25, 1, 0.8 };
    static readonly double[,] S = { { 41.24, 35.76, 18.05 }, { 21.26, 71.52, 7.22 }, { 1.93, 11.92, 95.05 } };

    static string Xyz(double r, double g, double b)
    {
        double[] v = { r * K[0], g * K[1], b * K[2] };
        return string.Join(" ", Enumerable.Range(0, 3).Select(i => (S[i, 0] * v[0] + S[i, 1] * v[1] + S[i, 2] * v[2] + 0.05).ToString("R", System.Globalization.CultureInfo.InvariantCulture)));
    }

    static string[] Readings(byte[] steps)
    {
        Func<double, double> l = v => Math.Pow(v, 2.2);
        var log = new[] { Xyz(1, 0, 0), Xyz(0, 1, 0), Xyz(0, 0, 1), Xyz(0, 1, 1), Xyz(1, 0, 1), Xyz(1, 1, 0) }
            .Concat(Enumerable.Range(0, 9).Select(i => { double g = l(Math.Min(512 * i, 4095) / 4095d); return Xyz(g, g, g); })).ToList();
        var r = log.ToList();
        for (int c = 0; c < 3; c++)
            r.AddRange(steps.Select(s => Xyz(c == 0 ? l(s / 255d) : 0, c == 1 ? l(s / 255d) : 0, c == 2 ? l(s / 255d) : 0)));
        r.AddRange(new[] { Xyz(1, 1, 1), Xyz(1, 0, 0), Xyz(0, 1, 0), Xyz(0, 0, 1) });
        r.AddRange(log);
        return r.ToArray();
    }

    [Fact]
    public void DoCalibSequenceWritesCorrectionsFromReadings()
    {
        using (PjSession s = new PjSession("XHK1"))
        {
            AppControl c = s.Ctrl;
            string f = Path.GetTempFileName();
            c.gammaCalibType = 1;
            File.WriteAllLines(f, Readings(c.GammaSteps9));
            Environment.SetEnvironmentVariable("COLORIMETER_READINGS", f);
            c.getModelType(); c.getVersion();
            c.sensor_type = AppControl.SensorType.SPYDER5;
            c.initSensor();
            Assert.True(c.OkConnectSensor);
            c.initCalib();
            var t0 = DateTime.Now;
            // stage 0: log before
            c.setSaxPattern(0, false); Console.WriteLine("sax " + c.process_type); c.setToCompatible(); Console.WriteLine("comp " + c.process_type);
            for (int i = 0; i < 15; i++) { c.logCalib(i); Console.WriteLine("log " + i + c.process_type); c.getValue(0, AppControl.measureType.BACK_XYZ); c.log_before[1, i] = c.Y_val / 1000; }
            c.setToCEDIA(); Console.WriteLine("ced " + c.process_type); c.setSaxPattern(0, false);
            Console.WriteLine("stage0 " + (DateTime.Now - t0) + " " + c.process_type);
            // stage 1: gamma
            int n = c.startCalib();
            Assert.Equal(9, n);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < n; j++)
                {
                    c.gammaCalib(i, j); c.getValue(0, AppControl.measureType.BACK_XYZ);
                    (i == 0 ? c.measureVal_GR : i == 1 ? c.measureVal_GG : c.measureVal_GB)[j] = c.Y_val / 1000;
                }
            Console.WriteLine("stage1 " + (DateTime.Now - t0) + " " + c.process_type);
            // stage 2: colour
            for (int i = 0; i < 4; i++)
            {
                c.colorCalib(i); c.getValue(0, AppControl.measureType.BACK_XYZ);
                c.measureVal_CX[i] = c.X_val / 1000; c.measureVal_CY[i] = c.Y_val / 1000; c.measureVal_CZ[i] = c.Z_val / 1000;
            }
            c.stopCalib();
            Console.WriteLine("stage2 " + (DateTime.Now - t0) + " " + c.process_type + " " + string.Join(",", c.measureVal_GR) + " / " + string.Join(",", c.measureVal_CX));
            // stage 3: P1, LUTs, M2, M0, matrices
            for (int j = 0; j < 3; j++) c.makeP1Data(j);
            c.setToCompatible(); c.sendN_Comp();
            for (int j = (int)AppControl.GammaLutIdx.GammaLut_x; j <= (int)AppControl.GammaLutIdx.GammaLut_z; j++)
                for (int k = 0; k < 32; k++) c.writeEachLutToSAX(2, false, j, k);
            c.setToCEDIA();
            Console.WriteLine("lut " + (DateTime.Now - t0) + " " + c.process_type);
            c.makeM2Data();
            c.readMatrixFromSAX((int)AppControl.CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, true);
            c.readMatrixFromSAX((int)AppControl.CedSAXMatrix.COLOR_PCT_MATRIX, false);
            c.makeM0Data();
            c.writeMatrixToSAX((int)AppControl.CedSAXMatrix.COLOR_PCT_CORRECT_MATRIX, false);
            c.writeMatrixToSAX((int)AppControl.CedSAXMatrix.COLOR_CORRECT_MATRIX, false);
            Console.WriteLine("m " + (DateTime.Now - t0) + " " + c.process_type + " M2 " + string.Join(",", c.dataM2) + " M0 " + string.Join(",", c.dataM0) + " M1 " + string.Join(",", c.dataM1));
            Console.WriteLine("P1R " + string.Join(",", Enumerable.Range(0, 16).Select(i => c.p1Red[i * 256])));
        }
    }
}
