/*
 * A chart control that paints double buffered and guards its paint. Calls from other threads are
 * marshalled to the UI thread, thin repaints are skipped while data is bound, and paint exceptions
 * are swallowed and reported through OnExceptionOnPaint. Two static helpers build a small framed
 * tooltip title bitmap and color its inside.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinChart
{
  public class UltraChartEx : UltraChart
  {
    public static Bitmap GetToolTipTitleImage()
    {
      Bitmap bm = new Bitmap(13, 10);
      using (Graphics g = Graphics.FromImage(bm))
      using (SolidBrush sb = new SolidBrush(Color.Transparent))
      {
        g.FillRectangle(sb, 0, 0, bm.Width, bm.Height);
        sb.Color = Color.Black;
        // On the 13×10 bitmap this paints x 3–12 black, leaving a three-pixel transparent strip on
        // the left.
        g.FillRectangle(sb, 3, 0, bm.Width - 3, bm.Height);
      }
      return bm;
    }

    public static void FillToolTipTitleImage(Bitmap bm, Color color)
    {
      using (Graphics g = Graphics.FromImage(bm))
      using (SolidBrush sb = new SolidBrush(color))
      {
        // On a 13×10 image this fills x 4–11 and y 1–8, so a one-pixel black frame from
        // GetToolTipTitleImage stays visible.
        g.FillRectangle(sb, 4, 1, bm.Width - 5, bm.Height - 2);
      }
    }

    public new object DataSource
    {
      get { return base.DataSource; }
      set { base.DataSource = value; }
    }

    public UltraChartEx()
    {
      this.DoubleBuffered = true;
    }
    /// <summary>
    /// OnPaint
    /// </summary>
    /// <param name="pe"></param>
    [DebuggerNonUserCode]
    protected override void OnPaint(PaintEventArgs pe)
    {
      if (pe == null)
        return;

      try
      {
        if (InvokeRequired)
          this.Invoke(new Action<PaintEventArgs>(OnPaint), new object[] { pe });
        else
        {
          if (DataSource != null)
          {
            if (pe.ClipRectangle.Height < 5)
              return;
          }
          base.OnPaint(pe);
        }
      }
      catch
      {
        if (OnExceptionOnPaint != null)
          OnExceptionOnPaint(this, new EventArgs());
      }
    }
    /// <summary>
    /// OnExceptionOnPaint event
    /// </summary>
    public event EventHandler OnExceptionOnPaint;
  }

}
