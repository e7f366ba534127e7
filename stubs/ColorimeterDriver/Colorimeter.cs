//--------------------------------------
// Stand-in for the colorimeter drivers (Spyder 4, Spyder 5, SpyderX, i1Pro).
// No device is attached: the device is the readings file named by the environment
// variable COLORIMETER_READINGS. Open fails when there is no such file; each Measure
// takes the next "X Y Z" line of it, wrapping at the end, and fails when the file is
// gone or the line is not three numbers.
//--------------------------------------
using System;
using System.Globalization;
using System.IO;

namespace ColorimeterDriver
{
    public enum Model { Spyder4, Spyder5, SpyderX, I1Pro }

    public class Colorimeter
    {
        public const int OK = 0;
        public const int ERR_NO_DEVICE = -1;
        public const int ERR_NOT_OPEN = -2;
        public const int ERR_MEASURE = -3;

        bool open;
        int line;
        double[] data;

        static string Path() { return Environment.GetEnvironmentVariable("COLORIMETER_READINGS"); }

        public int Open(Model m)
        {
            if (!File.Exists(Path())) return ERR_NO_DEVICE;
            open = true; line = 0; data = null;
            return OK;
        }

        public int Close()
        {
            open = false; data = null;
            return OK;
        }

        public int SetLed(bool on)
        {
            return open ? OK : ERR_NOT_OPEN;
        }

        //--------------------------------------
        // Measure : reads the next line of the readings file
        //--------------------------------------
        public int Measure()
        {
            if (!open) return ERR_NOT_OPEN;
            data = null;
            if (!File.Exists(Path())) return ERR_MEASURE;
            string[] lines = File.ReadAllLines(Path());
            if (lines.Length == 0) return ERR_MEASURE;
            string[] v = lines[line++ % lines.Length].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            double[] d = new double[3];
            if (v.Length != 3) return ERR_MEASURE;
            for (int i = 0; i < 3; i++)
                if (!double.TryParse(v[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d[i])) return ERR_MEASURE;
            data = d;
            return OK;
        }

        public int ReadXYZ(out double x, out double y, out double z)
        {
            x = y = z = 0;
            if (data == null) return ERR_MEASURE;
            x = data[0]; y = data[1]; z = data[2];
            return OK;
        }

        // The stand-in has three bands: a spectral read gives the measured line's three numbers.
        public int ReadSpectrum(out double[] spc)
        {
            spc = data == null ? null : (double[])data.Clone();
            return data == null ? ERR_MEASURE : OK;
        }
    }
}
