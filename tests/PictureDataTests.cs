using System;
using System.IO;
using System.Text;
using AppCtrl;
using Xunit;
using T = AppCtrl.AppControl.EnvCmdType;

// Jobs 7 and 8 through AppControl against the projector stand-in.
public class PictureDataTests
{
    static byte[] B(string s) { return Encoding.ASCII.GetBytes(s); }
    static string S(byte[] b) { return Encoding.ASCII.GetString(b); }

    [Fact]
    public void PictureAdjustData_ReadSavedOpenedAndWrittenBack()
    {
        using (var s = new PjSession("B2A1"))
        {
            var c = s.Ctrl; string f = Path.GetTempFileName();
            c.getModelType();
            c.jpd_param.pmgt = B("04"); c.setJPD(T.GT);            // a custom gamma: its tables are read too
            c.jpd_param.pmpm = B("0C"); c.setJPD(T.PM); c.getPctAdjParam(0);
            c.setPMAdjustName(0, B("Cinema    "));
            s.Pj["PM DI"] = B("1"); s.Pj["PM LL"] = B("1"); s.Pj["PM LA"] = B("0A0B"); s.Pj["PM CM"] = B("2");
            // Fills all of jpd_param through the ref, including the 512-byte gamma tables.
            c.getJPD(ref c.jpd_param);
            Assert.Equal(512, c.jpd_param.pmdr.Length);
            Assert.Equal("0A0B", S(c.jpd_param.pmla)); Assert.Equal("2", S(c.jpd_param.pmcm));   // DI and LL held: LA and CM still read
            Assert.Equal("Cinema    ", S(c.jpd_param.pmux));
            // The saved file is the reference point; the next three writes change brightness, the
            // first red gamma byte and the name, so that the restore can be seen.
            Assert.True(c.savePictureData(f));
            c.jpd_param.pmbr = B("0012"); c.setJPD(T.BR);
            c.jpd_param.pmdr[0] = 7; c.setJPD_Gamma(T.DR);
            c.setPMAdjustName(0, B("Other     "));
            Assert.Equal("0012", S(s.Pj["PM BR"])); Assert.Equal(7, s.Pj["PM DR"][0]);

            Assert.True(c.openPictureData(f));
            // Writes back every item that checkSetEnable allows; gamma tables go through
            // setJPD_Gamma and are not checked with checkJPD.
            foreach (T t in Enum.GetValues(typeof(T)))
                if (c.checkSetEnable(t, true, true, true))
                {
                    if (t == T.DR || t == T.DG || t == T.DB) c.setJPD_Gamma(t);
                    else { c.setJPD(t); Assert.True(c.checkJPD(t), t.ToString()); }
                    Assert.Equal(AppControl.ProcessType.DO, c.process_type);
                }
            c.setJPD_AdjustName();
            // Brightness, the red gamma byte and the U1 name are back to the values saved in the
            // file.
            Assert.Equal("0000", S(s.Pj["PM BR"])); Assert.Equal(0, s.Pj["PM DR"][0]);
            Assert.Equal("Cinema    ", S(s.Pj["PM U1"]));
            File.Delete(f);
        }
    }

    [Fact]
    public void GammaData_SavedOpenedWrittenAndReadBack()
    {
        using (var s = new PjSession("B2A1"))
        {
            var c = s.Ctrl; string f = Path.GetTempFileName();
            ushort[][] v = new ushort[3][];
            // Channel ch, entry i holds ch*1000+i*70; for example, green's last entry is
            // 1000+770=1770.
            for (int ch = 0; ch < 3; ch++) { v[ch] = new ushort[12]; for (int i = 0; i < 12; i++) v[ch][i] = (ushort)(ch * 1000 + i * 70); }
            Assert.True(c.saveGammaData(f, ref v[0], ref v[1], ref v[2]));
            Assert.True(c.openGammaData(f));
            c.setToCompatible();
            for (ushort ch = 0; ch < 3; ch++)
            {
                c.setJGD(1, ch);
                Assert.Equal(AppControl.ProcessType.DO, c.process_type);
                ushort[] d; c.getManualGammaData(1, ch, out d);
                Assert.Equal(v[ch], d);
            }
            File.Delete(f);
        }
    }

    /// <summary>
    /// Each entry is i*k+0x1201, so no entry is zero and ramps with different k differ;
    /// 4912*7+0x1201 still fits in a ushort.
    /// </summary>
    static ushort[] Ramp(int n, int k) { var a = new ushort[n]; for (int i = 0; i < n; i++) a[i] = (ushort)(i * k + 0x1201); return a; }

    [Fact]
    public void CalibrationData_ReadBackedUpSavedOpenedAndImported()
    {
        using (var s = new PjSession("B2A1"))
        {
            var c = s.Ctrl; string f = Path.GetTempFileName();
            byte[] h = new byte[128]; h[29] = 1;
            c.getModelType();
            // Nine M2 values go to bank 2; reading back with true fills dataM2_backup, which must
            // then equal dataM2.
            Ramp(9, 3).CopyTo(c.dataM2, 0); c.writeMatrixToSAX(2, false);
            c.readMatrixFromSAX(2, true);
            Assert.Equal(c.dataM2, c.dataM2_backup);
            Ramp(4096, 5).CopyTo(c.p1Green, 0);
            c.setToCompatible(); for (int b = 0; b < 32; b++) c.writeEachLutToSAX(2, false, 1, b);
            Array.Clear(c.p1Green, 0, 4096); c.readLutFromSAX(2, true);
            Assert.Equal(Ramp(4096, 5), c.p1Green_backup);
            Ramp(4913, 7).CopyTo(c.l2proBlue, 0);                    // l2pro goes as 4-byte words, 64 entries a block
            // 40 blocks of 64 entries cover 2560 of the 4913 values, so only that prefix is
            // compared.
            c.setToCompatible(); for (int b = 0; b < 40; b++) c.writeEachLutToSAX(0, false, 2, b);
            Array.Clear(c.l2proBlue, 0, 4913); c.readLutFromSAX(0, false);
            Assert.Equal(new ArraySegment<ushort>(Ramp(4913, 7), 0, 2560), new ArraySegment<ushort>(c.l2proBlue, 0, 2560));
            c.setToCompatible(); Assert.True(c.importEachP1ToSPIROM(1, 3, true, 1));

            c.backUpM2ToFile(0);
            ushort[] unit = { 4096, 0, 0, 0, 4096, 0, 0, 0, 4096 };
            // backUpM2ToFile(0) leaves a diagonal of 4096 with zeros elsewhere in the first nine
            // init values.
            Assert.Equal(unit, new ArraySegment<ushort>(c.dataM2_init, 0, 9));
            Assert.True(c.saveInitCalibData(f, new byte[128]));
            // Cleared first, so only openInitCalibData can put the diagonal back before it is
            // imported.
            Array.Clear(c.dataM2_init, 0, 9);
            Assert.True(c.openInitCalibData(f, ref h));
            c.importEachM2ToSPIROM(true, 1);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            // Nine 16-bit values are 18 bytes, so only that prefix of the 2CA0 key is compared.
            Assert.Equal(s.Pj["SE1 3330"], new ArraySegment<byte>(s.Pj["SE1 2CA0"], 0, 18));

            // The header bank numbers are set to 1 and turned back into the 128 bytes of h before
            // saving.
            c.h_calibData.m2_bank[0] = 1; c.h_calibData.p1_bank[0] = 1; c.changeHeaderToBytes(c.h_calibData, ref h);
            Ramp(4096, 5).CopyTo(c.p1Green, 0);                    // the initial data opened the bypass P1
            Assert.True(c.saveCalibData(f, h));
            Array.Clear(c.p1Green, 0, 4096); Array.Clear(c.dataM2, 0, 9);
            Assert.True(c.openCalibData(f, ref h));
            Assert.Equal(Ramp(4096, 5), c.p1Green); Assert.Equal(c.dataM2_backup, c.dataM2);

            Ramp(4913, 7).CopyTo(c.l2proBlue, 0);
            Assert.True(c.saveColorProfile(f, h)); Array.Clear(c.l2proBlue, 0, 4913);
            Assert.True(c.openColorProfile(f, ref h));
            Assert.Equal(Ramp(4913, 7), c.l2proBlue);

            // gammaCalibType 0 before initCalib gives 20 gamma values and 4 colour values per
            // channel in the log, as the arrays below assume.
            c.gammaCalibType = 0; c.initCalib(); c.measureVal_GG[3] = 1.5; c.measureVal_CZ[0] = 0.25;
            c.changeHeaderToBytes(c.h_calibLog, ref h);
            Assert.True(c.saveCalibLog(f, h));
            double[][] v = new double[6][]; for (int i = 0; i < 6; i++) v[i] = new double[i < 3 ? 20 : 4];
            // Read with FileIO directly to check the layout: GG is the second gamma array, and
            // CZ's first value is the first entry of the last colour array.
            Assert.True(FileIO_Library.FileIO.OpenCalibLog(f, ref h, ref v[0], ref v[1], ref v[2], ref v[3], ref v[4], ref v[5]));
            Assert.Equal(c.measureVal_GG, v[1]); Assert.Equal(0.25, v[5][0]);
            File.Delete(f);
        }
    }

    // Unlike the screens, a refused read is left out and the rest goes on; a refused write is given up.
    [Fact]
    public void RefusedItemIsLeftOut_RefusedRomWriteGivesUp_DroppedLinkEndsInReBoot()
    {
        using (var s = new PjSession("B2A1"))
        {
            var c = s.Ctrl; string f = Path.GetTempFileName();
            c.getModelType();
            s.Pj["PM BR"] = null; s.Pj["PM OG"] = null; s.Pj["PM OB"] = null;   // items this projector does not hold
            c.getJPD(ref c.jpd_param);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            // The refused BR item is left null, while other items such as CN are still read.
            Assert.Null(c.jpd_param.pmbr); Assert.NotNull(c.jpd_param.pmcn);
            c.savePictureData(f); c.openPictureData(f); File.Delete(f);
            // A null item survives the save and the open, and it disables that item's set.
            Assert.Null(c.jpd_param.pmbr); Assert.False(c.checkSetEnable(T.BR, true, true, true));
            Assert.True(c.checkSetEnable(T.OR, true, true, true));                 // OG and OB go by their own data, not OR's
            Assert.False(c.checkSetEnable(T.OG, true, true, true)); Assert.False(c.checkSetEnable(T.OB, true, true, true));

            // With the SE1 entry nulled, the ROM import is refused: it returns false and
            // process_type drops to TOP.
            s.Pj["SE1 ????"] = null;
            c.setToCompatible();
            Assert.False(c.importEachP1ToSPIROM(0, 0, true, 1));
            Assert.Equal(AppControl.ProcessType.TOP, c.process_type);

            c.setToCEDIA(); s.Pj.Stop();
            c.getJPD(ref c.jpd_param);
            Assert.Equal(AppControl.ProcessType.RE_BOOT, c.process_type);
        }
    }
}
