/*
 * Reads and writes the binary and text files for colour profile, calibration log, calibration data
 * and picture adjust data, mostly as static Save/Open pairs whose byte layouts mirror each other.
 * Each binary file starts with a 128-byte header that is copied unchanged to or from Array0. The
 * header bytes at indexes 28, 29 and 30 are read back from that header and decide how long the
 * later sections are or what they contain. 16-bit tables are stored per channel as a block of all
 * low bytes followed by a block of all high bytes. The Open methods fill arrays the caller has
 * already allocated. When the path does not exist they show a message box and return false;
 * otherwise read errors propagate, except in the last section of OpenCaribData.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using System.Text;

namespace FileIO_Library
{
    public partial class FileIO
    {
        /************************************/
        /* ADDRESS DEFINITION                 */
        /************************************/
        const int ADRS_H_M2BANKNO   = 28;  // Bank No. for M2
        /// <summary>
        /// Like the M2 bank byte above, this and the next value are indexes into the 128-byte
        /// header. When the byte at this index is 0, SaveCaribData writes InitArrayZEUS in place of
        /// the caller's three curves.
        /// </summary>
        const int ADRS_H_P1BANKNO   = 29;  // Bank No. for CX10P1
        /// <summary>
        /// The byte at this index picks the number of doubles in each gamma block of the
        /// calibration log. 0 maps to GSTEP_ORIGIN (20), 1 to GSTEP_09 (9), 2 to GSTEP_33 (33) and
        /// 3 to GSTEP_17 (17), so the header values are not in the numeric order of the counts.
        /// </summary>
        const int ADRS_H_GAMMASTEP  = 30;  // Gamma Step Info Address


        /// <summary>
        /// These counts are numbers of doubles per block in the calibration log, so the log's gamma
        /// section is 3 × count × 8 bytes, for example 480 bytes for the origin step.
        /// </summary>
        const int GSTEP_ORIGIN  = 20;      // step data number for origin step
        const int GSTEP_09      = 9;       // step data number for 0.9 step
        const int GSTEP_17      = 17;      // step data number for 1.7 step
        const int GSTEP_33      = 33;      // step data number for 3.3 step
        /// <summary>
        /// SaveCaribLog uses this class constant, but OpenCalibLog declares its own local COLORSTEP
        /// set to 1, so changing this value alone would make the two disagree on the file layout.
        /// </summary>
        const int COLORSTEP     = 1;       // step data number for color

        const int MG0_DATA_LENGTH   = 24;
        const int MG0_DATA_NUM      = 12;

        // P1 bypass LUT, written when the P1 bank byte is 0: what makeP1 gives for a linear
        // response on the ZEUS target table (levels 0-2048 in 1/4 steps, then 32 a level).
        static readonly UInt16[] InitArrayZEUS = Enumerable.Range(0, 4096).Select(i => (UInt16)(i <= 2048 ? (i + 3) / 4 : Math.Min(65535, (i - 2111) * 32 + 2048))).ToArray();

        // Picture adjust data: one field per tag (PMxx), the value as ASCII bytes
        // (pmdr, pmdg, pmdb: the raw curve bytes; pmux: the user adjust name, not in the files)
        public struct st_parame
        {
            /// <summary>
            /// Only fields that are non-null are written by SavePictureAdjustData_MK5. That method
            /// never writes pman, pmdi, pmma or pmus, and OpenPictureAdjustData_MK5 has no case for
            /// them, so these fields do not travel through the MK5 files.
            /// </summary>
            public byte[] pmpm, pman, pmdi, pmpr, pmcl, pmcc, pmgr, pmgg, pmgb, pmor, pmog, pmob, pmgt, pmfw,
                pmfr, pmfg, pmfb, pmcn, pmbr, pmco, pmti, pmrn, pmmn, pmbn, pmgc, pmgf, pmrw, pmrr,
                pmrg, pmrb, pmkw, pmkr, pmkg, pmkb, pmcb, pmar, pmao, pmay, pmag, pmac, pmab, pmam,
                pmhr, pmho, pmhy, pmhg, pmhc, pmhb, pmhm, pmsr, pmso, pmsy, pmsg, pmsc, pmsb, pmsm,
                pmlr, pmlo, pmly, pmlg, pmlc, pmlb, pmlm, pmcm, pmcd, pmla, pmlp, pmma, pmus, pmrp,
                pmen, pmdy, pmst, pmme, pmgm, pmll, pmtm, pmtl, pmdr, pmdg, pmdb, pmux;
        }

        // Gamma data: MG0_DATA_NUM values per colour
        public struct st_jgd_parame
        {
            public ushort[] red, green, blue;
        }


        //--------------------------------------
        // Name : SaveColorProfileData
        // Function : Save file for ColorProfile in M2
        //--------------------------------------
        public static bool SaveColorProfileData(string path, byte[] Array0, UInt16[] Array1, UInt16[] Array2, UInt16[] Array3,
            UInt16[] Array4, UInt16[] Array5, UInt16[] Array6)
        {
            byte DataLow = 0;
            byte DataHigh = 0;

            // The file is written as: a 128-byte header, 6 × 4913 bytes of degamma data (R, G, B
            // low bytes, then R, G, B high bytes), then 6 × 4096 bytes of gamma data in the same
            // order, for 54182 bytes in all. OpenColorProfileData reads the same order back.
            using (BinaryWriter writer = new BinaryWriter(File.OpenWrite(path)))
            {
                // .1.1 step
                for(int i = 0 ; i < 128 ; i++)
                {
                    // Array0 must hold at least 128 bytes. A shorter array throws
                    // IndexOutOfRangeException partway through the write, leaving a partial file.
                    DataLow = Array0[i];
                    writer.Write(DataLow);     // rgbInfoCurrent
                }

                //--------------------------
                // DeGammaLutBuf
                //--------------------------
                for(int i = 0 ; i < 4913 ; i++)
                {
                    // % 256 keeps the low byte of each 16-bit value. For example, 0x1234 gives
                    // 0x34 here, and the matching high-byte loop below gives 0x12. Array1 to
                    // Array3 need at least 4913 entries each.
                    DataLow = (byte)(Array1[i] % 256);
                    writer.Write(DataLow);   // DeGamma R
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataLow = (byte)(Array2[i] % 256);
                    writer.Write(DataLow);   // DeGamma G
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataLow = (byte)(Array3[i] % 256);
                    writer.Write(DataLow);   // DeGamma B
                }

                for(int i = 0 ; i < 4913 ; i++)
                {
                    // The high-byte blocks come only after all three low-byte blocks. The open
                    // routine depends on this order, because it sets each entry to the low byte
                    // first and then adds the high byte.
                    DataHigh = (byte)(Array1[i] >> 8);
                    writer.Write(DataHigh);   // DeGamma R
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataHigh = (byte)(Array2[i] >> 8);
                    writer.Write(DataHigh);   // DeGamma G
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataHigh = (byte)(Array3[i] >> 8);
                    writer.Write(DataHigh);   // DeGamma B
                }

                //--------------------------
                // RGBS Gamma
                //--------------------------
                for(int i = 0 ; i < 4096 ; i++)
                {
                    // Array4 to Array6 need at least 4096 entries each. They are split into low
                    // and high bytes exactly like the degamma tables above.
                    DataLow = (byte)(Array4[i] % 256);
                    writer.Write(DataLow);   // Gamma R
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataLow = (byte)(Array5[i] % 256);
                    writer.Write(DataLow);   // Gamma G
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataLow = (byte)(Array6[i] % 256);
                    writer.Write(DataLow);   // Gamma B
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataHigh = (byte)(Array4[i] >> 8);
                    writer.Write(DataHigh);   // Gamma R
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataHigh = (byte)(Array5[i] >> 8);
                    writer.Write(DataHigh);   // Gamma G
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataHigh = (byte)(Array6[i] >> 8);
                    writer.Write(DataHigh);   // Gamma B
                }
            }

            // Success is reported unconditionally; any I/O or index failure surfaces as an
            // exception instead of false.
            return true;
        }

        //--------------------------------------
        // Name : OpenColorProfileData
        // Function : Open file for ColorProfile in M2
        //--------------------------------------
        public static bool OpenColorProfileData(string path, ref byte[] Array0, ref UInt16[] Array1, ref UInt16[] Array2, ref UInt16[] Array3, 
            ref UInt16[] Array4, ref UInt16[] Array5, ref UInt16[] Array6)
        {
            byte DataLow = 0;
            byte DataHigh = 0;

            // A missing file is the only case that returns false. It also shows a message box, so
            // callers should not repeat the message.
            if (!File.Exists(path))
            {
                MessageBox.Show("File Not Found!");
                return false;
            }

            // Reads in exactly the order SaveColorProfileData writes. A file shorter than 54182
            // bytes makes ReadByte throw EndOfStreamException, which is not caught, and leaves the
            // arrays partly filled.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // .1.1 step
                for(int i = 0 ; i < 128 ; i++)
                {
                    // The arrays are filled in place and must be preallocated by the caller: 128
                    // bytes for Array0, 4913 entries for Array1 to Array3 and 4096 for Array4 to
                    // Array6. The ref is not used to replace them.
                    DataLow = reader.ReadByte();
                    Array0[i] = DataLow;    // rgbInfoCurrent
                }

                //----------------------
                // DeGammaLutBuf
                //----------------------
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataLow = reader.ReadByte();
                    // The plain assignment here clears whatever the caller's array held, which is
                    // why the later += of the high byte gives the exact value.
                    Array1[i] = DataLow;    // DeGamma R
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array2[i] = DataLow;    // DeGamma G
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array3[i] = DataLow;    // DeGamma B
                }

                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    // This rebuilds the 16-bit value. For example, a low byte of 0x34 and a high
                    // byte of 0x12 give 0x34 + 0x12 × 256 = 0x1234. The largest result, 255 +
                    // 65280, still fits in UInt16.
                    Array1[i] += (UInt16)(DataHigh * 256);    // DeGamma R
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    Array2[i] += (UInt16)(DataHigh * 256);    // DeGamma G
                }
                for(int i = 0 ; i < 4913 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    Array3[i] += (UInt16)(DataHigh * 256);    // DeGamma B
                }

                //----------------------
                // RGBs Gamma
                //----------------------
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array4[i] = DataLow;    // Gamma R
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array5[i] = DataLow;    // Gamma G
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array6[i] = DataLow;    // Gamma B
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    // The gamma tables are rebuilt the same way as the degamma tables, from the
                    // low bytes stored earlier plus 256 times these high bytes.
                    Array4[i] += (UInt16)(DataHigh * 256);    // Gamma R
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    Array5[i] += (UInt16)(DataHigh * 256);    // Gamma G
                }
                for(int i = 0 ; i < 4096 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    Array6[i] += (UInt16)(DataHigh * 256);    // Gamma B
                }
            }

            // Returning true means only that every expected byte was read; the values themselves
            // are not checked.
            return true;
        }

        //--------------------------------------
        // Name : SaveCaribLog
        // Function : Save file for Caribration Log in M2
        //--------------------------------------
        public static bool SaveCaribLog(string path, byte[] Array0, double[] Array1, double[] Array2, double[] Array3,
            double[] Array4, double[] Array5, double[] Array6)
        {
            int step;
            byte DataH = 0;
            double DataD = 0;
            
            // This uses the same header-to-count mapping as OpenCalibLog. An unrecognised byte
            // gives a step of 0, so all three gamma blocks are left out and the file holds only
            // the header and the 12 colour doubles.
            if(Array0[ADRS_H_GAMMASTEP] == 0)
                step = GSTEP_ORIGIN;
			else if(Array0[ADRS_H_GAMMASTEP] == 1)
                step = GSTEP_09;
			else if(Array0[ADRS_H_GAMMASTEP] == 2)
				step = GSTEP_33;
			else if(Array0[ADRS_H_GAMMASTEP] == 3)
				step = GSTEP_17;
            else step = 0;      // error

            // The file holds the 128-byte header, 3 × step doubles, then 12 doubles of colour
            // settings. With a header byte of 0 that is 128 + 480 + 96 = 704 bytes.
            using (BinaryWriter writer = new BinaryWriter(File.OpenWrite(path)))
            {
                // .1.1 step
                for(int i = 0 ; i < 128 ; i++)
                {
                    DataH = Array0[i];
                    writer.Write(DataH);     // rgbInfoCurrent
                }

                // Gamma RGB step
                for(int i = 0 ; i < step ; i++)
                {
                    // BinaryWriter writes each double as 8 bytes. Array1 to Array3 must hold at
                    // least step entries.
                    DataD = Array1[i];
                    writer.Write(DataD);     // Black U(Array1), Gray U(Array2), White U(Array3) 
                }
                for(int i = 0 ; i < step ; i++)
                {
                    DataD = Array2[i];
                    writer.Write(DataD);     // Black V(Array1), Gray V(Array2), White V(Array3) 
                }
                for(int i = 0 ; i < step ; i++)
                {
                    DataD = Array3[i];
                    writer.Write(DataD);     // Black Y(Array1), Gray Y(Array2), White Y(Array3) 
                }

                // positive
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    // Array4 to Array6 each hold four values per colour step, at index i*4 + 0..3.
                    // The file groups them by position rather than by array: first index 0 of all
                    // three arrays, then index 1, and so on. With COLORSTEP 1, only indexes 0 to 3
                    // are used, so each array needs at least 4 entries.
                    DataD = Array4[ i*4 ];
                    writer.Write(DataD);     // Color U(Array1), Black Amount(Array2), Black Noise(Array3), Black Boost(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array5[ i*4 ];
                    writer.Write(DataD);     // Color U(Array1), Black Amount(Array2), Black Noise(Array3), Black Boost(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array6[ i*4 ];
                    writer.Write(DataD);     // Color U(Array1), Black Amount(Array2), Black Noise(Array3), Black Boost(Array4)
                }

                // negative
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    // Second slot (i*4+1) of each of the three arrays, written in the order
                    // Array4, Array5, Array6.
                    DataD = Array4[ i*4+1 ];
                    writer.Write(DataD);     // Color V(Array1), H Sharp(Array2), U Sharp(Array3), V Sharp(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array5[ i*4+1 ];
                    writer.Write(DataD);     // Color V(Array1), H Sharp(Array2), U Sharp(Array3), V Sharp(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array6[ i*4+1 ];
                    writer.Write(DataD);     // Color V(Array1), H Sharp(Array2), U Sharp(Array3), V Sharp(Array4)
                }

                // adjust
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    // Third slot (i*4+2), in the same array order.
                    DataD = Array4[ i*4+2 ];
                    writer.Write(DataD);     // unsharp(Array1), Edge Noise(Array2), Select Edge(Array3), Edge Level(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array5[ i*4+2 ];
                    writer.Write(DataD);     // unsharp(Array1), Edge Noise(Array2), Select Edge(Array3), Edge Level(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array6[ i*4+2 ];
                    writer.Write(DataD);     // unsharp(Array1), Edge Noise(Array2), Select Edge(Array3), Edge Level(Array4)
                }

                // balance
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    // Fourth slot (i*4+3) closes the file. After this, every one of the 12 colour
                    // doubles has been written once.
                    DataD = Array4[ i*4+3 ];
                    writer.Write(DataD);     // CsV(Array1), CsY(Array2), R:Bright(Array3), G:Bright(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array5[ i*4+3 ];
                    writer.Write(DataD);     // CsV(Array1), CsY(Array2), R:Bright(Array3), G:Bright(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = Array6[ i*4+3 ];
                    writer.Write(DataD);     // CsV(Array1), CsY(Array2), R:Bright(Array3), G:Bright(Array4)
                }
            }

            // This always returns true. A short array throws instead.
            return true;
        }

        //--------------------------------------
        // Name : OpenCalibLog
        // Function : Open file for Calibration Log in M2
        //--------------------------------------
        public static bool OpenCalibLog (string path, ref byte[] Array0, ref double[] Array1, ref double[] Array2, ref double[] Array3,
                                        ref double[] Array4, ref double[] Array5, ref double[] Array6)
        {
            int step = 0;
            // This local hides the class constant of the same name and is set to 1 below. It must
            // match the value SaveCaribLog uses, or the colour section is misread.
            int COLORSTEP = 0;
            byte DataH = 0;
            double DataD = 0;

            // A missing path shows a message box and returns false before any array is touched.
            if (!File.Exists(path))
            {
                MessageBox.Show("File Not Found!");
                return false;
            }

            // A file shorter than its header says (for example, under 704 bytes when the step byte
            // is 0) throws EndOfStreamException from ReadDouble. This is not caught.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // .1.1 step
                for(int i = 0 ; i < 128 ; i++)
                {
                    // The header has to be read before anything else, because the gamma block
                    // length below is taken from byte 30 of this freshly read header, not from the
                    // caller's old array.
                    DataH = reader.ReadByte();
                    Array0[i] = DataH;    // rgbInfoCurrent
                }

                // The number of doubles read per gamma block comes from the header byte: 0→20,
                // 1→9, 2→33, 3→17. Any other value gives 0. Array1..Array3 must hold at least
                // that many entries.
                if(Array0[ADRS_H_GAMMASTEP] == 0)
                    step = GSTEP_ORIGIN;
			    else if(Array0[ADRS_H_GAMMASTEP] == 1)
                    step = GSTEP_09;
			    else if(Array0[ADRS_H_GAMMASTEP] == 2)
				    step = GSTEP_33;
			    else if(Array0[ADRS_H_GAMMASTEP] == 3)
				    step = GSTEP_17;
                else 
                    step = 0;      // error

                // This is set after the step mapping, but it is fixed at 1 whatever the header
                // holds.
                COLORSTEP = 1;

                // Gamma RGB step
                for(int i = 0 ; i < step ; i++)
                {
                    // When the step is 0, these three loops read nothing, and the next double read
                    // is the first colour value, which matches what SaveCaribLog wrote for that
                    // case.
                    DataD = reader.ReadDouble();
                    Array1[i] = DataD;    // Black U(Array1), Gray U(Array2), White U(Array3) 
                }
                for(int i = 0 ; i < step ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array2[i] = DataD;    // Black V(Array1), Gray V(Array2), White V(Array3) 
                }
                for(int i = 0 ; i < step ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array3[i] = DataD;    // Black Y(Array1), Gray Y(Array2), White Y(Array3) 
                }

                // positive
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    // The slots are read back into the i*4+0..3 positions in the same grouped
                    // order they were written: Array4, Array5, then Array6 for each slot.
                    DataD = reader.ReadDouble();
                    Array4[ i*4 ] = DataD;     // Color U(Array1), Black Amount(Array2), Black Noise(Array3), Black Boost(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array5[ i*4 ] = DataD;     // Color U(Array1), Black Amount(Array2), Black Noise(Array3), Black Boost(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array6[ i*4 ] = DataD;     // Color U(Array1), Black Amount(Array2), Black Noise(Array3), Black Boost(Array4)
                }

                // negative
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array4[ i*4+1 ] = DataD;     // Color V(Array1), H Sharp(Array2), U Sharp(Array3), V Sharp(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array5[ i*4+1 ] = DataD;     // Color V(Array1), H Sharp(Array2), U Sharp(Array3), V Sharp(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array6[ i*4+1 ] = DataD;     // Color V(Array1), H Sharp(Array2), U Sharp(Array3), V Sharp(Array4)
                }

                // adjust
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array4[ i*4+2 ] = DataD;     // unsharp(Array1), Edge Noise(Array2), Select Edge(Array3), Edge Level(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array5[ i*4+2 ] = DataD;     // unsharp(Array1), Edge Noise(Array2), Select Edge(Array3), Edge Level(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array6[ i*4+2 ] = DataD;     // unsharp(Array1), Edge Noise(Array2), Select Edge(Array3), Edge Level(Array4)
                }

                // balance
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array4[ i*4+3 ] = DataD;     // CsV(Array1), CsY(Array2), R:Bright(Array3), G:Bright(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array5[ i*4+3 ] = DataD;     // CsV(Array1), CsY(Array2), R:Bright(Array3), G:Bright(Array4)
                }
                for(int i = 0 ; i < COLORSTEP ; i++)
                {
                    DataD = reader.ReadDouble();
                    Array6[ i*4+3 ] = DataD;     // CsV(Array1), CsY(Array2), R:Bright(Array3), G:Bright(Array4)
                }
            }

            // Array4 to Array6 must have at least 4 entries. Their other entries, if any, are left
            // unchanged.
            return true;
        }

        //--------------------------------------
        // Name : SaveCaribData
        // Function : Save file for Caribration Log in M2
        //--------------------------------------
        public static bool SaveCaribData(string path, byte[] Array0, UInt16[] Array1, UInt16[] Array2, UInt16[] Array3, UInt16[] Array4)
        {
            // The header is fixed at 128 bytes, the same size used by every other file handled
            // here.
            int SIZE_RGBInfoCurrent          = 128;
            int step;
            byte DataLow = 0;
            byte DataHigh = 0;
            // This is bytes per channel. Each channel is 8192 / 2 = 4096 UInt16 entries, stored as
            // 4096 low bytes and 4096 high bytes.
            int SIZE_CaribData = 8192;
            // When set, the three curve tables are replaced by InitArrayZEUS, and Array1 to Array3
            // are not read at all.
            bool bInitData = false;

            // The layout is the 128-byte header, 3 × 4096 low bytes, 3 × 4096 high bytes, then
            // step bytes of MG0. That makes the file 25280 bytes when the M2 bank byte is 0, 24776
            // when it is 128, and 24722 otherwise.
            using (BinaryWriter writer = new BinaryWriter(File.OpenWrite(path)))
            {
                //----------------------
                // RGBINFOCURRENT
                //----------------------
                for(int i = 0 ; i < SIZE_RGBInfoCurrent ; i++) {
                    // The header goes out unchanged, bank bytes included. OpenCaribData later
                    // sizes the MG0 section from these same bytes, so the two stay consistent.
                    DataLow = Array0[i];
                    writer.Write(DataLow);     // rgbInfoCurrent
                }

                // This decision is made from the caller's header before any curve is written, and
                // one bypass table serves all three channels.
                if (Array0[ADRS_H_P1BANKNO] == (byte)0) bInitData = true;   // bypass
                else bInitData = false;

                // M2 Bank No (Normal, Top, Bottom)
                if (Array0[ADRS_H_M2BANKNO] == (byte)0) {           // Normal
		    	    // Here step is the number of MG0 bytes, not entries. 576 bytes means 288
		    	    // UInt16 values, written as 288 low bytes then 288 high bytes.
		    	    step = 576;
                }
                else if (Array0[ADRS_H_M2BANKNO] == (byte)128) {    // Top or Bottom
		    	    // 72 bytes, which is 36 MG0 values.
		    	    step = 72;
                }
                else {
		    	    // Any other bank byte gives 18 bytes, which is 9 MG0 values. checkCaribData
		    	    // treats every nonzero byte the same way.
		    	    step = 18;
                }

                //----------------------
                // CaribData
                //----------------------
                for(int i = 0 ; i < SIZE_CaribData/2 ; i++) {
                    // Both branches keep the low byte. For example, InitArrayZEUS[8] is 2 and
                    // gives a low byte of 2, while an entry of 65535 gives 0xFF here and 0xFF in
                    // the high-byte pass.
                    if (bInitData) DataLow = (byte)(InitArrayZEUS[i] % 256);    // Low byte
                    else DataLow = (byte)(Array1[i] % 256);    // Low byte
                    writer.Write(DataLow);
                }

                for(int i = 0 ; i < SIZE_CaribData/2 ; i++) {
                    if (bInitData) DataLow = (byte)(InitArrayZEUS[i] % 256);    // Low byte
                    else DataLow = (byte)(Array2[i] % 256);    // Low byte
                    writer.Write(DataLow);
                }

                for(int i = 0 ; i < SIZE_CaribData/2 ; i++) {
                    if (bInitData) DataLow = (byte)(InitArrayZEUS[i] % 256);    // Low byte
                    else DataLow = (byte)(Array3[i] % 256);    // Low byte
                    writer.Write(DataLow);
                }

                for(int i = 0 ; i < SIZE_CaribData/2 ; i++) {
                    // This local is named DataLow, but in these loops it carries the high byte (>>
                    // 8). The order R, G, B matches the low-byte blocks above.
                    if (bInitData) DataLow = (byte)(InitArrayZEUS[i] >> 8);    // High byte
                    else DataLow = (byte)(Array1[i] >> 8);    // High byte
                    writer.Write(DataLow);
                }

                for(int i = 0 ; i < SIZE_CaribData/2 ; i++) {
                    if (bInitData) DataLow = (byte)(InitArrayZEUS[i] >> 8);    // High byte
                    else DataLow = (byte)(Array2[i] >> 8);    // High byte
                    writer.Write(DataLow);
                }

                for(int i = 0 ; i < SIZE_CaribData/2 ; i++) {
                    if (bInitData) DataLow = (byte)(InitArrayZEUS[i] >> 8);    // High byte
                    else DataLow = (byte)(Array3[i] >> 8);    // High byte
                    writer.Write(DataLow);
                }

                //----------------------
                // MG0
                //----------------------
                for(int i = 0 ; i < step/2 ; i++) {

                    // Array4 needs at least step/2 entries: 288, 36 or 9, depending on the M2 bank
                    // byte.
                    DataLow = (byte)(Array4[i] % 256);
                    writer.Write(DataLow);
                }

                for(int i = 0 ; i < step/2 ; i++) {

                    // Same split as the curves: all MG0 low bytes first, then all high bytes.
                    DataLow = (byte)(Array4[i] >> 8);
                    writer.Write(DataLow);
                }
            }

            // Like the other save routines, this returns true whenever no exception is thrown.
            return true;
        }

        //--------------------------------------
        // Name : OpenCaribData
        // Function : Open file for Caribration Log in M2
        //--------------------------------------
        public static bool OpenCaribData(string path, ref byte[] Array0, ref UInt16[] Array1, ref UInt16[] Array2, ref UInt16[] Array3,
                                          ref UInt16[] Array4)
        {
            byte DataLow = 0;
            byte DataHigh = 0;

		    // step ends up as the MG0 byte count decided by header byte 28, and sizeCaribData as
		    // the fixed curve size in bytes per channel. Both mirror the values SaveCaribData
		    // uses.
		    int step;
		    int sizeCaribData;

            // A missing file returns false after a message box, and the arrays are left untouched.
            if (!File.Exists(path))
            {
                MessageBox.Show("File Not Found!");
                return false;
            }

            // The curve section is read outside the try below. A file that ends inside it throws
            // EndOfStreamException to the caller instead of returning false.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                //----------------------
                // RGBInfoCurrent
                //----------------------
                for(int i = 0 ; i < 128 ; i++)
                {
                    // Array0 must hold 128 bytes. It receives the file's header, whose byte 28
                    // then sets the MG0 length.
                    DataLow = reader.ReadByte();
                    Array0[i] = DataLow;    // rgbInfoCurrent
                }

                // M2 Bank No (Normal, Top, Bottom)
                if (Array0[ADRS_H_M2BANKNO] == (byte)0) {
                    // The mapping must stay identical to SaveCaribData's: 0 → 576 bytes, 128 → 72
                    // bytes, anything else → 18 bytes.
                    step = 576;
                }
                else if (Array0[ADRS_H_M2BANKNO] == (byte)128) {
                    step = 72;
                }
                else {
                    step = 18;
                }

                // Each of the three channels is 4096 entries, so Array1 to Array3 must hold at
                // least 4096 UInt16 values.
                sizeCaribData = 8192;		// M2 AdjustData according to VPQ

                //----------------------
                // CaribData
                //----------------------
                for(int i = 0 ; i < sizeCaribData/2 ; i++)
                {
                    // This assignment replaces the caller's old value with the low byte, so the
                    // high-byte pass can simply add to it.
                    DataLow = reader.ReadByte();
                    Array1[i] = DataLow;    // Low
                }

                for(int i = 0 ; i < sizeCaribData/2 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array2[i] = DataLow;    // Low
                }

                for(int i = 0 ; i < sizeCaribData/2 ; i++)
                {
                    DataLow = reader.ReadByte();
                    Array3[i] = DataLow;    // Low
                }

                for(int i = 0 ; i < sizeCaribData/2 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    // For example, a low byte of 0x00 with a high byte of 0x08 gives 0x0800
                    // (2048). The P1 bank byte is not checked here, so bypass files load
                    // InitArrayZEUS values like any other curve.
                    Array1[i] += (UInt16)(DataHigh * 256);    // High
                }

                for(int i = 0 ; i < sizeCaribData/2 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    Array2[i] += (UInt16)(DataHigh * 256);    // High
                }

                for(int i = 0 ; i < sizeCaribData/2 ; i++)
                {
                    DataHigh = reader.ReadByte();
                    Array3[i] += (UInt16)(DataHigh * 256);    // High
                }

                //----------------------
                // MG0
                //----------------------
                try
                {
                    // Array4 needs step/2 entries. Either a short file or a short array leads to
                    // the catch below.
                    for(int i = 0 ; i < step/2 ; i ++) {
                        DataLow = reader.ReadByte();
                        Array4[i] = DataLow;    // Low
                    }

                    for(int i = 0 ; i < step/2 ; i ++) {
                        DataLow = reader.ReadByte();
                        Array4[i] += (UInt16)(DataLow * 256);    // High
                    }
                }
                catch(Exception)
                {
                    // Only this last section turns a failure into false. By then Array0 to Array3
                    // are fully loaded, and Array4 may be partly updated.
                    return false;
                }
            }


            // True means the header, all curves and the full MG0 section were read.
            return true;
        }

        //--------------------------------------
        // Name : checkCaribData
        // Function : Open file for Caribration Log in M2
        //--------------------------------------
        public static bool checkCaribData(string path, out bool file_type)
        {
            // Only the header is loaded here. The rest of the file is never read.
            byte[] Data = new byte[128];
            for (int i = 0; i < 128; i++) Data[i] = 0;
            // The out parameter must be assigned on every path, including the missing-file return
            // below, so it gets a default before the existence check.
            file_type = true;   // interlace

            // In this case, false means "file missing", and file_type keeps its default of true.
            if (!File.Exists(path))
            {
                MessageBox.Show("File Not Found!");
                return false;
            }

            // A file shorter than 128 bytes makes ReadByte throw EndOfStreamException. This is not
            // caught.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                //----------------------
                // RGBInfoCurrent
                //----------------------
                for(int i = 0 ; i < 128 ; i++)
                {
                    // Byte 28 of this header is the same M2 bank byte that OpenCaribData uses to
                    // size the MG0 section.
                    Data[i] = reader.ReadByte();
                }

                // Any nonzero value, not only the 128 and 64 named below, is reported as true.
                if(Data[ADRS_H_M2BANKNO] == 0) {     // 0
                    file_type = false;      // progressive
                }
                else {      // 128, 64
                    file_type = true;       // interlace
                }

                // The return is inside the using block, so the reader is disposed on the way out.
                return true;
            }
        }

        //--------------------------------------
        // Name : SavePictureAdjustData_MK5
        // Function : Save file for Picture Adjust Data
        //--------------------------------------
        public static bool SavePictureAdjustData_MK5(string path, st_parame param)
        {
            // temp is reused for each field in turn. Null fields are skipped, so a missing tag in
            // the file means the field was null when saved.
            byte[] temp;
            string str;

            // With append set to false, any existing file at path is overwritten from the start.
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                // The tags go out in a fixed order, but OpenPictureAdjustData_MK5 matches lines by
                // tag, so reading does not depend on this order.
                temp = param.pmpm;
                if (temp != null) {
                    // ASCII decoding turns bytes above 0x7F into '?', so only 7-bit text
                    // round-trips unchanged. For example, the bytes 0x35 0x30 are written as "PMCN
                    // 50" for pmcn.
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    // The value should not contain spaces. The reader splits the line on ' ' and
                    // keeps only the first word after the tag.
                    writer.WriteLine("PMPM {0}", str);
                }
                temp = param.pmpr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMPR {0}", str);
                }
                temp = param.pmcl;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCL {0}", str);
                }
                temp = param.pmcc;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCC {0}", str);
                }
                temp = param.pmgr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGR {0}", str);
                }
                temp = param.pmgg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGG {0}", str);
                }
                temp = param.pmgb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGB {0}", str);
                }
                temp = param.pmor;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMOR {0}", str);
                }
                temp = param.pmog;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMOG {0}", str);
                }
                temp = param.pmob;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMOB {0}", str);
                }
                temp = param.pmgt;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGT {0}", str);
                }
                temp = param.pmfw;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMFW {0}", str);
                }
                temp = param.pmfr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMFR {0}", str);
                }
                temp = param.pmfg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMFG {0}", str);
                }
                temp = param.pmfb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMFB {0}", str);
                }
                temp = param.pmcn;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCN {0}", str);
                }
                temp = param.pmbr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMBR {0}", str);
                }
                temp = param.pmco;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCO {0}", str);
                }
                temp = param.pmti;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMTI {0}", str);
                }
                temp = param.pmrn;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMRN {0}", str);
                }
                temp = param.pmmn;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMMN {0}", str);
                }
                temp = param.pmbn;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMBN {0}", str);
                }
                temp = param.pmgc;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGC {0}", str);
                }
                temp = param.pmgf;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGF {0}", str);
                }
                temp = param.pmrw;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMRW {0}", str);
                }
                temp = param.pmrr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMRR {0}", str);
                }
                temp = param.pmrg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMRG {0}", str);
                }
                temp = param.pmrb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMRB {0}", str);
                }
                temp = param.pmkw;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMKW {0}", str);
                }
                temp = param.pmkr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMKR {0}", str);
                }
                temp = param.pmkg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMKG {0}", str);
                }
                temp = param.pmkb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMKB {0}", str);
                }
                temp = param.pmcb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCB {0}", str);
                }
                temp = param.pmar;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAR {0}", str);
                }
                temp = param.pmao;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAO {0}", str);
                }
                temp = param.pmay;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAY {0}", str);
                }
                temp = param.pmag;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAG {0}", str);
                }
                temp = param.pmac;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAC {0}", str);
                }
                temp = param.pmab;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAB {0}", str);
                }
                temp = param.pmam;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMAM {0}", str);
                }
                temp = param.pmhr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHR {0}", str);
                }
                temp = param.pmho;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHO {0}", str);
                }
                temp = param.pmhy;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHY {0}", str);
                }
                temp = param.pmhg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHG {0}", str);
                }
                temp = param.pmhc;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHC {0}", str);
                }
                temp = param.pmhb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHB {0}", str);
                }
                temp = param.pmhm;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMHM {0}", str);
                }
                temp = param.pmsr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSR {0}", str);
                }
                temp = param.pmso;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSO {0}", str);
                }
                temp = param.pmsy;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSY {0}", str);
                }
                temp = param.pmsg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSG {0}", str);
                }
                temp = param.pmsc;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSC {0}", str);
                }
                temp = param.pmsb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSB {0}", str);
                }
                temp = param.pmsm;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMSM {0}", str);
                }
                temp = param.pmlr;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLR {0}", str);
                }
                temp = param.pmlo;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLO {0}", str);
                }
                temp = param.pmly;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLY {0}", str);
                }
                temp = param.pmlg;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLG {0}", str);
                }
                temp = param.pmlc;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLC {0}", str);
                }
                temp = param.pmlb;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLB {0}", str);
                }
                temp = param.pmlm;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLM {0}", str);
                }
                temp = param.pmcm;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCM {0}", str);
                }
                temp = param.pmcd;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMCD {0}", str);
                }
                temp = param.pmla;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLA {0}", str);
                }
                temp = param.pmlp;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLP {0}", str);
                }
                // PMRP follows PMLP directly, and no line is written for pmma or pmus in between.
                temp = param.pmrp;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMRP {0}", str);
                }
                temp = param.pmen;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMEN {0}", str);
                }
                temp = param.pmdy;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMDY {0}", str);
                }
                temp = param.pmst;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMST {0}", str);
                }
                temp = param.pmme;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMME {0}", str);
                }
                temp = param.pmgm;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMGM {0}", str);
                }
                temp = param.pmll;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMLL {0}", str);
                }
                temp = param.pmtm;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMTM {0}", str);
                }
                temp = param.pmtl;
                if (temp != null) {
                    str = System.Text.Encoding.ASCII.GetString(temp);
                    writer.WriteLine("PMTL {0}", str);
                }
                // The three curve fields are written as hex text rather than ASCII, because they
                // hold raw bytes that ASCII decoding could change.
                temp = param.pmdr;
                if (temp != null) {
                    // No leading newline is needed here because every text tag above ends with
                    // WriteLine. If all text fields are null, PMDR starts the file.
                    writer.Write("PMDR ");
                    // BitConverter.ToString gives uppercase hex pairs joined by '-'. For example,
                    // {0x0A, 0xFF} becomes "0A-FF", which the reader splits on '-' and parses as
                    // base 16.
                    str = BitConverter.ToString(temp);
                    writer.Write(str);
                }
                temp = param.pmdg;
                if (temp != null) {
                    // The leading "\n" puts PMDG on its own line after PMDR's text. When PMDR is
                    // null, it leaves an empty line instead, which the reader skips.
                    writer.Write("\nPMDG ");
                    str = BitConverter.ToString(temp);
                    writer.Write(str);
                }
                temp = param.pmdb;
                if (temp != null) {
                    writer.Write("\nPMDB ");
                    str = BitConverter.ToString(temp);
                    writer.Write(str);
                }
            }
            // The file ends without a trailing newline after the last hex field. ReadLine still
            // returns that final line.
            return true;
        }

        //--------------------------------------
        // Name : OpenPictureAdjustData_MK5
        // Function : Open file for Picture Adjust Data (the tags SavePictureAdjustData_MK5 writes)
        //--------------------------------------
        public static bool OpenPictureAdjustData_MK5(string path, ref st_parame param)
        {
            // arry holds the split line, val the decoded bytes for its tag, and buff the raw line.
            string[] arry;
            byte[] val;
            string buff;

            // A missing file returns false after a message box, and param is left as the caller
            // passed it.
            if (!File.Exists(path))
            {
                MessageBox.Show("File Not Found!");
                return false;
            }

            // Fields whose tags are absent from the file are never assigned, so they keep whatever
            // the caller's struct held instead of becoming null.
            using (StreamReader sr = new StreamReader(File.OpenRead(path)))
            {
                // ReadLine accepts both "\r\n" from WriteLine and the bare "\n" written before
                // PMDG and PMDB.
                while ((buff = sr.ReadLine()) != null)
                {
                    // With one space between tag and value, arry[1] is the whole value. Any
                    // further words are dropped, and a line like "PMPM " yields an empty value,
                    // which becomes an empty byte array.
                    arry = buff.Split(' ');
                    if (arry.Length < 2) continue;      // blank line left before PMDG/PMDB when PMDR is absent
                    // PMDR, PMDG and PMDB are hex ("0A-FF"), the other tags text
                    if (arry[0] == "PMDR" || arry[0] == "PMDG" || arry[0] == "PMDB")
                        val = Array.ConvertAll(arry[1].Split('-'), x => Convert.ToByte(x, 16));
                    else
                        val = Encoding.ASCII.GetBytes(arry[1]);
                    // Tags that no case matches, including PMAN, PMDI, PMMA and PMUS, are ignored.
                    // If a tag appears twice, the later line wins.
                    switch (arry[0])
                    {
                        // Each case stores the byte array built above. For text tags that is the
                        // ASCII bytes of the value, for example "50" becoming {0x35, 0x30}.
                        case "PMPM": param.pmpm = val; break; case "PMPR": param.pmpr = val; break; case "PMCL": param.pmcl = val; break;
                        case "PMCC": param.pmcc = val; break; case "PMGR": param.pmgr = val; break; case "PMGG": param.pmgg = val; break;
                        case "PMGB": param.pmgb = val; break; case "PMOR": param.pmor = val; break; case "PMOG": param.pmog = val; break;
                        case "PMOB": param.pmob = val; break; case "PMGT": param.pmgt = val; break; case "PMFW": param.pmfw = val; break;
                        case "PMFR": param.pmfr = val; break; case "PMFG": param.pmfg = val; break; case "PMFB": param.pmfb = val; break;
                        case "PMCN": param.pmcn = val; break; case "PMBR": param.pmbr = val; break; case "PMCO": param.pmco = val; break;
                        case "PMTI": param.pmti = val; break; case "PMRN": param.pmrn = val; break; case "PMMN": param.pmmn = val; break;
                        case "PMBN": param.pmbn = val; break; case "PMGC": param.pmgc = val; break; case "PMGF": param.pmgf = val; break;
                        case "PMRW": param.pmrw = val; break; case "PMRR": param.pmrr = val; break; case "PMRG": param.pmrg = val; break;
                        case "PMRB": param.pmrb = val; break; case "PMKW": param.pmkw = val; break; case "PMKR": param.pmkr = val; break;
                        case "PMKG": param.pmkg = val; break; case "PMKB": param.pmkb = val; break; case "PMCB": param.pmcb = val; break;
                        case "PMAR": param.pmar = val; break; case "PMAO": param.pmao = val; break; case "PMAY": param.pmay = val; break;
                        case "PMAG": param.pmag = val; break; case "PMAC": param.pmac = val; break; case "PMAB": param.pmab = val; break;
                        case "PMAM": param.pmam = val; break; case "PMHR": param.pmhr = val; break; case "PMHO": param.pmho = val; break;
                        case "PMHY": param.pmhy = val; break; case "PMHG": param.pmhg = val; break; case "PMHC": param.pmhc = val; break;
                        case "PMHB": param.pmhb = val; break; case "PMHM": param.pmhm = val; break; case "PMSR": param.pmsr = val; break;
                        case "PMSO": param.pmso = val; break; case "PMSY": param.pmsy = val; break; case "PMSG": param.pmsg = val; break;
                        case "PMSC": param.pmsc = val; break; case "PMSB": param.pmsb = val; break; case "PMSM": param.pmsm = val; break;
                        case "PMLR": param.pmlr = val; break; case "PMLO": param.pmlo = val; break; case "PMLY": param.pmly = val; break;
                        case "PMLG": param.pmlg = val; break; case "PMLC": param.pmlc = val; break; case "PMLB": param.pmlb = val; break;
                        case "PMLM": param.pmlm = val; break; case "PMCM": param.pmcm = val; break; case "PMCD": param.pmcd = val; break;
                        case "PMLA": param.pmla = val; break; case "PMLP": param.pmlp = val; break; case "PMRP": param.pmrp = val; break;
                        case "PMEN": param.pmen = val; break; case "PMDY": param.pmdy = val; break; case "PMST": param.pmst = val; break;
                        case "PMME": param.pmme = val; break; case "PMGM": param.pmgm = val; break; case "PMLL": param.pmll = val; break;
                        case "PMTM": param.pmtm = val; break; case "PMTL": param.pmtl = val; break; case "PMDR": param.pmdr = val; break;
                        case "PMDG": param.pmdg = val; break; case "PMDB": param.pmdb = val; break;
                    }
                }
            }
            // A hex value that is not valid base 16 throws from Convert.ToByte instead of
            // returning false.
            return true;
        }
    }
};
