/*
 * Saves and loads picture adjustment settings and gamma tables as plain text files. The picture
 * adjustment format is one line per setting: a four-letter tag, a space, then the value.
 * SavePictureAdjustData_MK6 writes it from an st_parame, and OpenPictureAdjustData_MK6 fills the
 * same fields back, with the three final curves stored as dash-separated hex bytes. The gamma
 * format is a bare list of decimal numbers, one per line, holding the red, then green, then blue
 * table in sequence; SaveGammaData writes it from an st_jgd_parame and OpenGammaData splits it
 * back by position. The openers take the structure by ref and only overwrite fields whose data
 * they actually read.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace FileIO_Library
{
	public partial class FileIO
	{
		//--------------------------------------
		// Name : SavePictureAdjustData_MK6
		// Function : Save file for Picture Adjust Data (the tags OpenPictureAdjustData_MK6 reads)
		//--------------------------------------
		static public bool SavePictureAdjustData_MK6(string path, st_parame param)
		{
			// Tags are paired with values purely by position: tags[i] is written with vals[i], so
			// the 80 entries here and the 80 in vals must stay in the same order. A new field
			// needs an entry in both at the same index, plus a branch in
			// OpenPictureAdjustData_MK6.
			string[] tags = "PMPM PMAN PMDI PMPR PMCL PMCC PMGR PMGG PMGB PMOR PMOG PMOB PMGT PMFW PMFR PMFG PMFB PMCN PMBR PMCO PMTI PMRN PMMN PMBN PMGC PMRW PMRR PMRG PMRB PMKW PMKR PMKG PMKB PMCB PMAR PMAO PMAY PMAG PMAC PMAB PMAM PMHR PMHO PMHY PMHG PMHC PMHB PMHM PMSR PMSO PMSY PMSG PMSC PMSB PMSM PMLR PMLO PMLY PMLG PMLC PMLB PMLM PMCM PMCD PMLA PMLP PMMA PMUS PMRP PMEN PMDY PMST PMME PMGM PMLL PMTM PMTL PMDR PMDG PMDB".Split(' ');
			// The final three entries, pmdr, pmdg and pmdb, must stay last because the loop below
			// picks the hex format by index, and the reader rebuilds each of them as 512 bytes.
			byte[][] vals = {
				param.pmpm, param.pman, param.pmdi, param.pmpr, param.pmcl, param.pmcc, param.pmgr, param.pmgg, param.pmgb, param.pmor,
				param.pmog, param.pmob, param.pmgt, param.pmfw, param.pmfr, param.pmfg, param.pmfb, param.pmcn, param.pmbr, param.pmco,
				param.pmti, param.pmrn, param.pmmn, param.pmbn, param.pmgc, param.pmrw, param.pmrr, param.pmrg, param.pmrb, param.pmkw,
				param.pmkr, param.pmkg, param.pmkb, param.pmcb, param.pmar, param.pmao, param.pmay, param.pmag, param.pmac, param.pmab,
				param.pmam, param.pmhr, param.pmho, param.pmhy, param.pmhg, param.pmhc, param.pmhb, param.pmhm, param.pmsr, param.pmso,
				param.pmsy, param.pmsg, param.pmsc, param.pmsb, param.pmsm, param.pmlr, param.pmlo, param.pmly, param.pmlg, param.pmlc,
				param.pmlb, param.pmlm, param.pmcm, param.pmcd, param.pmla, param.pmlp, param.pmma, param.pmus, param.pmrp, param.pmen,
				param.pmdy, param.pmst, param.pmme, param.pmgm, param.pmll, param.pmtm, param.pmtl, param.pmdr, param.pmdg, param.pmdb };

			// The false argument truncates any existing file, so a field left null is absent
			// afterwards rather than kept from an earlier save.
			using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path, false))
			{
				// one "TAG value" line per field that is not null; the last three (curves) as hex
				for (int i = 0; i < tags.Length; i++)
				{
					// For i < tags.Length - 3 the bytes are decoded as ASCII, so a setting holding
					// the bytes of "12" is written as "PMPM 12". For the curves,
					// BitConverter.ToString gives uppercase hex pairs joined by dashes, such as
					// "0A-FF", which is the form the reader splits on '-'.
					if (vals[i] != null)
						writer.WriteLine("{0} {1}", tags[i], i < tags.Length - 3 ? Encoding.ASCII.GetString(vals[i]) : BitConverter.ToString(vals[i]));
				}
			}
			// There is no failure return: true is reported whenever writing finishes, and any IO
			// error surfaces as an exception instead.
			return true;
		}

		/// <summary>
		/// Reads a file in the layout SavePictureAdjustData_MK6 writes and copies each recognised
		/// tag's value into the matching field of param. Fields whose tags do not appear keep
		/// whatever param held on entry, and a tag seen twice leaves the later value. Lines with an
		/// unknown tag are skipped, as are blank lines, whose single empty token matches nothing.
		/// </summary>
		static public bool OpenPictureAdjustData_MK6(string path, ref st_parame param)
		{
			string[] arry;
			byte[] slVal;
			string buff;

			// A missing file is reported with a message box and false, leaving param untouched;
			// this is the only path that returns false.
			if (!System.IO.File.Exists(path))
			{
				MessageBox.Show("File Not Found!");
				return false;
			}

			using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.File.OpenRead(path)))
			{
			while ((buff = sr.ReadLine()) != null)
			{
				// Only arry[1], the text up to the next space, is kept as the value, so each value
				// in this format is a single word.
				arry = buff.Split(' ');
				if (arry[0] == "PMPM")
				{
					// Text values are stored as their ASCII bytes, the same encoding the writer
					// decoded with, so a single-word value round-trips unchanged.
					param.pmpm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAN")
				{
					param.pman = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMDI")
				{
					param.pmdi = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMPR")
				{
					param.pmpr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCL")
				{
					param.pmcl = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCC")
				{
					param.pmcc = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMGR")
				{
					param.pmgr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMGG")
				{
					param.pmgg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMGB")
				{
					param.pmgb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMOR")
				{
					param.pmor = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMOG")
				{
					param.pmog = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMOB")
				{
					param.pmob = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMGT")
				{
					param.pmgt = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMFW")
				{
					param.pmfw = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMFR")
				{
					param.pmfr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMFG")
				{
					param.pmfg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMFB")
				{
					param.pmfb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCN")
				{
					param.pmcn = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMBR")
				{
					param.pmbr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCO")
				{
					param.pmco = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMTI")
				{
					param.pmti = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMRN")
				{
					param.pmrn = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMMN")
				{
					param.pmmn = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMBN")
				{
					param.pmbn = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMGC")
				{
					param.pmgc = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMRW")
				{
					param.pmrw = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMRR")
				{
					param.pmrr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMRG")
				{
					param.pmrg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMRB")
				{
					param.pmrb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMKW")
				{
					param.pmkw = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMKR")
				{
					param.pmkr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMKG")
				{
					param.pmkg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMKB")
				{
					param.pmkb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCB")
				{
					param.pmcb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAR")
				{
					param.pmar = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAO")
				{
					param.pmao = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAY")
				{
					param.pmay = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAG")
				{
					param.pmag = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAC")
				{
					param.pmac = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAB")
				{
					param.pmab = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMAM")
				{
					param.pmam = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHR")
				{
					param.pmhr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHO")
				{
					param.pmho = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHY")
				{
					param.pmhy = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHG")
				{
					param.pmhg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHC")
				{
					param.pmhc = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHB")
				{
					param.pmhb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMHM")
				{
					param.pmhm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSR")
				{
					param.pmsr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSO")
				{
					param.pmso = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSY")
				{
					param.pmsy = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSG")
				{
					param.pmsg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSC")
				{
					param.pmsc = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSB")
				{
					param.pmsb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMSM")
				{
					param.pmsm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLR")
				{
					param.pmlr = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLO")
				{
					param.pmlo = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLY")
				{
					param.pmly = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLG")
				{
					param.pmlg = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLC")
				{
					param.pmlc = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLB")
				{
					param.pmlb = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLM")
				{
					param.pmlm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCM")
				{
					param.pmcm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMCD")
				{
					param.pmcd = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLA")
				{
					param.pmla = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLP")
				{
					param.pmlp = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMMA")
				{
					param.pmma = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMUS")
				{
					param.pmus = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMRP")
				{
					param.pmrp = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMEN")
				{
					param.pmen = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMDY")
				{
					param.pmdy = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMST")
				{
					param.pmst = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMME")
				{
					param.pmme = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMGM")
				{
					param.pmgm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMLL")
				{
					param.pmll = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMTM")
				{
					param.pmtm = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMTL")
				{
					param.pmtl = Encoding.ASCII.GetBytes(arry[1]);
				}
				else if (arry[0] == "PMDR")
				{
					// Curve lines are decoded into a fresh 512-byte array that replaces the field
					// whole rather than being written into the existing one.
					slVal = new byte[512];
					
					// The hex text is split on the dashes BitConverter.ToString put between bytes,
					// so "0A-FF" gives the tokens "0A" and "FF".
					arry = arry[1].Split('-');
					
					for (int i = 0; i < 512; i++)
					{
						// Each token is read as base 16, so "FF" becomes 255. Only the first 512
						// tokens are used, and nothing here catches the exception if a line
						// carries fewer tokens or a token is not hex.
						slVal[i] = Convert.ToByte(arry[i], 16);
					}
					param.pmdr = slVal;
				}

				else if (arry[0] == "PMDG")
				{
					// Decoded the same way as PMDR; only the target field differs.
					slVal = new byte[512];

					arry = arry[1].Split('-');

					for (int i = 0; i < 512; i++)
					{
						slVal[i] = Convert.ToByte(arry[i], 16);
					}
					param.pmdg = slVal;
				}

				else if (arry[0] == "PMDB")
				{
					// Decoded the same way as PMDR; only the target field differs.
					slVal = new byte[512];

					arry = arry[1].Split('-');

					for (int i = 0; i < 512; i++)
					{
						slVal[i] = Convert.ToByte(arry[i], 16);
					}
					param.pmdb = slVal;
				}
			}
			}
			
			// Reaching here means every line was processed, so true is returned even when no tag
			// matched and param was left unchanged.
			return true;
		}
        /// <summary>
        /// Reads a gamma file of one decimal number per line and replaces param.red, param.green
        /// and param.blue with the parsed tables, but only when the count of values is exactly
        /// right.
        /// </summary>
        static public bool OpenGammaData(string path, ref st_jgd_parame param)
        {
            string buff;
			// ret stays false unless the exact expected number of values is read, so a short or
			// long file returns false and leaves param unchanged.
			bool ret = false;

			// i counts successfully parsed values, not lines, and its value decides which channel
			// each number goes into.
			int i = 0;
			if (!System.IO.File.Exists(path))
			{
				MessageBox.Show("File Not Found!");
				return false;
			}

            // The tables are filled in locals and assigned to param only after the count check, so
            // a partial read never reaches the caller.
            ushort[] red = new ushort[MG0_DATA_NUM];
            ushort[] green = new ushort[MG0_DATA_NUM];
            ushort[] blue = new ushort[MG0_DATA_NUM];

            using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.File.OpenRead(path)))
            {
            while ((buff = sr.ReadLine()) != null)
			{
				// Lines that ushort.Parse rejects, such as blank lines, text, negatives or values
				// above 65535, are dropped by the empty catch without advancing i. They therefore
				// neither shift later values nor count toward the total.
				try
				{
					ushort val = ushort.Parse(buff);
					// Position selects the channel. Counts 0 to MG0_DATA_NUM - 1 go to red. The
					// value at count MG0_DATA_NUM lands in green[0], and green continues up to
					// count MG0_DATA_LENGTH - 1. The value at count MG0_DATA_LENGTH lands in
					// blue[0].
					if (i < MG0_DATA_NUM)
					{
                        red[i] = val;
					}
					else if (i < MG0_DATA_LENGTH)
					{
                        green[i - MG0_DATA_NUM] = val;
					}
					else if (i < MG0_DATA_LENGTH+MG0_DATA_NUM)
					{
                        blue[i - MG0_DATA_LENGTH] = val;
					}
					// i advances even past the last blue slot, where nothing is stored, so surplus
					// values push the count over the target and make the check below fail.
					i++;
				}
				catch
				{
				}
			}
			// Success requires exactly MG0_DATA_LENGTH + MG0_DATA_NUM parsed values.
			if (i == MG0_DATA_LENGTH + MG0_DATA_NUM)
			{
				ret = true;
                param.red = red;
                param.green = green;
                param.blue = blue;
			}
            }

			return ret;
		}
        /// <summary>
        /// Writes the red, green and blue tables in that order, MG0_DATA_NUM decimal values each
        /// and one per line, matching the order in which OpenGammaData fills them. The ref
        /// parameter is only read here.
        /// </summary>
        static public bool SaveGammaData(string path, ref st_jgd_parame param)
		{
			string buff;

            // false truncates any existing file rather than appending to it.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false))
            {
            // A null channel is skipped, so the file then holds fewer values than a full set. Each
            // non-null table needs at least MG0_DATA_NUM entries, or indexing throws.
            if (param.red != null)
            {
                for (int i = 0; i < MG0_DATA_NUM; i++)
                {
                    buff = string.Format("{0}", param.red[i]);
                    sw.WriteLine("{0}", buff);
                }
            }
            if (param.green != null)
            {
                for (int i = 0; i < MG0_DATA_NUM; i++)
                {
                    buff = string.Format("{0}", param.green[i]);
                    sw.WriteLine("{0}", buff);
                }
            }
            if (param.blue != null)
            {
                for (int i = 0; i < MG0_DATA_NUM; i++)
                {
                    buff = string.Format("{0}", param.blue[i]);
                    sw.WriteLine("{0}", buff);
                }
            }
            }

			// As with the picture adjust save, true is returned whenever writing completes, and
			// errors come out as exceptions.
			return true;
		}

	}
}
