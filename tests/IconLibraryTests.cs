/*
 * Tests the Icon_Library controls without ever showing them. Their protected On... handlers are
 * called through reflection to stand in for user input. Controls are drawn with DrawToBitmap so
 * that their pixels can be read. The slider tests find the knob by its orange pixels on the middle
 * row. The other tests check an event count or a change in a pixel's colour.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Icon_Library;
using Xunit;

public class IconLibraryTests
{
    static void Fire(Control c, string on, EventArgs e)
    {
        // Instance together with NonPublic finds the protected handler by its name; the handler
        // gets the event args as its only argument.
        c.GetType().GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
    }

    static Bitmap Shot(Control c)
    {
        Bitmap b = new Bitmap(c.Width, c.Height);
        c.DrawToBitmap(b, new Rectangle(0, 0, c.Width, c.Height));
        return b;
    }

    static int KnobX(Menu_slider s)
    {
        using (Bitmap b = Shot(s))
            for (int x = 0; x < b.Width; x++)
                if (b.GetPixel(x, s.Height / 2).ToArgb() == Color.Orange.ToArgb()) return x;
        return -1;
    }

    static Menu_slider Slider()
    {
        // A 320 by 25 slider, so Height/2 is row 12, the same y that the mouse events use.
        return new Menu_slider { Size = new Size(320, 25), MenuType = Menu_slider.MenuName.DarkLevel };
    }

    [Fact]
    public void SliderNumMovesTheKnob()
    {
        Menu_slider s = Slider();
        s.sliderNum = -7;
        int low = KnobX(s);
        s.sliderNum = 7;
        int high = KnobX(s);
        // The knob must be found at -7 and must sit further right at 7.
        Assert.True(low >= 0 && high > low);
    }

    [Fact]
    public void DragRaisesSliderUpWithTheNewValue()
    {
        Menu_slider s = Slider();
        int got = int.MinValue;
        s.slider_Up += (o, e) => got = ((Menu_slider)o).sliderNum;
        Fire(s, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 12, 0));
        // Drags to x 400, past the 320-pixel width; after release the slider reports 7.
        Fire(s, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 400, 12, 0));
        // Mouse down and move raise no slider_Up; the value is only seen after mouse up.
        Assert.Equal(int.MinValue, got);
        Fire(s, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 400, 12, 0));
        Assert.Equal(7, got);
    }

    [Fact]
    public void DoubleClickRaisesTextBaseDClk()
    {
        Menu_text t = new Menu_text { Size = new Size(320, 25), WindowText = "Film" };
        int n = 0;
        t.textBase_DClk += (o, e) => n++;
        Fire(t, "OnDoubleClick", EventArgs.Empty);
        Assert.Equal(1, n);
    }

    [Fact]
    public void ChangeImageTypeChangesTheSwitch()
    {
        Switch w = new Switch { Size = new Size(113, 35), SwitchType = 17 };
        // Pixel (5,5) of the normal image; after changeImageType(SW_UPON) it must differ.
        Color normal = Shot(w).GetPixel(5, 5);
        w.changeImageType(Switch.ImageType.SW_UPON);
        Assert.NotEqual(normal, Shot(w).GetPixel(5, 5));
    }
}
