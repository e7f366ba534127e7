/*
 * Declares the fixed vocabulary AppControl uses to talk to a device and to store results: a table
 * of two-byte command codes, enums that number command kinds, errors, process steps, projector
 * models, signal sources, sensors and calculations, structs that carry raw replies and their
 * display text, and header structs for three file kinds. Nothing here performs I/O. The structs
 * only carry data, and the header constructors prefill fixed text from resource strings and size
 * the other buffers. Because every struct holds arrays, copying a struct copies only the array
 * references, so the copy and the original share the same buffers.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using AppCtrl.Properties;

namespace AppCtrl
{
    public partial class AppControl 
    {
        #region Define_Parameter
        private partial class CmdParam_PM
        {
            /// <summary>
            /// Each entry is a separate two-byte array created once, when the class is first used,
            /// and held for the whole process, so every read of a given field returns the same
            /// instance.
            /// </summary>
            public static byte[] PowerMode = { 0x50, 0x4D };
            public static byte[] AnamorphicMode = { 0x41, 0x4E };
            public static byte[] DimmerMode = { 0x44, 0x49 };
            public static byte[] PresetMode = { 0x50, 0x52 };
            public static byte[] CL = { 0x43, 0x4C };
            public static byte[] CC = { 0x43, 0x43 };
            public static byte[] GR = { 0x47, 0x52 };
            public static byte[] GG = { 0x47, 0x47 };
            public static byte[] GB = { 0x47, 0x42 };
            public static byte[] OR = { 0x4F, 0x52 };
            public static byte[] OG = { 0x4F, 0x47 };
            public static byte[] OB = { 0x4F, 0x42 };
            public static byte[] GT = { 0x47, 0x54 };
            public static byte[] FW = { 0x46, 0x57 };
            public static byte[] FR = { 0x46, 0x52 };
            public static byte[] FG = { 0x46, 0x47 };
            public static byte[] FB = { 0x46, 0x42 };
            public static byte[] CN = { 0x43, 0x4E };
            public static byte[] BR = { 0x42, 0x52 };
            public static byte[] CO = { 0x43, 0x4F };
            public static byte[] TI = { 0x54, 0x49 };
            public static byte[] RN = { 0x52, 0x4E };
            public static byte[] MN = { 0x4D, 0x4E };
            public static byte[] BN = { 0x42, 0x4E };
            public static byte[] GC = { 0x47, 0x43 };
            public static byte[] GF = { 0x47, 0x46 };
            public static byte[] DR = { 0x44, 0x52 };
            public static byte[] DG = { 0x44, 0x47 };
            public static byte[] DB = { 0x44, 0x42 };
            public static byte[] RW = { 0x52, 0x57 };
            public static byte[] RR = { 0x52, 0x52 };
            public static byte[] RG = { 0x52, 0x47 };
            public static byte[] RB = { 0x52, 0x42 };
            public static byte[] KW = { 0x4B, 0x57 };
            public static byte[] KR = { 0x4B, 0x52 };
            public static byte[] KG = { 0x4B, 0x47 };
            public static byte[] KB = { 0x4B, 0x42 };
            public static byte[] CB = { 0x43, 0x42 };
            public static byte[] AR = { 0x41, 0x52 };
            public static byte[] AO = { 0x41, 0x4F };
            public static byte[] AY = { 0x41, 0x59 };
            public static byte[] AG = { 0x41, 0x47 };
            public static byte[] AC = { 0x41, 0x43 };
            public static byte[] AB = { 0x41, 0x42 };
            public static byte[] AM = { 0x41, 0x4D };
            public static byte[] HR = { 0x48, 0x52 };
            public static byte[] HO = { 0x48, 0x4F };
            public static byte[] HY = { 0x48, 0x59 };
            public static byte[] HG = { 0x48, 0x47 };
            public static byte[] HC = { 0x48, 0x43 };
            public static byte[] HB = { 0x48, 0x42 };
            public static byte[] HM = { 0x48, 0x4D };
            public static byte[] SR = { 0x53, 0x52 };
            public static byte[] SO = { 0x53, 0x4F };
            public static byte[] SY = { 0x53, 0x59 };
            public static byte[] SG = { 0x53, 0x47 };
            public static byte[] SC = { 0x53, 0x43 };
            public static byte[] SB = { 0x53, 0x42 };
            public static byte[] SM = { 0x53, 0x4D };
            public static byte[] LR = { 0x4C, 0x52 };
            public static byte[] LO = { 0x4C, 0x4F };
            public static byte[] LY = { 0x4C, 0x59 };
            public static byte[] LG = { 0x4C, 0x47 };
            public static byte[] LC = { 0x4C, 0x43 };
            public static byte[] LB = { 0x4C, 0x42 };
            public static byte[] LM = { 0x4C, 0x4D };
            public static byte[] CM = { 0x43, 0x4D };
            public static byte[] LA = { 0x4C, 0x41 };
            public static byte[] LP = { 0x4C, 0x50 };
            public static byte[] MA = { 0x4D, 0x41 };
            public static byte[] US = { 0x55, 0x53 };
            public static byte[] RP = { 0x52, 0x50 };
            public static byte[] EN = { 0x45, 0x4E };
            public static byte[] DY = { 0x44, 0x59 };
            public static byte[] ST = { 0x53, 0x54 };
            public static byte[] ME = { 0x4D, 0x45 };
            public static byte[] GM = { 0x47, 0x4D };
            public static byte[] LL = { 0x4C, 0x4C };
            public static byte[] TM = { 0x54, 0x4D };
            public static byte[] TL = { 0x54, 0x4C };

        }
        #endregion

        #region Define_EnvCmdType
        /// <summary>
        /// Members take positional values from PM = 0 upward, one more per member, so inserting or
        /// reordering a member shifts the value of every member after it. The byte base limits all
        /// values to 0..255.
        /// </summary>
        public enum EnvCmdType : byte
        {
            PM = 0,
            PR,
            CL,
            CC,
            GR,
            GG,
            GB,
            OR,
            OG,
            OB,
            CN,
            BR,
            CO,
            TI,
            RN,
            MN,
            BN,
            GT,
            GC,
            GF,
            DR,
            DG,
            DB,
            FW,
            FR,
            FG,
            FB,
            RW,
            RR,
            RG,
            RB,
            KW,
            KR,
            KG,
            KB,
            CB,
            AR,
            AO,
            AY,
            AG,
            AC,
            AB,
            AM,
            HR,
            HO,
            HY,
            HG,
            HC,
            HB,
            HM,
            SR,
            SO,
            SY,
            SG,
            SC,
            SB,
            SM,
            LR,
            LO,
            LY,
            LG,
            LC,
            LB,
            LM,
            DI,
            LA,
            LP,
            RP,
            EN,
            DY,
            ST,
            AN,
            MA,
            US,
            ME,
            LL,
            CM,
            TM,
            TL,
            GM,
            /// <summary>
            /// DUMMY_END comes after the 80 real members, so its value is 80 and it can act as a
            /// member count or loop bound.
            /// </summary>
            DUMMY_END,
        }
        #endregion

        #region Define_EnvParam
        /// <summary>
        /// Holds one byte array per reply, 74 fields in all, each named PM plus a two-letter code.
        /// The field order differs from EnvCmdType (PMGT is the eleventh field, while GT has value
        /// 17), so an enum value cannot be used as a position into this struct. In a default
        /// instance every field is null.
        /// </summary>
        public struct EnvParam
        {
            public byte[] PMPM;
            public byte[] PMPR;
            public byte[] PMCL;
            public byte[] PMCC;
            public byte[] PMGR;
            public byte[] PMGG;
            public byte[] PMGB;
            public byte[] PMOR;
            public byte[] PMOG;
            public byte[] PMOB;
            public byte[] PMGT;
            public byte[] PMFW;
            public byte[] PMFR;
            public byte[] PMFG;
            public byte[] PMFB;
            public byte[] PMCN;
            public byte[] PMBR;
            public byte[] PMCO;
            public byte[] PMTI;
            public byte[] PMRN;
            public byte[] PMMN;
            public byte[] PMGC;
            public byte[] PMGF;
            public byte[] PMDR;
            public byte[] PMDG;
            public byte[] PMDB;
            public byte[] PMRW;
            public byte[] PMRR;
            public byte[] PMRG;
            public byte[] PMRB;
            public byte[] PMKW;
            public byte[] PMKR;
            public byte[] PMKG;
            public byte[] PMKB;
            public byte[] PMAR;
            public byte[] PMAO;
            public byte[] PMAY;
            public byte[] PMAG;
            public byte[] PMAC;
            public byte[] PMAB;
            public byte[] PMAM;
            public byte[] PMHR;
            public byte[] PMHO;
            public byte[] PMHY;
            public byte[] PMHG;
            public byte[] PMHC;
            public byte[] PMHB;
            public byte[] PMHM;
            public byte[] PMSR;
            public byte[] PMSO;
            public byte[] PMSY;
            public byte[] PMSG;
            public byte[] PMSC;
            public byte[] PMSB;
            public byte[] PMSM;
            public byte[] PMLR;
            public byte[] PMLO;
            public byte[] PMLY;
            public byte[] PMLG;
            public byte[] PMLC;
            public byte[] PMLB;
            public byte[] PMLM;
            public byte[] PMCM;
            public byte[] PMLA;
            public byte[] PMLP;
            public byte[] PMRP;
            public byte[] PMEN;
            public byte[] PMDY;
            public byte[] PMST;
            public byte[] PMME;
            public byte[] PMGM;
            public byte[] PMLL;
            public byte[] PMTM;
            public byte[] PMTL;
        }
        /// <summary>
        /// Five separate arrays for values to send, all null until assigned.
        /// </summary>
        public struct EnvSetParam
        {
            public byte[] pictureMode;
            public byte[] pictureTone;
            public byte[] darkLevel;
            public byte[] brightLevel;
            public byte[] color;
        }


        /// <summary>
        /// NULL is -1, which keeps it apart from SUCCESS = 0. The failure codes count up from
        /// GET_ERRORCODE = 1 to NOT_SETCOMMAND = 5.
        /// </summary>
        public enum ErrorCode
        {
            NULL = -1,
            SUCCESS = 0,
            GET_ERRORCODE,
            TIMEOUT,
            DISCONNECT,
            NOT_RESPONSE,
            NOT_SETCOMMAND,
        }
        #endregion

        #region Define_OSDParam
        /// <summary>
        /// Mostly raw byte arrays, one per on-screen setting; ldCurrent is the only field held as
        /// an int.
        /// </summary>
        public struct OSDParam
        {
            public byte[] pictureMode;
            public byte[] colorProfile;
            public byte[] colorTemp;
            public byte[] gamma;
            public byte[] cmdrive;
            public byte[] lensAperture;
            public byte[] lampPower;
            public byte[] cineFilter;
            public byte[] dynamicIris;
            public byte[] gammaCalibResult;
            public byte[] lowLatency;
            public int ldCurrent;
            public byte[] contentType;
            public byte[] auto_value_ctype;
            public byte[] auto_value_cpro;
        }

        /// <summary>
        /// Text counterpart of most OSDParam fields. lensAperture stays an int, and there are no
        /// fields for lowLatency, ldCurrent or the two auto_value arrays.
        /// </summary>
        public struct OSDName
        {
            public string pictureMode;
            public string colorProfile;
            public string colorTemp;
            public string gamma;
            public string cmdrive;
            public int lensAperture;
            public string lampPower;
            public string cineFilter;
            public string dynamicIris;
            public string gammaCalibResult;
            public string contentType;
        }

        /// <summary>
        /// Values run DO = 0 through RETRY = 4 in declaration order.
        /// </summary>
        public enum ProcessType
        {
            DO = 0,
            RE_BOOT,
            CLOSE,
            TOP,
            RETRY,
        }

        /// <summary>
        /// OTHER = 0 is also default(ProjectorType), so a field that was never assigned reads as
        /// OTHER. The models take values 1 (X75) through 9 (NX5).
        /// </summary>
        public enum ProjectorType
        {
            OTHER = 0,
            X75,
            X500,
            X700,
            X550,
            X750,
            ZEUS_Z1,
            NX9,
            NX7,            
            NX5,
        }

        /// <summary>
        /// NOSIG = 0 is the default value, so an unassigned source reads as no signal. The others
        /// run from 1 (_2D60Hz) to 7 (_OTHER).
        /// </summary>
        public enum SourceType
        {
            NOSIG = 0,
            _2D60Hz,
            _2D24Hz,
            _3D60Hz,
            _3D24Hz,
            _2D4K60Hz,
            _2D4K24Hz,
            _OTHER,
        }
        #endregion

        #region Define_Sensor_Type
        /// <summary>
        /// Values are explicit, but default(SensorType) is 0, which is SPYDER3 and not NOT_SENSOR.
        /// A field meant to say no sensor must therefore be set to NOT_SENSOR (-1) explicitly.
        /// </summary>
        public enum SensorType
        {
            NOT_SENSOR = -1,
            SPYDER3 = 0,
            SPYDER4 = 1,
            COLORMUNKI = 2,
            I1PRO = 3,
            CL200 = 4,
            CS1000 = 5,
            CS2000 = 6,
            SPYDER5 = 7,
            SPYDERX = 8,
        }
        // analysis calcType
        public enum CalcType {
            /// <summary>
            /// Explicit values 0..8; the default value is CIE_XY.
            /// </summary>
            CIE_XY = 0,
            BLACK_BODY_RADIATION = 1,
            REC709 = 2,
            DCI = 3,
            ADOBERGB = 4,
            SRGB = 5,
            COLORTEMP = 6,
            GAMMA22 = 7,
            GAMMA26 = 8
        }

        // measureType
        public enum measureType {
            /// <summary>
            /// FRONT_LUX is 0 and is therefore the default; BACK_XYZ is 1.
            /// </summary>
            FRONT_LUX = 0,
            BACK_XYZ = 1
        }
        #endregion

        #region Define_ColorProfile_File
        /// <summary>
        /// Header fields of a color profile file, each kept as its own byte array.
        /// </summary>
        public struct h_ColorProf {
            public byte[] year;
            public byte[] month;
            public byte[] day;
            public byte[] author;
            public byte[] model_name;
            public byte[] profile_name;
            public byte[] major_ver;
            public byte[] minor_ver;
            public byte[] filter_type;
            public byte[] description;

            /// <summary>
            /// A struct constructor has to give every field a value before it returns, which is why
            /// all ten fields are set here, even those left zero-filled. The text fields come from
            /// resource strings through Encoding.ASCII, which turns any character outside 0..127
            /// into '?' (0x3F).
            /// </summary>
            public h_ColorProf(int i) {
                byte[] i8_author = Encoding.ASCII.GetBytes(Resources.str_maker);
                byte[] i8_model_name = Encoding.ASCII.GetBytes(Resources.str_model_name);
                byte[] i8_profile_name = Encoding.ASCII.GetBytes(Resources.str_profile_name);

                // Each date part is a two-byte buffer that stays zero until a caller fills it.
                this.year = new byte[2];
                this.month = new byte[2];
                this.day = new byte[2];
                this.author = new byte[AUTHOR_LENGTH];
                // The array sized by AUTHOR_LENGTH is replaced by the encoded bytes, so author
                // ends up as long as the byte count of Resources.str_maker; a five-character
                // string gives 5 bytes.
                this.author = i8_author;
                this.model_name = new byte[NAME_LENGTH];
                // The same replacement applies here: model_name ends up as long as the encoded
                // Resources.str_model_name, not NAME_LENGTH.
                this.model_name = i8_model_name;
                this.profile_name = new byte[SN_NUM];
                // profile_name likewise ends up as long as the encoded Resources.str_profile_name,
                // not SN_NUM.
                this.profile_name = i8_profile_name;
                // The versions are stored as ASCII digit characters, so major_ver is 0x30 0x31
                // (text "01") and minor_ver is 0x30 0x30 (text "00").
                this.major_ver = new byte[2] { (byte)'0', (byte)'1' };
                this.minor_ver = new byte[2] { (byte)'0', (byte)'0' };
                this.filter_type = new byte[1];
                // filter_type starts as one zero byte and description as 42 zero bytes, so unused
                // text space reads as zeros.
                this.description = new byte[42];
            }
        }
        #endregion

        #region Define_CalibLog_File
        /// <summary>
        /// Header fields of a calibration log file, kept as byte arrays in the same style as
        /// h_ColorProf.
        /// </summary>
        public struct h_CalibLog {
            public byte[] year;
            public byte[] month;
            public byte[] day;
            public byte[] model_name;
            public byte[] serial_num;
            public byte[] m2_bank;
            public byte[] p1_bank;
            public byte[] gamma_step;
            public byte[] color_level;

            /// <summary>
            /// All nine fields must be set here because this is a struct constructor. model_name
            /// takes the encoded bytes of Resources.str_model_name, so its length follows that
            /// string rather than NAME_LENGTH.
            /// </summary>
            public h_CalibLog(int i) {
                byte[] i8_array = Encoding.ASCII.GetBytes(Resources.str_model_name);
                this.year = new byte[2];
                this.month = new byte[2];
                this.day = new byte[2];
                this.model_name = new byte[NAME_LENGTH];
                this.model_name = i8_array;
                // serial_num starts as 8 zero bytes; the four one-byte fields after it each start
                // at 0.
                this.serial_num = new byte[8]; 
                this.m2_bank = new byte[1];
                this.p1_bank = new byte[1];
                this.gamma_step = new byte[1];
                this.color_level = new byte[1];
            }
        }
        #endregion

        #region Define_CalibData_File
        /// <summary>
        /// Header fields of a calibration data file; the layout matches h_CalibLog up to p1_bank,
        /// with m2_bank_flag replacing gamma_step and color_level.
        /// </summary>
        public struct h_CalibData {
            public byte[] year;
            public byte[] month;
            public byte[] day;
            public byte[] model_name;
            public byte[] serial_num;
            public byte[] m2_bank;
            public byte[] p1_bank;
            public byte[] m2_bank_flag;

            /// <summary>
            /// model_name again becomes the ASCII bytes of Resources.str_model_name, replacing the
            /// NAME_LENGTH buffer. The date parts start as zero bytes, and the serial number as 8
            /// zero bytes.
            /// </summary>
            public h_CalibData(int i) {
                byte[] i8_model_name = Encoding.ASCII.GetBytes(Resources.str_model_name);
                this.year = new byte[2];
                this.month = new byte[2];
                this.day = new byte[2];
                this.model_name = new byte[NAME_LENGTH];
                this.model_name = i8_model_name;
                this.serial_num = new byte[8];
                this.m2_bank = new byte[1];
                this.p1_bank = new byte[1];
                // m2_bank_flag is a four-byte buffer, all zero until set, while m2_bank and
                // p1_bank hold one byte each.
                this.m2_bank_flag = new byte[4];
            }
        }
        #endregion
    }
}
