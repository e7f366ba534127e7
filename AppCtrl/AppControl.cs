/*
 * AppControl keeps the shared state of a projector calibration tool: settings read from an XML
 * settings file, a CmdProc network link to the projector, a SensorLib instance, LUT and matrix
 * buffers, and fixed colour tables. The constructor loads the settings first, then builds the
 * controller, the one-shot reply timer, the sensor library and the file helper, because the timer
 * interval and the language both come from those settings. initNetwork connects and registers the
 * reply, error, disconnect and timeout callbacks. setToCompatible sends a command in a retry loop,
 * reading the static rcv_flag and rcv_status and the timer state, and reconnects when the link
 * drops.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Timers;
using Network_Library;
using Sensor_Library;
using FileIO_Library;

namespace AppCtrl
{
    public partial class AppControl
    {
        #region Object of private member.

        /// <summary>
        /// okPicMode is the only status flag that starts true; the constructor does not reset it,
        /// so it stays true until OkPicMode is set.
        /// </summary>
        private bool okPicMode = true;

        /// <summary>
        /// These five values start at -1, which is below every index in the option lists of their
        /// comments, so -1 means no earlier setting has been stored yet.
        /// </summary>
        public int dynamic_ctrl_status_before = -1;		      	//Dynamic contrast control window setting information OFF|ON|AUTO|ALGO
        public int hdr10_picturemode_before = -1;		     	//HDR10 PictureMode OFF(followDVSet)|FOLLOW|MOVIE|CINEMA
        public int hlg_picturemode_before = -1;		     	//HLG PictureMode OFF(followDVSet)|FOLLOW|MOVIE|CINEMA
        public int contettype_before = -1;               	//ContentType STD|LOW|HIGH|HDR
        public int colorprofile_before = -1;		     	//ColorProfile Off|ST.2084|BT.1886|HLG|gam2.2|gam2.6|sRGB

        #endregion

        #region Object of controller member.

        /* Reply status.-----*/
        public const int RCV_NO_PROCESSING = -1;            //no reply yet
        /// <summary>
        /// setToCompatible switches on the raw numbers 0 to 3 instead of these names, so
        /// renumbering any of these constants changes how replies map to error codes there.
        /// </summary>
        public const int RCV_GETDATA_SUCCESS = 0;           //data received
        public const int RCV_GETERROR_PROTOCOL = 1;         //error code received
        public const int RCV_TIME_OUT = 2;                  //timeout
        public const int RCV_COM_DISCONNECT = 3;            //disconnected

        /* Wait and length setting.-----*/
        public const int WAIT_TIME = 500;                   //wait after reconnect (ms)
        /// <summary>
        /// Both wait times are in milliseconds; setToCompatible sleeps WAIT_TIME after closing the
        /// link and after each reconnect attempt.
        /// </summary>
        public const int WAIT_TIME_CMP = 50;                //wait before a command (ms)
        /// <summary>
        /// SN_NUM serves two purposes, as its comment says, so changing it affects both the reply
        /// polling and the profile name length.
        /// </summary>
        public const int SN_NUM = 10;                       //reply polling interval (ms), profile name length
        public const int LOGSTEP = 15;                      //log step number
        public const int DC_INITDONETIME = 500;             //sensor LED on time (ms)
        public const int NAME_LENGTH = 14;                  //model name length in file header
        public const int AUTHOR_LENGTH = 30;                //author length in file header
        /// <summary>
        /// HEADER_LENGTH matches the 128-byte size of the three header override buffers declared
        /// further down.
        /// </summary>
        public const int HEADER_LENGTH = 128;               //file header length
        public const int MG0_DATA_LENGTH = 24;              //manual gamma data length
        /// <summary>
        /// 4913 is 17 × 17 × 17, one entry per node of a 3D LUT with GstepCommand (17) points per
        /// axis, and it is the length of each l2pro channel buffer.
        /// </summary>
        public const int L2PROLUT_LENGTH = 4913;            //17x17x17 LUT length
        /// <summary>
        /// GSTEP_ORIGIN equals the 20 entries of GAMMASTEP_ORIGIN, and GSTEP_33 equals the 33
        /// entries of GammaSteps33.
        /// </summary>
        public const int GSTEP_ORIGIN = 20;                 //step data number for origin step
        public const int GSTEP_33 = 33;                     //step data number for 3.3 step
        public const int GstepCommand = 17;                 //grid step of 3D LUT
        /// <summary>
        /// The colour offset range runs from -32 to 32, so it holds 65 values centred on zero.
        /// </summary>
        private const int MIN_CL = -32;                     //color offset lower limit
        private const int MAX_CL = 32;                      //color offset upper limit
        /// <summary>
        /// These are the X and Z of the D65 white point with Y scaled to 1, so no separate Y
        /// constant is needed when XYZ is normalised by the white point.
        /// </summary>
        private const double Xnorm = 0.95047;               //D65 white X
        private const double Znorm = 1.08883;               //D65 white Z
        /// <summary>
        /// setLanguage picks one of these embedded resource base names; they must match resource
        /// names compiled into the executing assembly.
        /// </summary>
        private const string language_en = "AppCtrl.Properties.Resource_en";
        private const string language_ja = "AppCtrl.Properties.Resource_ja";

        /// <summary>
        /// RGBW_TYPE runs from 0 to 3 and CHANNEL from 0 to 2, so they can be used directly as
        /// array indexes into per-colour buffers.
        /// </summary>
        public enum RGBW_TYPE { RED = 0, GREEN, BLUE, WHITE }
        public enum CHANNEL { RED = 0, GREEN, BLUE }
        public enum LUT_TYPE { l2proLut = 0, l2ipLut, l1Lut }
        public enum CedSAXMatrix { COLOR_CORRECT_MATRIX = 0, COLOR_PCT_MATRIX, COLOR_PCT_CORRECT_MATRIX }
        public enum GammaLutIdx { GammaLut_x = 0, GammaLut_y, GammaLut_z }
        public enum LDCURRENT_CHANGE_TYPE { NORMAL_TYPE = 0, FIX1_TYPE, FIX2_TYPE, FIX3_TYPE, RETURN_NORMAL }

        /* Communication.-----*/
        public static volatile bool rcv_flag = false;      //true while waiting for a reply
        /// <summary>
        /// rcv_flag above and rcv_status are static, so every AppControl instance shares one reply
        /// state. rcv_flag is volatile, so the polling loop in setToCompatible reads a fresh value
        /// on every pass.
        /// </summary>
        public static int rcv_status = RCV_NO_PROCESSING;   //reply status
        /// <summary>
        /// rcvData and rcvLength hold the last reply, and returnCode holds the last protocol error
        /// code; setToCompatible reads returnCode when rcv_status is 1.
        /// </summary>
        public byte[] rcvData;                              //received data
        public int rcvLength;                               //received data length
        public CmdProc.ErrorParam returnCode;               //received error code
        /// <summary>
        /// lanController is created once in the constructor; initNetwork, shutDownNetwork and
        /// setToCompatible all use this single connection object.
        /// </summary>
        private CmdProc lanController;
        public CmdProc.CommandParam ctrlCmd;
        /// <summary>
        /// This is the command mode that setToCompatible uses when it reconnects after a disconnect
        /// or a missing reply.
        /// </summary>
        private CmdProc.CommandMode CEDIA = CmdProc.CommandMode.CEDIA;
        /// <summary>
        /// The constructor makes this timer one-shot, so setToCompatible restarts it for every
        /// trial.
        /// </summary>
        public System.Timers.Timer timeout_timer;
        public ErrorCode error_code;
        public ProcessType process_type;
        /// <summary>
        /// okNetWork guards both connect and disconnect: initNetwork returns at once when it is
        /// true, and shutDownNetwork returns at once when it is false.
        /// </summary>
        private bool okNetWork;
        private bool okModelType;
        private bool okVersion;
        private bool okVersionKai;
        private bool testpattern_off;
        private bool enableInput;
        private bool ecomode;
        private bool onReonInternalPattern;
        private bool onDDAdjustPattern;
        private bool onSAXPattern;
        public byte[] modelName;

        /* Settings.-----*/
        private AppSetingInfoFile.AppInfoReadWrite rw_info;
        /// <summary>
        /// openInitParameter fills init_info from the XML file, and saveInitParameter writes it
        /// back through rw_info.
        /// </summary>
        private AppSetingInfoFile.AppInfo init_info;
        /// <summary>
        /// The fields from here to SpareDecimalC mirror init_info one to one. openInitParameter
        /// copies them in and saveInitParameter copies them out, so a new setting needs a line in
        /// both methods.
        /// </summary>
        public int languageType;
        public bool onFocusHelp;
        public bool onFocusName;
        public int gammaCalibType;
        public bool swGamma;
        public bool swColor;
        public bool getValType;
        public bool offsetDarkLevel;
        public int COLOR_MEASUREVAL;
        public double screen_size;
        public double viewing_distance;
        public int envMeasureType;
        public double env_dark;
        public double env_bright;
        public double[] coeff_sensor;
        public double[] coeff_calc;
        public string IP_adrs;
        public int portNum;
        /// <summary>
        /// TRIALNUM caps the send attempts in setToCompatible, CONNECT_TRIALNUM caps each reconnect
        /// loop, and TIMEOUT becomes the reply timer interval in milliseconds.
        /// </summary>
        public int TRIALNUM;
        public int CONNECT_TRIALNUM;
        public int TIMEOUT;
        public string backup_path;
        public int current_num;
        public bool onInitCalibData;
        public string[] serial_number;
        public string stringA, stringB, stringC;
        public bool flagA, flagB, flagC;
        public int numA, numB, numC;
        public double SpareDecimalA, SpareDecimalB, SpareDecimalC;
        /// <summary>
        /// rm is replaced each time setLanguage runs, so it always follows the current
        /// languageType.
        /// </summary>
        public System.Resources.ResourceManager rm;

        /* Screen and projector state.-----*/
        public int focusForm;
        /// <summary>
        /// The constructor creates adjParam, osdName and both EnvSetParam objects before any other
        /// method can use them.
        /// </summary>
        public OSDParam adjParam;
        public OSDName osdName;
        public EnvParam envParam;
        public EnvSetParam envOriginParam;
        public EnvSetParam envCalcParam;
        /// <summary>
        /// The constructor starts the source at NOSIG and the sensor at NOT_SENSOR.
        /// </summary>
        public SourceType source_type;
        public SensorType sensor_type;
        public byte[] aperture_before;
        public bool spi_m2data_reset_flag;
        public bool st2084_flag;
        public int laValue;
        public int status_jpdExport;
        public byte bankNo_M2;
        public byte bankNo_P1;
        public ushort CtcBypassValue;
        public ushort calcTypeValue;
        public bool c01_50_valid;
        public bool c11_18_valid;
        public FileIO_Library.FileIO.st_jgd_parame jgd_param;
        /// <summary>
        /// The constructor creates fileIO only if it is still null, so it is built once per
        /// instance.
        /// </summary>
        private FileIO_Library.FileIO fileIO;
        /// <summary>
        /// The three header objects are constructed with the argument 0 in the constructor.
        /// </summary>
        public h_ColorProf h_colorProf;
        public h_CalibLog h_calibLog;
        public h_CalibData h_calibData;

        /* Sensor.-----*/
        private SensorLib ctrlSensorLib;
        /// <summary>
        /// The SensorLib instance, its settings and its data type are kept together so that every
        /// measurement goes through one library object.
        /// </summary>
        private SensorLib.SettingParam setting_param;
        private SensorLib.DataType data_type;
        private bool okConnectSensor;
        private bool i1pro_connect_flag;
        private bool onSensorLED;
        /// <summary>
        /// These are the backing fields of X_val, Y_val, Z_val and Lux_val; the constructor clears
        /// them to 0 through those properties.
        /// </summary>
        private double x_val, y_val, z_val, lux_val;
        private double[] spc_val;
        /// <summary>
        /// The measureVal arrays have no size here; they stay null until code assigns them.
        /// </summary>
        public double[] measureVal_GR, measureVal_GG, measureVal_GB;
        public double[] measureVal_CX, measureVal_CY, measureVal_CZ;

        #endregion

        /* Header override.-----*/
        public byte[] h_ColorProfile = new byte[128];
        /// <summary>
        /// Each header override buffer is 128 bytes, the same as HEADER_LENGTH, and starts
        /// zero-filled.
        /// </summary>
        public byte[] h_CalibrationLog = new byte[128];
        public byte[] h_CalibrationData = new byte[128];

        //Calibration Data Table.
        private double COEFF_DEFAULT = 1.0;
        /// <summary>
        /// The 20 original gamma levels get sparser toward white: steps of 4 up to 8, steps of 8 up
        /// to 32, then steps of 16. The list ends at 255 instead of 256 because a byte cannot hold
        /// 256.
        /// </summary>
        public byte[] GAMMASTEP_ORIGIN = { 0, 4, 8, 16, 24, 32, 48, 64, 80, 96, 112, 128, 144, 160, 176, 192, 208, 224, 240, 255 };
        /// <summary>
        /// GammaSteps9, 17 and 33 are evenly spaced at 32, 16 and 8. In each, the last level would
        /// be 256, for example 16 × 16 in the 17-step list, so it is clamped to 255 to fit a byte.
        /// </summary>
        public byte[] GammaSteps9 = { 0, 32, 64, 96, 128, 160, 192, 224, 255 };
        public byte[] GammaSteps17 = { 0, 16, 32, 48, 64, 80, 96, 112, 128, 144, 160, 176, 192, 208, 224, 240, 255 };
        public byte[] GammaSteps33 = { 0,	8,	16,	24,	32,	40,	48,	56,	64,	72,	80,	88,	96,	104,	112,	120,	128,	136,	144,	152,	160,	168,	176,	184,	192,	200,	208,	216,	224,	232,	240,	248,	255 };

        /* Command code setting.-----*/
        private CmdProc.CommandMode COMPATIBLE = CmdProc.CommandMode.COMPATIBLE;
        /// <summary>
        /// NULL is three zero bytes, created fresh for each instance.
        /// </summary>
        private byte[] NULL = new byte[3];
        /// <summary>
        /// Every command and parameter code is kept as its ASCII bytes, built once per instance, so
        /// it can be passed as a byte array without encoding it each time.
        /// </summary>
        private byte[] SURS = Encoding.ASCII.GetBytes("SURS");
        private byte[] ColorTempCommand = Encoding.ASCII.GetBytes("CT");
        private byte[] PmCommand = Encoding.ASCII.GetBytes("PM");
        private byte[] PictureModeQueryCommand = Encoding.ASCII.GetBytes("0B");
        private byte[] PrCommand = Encoding.ASCII.GetBytes("PR");
        private byte[] ClCommand = Encoding.ASCII.GetBytes("CL");
        private byte[] GtCommand = Encoding.ASCII.GetBytes("GT");
        private byte[] CmCommand = Encoding.ASCII.GetBytes("CM");
        private byte[] LaCommand = Encoding.ASCII.GetBytes("LA");
        private byte[] LpCommand = Encoding.ASCII.GetBytes("LP");
        private byte[] FwCommand = Encoding.ASCII.GetBytes("FW");
        private byte[] CoCommand = Encoding.ASCII.GetBytes("CO");
        private byte[] DiCommand = Encoding.ASCII.GetBytes("DI");
        private byte[] DcCommand = Encoding.ASCII.GetBytes("DC");
        private byte[] LlCommand = Encoding.ASCII.GetBytes("LL");
        private byte[] UserParam1 = Encoding.ASCII.GetBytes("U1");
        private byte[] UserParam2 = Encoding.ASCII.GetBytes("U2");
        private byte[] UserParam3 = Encoding.ASCII.GetBytes("U3");
        private byte[] UserParam4 = Encoding.ASCII.GetBytes("U4");
        private byte[] UserParam5 = Encoding.ASCII.GetBytes("U5");
        private byte[] UserParam6 = Encoding.ASCII.GetBytes("U6");
        private byte[] AutoFormatParam = Encoding.ASCII.GetBytes("AF");
        private byte[] AutoTransParam = Encoding.ASCII.GetBytes("AT");
        private byte[] NoPatternCode = Encoding.ASCII.GetBytes("MP");
        private byte[] SsldCommand = Encoding.ASCII.GetBytes("SS");
        private byte[] versionRequest = Encoding.ASCII.GetBytes("V0");
        /// <summary>
        /// The version codes are three ASCII characters each, kept as bytes for byte-wise
        /// comparison with replies.
        /// </summary>
        private byte[] VersionCodeV0 = Encoding.ASCII.GetBytes("200");
        private byte[] VersionCodePm = Encoding.ASCII.GetBytes("300");
        private byte[] VersionCodeK2 = Encoding.ASCII.GetBytes("320");
        private byte[] SensorValueParam = Encoding.ASCII.GetBytes("SV");
        private byte[] SsldParam = Encoding.ASCII.GetBytes("LD");
        private byte[] patternParam = Encoding.ASCII.GetBytes("TP");
        private byte[] TP_OFF = Encoding.ASCII.GetBytes("00");
        private byte[] RwCommand = Encoding.ASCII.GetBytes("RW");
        private byte[] KwCommand = Encoding.ASCII.GetBytes("KW");
        private byte[] inputInfo = Encoding.ASCII.GetBytes("IF");
        private byte[] inputStatus = Encoding.ASCII.GetBytes("IS");
        private byte[] HrCommand = Encoding.ASCII.GetBytes("HR");
        private byte[] matrixConfig = Encoding.ASCII.GetBytes("MC");
        private byte[] matrixFormat = Encoding.ASCII.GetBytes("MF");
        private byte[] ScCommand = Encoding.ASCII.GetBytes("SC");
        private byte[] InputEnableCode = Encoding.ASCII.GetBytes("1");
        private byte[] hdStatus = Encoding.ASCII.GetBytes("HD");
        private byte[] hlStatus = Encoding.ASCII.GetBytes("HL");
        private byte[] backColorCommand = Encoding.ASCII.GetBytes("DS");
        private byte[] backColorParam = Encoding.ASCII.GetBytes("BC");
        private byte[] firmwareUpdate = Encoding.ASCII.GetBytes("FU");
        private byte[] emulationMode = Encoding.ASCII.GetBytes("EM");
        private byte[] EcoModeOnCode = Encoding.ASCII.GetBytes("1");
        private byte[] OFF_EM = Encoding.ASCII.GetBytes("0");
        private byte[] UserAdjustCode = Encoding.ASCII.GetBytes("UAD");
        private byte[] UserEntryDataCommand = Encoding.ASCII.GetBytes("UED");
        private byte[] UserEditFlagCommand = Encoding.ASCII.GetBytes("UEF");
        private byte[] GetStatusCommand = Encoding.ASCII.GetBytes("ZF6");
        private byte[] registerCmd = Encoding.ASCII.GetBytes("C01");
        private byte[] registerBlockCmd = Encoding.ASCII.GetBytes("C11");
        private byte[] Z50Command = Encoding.ASCII.GetBytes("Z50");
        private byte[] colorMapCmd = Encoding.ASCII.GetBytes("ZE0");
        private byte[] colorMapRgbCmd = Encoding.ASCII.GetBytes("ZE1");
        private byte[] sensorBlockCmd = Encoding.ASCII.GetBytes("SE1");
        private byte[] switchCmd = Encoding.ASCII.GetBytes("Z3E");
        private byte[] GammaResultCommand = Encoding.ASCII.GetBytes("CTM");
        private byte[] profileNameCmd = Encoding.ASCII.GetBytes("Z3B");
        private byte[] ModelNameCommand = Encoding.ASCII.GetBytes("Z0A");
        /// <summary>
        /// Each model code is exactly four ASCII characters.
        /// </summary>
        private byte[] ModelCodeXhh4 = Encoding.ASCII.GetBytes("XHH4");
        private byte[] ModelCodeXhk1 = Encoding.ASCII.GetBytes("XHK1");
        private byte[] ModelCodeXhk3 = Encoding.ASCII.GetBytes("XHK3");
        private byte[] ModelCodeXhk2 = Encoding.ASCII.GetBytes("XHK2");
        private byte[] ModelCodeXhp1 = Encoding.ASCII.GetBytes("XHP1");
        private byte[] ModelCodeXhp2 = Encoding.ASCII.GetBytes("XHP2");
        private byte[] ModelCodeXhp3 = Encoding.ASCII.GetBytes("XHP3");
        private byte[] ModelCodeA0A1 = Encoding.ASCII.GetBytes("A0A1");
        private byte[] ModelCodeB2A1 = Encoding.ASCII.GetBytes("B2A1");
        private byte[] ModelCodeB2A2 = Encoding.ASCII.GetBytes("B2A2");
        private byte[] ModelCodeB2A3 = Encoding.ASCII.GetBytes("B2A3");
        private byte[] notifyCmd = Encoding.ASCII.GetBytes("N");
        private byte[] infoQueryCmd = Encoding.ASCII.GetBytes("Z05");
        private byte[] manualGammaCmd = Encoding.ASCII.GetBytes("MG0");
        private byte[] manualGammaApplyCmd = Encoding.ASCII.GetBytes("MG1");
        private byte[] forceCurrentCommand = Encoding.ASCII.GetBytes("ZAL");
        private byte[] ZoneLsCode = Encoding.ASCII.GetBytes("ZLS");
        private byte[] colorSensorCommand = Encoding.ASCII.GetBytes("Z10");
        private byte[] whiteBalanceCommand = Encoding.ASCII.GetBytes("ZWI");

        /* Command parameter setting.-----*/
        private byte[] param00 = Encoding.ASCII.GetBytes("00");
        /// <summary>
        /// The two-character parameters run from 00 to 18, then jump to 1E through 22; there are no
        /// fields for 19 to 1D.
        /// </summary>
        private byte[] param01 = Encoding.ASCII.GetBytes("01");
        private byte[] param02 = Encoding.ASCII.GetBytes("02");
        private byte[] param03 = Encoding.ASCII.GetBytes("03");
        private byte[] param04 = Encoding.ASCII.GetBytes("04");
        private byte[] param05 = Encoding.ASCII.GetBytes("05");
        private byte[] param06 = Encoding.ASCII.GetBytes("06");
        private byte[] param07 = Encoding.ASCII.GetBytes("07");
        private byte[] param08 = Encoding.ASCII.GetBytes("08");
        private byte[] param09 = Encoding.ASCII.GetBytes("09");
        private byte[] param0A = Encoding.ASCII.GetBytes("0A");
        private byte[] param0B = Encoding.ASCII.GetBytes("0B");
        private byte[] param0C = Encoding.ASCII.GetBytes("0C");
        private byte[] param0D = Encoding.ASCII.GetBytes("0D");
        private byte[] param0E = Encoding.ASCII.GetBytes("0E");
        private byte[] param0F = Encoding.ASCII.GetBytes("0F");
        private byte[] param10 = Encoding.ASCII.GetBytes("10");
        private byte[] param11 = Encoding.ASCII.GetBytes("11");
        private byte[] param12 = Encoding.ASCII.GetBytes("12");
        private byte[] param13 = Encoding.ASCII.GetBytes("13");
        private byte[] param14 = Encoding.ASCII.GetBytes("14");
        private byte[] param15 = Encoding.ASCII.GetBytes("15");
        private byte[] param16 = Encoding.ASCII.GetBytes("16");
        private byte[] param17 = Encoding.ASCII.GetBytes("17");
        private byte[] param18 = Encoding.ASCII.GetBytes("18");
        private byte[] param1E = Encoding.ASCII.GetBytes("1E");
        private byte[] param1F = Encoding.ASCII.GetBytes("1F");
        private byte[] param20 = Encoding.ASCII.GetBytes("20");
        private byte[] param21 = Encoding.ASCII.GetBytes("21");
        private byte[] param22 = Encoding.ASCII.GetBytes("22");
        /// <summary>
        /// The one-character parameters cover the sixteen hex digits 0 to 9 and A to F.
        /// </summary>
        private byte[] param0 = Encoding.ASCII.GetBytes("0");
        private byte[] param1 = Encoding.ASCII.GetBytes("1");
        private byte[] param2 = Encoding.ASCII.GetBytes("2");
        private byte[] param3 = Encoding.ASCII.GetBytes("3");
        private byte[] param4 = Encoding.ASCII.GetBytes("4");
        private byte[] param5 = Encoding.ASCII.GetBytes("5");
        private byte[] param6 = Encoding.ASCII.GetBytes("6");
        private byte[] param7 = Encoding.ASCII.GetBytes("7");
        private byte[] param8 = Encoding.ASCII.GetBytes("8");
        private byte[] param9 = Encoding.ASCII.GetBytes("9");
        private byte[] paramA = Encoding.ASCII.GetBytes("A");
        private byte[] paramB = Encoding.ASCII.GetBytes("B");
        private byte[] paramC = Encoding.ASCII.GetBytes("C");
        private byte[] paramD = Encoding.ASCII.GetBytes("D");
        private byte[] paramE = Encoding.ASCII.GetBytes("E");
        private byte[] paramF = Encoding.ASCII.GetBytes("F");

        /// <summary>
        /// targetLUT has 4096 entries, the same length as each p1 and l2ip channel table.
        /// </summary>
        private double[] targetLUT = new double[4096];

        /* Internal DataBuffer Setting.-----*/
        public UInt16[] p1Red = new UInt16[4096];
        /// <summary>
        /// The p1 and l2ip tables hold 4096 values per channel, and each has a same-size backup
        /// array so a full table can be copied aside and restored.
        /// </summary>
        public UInt16[] p1Green = new UInt16[4096];
        public UInt16[] p1Blue = new UInt16[4096];
        public UInt16[] p1Red_backup = new UInt16[4096];
        public UInt16[] p1Green_backup = new UInt16[4096];
        public UInt16[] p1Blue_backup = new UInt16[4096];
        public UInt16[] l2ipRed = new UInt16[4096];
        public UInt16[] l2ipGreen = new UInt16[4096];
        public UInt16[] l2ipBlue = new UInt16[4096];
        public UInt16[] l2ipRed_backup = new UInt16[4096];
        public UInt16[] l2ipGreen_backup = new UInt16[4096];
        public UInt16[] l2ipBlue_backup = new UInt16[4096];
        /// <summary>
        /// The l2pro channel tables and their backups hold L2PROLUT_LENGTH (4913) entries each, one
        /// per node of the 17-point 3D LUT.
        /// </summary>
        public UInt16[] l2proRed = new UInt16[4913];
        public UInt16[] l2proGreen = new UInt16[4913];
        public UInt16[] l2proBlue = new UInt16[4913];
        public UInt16[] l2proRed_backup = new UInt16[4913];
        public UInt16[] l2proGreen_backup = new UInt16[4913];
        public UInt16[] l2proBlue_backup = new UInt16[4913];
        /// <summary>
        /// dataM2 holds nine values. dataM2_init holds 288 values, which is 32 blocks of nine, and
        /// dataM2_result holds 36, which is four blocks of nine, matching the four entries of
        /// bankNo_M2_result.
        /// </summary>
        public UInt16[] dataM2 = new UInt16[9];
        public UInt16[] dataM2_backup = new UInt16[9];
        public UInt16[] dataM2_init = new UInt16[288];
        public UInt16[] dataM2_result = new UInt16[36];
        public byte[] bankNo_M2_result = new byte[4];		//M2 Bank No
        public UInt16[] dataM1 = new UInt16[9];
        public UInt16[] dataM0 = new UInt16[3];
        /// <summary>
        /// spi_m2data_before is an 8192-byte buffer, zero-filled until something is copied into it.
        /// </summary>
        public byte[] spi_m2data_before = new byte[8192];

        /// <summary>
        /// The before and after logs hold 3 rows of 15 values each; 15 matches LOGSTEP.
        /// </summary>
        public double[,] log_before = new double[3, 15];
        public double[,] log_after = new double[3, 15];

        /* XYZ matrix setting.-----*/
        private double[] RiseTimeTable = new double[]{
                        0.000000000000, 0.000010000000, 0.000020000000, 0.000030000000, 0.000040000000,
                        0.000050000000, 0.000060000000, 0.000070000000, 0.000080000000, 0.000090000000,
                        0.000100000000, 0.000125000000, 0.000150000000, 0.000175000000, 0.000200000000,
                        0.000225000000, 0.000250000000, 0.000275000000, 0.000300000000, 0.000325000000,
                        0.000350000000, 0.000375000000, 0.000400000000, 0.000425000000, 0.000450000000,
                        0.000475000000, 0.000500000000, 0.000525000000, 0.000550000000, 0.000575000000,
                        0.000600000000};
        /// <summary>
        /// Each row has three values, and there are 31 rows, the same count as RiseTimeTable above.
        /// </summary>
        private double[,] UvTemperatureTable = new double[,]{
			{0.18006, 0.26352, -0.24341},{0.18066, 0.26589, -0.25479},
			{0.18133, 0.26846, -0.26876},{0.18208, 0.27119, -0.28539},
			{0.18293, 0.27407, -0.30470},{0.18388, 0.27709, -0.32675},
			{0.18494, 0.28021, -0.35156},{0.18611, 0.28342, -0.37915},
			{0.18740, 0.28668, -0.40955},{0.18880, 0.28997, -0.44278},
			{0.19032, 0.29326, -0.47888},{0.19462, 0.30141, -0.58204},
			{0.19962, 0.30921, -0.70471},{0.20525, 0.31647, -0.84901},
			{0.21142, 0.32312, -1.01820},{0.21807, 0.32909, -1.21680},
			{0.22511, 0.33439, -1.45120},{0.23247, 0.33904, -1.72980},
			{0.24010, 0.34308, -2.06370},{0.24792, 0.34655, -2.46810},
			{0.25591, 0.34951, -2.96410},{0.26400, 0.35200, -3.58140},
			{0.27218, 0.35407, -4.36330},{0.28039, 0.35577, -5.37620},
			{0.28863, 0.35714, -6.72620},{0.29685, 0.35823, -8.59550},
			{0.30505, 0.35907, -11.32400},{0.31320, 0.35968, -15.62800},
			{0.32129, 0.36011, -23.32500},{0.32931, 0.36038, -40.77000},
			{0.33724, 0.36051, -116.45000}
        };

        /* Color Space Custom attribute.-----*/
        private float ct_originX = 0.25f;
        /// <summary>
        /// Both custom colour space origins start at 0.25.
        /// </summary>
        private float ct_originY = 0.25f;
        //REC709
        private double[,] REC709 = new double[,]{
            {0.64,  0.33},
            {0.30,  0.60},
            {0.15,  0.06},
            {0.3127,0.329}
            };

        /// <summary>
        /// Like REC709, this table lists red, green and blue, then white, as x,y chromaticity
        /// pairs.
        /// </summary>
        private double[,] DciPrimaries = new double[,]{
            {0.680,  0.320},
            {0.265,  0.690},
            {0.150,  0.060},
            {0.314,  0.351}
            };

        /// <summary>
        /// These sRGB rows hold the same values as REC709 above, since the two standards share
        /// primaries and the D65 white point.
        /// </summary>
        private double[,] SrgbPrimaries = new double[,]{
            {0.640,  0.330},
            {0.300,  0.600},
            {0.150,  0.060},
            {0.3127, 0.329}
            };

        /// <summary>
        /// This table keeps the red, blue and white of REC709 and changes only green, to 0.21,
        /// 0.71.
        /// </summary>
        private double[,] ADOBE = new double[,]{
            {0.64,   0.33},
            {0.21,   0.71},
            {0.15,   0.06},
            {0.3127, 0.329}
            };

        //REC709 Gamma 2.2 (17step)
        private double[,] GAMMA22 = new double[,]{
            {0.000,  0.000},
            {0.0625, 0.0625},
            {0.125,  0.125},
            {0.1875, 0.1875},
            {0.250,  0.250},
            {0.3125, 0.3125},
            {0.375,  0.375},
            {0.4375, 0.4375},
            {0.500,  0.500},
            {0.5625, 0.5625},
            {0.625,  0.625},
            {0.6875, 0.6875},
            {0.750,  0.750},
            {0.8125, 0.8125},
            {0.875,  0.875},
            {0.9375, 0.9375},
            {1.000,  1.000}
        };
        //REC709 Gamma 2.6 (17step)
        private double[,] GAMMA26 = new double[,]{
            {0.000,  0.000},
            {0.0625, 0.0625},
            {0.125,  0.125},
            {0.1875, 0.1875},
            {0.250,  0.250},
            {0.3125, 0.3125},
            {0.375,  0.375},
            {0.4375, 0.4375},
            {0.500,  0.500},
            {0.5625, 0.5625},
            {0.625,  0.625},
            {0.6875, 0.6875},
            {0.750,  0.750},
            {0.8125, 0.8125},
            {0.875,  0.875},
            {0.9375, 0.9375},
            {1.000,  1.000}
        };

        //色温度指定
        private double[,] COLOR_TEMP = new double[,]{
            {0.4476,    0.4074},
            {0.3484,    0.3516},
            {0.3101,    0.3162},
            {0.3457,    0.3585},
            {0.3324,    0.3474},
            {0.3127,    0.3290},
            {0.2990,    0.3149},
            {0.2831,    0.2971},
            {0.3333,    0.3333}
        };

        //黒体放射系
        private double[,] BLACK_BODY_RADIATION = new double[,]{
			{4200,    0.3720,    0.3714},
			{4300,    0.3681,    0.3687},
			{4400,    0.3644,    0.3661},
			{4500,    0.3608,    0.3636},
			{4600,    0.3574,    0.3611},
			{4700,    0.3541,    0.3586},
			{4800,    0.3510,    0.3563},
			{4900,    0.3480,    0.3539},
			{5000,    0.3451,    0.3516},
			{5100,    0.3424,    0.3494},
			{5200,    0.3397,    0.3473},
			{5300,    0.3372,    0.3451},
			{5400,    0.3348,    0.3431},
			{5500,    0.3325,    0.3411},
			{5600,    0.3302,    0.3391},
			{5800,    0.3260,    0.3354},
			{6000,    0.3221,    0.3318},
			{6200,    0.3185,    0.3284},
			{6400,    0.3151,    0.3252},
			{6600,    0.3120,    0.3222},
			{6800,    0.3091,    0.3193},
			{7000,    0.3064,    0.3166},
			{7300,    0.3027,    0.3127},
			{7600,    0.2993,    0.3092},
			{7900,    0.2962,    0.3059},
			{8200,    0.2934,    0.3028},
			{8500,    0.2908,    0.3000},
			{9000,    0.2870,    0.2957},
			{9500,    0.2836,    0.2918},
			{10000,   0.2807,    0.2884},
			{11000,    0.2757,   0.2825},
			{12000,   0.2718,    0.2777},
			{13000,   0.2686,    0.2736},
			{14000,   0.2660,    0.2703},
			{16000,   0.2618,    0.2649},
			{18000,   0.2588,    0.2609},
			{20000,   0.2565,    0.2577},
			{22500,   0.2543,    0.2547},
			{25000,   0.2526,    0.2523}
        };

        //==========　色温度指定--光力老没合わせ込む、ターゲットｘｙ検証用　strat  ========
        double[,] CIEXY = new double[,] {
			{0.174112257, 0.004963727},
			{0.174007782, 0.004980545},
			{0.173800844, 0.004915414},
			{0.173559907, 0.004923203},
			{0.173336886, 0.004796744},
			{0.173020965, 0.00477505},
			{0.172576551, 0.004799302},
			{0.172086631, 0.004832524},
			{0.171407434, 0.005102171},
			{0.170300989, 0.005788505},
			{0.168877521, 0.006900244},
			{0.16689529, 0.008555606},
			{0.164411756, 0.010857558},
			{0.16110458, 0.013793359},
			{0.156640933, 0.017704805},
			{0.150985408, 0.022740193},
			{0.143960396, 0.02970297},
			{0.135502671, 0.039879121},
			{0.124118477, 0.057802513},
			{0.109594324, 0.086842511},
			{0.091293507, 0.132702042},
			{0.06870591,0.20072322},
			{0.045390735, 0.294975965},
			{0.023459943, 0.412703479},
			{0.008168028, 0.538423071},
			{0.003858521, 0.654823151},
			{0.013870246, 0.750186428},
			{0.038851802, 0.812016021},
			{0.074302424, 0.833803082},
			{0.114160721, 0.826206968},
			{0.154722061, 0.805863545},
			{0.192876098, 0.781629216},
			{0.229619673, 0.75432909},
			{0.265775085, 0.724323925},
			{0.301603799, 0.692307762},
			{0.337363333, 0.65884829},
			{0.373101544, 0.62445086},
			{0.408736255, 0.589606869},
			{0.444062464, 0.554713903},
			{0.478774791, 0.520202307},
			{0.512486367, 0.486590788},
			{0.544786506, 0.454434115},
			{0.575151311, 0.424232235},
			{0.602932786, 0.396496634},
			{0.6270366, 0.372491145},
			{0.648233106, 0.351394916},
			{0.665763576, 0.334010651},
			{0.68007885, 0.319747217},
			{0.691503973, 0.308342261},
			{0.700606061, 0.299300699},
			{0.707917792, 0.292027109},
			{0.714031597, 0.285928874},
			{0.719032942, 0.280934952},
			{0.723031603, 0.276948358},
			{0.725992318, 0.274007682},
			{0.728271728, 0.271728272},
			{0.729969013, 0.270030987},
			{0.731089396, 0.268910604},
			{0.7319933, 0.2680067},
			{0.732718894, 0.267281106},
			{0.733416967, 0.266583033},
			{0.7340473, 0.2659527},
			{0.734390165, 0.265609835},
			{0.734591662, 0.265408338},
			{0.73469071, 0.26530929},
			{0.734689626, 0.265310374},
			{0.73468844, 0.26531156},
			{0.734692053, 0.265307947},
			{0.734688189, 0.265311811},
			{0.734690951, 0.265309049},
			{0.734693878, 0.265306122},
			{0.734680382, 0.265319618},
			{0.73469605, 0.26530395},
			{0.734681278, 0.265318722},
			{0.734689365, 0.265310635},
			{0.734668335, 0.265331665},
			{0.734748011, 0.265251989},
			{0.734668335, 0.265331665},
			{0.734701097, 0.265298903},
			{0.734701539, 0.265298461},
			{0.734690265, 0.265309735}
        };
        //==========　色温度指定--光力老没合わせ込む、ターゲットｘｙ検証用　end  ========

        #region Object of public function.

        //property script
        public bool OkNetWork
        {
            // These properties pass straight through to their backing fields, with no checks and
            // no change events, so reading or writing them has no side effects.
            get
            {
                return okNetWork;
            }
            set
            {
                okNetWork = value;
            }
        }
        /// <summary>
        /// The constructor sets okModelType to false; only code outside this file sets it to true.
        /// </summary>
        public bool OkModelType
        {
            get
            {
                return okModelType;
            }
            set
            {
                okModelType = value;
            }
        }
        /// <summary>
        /// The constructor does not set okVersion or okVersionKai, so both start at the bool
        /// default of false.
        /// </summary>
        public bool OkVersion
        {
            get
            {
                return okVersion;
            }
            set
            {
                okVersion = value;
            }
        }
        public bool OkVersionKai
        {
            get
            {
                return okVersionKai;
            }
            set
            {
                okVersionKai = value;
            }
        }
        public bool OkPicMode
        {
            get
            {
                return okPicMode;
            }
            set
            {
                okPicMode = value;
            }
        }
        public bool Testpattern_Off
        {
            get
            {
                return testpattern_off;
            }
            set
            {
                testpattern_off = value;
            }
        }
        /// <summary>
        /// The constructor clears okConnectSensor and i1pro_connect_flag.
        /// </summary>
        public bool OkConnectSensor
        {
            get
            {
                return okConnectSensor;
            }
            set
            {
                okConnectSensor = value;
            }
        }

        /// <summary>
        /// This property follows the same pass-through pattern as the others, despite its lowercase
        /// first letter.
        /// </summary>
        public bool i1ProConnectFlag
        {
            get
            {
                return i1pro_connect_flag;
            }
            set
            {
                i1pro_connect_flag = value;
            }
        }
        public bool OnReonInternalPattern
        {
            get
            {
                return onReonInternalPattern;
            }
            set
            {
                onReonInternalPattern = value;
            }
        }
        public bool OnDDAdjustPattern
        {
            get
            {
                return onDDAdjustPattern;
            }
            set
            {
                onDDAdjustPattern = value;
            }
        }
        public bool OnSAXPattern
        {
            get
            {
                return onSAXPattern;
            }
            set
            {
                onSAXPattern = value;
            }
        }
        /// <summary>
        /// The constructor sets OnSensorLED to false through its backing field.
        /// </summary>
        public bool OnSensorLED
        {
            get
            {
                return onSensorLED;
            }
            set
            {
                onSensorLED = value;
            }
        }
        public bool EnableInput
        {
            get
            {
                return enableInput;
            }
            set
            {
                enableInput = value;
            }
        }
        public bool Ecomode
        {
            get
            {
                return ecomode;
            }
            set
            {
                ecomode = value;
            }
        }
        /// <summary>
        /// X_val, Y_val, Z_val and Lux_val expose the last stored sensor values, which the
        /// constructor resets to 0.
        /// </summary>
        public double X_val
        {
            get
            {
                return x_val;
            }
            set
            {
                x_val = value;
            }
        }
        public double Y_val
        {
            get
            {
                return y_val;
            }
            set
            {
                y_val = value;
            }
        }
        public double Z_val
        {
            get
            {
                return z_val;
            }
            set
            {
                z_val = value;
            }
        }
        public double Lux_val
        {
            get
            {
                return lux_val;
            }
            set
            {
                lux_val = value;
            }
        }

        //INI file read.
        public void openInitParameter()
        {											//-- start start
            // rw_info must already exist when this runs; the constructor creates it just before
            // calling openInitParameter.
            rw_info.appInfoLoadXML(out init_info);
			
            // Language setting.
            languageType = init_info.languageType;
            // User setting.
            onFocusHelp = init_info.onFocusHelp;
            // The help focus and name focus flags are copied as stored, with no checks.
            onFocusName = init_info.onFocusName;
            // Calibration parameter.
            gammaCalibType = init_info.gammaCalibType;
            // The calibration settings are copied without range checks, so values from the file
            // reach the calibration code as they are.
            swGamma = init_info.swGamma;
            swColor = init_info.swColor;
            getValType = init_info.getValType;
            offsetDarkLevel = init_info.offsetDarkLevel;
            COLOR_MEASUREVAL = init_info.colorMeasureLevel;
            screen_size = init_info.screenSize;
            viewing_distance = init_info.viewingDistance;
            envMeasureType = init_info.envMeasureType;
            env_dark = init_info.envDark;
            env_bright = init_info.envBright;
            // Only the array references are assigned here, so coeff_sensor and coeff_calc point to
            // whatever arrays the loaded settings hold.
            coeff_sensor = init_info.matrixOfSensor;
            coeff_calc = init_info.matrixOfCalc;
            // Network parameter.
            IP_adrs = init_info.IPAdrs;
            // The network settings are read from the file; TIMEOUT is used later as the timer
            // interval and must be above zero.
            portNum = init_info.portNum;
            TRIALNUM = init_info.trialNum;
            CONNECT_TRIALNUM = init_info.connectTrialNum;
            TIMEOUT = init_info.timeOut;
            // Backup path information.
            backup_path = init_info.backupPath;
            // Serial number of MU1.
            current_num = init_info.currentNum;
            // Calib data content of MU1.
            onInitCalibData = init_info.onInitCalibData;
            // OSD register of MU1.
            serial_number = init_info.serialNum;
            // The spare string, flag, integer and decimal fields round-trip through the settings
            // file without being read anywhere in this class.
            stringA = init_info.strA;
            stringB = init_info.strB;
            stringC = init_info.strC;
            flagA = init_info.flagA;
            flagB = init_info.flagB;
            flagC = init_info.flagC;
            numA = init_info.numberA;
            numB = init_info.numberB;
            numC = init_info.numberC;
            SpareDecimalA = init_info.numberfA;
            SpareDecimalB = init_info.numberfB;
            SpareDecimalC = init_info.numberfC;
		}											//-- start end

        //INI file save.
		public void saveInitParameter()
		{
			 // Language setting.
            init_info.languageType = languageType;
            // User setting.
            init_info.onFocusHelp = onFocusHelp;
            // This method only overwrites fields of the init_info that openInitParameter loaded,
            // so any AppInfo field not listed here keeps its loaded value when saved.
            init_info.onFocusName = onFocusName;
            // Calibration parameter.
            init_info.gammaCalibType = gammaCalibType;
            init_info.swGamma = swGamma;
            init_info.swColor = swColor;
            init_info.getValType = getValType;
            init_info.offsetDarkLevel = offsetDarkLevel;
            init_info.colorMeasureLevel = COLOR_MEASUREVAL;
            init_info.screenSize = screen_size;
            init_info.viewingDistance = viewing_distance;
            // The fields are written in a different order than they are read, but each one is
            // assigned by name, so the order does not matter.
            init_info.matrixOfSensor = coeff_sensor;
            init_info.matrixOfCalc = coeff_calc;
            init_info.envMeasureType = envMeasureType;
            init_info.envDark = env_dark;
            init_info.envBright = env_bright;
            // Network parameter.
            init_info.IPAdrs = IP_adrs;
            init_info.portNum = portNum;
            init_info.trialNum = TRIALNUM;
            init_info.connectTrialNum = CONNECT_TRIALNUM;
            init_info.timeOut = TIMEOUT;
            // Backup path information.
            init_info.backupPath = backup_path;
            // Serial number of MU1.
            init_info.serialNum = serial_number;
            init_info.currentNum = current_num;
            // Calib data content of MU1.
            init_info.onInitCalibData = onInitCalibData;
            // OSD param of MU1.
            init_info.strA = stringA;
            init_info.strB = stringB;
            init_info.strC = stringC;
            init_info.flagA = flagA;
            init_info.flagB = flagB;
            init_info.flagC = flagC;
            init_info.numberA = numA;
            init_info.numberB = numB;
            init_info.numberC = numC;
            init_info.numberfA = SpareDecimalA;
            init_info.numberfB = SpareDecimalB;
            init_info.numberfC = SpareDecimalC;
          
			// The whole init_info is written back in one call, so every mirrored field must be
			// copied above before this line.
			rw_info.AppInfoSaveXML(init_info);
		}

        //Language resource setting.
        public void setLanguage()
        {
            // The switch chooses which resource set the ResourceManager will read.
            string resourceName;
            switch (languageType)
            {
                // Only 0 selects English and 1 selects Japanese. Any other value, such as 2 or -1,
                // falls to default and uses English.
                case 0:
                    resourceName = language_en;
                    break;
                case 1:
                    resourceName = language_ja;
                    break;
                default:
                    resourceName = language_en;
                    break;
            }
            // The ResourceManager reads resources only when a lookup happens, so a wrong base name
            // does not fail here; it fails on the first string lookup.
            rm = new System.Resources.ResourceManager(resourceName, System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// Constructor of AppControl class.----------------
        public AppControl()
        {
			//INI file read.
			rw_info = new AppSetingInfoFile.AppInfoReadWrite(Properties.Resources.str_initPath);
			// Settings must load before setLanguage and before the timer setup below, since both
			// use languageType and TIMEOUT from the file.
			openInitParameter();

			// All connection and pattern flags start false, so the first initNetwork call always
			// tries to connect.
			okNetWork = false;
			okModelType = false;
			okConnectSensor = false;
			i1pro_connect_flag = false;
			onReonInternalPattern = false;
			onDDAdjustPattern = false;
			onSAXPattern = false;
			onSensorLED = false;
			ecomode = false;
			enableInput = false;
			// focusForm starts at 0.
			focusForm = 0;
			adjParam = new OSDParam();
			osdName = new OSDName();
			envOriginParam = new EnvSetParam();
			envCalcParam = new EnvSetParam();
			source_type = SourceType.NOSIG;
			sensor_type = SensorType.NOT_SENSOR;
			
			//Language settings.
			setLanguage();
			
			/// It is an instance creation of the port communication class.------------------
			if (this.lanController == null)
			{
				// In a constructor this field is always null, so this branch always runs and
				// creates the controller.
				this.lanController = new CmdProc();
			}
			// ctrlCmd starts with the default CommandParam settings.
			this.ctrlCmd = new CmdProc.CommandParam();		//it is a basic setting of CommandParam parameter.

			//timeout timer set.-------------------------
			this.timeout_timer = new System.Timers.Timer();
			// offRcvFlag runs on a thread-pool thread when the timer fires; this is why rcv_flag
			// is volatile.
			this.timeout_timer.Elapsed += new ElapsedEventHandler(offRcvFlag);
			// TIMEOUT from the settings is used in milliseconds. System.Timers.Timer rejects an
			// interval of zero or less, so such a setting makes the constructor throw.
			this.timeout_timer.Interval = TIMEOUT;				//send command timeout
			// With AutoReset off, the timer fires once and then sets Enabled to false.
			// setToCompatible relies on this to tell whether the reply came before the timeout.
			this.timeout_timer.AutoReset = false;					//auto reset off

			///multiple instance declaration
			if (this.ctrlSensorLib == null)
			{
				// As with the controller, this null check always passes in the constructor.
				this.ctrlSensorLib = new SensorLib();		//it is an instance creation of class of SenorLib.
			}

			//backup value of sensor measured value reset
			X_val = 0;
			Y_val = 0;
			Z_val = 0;
			Lux_val = 0;
			
			//matrix initialize
			initMatrix();											//it is XYZ color matrix initialize.

			/// Instance of class fileIO_Library.
			if (this.fileIO == null){
				// fileIO is created once here and used for file reading and writing.
				this.fileIO = new FileIO_Library.FileIO();
			}
			
			//Header override.
			h_colorProf = new h_ColorProf(0);
			// The three file header objects are built with the argument 0.
			h_calibLog = new h_CalibLog(0);
			h_calibData = new h_CalibData(0);
			jpd_param = new FileIO_Library.FileIO.st_parame();
		}

        /// Network connect method.-------------------
        public void initNetwork(CmdProc.CommandMode mode)
        {
			// When already connected, this returns at once, so the mode argument is ignored for an
			// existing connection.
			if (okNetWork){
				return;
			}

			CmdProc.Result rcv;
			// Connect uses the address and port read from the settings file.
			rcv = lanController.Connect(IP_adrs, portNum);

			// CompareTo returning 0 means the enum values are equal, so this branch runs only on
			// Result.OK.
			if (rcv.CompareTo(CmdProc.Result.OK) == 0){			//If connected,
				// The four callbacks are registered again on every successful connect, so a
				// reconnect from setToCompatible also restores reply and error handling.
				lanController.SetReceiveDataCallback(new CmdProc.SendReceiveDataToApp(RecieveData));
				lanController.SetErrorCallback(new CmdProc.SendErrorCodeToApp(ProcessErrorCode));
				lanController.SetDisConnectCallback(new CmdProc.SendDisConnectToApp(ProcessDisConnect));
				lanController.SetTimeOutCallback(new CmdProc.SendTimeOutToApp(ProcessTimeout));
				
				// The command mode is set only after the callbacks are in place, and okNetWork is
				// set last, once the link is fully set up.
				lanController.SetCommandMode(mode);
				okNetWork = true;
				return;
			}
			else if (rcv.CompareTo(CmdProc.Result.TIMEOUT) == 0){		//if timeout,
				// A timeout and any other failure have the same effect: okNetWork stays false, and
				// the caller checks okNetWork to decide whether to retry.
				okNetWork = false;
				return;
			}
			else{
				okNetWork = false;
				return;
			}
		}

        /// Network disconnect method.-----------------
        public void shutDownNetwork()
        {
			// If not connected, this returns without calling DisConnect, so calling it twice is
			// harmless.
			if (false == okNetWork){
				return;
			}

			// okNetWork is cleared after DisConnect, so a later initNetwork call will try a fresh
			// connect.
			lanController.DisConnect();
			okNetWork = false;
		}

        ///Command mode setup.--------------------
        public void setToCompatible()
        {
			// rcv_status is reset to RCV_NO_PROCESSING only once, before the loop. Each later
			// trial switches on whatever value the last reply, handler or earlier trial left
			// behind.
			rcv_status = -1;
			int n;
			// The loop runs up to TRIALNUM trials; with TRIALNUM 0 it does nothing and leaves
			// error_code and process_type unchanged. If every trial ends in a timeout or error
			// code, the loop simply finishes and process_type keeps its earlier value.
			for (n = 0; n < TRIALNUM ; n++)					///command retry loop
			{
				// The timer starts before the command is sent, so the 100 ms pause and the send
				// both count toward TIMEOUT.
				timeout_timer.Start();
				System.Threading.Thread.Sleep(100);
				
				//command from ui
				setCompatible();
				
				//wait for response or timeout.---
				do{
					// Because this is a do-while, it sleeps at least one 10 ms interval even if
					// rcv_flag is already false. After that it polls every 10 ms until the flag
					// reads false.
					System.Threading.Thread.Sleep(10);
				}while (AppControl.rcv_flag);
				
				// Enabled is still true only if the one-shot timer has not fired, meaning the
				// reply came first. Stopping it here keeps a late Elapsed event from affecting the
				// next trial.
				if (timeout_timer.Enabled){
					//succeed command. And, get response and finish.
					timeout_timer.Stop();
				}

				// If the controller already reports COMPATIBLE mode, the trial counts as a success
				// whatever rcv_status holds.
				if (lanController.GetCommandMode() == COMPATIBLE){
					error_code = ErrorCode.SUCCESS;
				}
				else{
					// The mapping works on raw status values. For example, 2 gives TIMEOUT and the
					// loop tries again, 3 leads to a reconnect, and a status still at -1 falls to
					// default, NOT_RESPONSE.
					switch(rcv_status){
						case 0:
							error_code = ErrorCode.NULL;
							break;
						case 1:
							// A status of 1 counts as success only when the returned error code
							// equals NORMAL; any other code gives GET_ERRORCODE, and the loop
							// retries.
							if (this.returnCode.CompareTo(CmdProc.ErrorParam.NORMAL) == 0){
								error_code = ErrorCode.SUCCESS;
							}
							else{
								error_code = ErrorCode.GET_ERRORCODE;			//connect detect.
							}
							break;
						case 2:
							error_code = ErrorCode.TIMEOUT;				///command transfer failure.
							break;
						case 3:
							error_code = ErrorCode.DISCONNECT;			//connect detection failure
							break;
						default:
							error_code = ErrorCode.NOT_RESPONSE;			//response fail
							break;
					}
				}
					
				//error_code branch.
				if (error_code == ErrorCode.SUCCESS){
					// Setting n to TRIALNUM ends the loop after the n++ step, so no more trials
					// run once a success is seen.
					n = TRIALNUM;
					process_type = ProcessType.DO;
				}
				else if (error_code == ErrorCode.GET_ERRORCODE){
				}
				else if (error_code == ErrorCode.TIMEOUT){
					//wait until trial is finished.
				}
				else if (error_code == ErrorCode.DISCONNECT){			//retry connect, if not active return.
					// initNetwork returns at once while okNetWork is true, so these attempts only
					// reconnect if okNetWork has already been cleared. Each attempt waits
					// WAIT_TIME before it checks the result.
					int cnt;
					for (cnt=0 ; cnt<CONNECT_TRIALNUM ; cnt++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if (okNetWork){	break;}
					}
					// If every reconnect attempt fails, the method stops with RE_BOOT. On success,
					// the outer loop goes on to its next trial.
					if (!okNetWork){
						process_type = ProcessType.RE_BOOT;
						return ;
					}
				}
				else if (error_code == ErrorCode.NOT_RESPONSE){
					// Closing first clears okNetWork, so the initNetwork calls below really
					// reconnect instead of returning at once; the reconnect uses CEDIA mode.
					shutDownNetwork();					//close network.
					System.Threading.Thread.Sleep(WAIT_TIME);
					int cnt;
					for (cnt=0 ; cnt<CONNECT_TRIALNUM ; cnt++){
						initNetwork(CmdProc.CommandMode.CEDIA);
						System.Threading.Thread.Sleep(WAIT_TIME);
						if (okNetWork){	break;}
					}
					// As in the disconnect case, failing every attempt ends the method with
					// RE_BOOT.
					if (!okNetWork){
						process_type = ProcessType.RE_BOOT;
						return ;
					}
				}
				else if (error_code == ErrorCode.NULL){
					// ErrorCode.NULL, which comes from rcv_status 0, ends the method with CLOSE
					// and no further trials.
					process_type = ProcessType.CLOSE;
					return ;
				}
				else if (error_code == ErrorCode.NOT_SETCOMMAND){
					// NOT_SETCOMMAND returns with TOP and stops the retries.
					process_type = ProcessType.TOP;
					return ;
				}
				else{												//means OTHERERROR.
					// Any error code not handled above ends the method with CLOSE.
					process_type = ProcessType.CLOSE;
					return ;
				}
			}
		}

        #endregion
    }
}
