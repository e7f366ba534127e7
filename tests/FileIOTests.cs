/*
 * Round-trips each FileIO format through files in a temp folder made for each test instance.
 * Arrays of random data are saved, read into fresh arrays of the same length, and compared with
 * the originals. The Random has a fixed seed, so every run uses the same data. Beyond plain round
 * trips, the tests check the interlace flag and the bypass LUT of calibration data, the picture
 * adjust tags that each MK5 and MK6 writer drops, and the refusal of a gamma file whose value
 * count is wrong.
 */
using System;
using System.IO;
using System.Linq;
using FileIO_Library;
using Xunit;

// Each FileIO format saved and opened again through a temp folder. Every path opened exists,
// so FileIO's "File Not Found!" MessageBox is never reached.
public class FileIOTests : IDisposable
{
    /// <summary>
    /// Created when xUnit builds the instance, so each test has its own folder; Dispose deletes it
    /// with all its contents.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    readonly Random rnd = new Random(7);
    public void Dispose() { Directory.Delete(dir, true); }

    byte[] Bytes(int n) { var a = new byte[n]; rnd.NextBytes(a); return a; }
    ushort[] U16(int n) { return Enumerable.Range(0, n).Select(i => (ushort)rnd.Next(65536)).ToArray(); }
    double[] Dbl(int n) { return Enumerable.Range(0, n).Select(i => rnd.NextDouble()).ToArray(); }

    [Fact]
    public void ColorProfile_RoundTrip()
    {
        string p = Path.Combine(dir, "prof.bin");
        // A 128-byte header, then three arrays of 4913 values and three of 4096 values.
        var h = Bytes(128); var a = new[] { U16(4913), U16(4913), U16(4913), U16(4096), U16(4096), U16(4096) };
        Assert.True(FileIO.SaveColorProfileData(p, h, a[0], a[1], a[2], a[3], a[4], a[5]));
        // The receiving arrays are sized like their sources and passed by ref.
        var h2 = new byte[128]; var b = a.Select(x => new ushort[x.Length]).ToArray();
        Assert.True(FileIO.OpenColorProfileData(p, ref h2, ref b[0], ref b[1], ref b[2], ref b[3], ref b[4], ref b[5]));
        Assert.Equal(h, h2);
        for (int i = 0; i < 6; i++) Assert.Equal(a[i], b[i]);
    }

    [Fact]
    public void CalibLog_RoundTrip()
    {
        string p = Path.Combine(dir, "log.bin");
        var h = new byte[128]; h[30] = 0;           // gamma step 0: 20 values per gamma block
        // 20 values per gamma channel, matching step 0, and 4 values per colour block.
        var g = new[] { Dbl(20), Dbl(20), Dbl(20) }; var c = new[] { Dbl(4), Dbl(4), Dbl(4) };
        Assert.True(FileIO.SaveCaribLog(p, h, g[0], g[1], g[2], c[0], c[1], c[2]));
        var h2 = new byte[128]; var g2 = g.Select(x => new double[20]).ToArray(); var c2 = c.Select(x => new double[4]).ToArray();
        Assert.True(FileIO.OpenCalibLog(p, ref h2, ref g2[0], ref g2[1], ref g2[2], ref c2[0], ref c2[1], ref c2[2]));
        Assert.Equal(h, h2);
        for (int i = 0; i < 3; i++) { Assert.Equal(g[i], g2[i]); Assert.Equal(c[i], c2[i]); }
    }

    // M2 bank 0 is progressive (576-byte MG0), 128 interlace (72); P1 bank 0 writes the bypass LUT.
    [Theory]
    [InlineData(0, 1, 288, false)]
    [InlineData(128, 0, 36, true)]
    public void CalibData_RoundTrip_And_Type(byte m2Bank, byte p1Bank, int mg0, bool interlace)
    {
        string p = Path.Combine(dir, "cal.bin");
        // Header bytes 28 and 29 carry the M2 and P1 bank numbers; the two rows choose progressive
        // against interlace, and the real P1 against the bypass LUT.
        var h = Bytes(128); h[28] = m2Bank; h[29] = p1Bank;
        // The fourth array's length follows the M2 bank: 288 16-bit values for bank 0 and 36 for
        // bank 128.
        var a = new[] { U16(4096), U16(4096), U16(4096), U16(mg0) };
        Assert.True(FileIO.SaveCaribData(p, h, a[0], a[1], a[2], a[3]));
        bool type;
        Assert.True(FileIO.checkCaribData(p, out type));
        Assert.Equal(interlace, type);
        var h2 = new byte[128]; var b = a.Select(x => new ushort[x.Length]).ToArray();
        Assert.True(FileIO.OpenCaribData(p, ref h2, ref b[0], ref b[1], ref b[2], ref b[3]));
        Assert.Equal(h, h2);
        Assert.Equal(a[3], b[3]);
        // When the P1 bank is not 0, the three LUTs come back exactly as saved; MG0 is compared in
        // both rows.
        if (p1Bank != 0) { for (int i = 0; i < 3; i++) Assert.Equal(a[i], b[i]); return; }
        // bypass: one LUT in all three channels, 0 to full scale, not the caller's data
        Assert.Equal(b[0], b[1]); Assert.Equal(b[0], b[2]); Assert.NotEqual(a[0], b[0]);
        Assert.Equal(0, b[0][0]); Assert.Equal(65535, b[0][4095]);
    }

    // Each writer carries exactly the tags its reader knows: MK5 has no AN/DI/MA/US, MK6 no GF.
    [Theory]
    [InlineData(false, "pman pmdi pmma pmus pmux")]
    [InlineData(true, "pmgf pmux")]
    public void PictureAdjust_RoundTrip(bool mk6, string absent)
    {
        string p = Path.Combine(dir, "pic.txt");
        var fields = typeof(FileIO.st_parame).GetFields();
        // Held as object so that reflection's SetValue changes this one instance, even if
        // st_parame is a value type.
        object src = new FileIO.st_parame();
        for (int i = 0; i < fields.Length; i++)
            fields[i].SetValue(src, fields[i].Name.StartsWith("pmd") && "rgb".Contains(fields[i].Name[3]) ? Bytes(512)
                : System.Text.Encoding.ASCII.GetBytes((i * 37 - 1000).ToString()));
        var got = new FileIO.st_parame();
        if (mk6) { Assert.True(FileIO.SavePictureAdjustData_MK6(p, (FileIO.st_parame)src)); Assert.True(FileIO.OpenPictureAdjustData_MK6(p, ref got)); }
        else { Assert.True(FileIO.SavePictureAdjustData_MK5(p, (FileIO.st_parame)src)); Assert.True(FileIO.OpenPictureAdjustData_MK5(p, ref got)); }
        // Fields the format lacks must come back null; all other fields must equal their source
        // arrays by content.
        foreach (var f in fields)
            Assert.Equal(absent.Contains(f.Name) ? null : f.GetValue(src), f.GetValue(got));
    }

    [Fact]
    public void GammaData_RoundTrip_And_WrongCountRefused()
    {
        string p = Path.Combine(dir, "gamma.txt");
        // 12 values per channel, so a complete file holds 36 values.
        var s = new FileIO.st_jgd_parame { red = U16(12), green = U16(12), blue = U16(12) };
        Assert.True(FileIO.SaveGammaData(p, ref s));
        var g = new FileIO.st_jgd_parame();
        Assert.True(FileIO.OpenGammaData(p, ref g));
        Assert.Equal(s.red, g.red); Assert.Equal(s.green, g.green); Assert.Equal(s.blue, g.blue);
        // without blue the file holds 24 values, not 36: refused, the caller's tables kept
        s.blue = null;
        FileIO.SaveGammaData(p, ref s);
        var k = new FileIO.st_jgd_parame();
        // k is new, so a refused open has to leave red null.
        Assert.False(FileIO.OpenGammaData(p, ref k));
        Assert.Null(k.red);
    }
}
