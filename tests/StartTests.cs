/*
 * Checks AppControl's start-up: the settings its constructor reads, switching the resource
 * language, saving and reloading AppSetting.xml, and model and version identification for known
 * and unknown model codes.
 */
using System.IO;
using AppCtrl;
using Xunit;

// The start: settings and language, saving the settings, and identifying the projector.
public class StartTests
{
    [Fact]
    public void ReadsSettingsAndSwitchesLanguage()
    {
        AppControl c = new AppControl();
        Assert.Equal("127.0.0.1", c.IP_adrs);
        Assert.True(c.TRIALNUM > 0 && c.TIMEOUT > 0);
        string en = c.rm.GetString("str_title_topMenu");
        c.languageType = 1;
        c.setLanguage();
        string ja = c.rm.GetString("str_title_topMenu");
        Assert.False(string.IsNullOrEmpty(en) || string.IsNullOrEmpty(ja));
        Assert.NotEqual(en, ja);
    }

    [Fact]
    public void SaveThenOpenGivesBackWhatWasChanged()
    {
        // The save overwrites the settings file beside the test binaries, so its text is kept and
        // written back in finally, even when an assertion fails.
        string path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "AppSetting.xml");
        string original = File.ReadAllText(path);
        try
        {
            AppControl c = new AppControl();
            c.portNum = 50999; c.TRIALNUM = 7; c.env_dark = 4.5; c.serial_number = new[] { "A1", "B2" };
            c.saveInitParameter();
            // Clearing the fields first shows that the asserted values come from the file and not
            // from the object.
            c.portNum = 0; c.TRIALNUM = 0; c.env_dark = 0; c.serial_number = null;
            c.openInitParameter();
            Assert.Equal(50999, c.portNum);
            Assert.Equal(7, c.TRIALNUM);
            Assert.Equal(4.5, c.env_dark);
            Assert.Equal(new[] { "A1", "B2" }, c.serial_number);
        }
        finally { File.WriteAllText(path, original); }
    }

    [Theory]
    [InlineData("B2A1", AppControl.ProjectorType.NX9, true)]
    [InlineData("B2A2", AppControl.ProjectorType.NX7, true)]
    [InlineData("B2A3", AppControl.ProjectorType.NX5, true)]
    [InlineData("XHK1", AppControl.ProjectorType.OTHER, false)]
    public void ConnectIdentifiesTheModel(string code, AppControl.ProjectorType type, bool known)
    {
        // An unknown code still leaves process_type at DO. It gives OTHER, a false OkModelType,
        // and at least one of OkVersion and OkVersionKai false.
        using (PjSession s = new PjSession(code))
        {
            s.Ctrl.getModelType();
            Assert.Equal(AppControl.ProcessType.DO, s.Ctrl.process_type);
            Assert.Equal(type, s.Ctrl.PJ_Type);
            Assert.Equal(known, s.Ctrl.OkModelType);
            s.Ctrl.getVersion();
            Assert.Equal(AppControl.ProcessType.DO, s.Ctrl.process_type);
            Assert.Equal(known, s.Ctrl.OkVersion && s.Ctrl.OkVersionKai);
        }
    }
}
