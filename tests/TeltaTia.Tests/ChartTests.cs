/*
 * Hosts a PerfMonCountersUserControl in a shown form and tests its chart. Each test binds a table
 * cloned from the control's DefaultTable, then drives the chart through TestHost with mouse, wheel
 * and paint calls. The tests then check the Scale and Scroll of both composite chart layers, the
 * tooltip's title, text and swatch, and how the plot area moves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Data.Series;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace TeltaTia.Tests
{
  /// <summary>
  /// The chart extensions: the tooltip swatch and safe paint of UltraChartEx, and zoom and data
  /// tooltips of the control's UltraChartExPerfMon.
  /// </summary>
  public class ChartTests : IDisposable
  {
    private readonly PerfMonCountersUserControl _control;
    private readonly UltraChartExPerfMon _chart;
    private readonly Form _form;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets a fresh control and form, and
    /// Dispose closes that form again.
    /// </summary>
    public ChartTests()
    {
      List<PerfMonCounterItem> counters = Enumerable.Range(1, 3).Select(i => new PerfMonCounterItem() { Id = i, Name = "Counter " + i }).ToList();
      _control = new PerfMonCountersUserControl("srv", counters, "Data Source=127.0.0.1,1;");
      _chart = _control.perfMonChart;
      _form = TestHost.Show(_control);
    }

    public void Dispose()
    {
      _form.Dispose();
    }

    /// <summary>Binds one left counter with a point per value, 5 minutes apart from 10:00.</summary>
    private void Bind(params int[] values)
    {
      // Only "Counter 1" is set as a left counter, and only LeftValue1 is filled, so every other
      // value column of the cloned table stays DBNull.
      _control.LeftCurrentCounters = new[] { "Counter 1" };
      DataTable table = _control.DefaultTable.Clone();
      for (int i = 0; i < values.Length; i++)
      {
        DataRow row = table.NewRow();
        row["Label"] = Label(i);
        row["LeftValue1"] = values[i];
        table.Rows.Add(row);
      }
      _control.RefreshControlDataUI(table);
      TestHost.Pump();
    }

    private static string Label(int i)
    {
      // Each label is 5 minutes after the one before, so Label(1) is 10:05 and Label(2) is 10:10.
      return new DateTime(2026, 12, 1, 10, 0, 0).AddMinutes(5 * i).ToString("yyyy-MM-dd HH:mm");
    }

    private IAdvanceAxis Axis(int layer, string name)
    {
      return _chart.CompositeChart.ChartLayers[layer].ChartLayer.Grid[name];
    }

    /// <summary>The control whose tooltip the manager shows now (null when hidden).</summary>
    private object ToolTipShownFor()
    {
      // Reads the manager's non-public field "shown" through TestHost.
      return TestHost.Field<object>(_chart.ToolTipManager, "shown");
    }

    private void Drag(int x1, int y1, int x2, int y2)
    {
      TestHost.MouseDown(_chart, x1, y1);
      TestHost.MouseMove(_chart, x2, y2, MouseButtons.Left);
      TestHost.Pump();
      TestHost.MouseUp(_chart, x2, y2);
      TestHost.Pump(200);
    }

    /// <summary>
    /// Each window must match on layer 0 and on layer 1, to 6 decimal places.
    /// </summary>
    private void AssertWindow(string axis, double scale, double scroll)
    {
      for (int layer = 0; layer < 2; layer++)
      {
        Assert.Equal(scale, Axis(layer, axis).Scale, 6);
        Assert.Equal(scroll, Axis(layer, axis).Scroll, 6);
      }
    }

    [Fact]
    public void SwatchIsTheColourInABlackFrameAndAFailedPaintIsReported()
    {
      Bitmap swatch = UltraChartEx.GetToolTipTitleImage();
      UltraChartEx.FillToolTipTitleImage(swatch, Color.Red);
      // The swatch is 13 x 10 pixels. The black frame spans x 3 to 12 and y 0 to 9, the colour
      // fills its inside, and the columns left of x 3 stay transparent.
      Assert.Equal(new Size(13, 10), swatch.Size);
      foreach (Point p in new[] { new Point(3, 0), new Point(3, 9), new Point(12, 5), new Point(7, 9) })
        Assert.Equal(Color.Black.ToArgb(), swatch.GetPixel(p.X, p.Y).ToArgb());
      Assert.Equal(Color.Red.ToArgb(), swatch.GetPixel(4, 1).ToArgb());
      Assert.Equal(Color.Red.ToArgb(), swatch.GetPixel(11, 8).ToArgb());
      Assert.Equal(0, swatch.GetPixel(1, 5).A);

      UltraChartEx chart = new UltraChartEx();
      int failures = 0;
      chart.OnExceptionOnPaint += (s, e) => failures++;
      using (Bitmap bitmap = new Bitmap(200, 100))
      using (Graphics g = Graphics.FromImage(bitmap))
      {
        // An empty table paints with no failure. An int array makes the paint fail once, and that
        // failure reaches the handler instead of propagating out of OnPaint.
        chart.DataSource = new DataTable();
        TestHost.Call(chart, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 200, 100)));
        Assert.Equal(0, failures);
        chart.DataSource = new[] { 1, 2, 3 };
        TestHost.Call(chart, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 200, 100)));
        Assert.Equal(1, failures);
      }
    }

    [Fact]
    public void DraggedBoxZoomsBothLayersAndDoubleClickAndWheelSetTheWindow()
    {
      Bind(0, 40, 20);
      IAdvanceAxis x = Axis(0, "X"), y = Axis(0, "Y");
      // Y's MapMinimum is the bottom pixel and MapMaximum the top one, so height is bottom minus
      // top.
      int left = (int)x.MapMinimum, width = (int)x.MapMaximum - left, bottom = (int)y.MapMinimum, height = bottom - (int)y.MapMaximum;

      // A drag of 9 x 9 pixels leaves both windows at scale 1 and scroll 0.
      Drag(left + 100, bottom - 100, left + 109, bottom - 91);
      AssertWindow("X", 1, 0);
      AssertWindow("Y", 1, 0);

      int x1 = left + width / 4, x2 = left + width / 2, y1 = bottom - height * 3 / 4, y2 = bottom - height / 2;
      // The drag runs from lower right to upper left. With width 400 it covers 100 pixels, so
      // scale is 100/400 = 0.25 and scroll is 100/(400-100) = 1/3.
      Drag(x2, y2, x1, y1);
      AssertWindow("X", (x2 - x1) / (double)width, (x1 - left) / (double)(width - (x2 - x1)));
      AssertWindow("Y", (y2 - y1) / (double)height, (bottom - y2) / (double)(height - (y2 - y1)));

      // A double-click 20 pixels below the plot keeps the zoom, while one inside the plot resets
      // both axes.
      TestHost.Call(_chart, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, left + 10, bottom + 20, 0));
      Assert.NotEqual(1, Axis(0, "X").Scale);
      TestHost.Call(_chart, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, left + 10, bottom - 10, 0));
      AssertWindow("X", 1, 0);
      AssertWindow("Y", 1, 0);

      // A Ctrl+wheel notch of 120 sets Y's scale to 0.8 and leaves X alone. Shift+wheel then
      // scrolls Y by 0.1, and a wheel notch with no key changes nothing.
      using (TestHost.Hold(Keys.Control))
        TestHost.Call(_chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, left + 10, bottom - 10, 120));
      AssertWindow("Y", 0.8, 0);
      AssertWindow("X", 1, 0);
      using (TestHost.Hold(Keys.Shift))
        TestHost.Call(_chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, left + 10, bottom - 10, 120));
      AssertWindow("Y", 0.8, 0.1);
      TestHost.Call(_chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, left + 10, bottom - 10, 120));
      AssertWindow("Y", 0.8, 0.1);

      // A chart with fewer than two layers leaves a click, a drag and a double-click alone.
      using (UltraChartExPerfMon bare = new UltraChartExPerfMon())
      {
        // With no layers, these mouse calls only have to run without throwing.
        TestHost.MouseDown(bare, 10, 10);
        TestHost.MouseMove(bare, 40, 40, MouseButtons.Left);
        TestHost.MouseUp(bare, 40, 40);
        TestHost.Call(bare, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
      }
    }

    [Fact]
    public void HoveredPointShowsItsSeriesValueAndTimeAndTheXAxisHides()
    {
      Bind(0, 40, 20);
      IAdvanceAxis x = Axis(0, "X"), y = Axis(0, "Y");
      NumericSeries series = (NumericSeries)_chart.CompositeChart.ChartLayers[0].Series[0];

      // The middle X pixel of three points hits index 1, value 40, the maximum, which sits near
      // the top of Y.
      TestHost.MouseMove(_chart, (int)((x.MapMinimum + x.MapMaximum) / 2), (int)y.MapMaximum + 2);
      UltraToolTipInfo info = _chart.ToolTipInfo;
      Assert.Equal("Counter 1", info.ToolTipTitle);
      Assert.Contains(string.Format("{0:N2}", 40.0), info.ToolTipTextFormatted);
      Assert.Contains(Label(1), info.ToolTipTextFormatted);
      Assert.Equal(series.PEs[0].Fill.ToArgb(), ((Bitmap)info.ToolTipTitleAppearance.Image).GetPixel(6, 5).ToArgb());
      Assert.Same(_chart, ToolTipShownFor());

      // Moving 30 pixels into the plot away from any point hides the tooltip.
      TestHost.MouseMove(_chart, (int)x.MapMinimum + 30, (int)y.MapMaximum + 30);
      Assert.Null(ToolTipShownFor());

      int bottom = (int)y.MapMinimum;
      // Hiding the extended X axis lowers the plot's bottom by 110 pixels, and showing it again
      // restores that bottom.
      _control.HideAxisXExtend = true;
      Assert.True(_chart.HideAxisXExtend);
      Assert.Equal(bottom + 110, (int)y.MapMinimum);
      _control.HideAxisXExtend = false;
      Assert.False(_chart.HideAxisXExtend);
      Assert.Equal(bottom, (int)y.MapMinimum);
    }
  }
}
