using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Xunit;

namespace TeltaTia.Tests
{
  /// <summary>
  /// The button's custom focus border and the group box's scaling of its expanded size.
  /// </summary>
  public class ButtonTests
  {
    /// <summary>Paints the button as the screen would and reads the pixel.</summary>
    private static Color Pixel(Control c, int x, int y)
    {
      using (Bitmap bmp = new Bitmap(c.Width, c.Height))
      {
        c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
        return bmp.GetPixel(x, y);
      }
    }

    [Fact]
    public void FocusedButtonDrawsTheBorderColourOnePixelInsideExceptWhileHovered()
    {
      UltraButtonCustomFocusRect.BorderColor = Color.Red;
      UltraButtonEx button = new UltraButtonEx() { Text = "Show Chart" };
      using (Form form = TestHost.Show(button, 120, 30))
      {
        button.Focus();
        TestHost.Pump();
        Assert.True(button.Focused);
        int w = button.Width, h = button.Height;
        int red = Color.Red.ToArgb();

        // The border runs one pixel inside each edge, and not on the edge itself.
        Assert.Equal(red, Pixel(button, 1, h / 2).ToArgb());
        Assert.Equal(red, Pixel(button, w - 2, h / 2).ToArgb());
        Assert.Equal(red, Pixel(button, w / 2, 1).ToArgb());
        Assert.Equal(red, Pixel(button, w / 2, h - 2).ToArgb());
        Assert.NotEqual(red, Pixel(button, 0, h / 2).ToArgb());
        Assert.NotEqual(red, Pixel(button, 2, h / 2).ToArgb());

        // Hovering with no button held hides the border; holding the left button shows it again.
        TestHost.Call(button, "OnMouseEnter", EventArgs.Empty);
        Assert.NotEqual(red, Pixel(button, 1, h / 2).ToArgb());
        TestHost.MouseDown(button, 5, 5);
        Assert.Equal(red, Pixel(button, 1, h / 2).ToArgb());
        TestHost.MouseUp(button, 5, 5);
        Assert.NotEqual(red, Pixel(button, 1, h / 2).ToArgb());
      }
    }

    [Fact]
    public void ScalingTheGroupBoxScalesItsExpandedSize()
    {
      UltraExpandableGroupBoxEx box = new UltraExpandableGroupBoxEx();
      box.ExpandedSize = new Size(201, 120);

      box.Scale(new SizeF(1.25f, 1.5f));

      // 201 x 1.25 = 251.25 is truncated to 251.
      Assert.Equal(new Size(251, 180), box.ExpandedSize);
    }
  }
}
