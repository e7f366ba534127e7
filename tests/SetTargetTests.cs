/*
 * Opens the picture settings screen against the test projector and calls its private event
 * handlers by reflection. It then checks both the labels shown and the values the projector ends
 * up holding. Each handler starts a worker thread that calls back into the screen, so Run keeps
 * the message loop going until that thread ends. The firmware version set in Open decides how the
 * slider behaves.
 */
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AppCtrl;
using Icon_Library;
using Xunit;

// The picture settings screen (setTarget) as SetItem opens it, against the projector stand-in.
public class SetTargetTests
{
    const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Reads a private instance field by name, and the cast throws if the field holds another type.
    /// </summary>
    static T F<T>(setTarget f, string name) { return (T)typeof(setTarget).GetField(name, Own).GetValue(f); }
    static string Held(PjSession s, string key) { return Encoding.ASCII.GetString(s.Pj[key]); }
    static string Row(setTarget f, int i) { return F<Menu_text>(f, "osdItem" + i).WindowText; }

    //--- runs a handler (null: none), then pumps the Invokes of the worker thread until it ends
    static void Run(setTarget f, string handler, string thread)
    {
        if (handler != null) typeof(setTarget).GetMethod(handler, Own).Invoke(f, new object[] { null, null });
        // Without DoEvents, the worker's Invoke calls would wait on a UI thread that never pumps.
        // The last DoEvents runs anything posted just before the thread ended.
        for (Thread t = F<Thread>(f, thread); t != null && t.IsAlive; Thread.Sleep(10)) Application.DoEvents();
        Application.DoEvents();
    }

    static setTarget Open(PjSession s, string version)
    {
        s.Pj["SS V0"] = Encoding.ASCII.GetBytes(version);
        s.Pj["PM AF"] = Encoding.ASCII.GetBytes("01");        // colour profile Film1: no warning
        s.Pj["PM PR"] = Encoding.ASCII.GetBytes("01");
        s.Ctrl.getModelType(); s.Ctrl.getVersion();            // as the top menu identifies it
        setTarget f = new setTarget();
        // Reading Handle creates the window, which the worker threads' Invoke calls need.
        Assert.NotEqual(System.IntPtr.Zero, f.Handle);
        Run(f, "setTarget_Load", "initOSDThread");
        Assert.Equal(new[] { "Film", "Film1", "Off", "Low" }, new[] { Row(f, 1), Row(f, 2), Row(f, 5), Row(f, 6) });   // NX9's labels
        return f;
    }

    [Fact]
    public void PickFromList_IsWrittenAndShown()
    {
        using (PjSession s = new PjSession("B2A1"))
        using (setTarget f = Open(s, "3.20"))
        {
            Assert.True(s.Ctrl.OkVersionKai);
            Assert.Equal("Individual", Row(f, 9));
            Run(f, "osdItem9_textBase_DClk", "osdThread");
            ListBox list = F<ListBox>(f, "menuList");
            Assert.Equal(2, list.Items.Count);
            list.SelectedIndex = list.Items.IndexOf("Reflect to All");
            Run(f, null, "osdThread");                             // the pick starts the write
            Assert.Equal("1", Held(s, "CTM"));
            Assert.Equal("Reflect to All", Row(f, 9));
            Assert.Equal(0, Slide(f, -9));                      // from 3.20 on the slider goes back
            Assert.Equal("0000", Held(s, "PM LA"));
        }
    }

    static int Slide(setTarget f, int to)
    {
        Menu_slider slider = F<Menu_slider>(f, "osdItem8");
        // Sets the value directly and then fires the mouse-up handler, which is what writes it.
        // The returned value is what the screen left after reading it back.
        slider.sliderNum = to;
        Run(f, "osdItem8_slider_Up", "osdThread");
        return slider.sliderNum;
    }

    [Fact]
    public void Slider_IsWrittenAndReadBackBelowKai()
    {
        using (PjSession s = new PjSession("B2A1"))
        using (setTarget f = Open(s, "3.10"))
        {
            Assert.Equal(-9, Slide(f, -9));
            // FFF7 is -9 as a 16-bit two's complement hex value: 65536 - 9 = 65527 = 0xFFF7.
            Assert.Equal("FFF7", Held(s, "PM LA"));
            s.Pj["PM PM"] = Encoding.ASCII.GetBytes("12");     // Photo offers Standard and AdobeRGB
            Run(f, "setTarget_Load", "initOSDThread");
            Run(f, "osdItem2_textBase_DClk", "osdThread");
            ListBox list = F<ListBox>(f, "menuList");
            list.SelectedIndex = list.Items.IndexOf("AdobeRGB");
            Run(f, null, "osdThread");
            Assert.Equal("0A", Held(s, "PM PR"));
            // The slide runs with no connection, and the test only requires that Back stays
            // enabled afterwards.
            s.Ctrl.shutDownNetwork(); s.Pj.Stop();              // projector gone: the screen can still be left
            Slide(f, -5);
            Assert.True(F<Switch>(f, "Back").Enabled);
        }
    }
}
