/*
 * Drives a colorimeter through one Colorimeter instance and passes each driver return code back
 * unchanged, with 0 meaning success. The caller sets deviceType before SLOpenDevice, which maps it
 * to a driver model. SLDoMeasurement times one Measure call. SLGetMeasData then reads the latest
 * result into Xval, Yval and Zval, or into SPC.
 */
using System;
using System.Diagnostics;
using ColorimeterDriver;

namespace Sensor_Library
{
    /// <summary>
    /// 測色器制御クラス
    /// </summary>
    public class SensorLib
    {
        public enum DeviceType { DEVICE_SPYDER4, DEVICE_SPYDER5, DEVICE_SPYDERX, DEVICE_I1PRO }
        public enum DataType { DATA_TYPE_XYZ, DATA_TYPE_SPC }

        public struct SpyderParam
        {
            public int calibType;
            public bool measureType;        //true:XYZ false:輝度
            public int r_val, g_val, b_val;
        }
        public struct I1ProParam
        {
            public int MeasureType;         //0:XYZ
            public string ColorspaceType;
        }
        public struct SettingParam
        {
            public SpyderParam param_spyder;
            public I1ProParam param_i1ProParam;
        }

        public DeviceType deviceType;
        public double Xval { get; private set; }
        public double Yval { get; private set; }
        public double Zval { get; private set; }
        public double[] SPC { get; private set; }

        /// <summary>
        /// One driver object serves every open, measure and close, so its open state and last
        /// measurement carry over between calls.
        /// </summary>
        private Colorimeter device = new Colorimeter();

        //--------------------------------------
        // Name : SLOpenDevice
        // Function : opens the device of deviceType
        //--------------------------------------
        public int SLOpenDevice(SettingParam param)
        {
            switch (deviceType)
            {
                case DeviceType.DEVICE_SPYDER4: return device.Open(Model.Spyder4);
                case DeviceType.DEVICE_SPYDER5: return device.Open(Model.Spyder5);
                case DeviceType.DEVICE_SPYDERX: return device.Open(Model.SpyderX);
                // The default covers DEVICE_I1PRO and any other value outside the three Spyder
                // types.
                default: return device.Open(Model.I1Pro);
            }
        }

        public int SLCloseDevice()
        {
            return device.Close();
        }

        public int SLSetLED(bool on)
        {
            return device.SetLed(on);
        }

        //--------------------------------------
        // Name : SLDoMeasurement
        // Function : measures; time is the time it took (mSec)
        //--------------------------------------
        public int SLDoMeasurement(SettingParam param, out int time)
        {
            Stopwatch sw = Stopwatch.StartNew();
            int ret = device.Measure();
            // The time covers only the driver's Measure call and is truncated to whole
            // milliseconds.
            time = (int)sw.ElapsedMilliseconds;
            return ret;
        }

        //--------------------------------------
        // Name : SLGetMeasData
        // Function : reads XYZ or spectral data. A Spyder measures here, an i1Pro
        //            gives what SLDoMeasurement measured.
        //--------------------------------------
        public int SLGetMeasData(DataType type, SettingParam param, int time)
        {
            int ret = 0;
            // For a Spyder a fresh Measure runs here, so each read gets its own measurement; an
            // i1Pro reads whatever its last Measure left. A failed measure returns before any
            // property is changed.
            if (deviceType != DeviceType.DEVICE_I1PRO) ret = device.Measure();
            if (ret != 0) return ret;

            if (type == DataType.DATA_TYPE_SPC)
            {
                double[] spc;
                ret = device.ReadSpectrum(out spc);
                // SPC is replaced even when the read fails; with the driver shown, a failed read
                // leaves it null.
                SPC = spc;
                return ret;
            }
            double x, y, z;
            ret = device.ReadXYZ(out x, out y, out z);
            // The three values are stored even on a failed read, so with the driver shown they
            // become zeros.
            Xval = x; Yval = y; Zval = z;
            return ret;
        }
    }
}
