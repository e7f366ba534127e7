using System;
using System.Text;
using AppCtrl;
using Xunit;
using Xunit.Abstractions;

public class ScratchFeat
{
    ITestOutputHelper o; public ScratchFeat(ITestOutputHelper o) { this.o = o; }
    string S(byte[] b) { return b == null ? "null" : "'" + Encoding.ASCII.GetString(b) + "'"; }
    void R(AppControl c, string what) { o.WriteLine(what + " err=" + c.error_code + " pt=" + c.process_type); }

    [Fact]
    public void All()
    {
        using (var s = new PjSession("B2A1"))
        {
            var c = s.Ctrl; int v; UInt16 u; byte[] b; string str;
            c.getModelType(); R(c, "model " + c.PJ_Type);
            try { c.setDynamicCtrlStatus(2); R(c, "setDC"); c.getDynamicCtrlStatus(out v); R(c, "getDC " + v); } catch (Exception e) { o.WriteLine("DC " + e); }
            try { c.setHDR10PictureMode(3); R(c, "setHD"); c.getHDR10PictureMode(out v); R(c, "getHD " + v); } catch (Exception e) { o.WriteLine("HD " + e); }
            try { c.setHLGPictureMode(4); R(c, "setHL"); c.getHLGPictureMode(out v); R(c, "getHL " + v); } catch (Exception e) { o.WriteLine("HL " + e); }
            try { c.getHDRInfo(out v); R(c, "HDRInfo " + v); c.getMaxCll(out v); R(c, "cll " + v); c.getMaxFall(out v); R(c, "fall " + v); } catch (Exception e) { o.WriteLine("HDRI " + e); }
            try { c.setLowLatencyStatus(1); R(c, "setLL"); c.getLowLatencyStatus(); R(c, "getLL " + S(c.adjParam.lowLatency)); } catch (Exception e) { o.WriteLine("LL " + e); }
            try { c.setCMDStatus(1); R(c, "setCMD"); c.getCMDStatus(out v); R(c, "getCMD " + v); } catch (Exception e) { o.WriteLine("CMD " + e); }
            try { c.setBackColor(1); R(c, "setBC"); c.getBackColor(out v); R(c, "getBC " + v); } catch (Exception e) { o.WriteLine("BC " + e); }
            try { c.setAutoTrans(1, 0); R(c, "setAT10"); c.getAutoTrans_Cpro(out v); R(c, "Cpro " + v); c.setAutoTrans(1, 1); R(c, "setAT11"); c.getAutoTrans_Ctype(out v); R(c, "Ctype " + v); c.NotAutoTrans(); R(c, "Not"); c.BackAutoTrans(); R(c, "Back"); } catch (Exception e) { o.WriteLine("AT " + e); }
            try { c.setForceAllLDCurrent(100); R(c, "setLD"); c.getForceAllLDCurrent(out v); R(c, "getLD " + v); R(c, "step " + c.changeLDCurrentStep(1)); } catch (Exception e) { o.WriteLine("LD " + e); }
            try { c.setTestpatternOff(); R(c, "tpoff"); c.getTestpatternOff(); R(c, "gettpoff " + c.Testpattern_Off); } catch (Exception e) { o.WriteLine("TP " + e); }
            try { c.getEcoMode(); R(c, "eco " + c.Ecomode); c.getEnableInput(); R(c, "en " + c.EnableInput); c.getInputType(); R(c, "input " + c.source_type); } catch (Exception e) { o.WriteLine("IN " + e); }
            try { c.getLensApertureStatus(); R(c, "lens " + S(c.adjParam.dynamicIris)); } catch (Exception e) { o.WriteLine("LA " + e); }
            try { c.setCMSRegister(0x1234, 0xABCD); R(c, "setCMS"); c.getCMSRegister(0x1234, out u); R(c, "getCMS " + u.ToString("X")); } catch (Exception e) { o.WriteLine("CMS " + e); }
            try { c.setProfileName(2, Encoding.ASCII.GetBytes("MyProf")); R(c, "setPN"); c.getProfileName(2, out str); R(c, "getPN '" + str + "'"); } catch (Exception e) { o.WriteLine("PN " + e); }
            try { c.setPMAdjustName(1, Encoding.ASCII.GetBytes("Adj1")); R(c, "setAN"); c.getPMAdjustName(1, out b); R(c, "getAN " + S(b)); } catch (Exception e) { o.WriteLine("AN " + e); }
            try { int r, g, bl; c.getColorSensorStatus(0, out r, out g, out bl); R(c, "sensor " + r + " " + g + " " + bl); } catch (Exception e) { o.WriteLine("CS " + e); }
            try { c.setWhiteBalanceInitialValue(1, 2, 0, 300); R(c, "WB"); } catch (Exception e) { o.WriteLine("WB " + e); }
            try { c.PJ_Type = AppControl.ProjectorType.ZEUS_Z1; c.setM2data_ZEUS(1, new byte[] { 1, 2, 3, 4 }); R(c, "setM2"); c.getM2data_ZEUS(1, out b); R(c, "getM2 " + (b == null ? "null" : BitConverter.ToString(b, 0, Math.Min(16, b.Length)) + " len " + b.Length)); o.WriteLine("bank " + c.getM2BankNo_ZEUS()); c.backupM2BankZeus(); R(c, "bkM2"); c.resetM2BankZeus(); R(c, "rsM2"); } catch (Exception e) { o.WriteLine("M2 " + e); }
        }
    }
}
