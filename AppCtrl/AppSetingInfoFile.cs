using System;
using System.IO;
using System.Xml.Serialization;

namespace AppSetingInfoFile
{
    //--- Settings of AppControl, kept as XML (Properties.Resources.str_initPath). -----
    public class AppInfo
    {
        // Language setting. 0:English 1:Japanese
        public int languageType;
        // User setting.
        public bool onFocusHelp;
        public bool onFocusName;
        // Calibration parameter.
        public int gammaCalibType;                  // 0:20 steps 1:9 2:33 3:17
        public bool swGamma;
        public bool swColor;
        public bool getValType;
        public bool offsetDarkLevel;
        public int colorMeasureLevel;               // 0~255
        public double screenSize;
        public double viewingDistance;
        public double[] matrixOfSensor;             // 3x3, row by row
        public double[] matrixOfCalc;               // 3x3, row by row
        public int envMeasureType;
        public double envDark;
        public double envBright;
        // Network parameter.
        public string IPAdrs;
        public int portNum;
        public int trialNum;
        public int connectTrialNum;
        public int timeOut;                         // ms
        // Backup path information.
        public string backupPath;
        // Serial number of MU1.
        public string[] serialNum;
        public int currentNum;
        // Calib data content of MU1.
        public bool onInitCalibData;
        // OSD param of MU1.
        public string strA, strB, strC;
        public bool flagA, flagB, flagC;
        public int numberA, numberB, numberC;
        public double numberfA, numberfB, numberfC;
    }

    //--- XML file read and write of AppInfo. -----
    public class AppInfoReadWrite
    {
        private string filePath;
        private XmlSerializer serializer = new XmlSerializer(typeof(AppInfo));

        public AppInfoReadWrite(string path)
        {
            // A relative path is taken from the folder of the program.
            filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        public void appInfoLoadXML(out AppInfo info)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                info = (AppInfo)serializer.Deserialize(fs);
            }
        }

        public void AppInfoSaveXML(AppInfo info)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            {
                serializer.Serialize(fs, info);
            }
        }
    }
}
