/*
 * Runs SensorLib against a readings file named by the COLORIMETER_READINGS environment variable,
 * where each line is one X Y Z triple. Opening, LED switching, measurement and closing are checked
 * through their int results, with 0 meaning success.
 */
using System;
using System.IO;
using Sensor_Library;
using Xunit;

public class SensorLibTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh library. param is never
    /// assigned, so it is passed at its default value.
    /// </summary>
    SensorLib lib = new SensorLib();
    SensorLib.SettingParam param;

    void Readings(string text)
    {
        // Each call writes a new temp file and points the process-wide variable at it, so later
        // readings replace earlier ones.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        Environment.SetEnvironmentVariable("COLORIMETER_READINGS", path);
    }

    [Fact]
    public void SpyderOpensSwitchesLedMeasuresInTurnAndCloses()
    {
        Readings("1 2 3\n0.5 0.25 4e-1\n");
        lib.deviceType = SensorLib.DeviceType.DEVICE_SPYDERX;
        Assert.Equal(0, lib.SLOpenDevice(param));
        Assert.Equal(0, lib.SLSetLED(true));
        Assert.Equal(0, lib.SLSetLED(false));
        // Three reads over two lines show that the readings wrap: the third read returns the first
        // line again. 4e-1 is read as 0.4.
        foreach (double[] v in new[] { new[] { 1, 2, 3.0 }, new[] { 0.5, 0.25, 0.4 }, new[] { 1, 2, 3.0 } })
        {
            Assert.Equal(0, lib.SLGetMeasData(SensorLib.DataType.DATA_TYPE_XYZ, param, 1000));
            Assert.Equal(v, new[] { lib.Xval, lib.Yval, lib.Zval });
        }
        lib.SLCloseDevice();
        Assert.NotEqual(0, lib.SLGetMeasData(SensorLib.DataType.DATA_TYPE_XYZ, param, 1000));
    }

    [Fact]
    public void I1ProReadsWhatDoMeasurementMeasured()
    {
        Readings("1 2 3\n4 5 6\n");
        lib.deviceType = SensorLib.DeviceType.DEVICE_I1PRO;
        int time;
        Assert.Equal(0, lib.SLOpenDevice(param));
        // y takes 2 and then 5, the Y of each line in turn, with one DoMeasurement before each
        // read.
        for (int y = 2; y <= 5; y += 3)
        {
            Assert.Equal(0, lib.SLDoMeasurement(param, out time));
            Assert.Equal(0, lib.SLGetMeasData(SensorLib.DataType.DATA_TYPE_XYZ, param, time));
            Assert.Equal(y, lib.Yval);
        }
    }

    [Fact]
    public void MissingReadingsFileFailsOpenAndMeasurement()
    {
        Environment.SetEnvironmentVariable("COLORIMETER_READINGS", Path.Combine(Path.GetTempPath(), "no-such-readings.txt"));
        lib.deviceType = SensorLib.DeviceType.DEVICE_SPYDER5;
        int time;
        Assert.NotEqual(0, lib.SLOpenDevice(param));
        Assert.NotEqual(0, lib.SLDoMeasurement(param, out time));
        Assert.NotEqual(0, lib.SLGetMeasData(SensorLib.DataType.DATA_TYPE_XYZ, param, 1000));
    }
}
