using System.Text;
using AppCtrl;
using Xunit;

// The projector feature calls (job 9) through AppControl against the projector stand-in.
public class FeatureCallTests
{
    static string Held(PjSession s, string key) { return Encoding.ASCII.GetString(s.Pj[key]); }

    [Theory]
    [InlineData("DC", 2, "PM DC", "2")]
    [InlineData("HD", 3, "IS HD", "3")]
    [InlineData("HL", 4, "IS HL", "4")]
    [InlineData("LL", 1, "PM LL", "1")]
    [InlineData("CMD", 1, "PM CM", "1")]
    [InlineData("BC", 1, "DS BC", "1")]
    [InlineData("LD", 146, "ZAL", "0092")]
    [InlineData("CMS", 0xABCD, "C01 1234", "ABCD")]
    public void Set_IsHeldAndReadBack(string call, int v, string key, string held)
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; int got = -1; ushort u;
            switch (call)
            {
                case "DC": c.setDynamicCtrlStatus(v); c.getDynamicCtrlStatus(out got); break;
                case "HD": c.setHDR10PictureMode(v); c.getHDR10PictureMode(out got); break;
                case "HL": c.setHLGPictureMode(v); c.getHLGPictureMode(out got); break;
                // The low-latency getter has no out value; it leaves an ASCII digit in
                // adjParam.lowLatency, which is parsed here.
                case "LL": c.setLowLatencyStatus(v); c.getLowLatencyStatus(); got = int.Parse(Encoding.ASCII.GetString(c.adjParam.lowLatency)); break;
                case "CMD": c.setCMDStatus(v); c.getCMDStatus(out got); break;
                case "BC": c.setBackColor(v); c.getBackColor(out got); break;
                case "LD": c.setForceAllLDCurrent(v); c.getForceAllLDCurrent(out got); break;
                case "CMS": c.setCMSRegister(0x1234, (ushort)v); c.getCMSRegister(0x1234, out u); got = u; break;
            }
            Assert.Equal(held, Held(s, key));
            Assert.Equal(v, got);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            Assert.Equal("0", Held(s, "MODE"));
        }
    }

    [Fact]
    public void StatusReads_GiveWhatTheProjectorHolds()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; int cll, fall, r, g, b;
            c.getMaxCll(out cll); c.getMaxFall(out fall);
            Assert.Equal(new[] { 1000, 400 }, new[] { cll, fall });
            c.getColorSensorStatus(0, out r, out g, out b);
            Assert.Equal(new[] { 300, 200, 100 }, new[] { r, g, b });
            // The value 300 is held as the hex text 012C under "ZWI 12".
            c.setWhiteBalanceInitialValue(1, 2, 0, 300);
            Assert.Equal("012C", Held(s, "ZWI 12"));
            c.setTestpatternOff(); c.getTestpatternOff(); c.getEnableInput(); c.getEcoMode();
            Assert.True(c.Testpattern_Off && c.EnableInput && !c.Ecomode);
            c.getInputType(); c.getModelType(); c.getLensApertureStatus();      // NX9: its lens aperture is read
            Assert.Equal(AppControl.SourceType._2D60Hz, c.source_type);
            Assert.Equal("00", Encoding.ASCII.GetString(c.adjParam.dynamicIris));
        }
    }

    [Fact]
    public void Names_AreWrittenAndReadBack_InCediaModeAfter()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; string prof; byte[] adj;
            c.setProfileName(2, Encoding.ASCII.GetBytes("MyProf"));
            c.getProfileName(2, out prof);
            Assert.Equal("MyProf", prof);
            Assert.Equal(AppControl.ProcessType.DO, c.process_type);
            Assert.Equal("0", Held(s, "MODE"));
            c.setPMAdjustName(1, Encoding.ASCII.GetBytes("Adjusted01"));
            c.getPMAdjustName(1, out adj);
            // Adjust name index 1 is held under PM U2; index 0 goes to PM U1, as the picture data
            // tests show.
            Assert.Equal("Adjusted01", Held(s, "PM U2"));
            Assert.Equal("Adjusted01", Encoding.ASCII.GetString(adj));
        }
    }

    [Fact]
    public void AutoTrans_TakenOffAndBack()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl;
            s.Pj["PM AF"] = Encoding.ASCII.GetBytes("00");      // auto transition turns the profile Off
            // Sets auto transition to 2 and 0A, and the HDR10 mode to 3; BackAutoTrans must later
            // bring these back.
            c.setAutoTrans(2, 1); c.setAutoTrans(0x0A, 2); c.setHDR10PictureMode(3);
            c.getModelType(); c.getVersion();                      // 3.20: takes auto transition off
            Assert.Equal("0 00", Held(s, "PM CT") + " " + Held(s, "PM PR"));
            c.BackAutoTrans();
            Assert.Equal("2 0A", Held(s, "PM CT") + " " + Held(s, "PM PR"));
            // With OkVersionKai cleared, NotAutoTrans takes the other path: IS HD is set to 0
            // instead of the auto transition keys, and BackAutoTrans restores 3.
            c.OkVersionKai = false; c.NotAutoTrans();
            Assert.Equal("0", Held(s, "IS HD"));
            c.BackAutoTrans();
            Assert.Equal("3", Held(s, "IS HD"));
        }
    }

    [Fact]
    public void LDCurrent_StepAndConversions()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; int dec; double v;
            // Step 1 puts 0092 (146) in the LD current key; step 5 is answered with
            // ErrorCode.NULL.
            Assert.Equal(AppControl.ErrorCode.SUCCESS, c.changeLDCurrentStep(1, false));
            Assert.Equal("0092", Held(s, "ZAL"));                // 2.0 A
            Assert.Equal(AppControl.ErrorCode.NULL, c.changeLDCurrentStep(5));
            // Worked values: 2.5 A gives 182 (hex B6), 3.5 A gives 204, and a negative current
            // gives 0; 182 converts back to 2.5 A, and to 100 on the OSD scale.
            c.convertLDCurrentValue(2.5, out dec); Assert.Equal(182, dec);
            c.convertLDCurrentValue(3.5, out dec); Assert.Equal(204, dec);
            c.convertLDCurrentValue(-1, out dec); Assert.Equal(0, dec);
            c.convertLDCurrentDecValue(182, out v); Assert.Equal(2.5, v);
            c.convertLDCurrentDecOsd(182, out v); Assert.Equal(100, v);
        }
    }

    [Fact]
    public void M2Banks_Zeus_BackedUpAndRestored()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; byte[] got, data = new byte[256];
            for (int i = 0; i < 256; i++) data[i] = (byte)i;
            c.PJ_Type = AppControl.ProjectorType.ZEUS_Z1;
            c.adjParam.lensAperture = c.adjParam.cineFilter = Encoding.ASCII.GetBytes("00");   // as the picture settings read leaves them
            // Bank 5 must round-trip all 256 bytes of the 0 to 255 ramp.
            c.setM2data_ZEUS(5, data);
            c.getM2data_ZEUS(5, out got);
            Assert.Equal(data, got);
            // The backup is taken while bank 5 holds the ramp, so the zeros written next are
            // undone by resetM2BankZeus.
            c.backupM2BankZeus();
            c.setM2data_ZEUS(5, new byte[256]);
            c.resetM2BankZeus();
            Assert.Equal(data, s.Pj["SE1 2CA4"]);                  // the 1.5 A bank: 5
            Assert.Equal(13, c.getM2BankNo_ZEUS());                // the last one restored: 0.9 A
        }
    }

    [Fact]
    public void ErrorCodeRestoresCedia_DroppedLinkEndsInReBoot()
    {
        using (var s = new PjSession())
        {
            var c = s.Ctrl; int r, g, b; ushort u;
            c.getColorSensorStatus(1, out r, out g, out b);      // a target the projector does not know
            Assert.Equal(new[] { 0, 0, 0 }, new[] { r, g, b });
            // Even a refused request leaves MODE at "0".
            Assert.Equal("0", Held(s, "MODE"));
            s.Pj.Stop();
            c.getCMSRegister(0x1234, out u);
            Assert.Equal(AppControl.ProcessType.RE_BOOT, c.process_type);
        }
    }
}
