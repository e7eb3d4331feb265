/*
 * Drives a PerfMonCountersUserControl on a shown form the way a user would, by clicking, holding
 * keys and raising its private children's events through TestHost, then checks what the control
 * shows. Child controls are reached by their field names through reflection. Each test gets a new
 * control with seven counters, built in the constructor, and xUnit disposes its form afterwards.
 * The tests cover the left check list and its five-counter limit, the predefined-group and restore
 * buttons, the cycle of colour schemes, the legend's hide/show names, the two time-on-axis boxes
 * and what still runs after disposal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace TeltaTia.Tests
{
  /// <summary>
  /// The control's own check lists, buttons, legend and teardown, driven as a user does.
  /// </summary>
  public class ControlTests : IDisposable
  {
    private readonly PerfMonCountersUserControl _control;
    private readonly Form _form;

    /// <summary>
    /// Seven counters with ids 1 to 7 named "Counter 1" to "Counter 7" give more rows than the five
    /// that can be checked, so the limit can be reached.
    /// </summary>
    public ControlTests()
    {
      List<PerfMonCounterItem> counters = Enumerable.Range(1, 7).Select(i => new PerfMonCounterItem() { Id = i, Name = "Counter " + i }).ToList();
      _control = new PerfMonCountersUserControl("srv", counters, "Data Source=127.0.0.1,1;");
      _form = TestHost.Show(_control);
    }

    public void Dispose()
    {
      // Disposing the form also disposes the control it hosts, so a test needs no teardown of its
      // own.
      _form.Dispose();
    }

    private UltraListView LeftList()
    {
      // The rows of the check combo live in its private "_listView" field, and ClickItem aims its
      // clicks at that list.
      return TestHost.Field<UltraListView>(TestHost.Field<UltraCheckComboBox>(_control, "cmbLeftCustomCounters"), "_listView");
    }

    private string[] LeftChecked()
    {
      // Names come back in the order they were checked, not list order, which the range test
      // relies on.
      return TestHost.Field<UltraCheckComboBox>(_control, "cmbLeftCustomCounters").GetCheckedTextValues();
    }

    /// <summary>Clicks the row of the list's item, 18 px a row.</summary>
    private void ClickItem(int index)
    {
      // Clicks the middle of the row at x 20, for example index 3 gives y = 3 * 18 + 9 = 63.
      TestHost.MouseDown(LeftList(), 20, index * 18 + 9);
    }

    private IEnumerable<NumericSeries> AllSeries()
    {
      return _control.perfMonChart.Series.Cast<NumericSeries>();
    }

    [Fact]
    public void CheckListTogglesChecksRangesAndRefusesASixthCounter()
    {
      UltraCheckComboBox combo = TestHost.Field<UltraCheckComboBox>(_control, "cmbLeftCustomCounters");
      // The drop-down has to be opened and the message queue pumped first, or the list is hidden
      // and row clicks miss.
      TestHost.MouseDown(combo, 5, 5);
      TestHost.Pump();
      Assert.True(LeftList().Visible);

      ClickItem(0);
      Assert.Equal(new[] { "Counter 1" }, LeftChecked());
      ClickItem(0);
      Assert.Empty(LeftChecked());

      ClickItem(1);
      // With item 1 as the pivot, a Shift-click on item 3 checks items 1 to 3 in order, and the
      // combo text joins them with ", ".
      using (TestHost.Hold(Keys.Shift))
        ClickItem(3);
      Assert.Equal(new[] { "Counter 2", "Counter 3", "Counter 4" }, LeftChecked());
      Assert.Equal("Counter 2, Counter 3, Counter 4", combo.Text);

      // Shift-click back up from a new pivot checks in that direction, and stops at the fifth.
      ClickItem(6);
      using (TestHost.Hold(Keys.Shift))
        ClickItem(4);
      // Three are already checked, so from pivot 6 only items 6 and 5 fit before the fifth; item 4
      // (Counter 5) stays unchecked.
      Assert.Equal(new[] { "Counter 2", "Counter 3", "Counter 4", "Counter 7", "Counter 6" }, LeftChecked());
      ClickItem(0);
      Assert.Equal(CheckState.Unchecked, LeftList().Items[0].CheckState);
      Assert.Equal(5, LeftChecked().Length);

      // The checked names go to the left series and the legend.
      Assert.Equal("Counter 2", _control.perfMonChart.CompositeChart.ChartLayers[0].Series[0].Label);
    }

    [Fact]
    public void PredefinedGroupAndRestoreButtonSetTheChecks()
    {
      _control.PredefinedCounters = new Dictionary<string, string[]>() { { "Disk", new[] { "Counter 5", "Counter 2" } } };
      _control.LeftPredefinedGroup = "Disk";
      // The group lists Counter 5 before Counter 2, but the checks come out in list order.
      Assert.Equal(new[] { "Counter 2", "Counter 5" }, LeftChecked());

      _control.LeftCurrentCounters = new[] { "Counter 3", "Counter 1" };
      // Changes the checks after the stored selection is set, so the restore below has something
      // to undo.
      ClickItem(5);
      ToggleButton restore = TestHost.Field<ToggleButton>(_control, "tbRestoreCountersLeft");
      restore.PerformClick();
      Assert.Equal(new[] { "Counter 3", "Counter 1" }, LeftChecked());
      // The restore button is a toggle that unchecks itself after use.
      Assert.False(restore.Checked);

      TestHost.Call(restore, "OnMouseHover", EventArgs.Empty);
      UltraToolTipInfo info = TestHost.Field<UltraToolTipManager>(_control, "ultraToolTipManager").GetUltraToolTip(restore);
      Assert.Equal("Restore Last Executed Selection", info.ToolTipText);
    }

    [Fact]
    public void ColorSchemeButtonCyclesTheSchemes()
    {
      UltraButtonEx button = TestHost.Field<UltraButtonEx>(_control, "btnChangeColorScheme");
      TableLayoutPanel legend = TestHost.Field<TableLayoutPanel>(_control, "tblLegend");
      int stateChanges = 0;
      // Each click should raise StateChanged exactly once; three clicks give 3 at the end.
      _control.StateChanged += (sender, e) => stateChanges++;

      Assert.Equal("Change Color Scheme [Linear]", button.Text);
      // Linear gives the ten series the first ten stock colours in stock order.
      Assert.Equal(ColorsHelper.ColorsStock.Take(10), AllSeries().Select(s => s.PEs[0].Fill));

      TestHost.Call(button, "OnClick", EventArgs.Empty);
      Assert.Equal(ColorSchemes.Random, _control.CurrentColorScheme);
      Assert.Equal("Change Color Scheme [Random]", button.Text);
      Color[] random = AllSeries().Select(s => s.PEs[0].Fill).ToArray();
      Assert.Equal(10, random.Distinct().Count());
      Assert.All(random, c => Assert.Contains(c, ColorsHelper.ColorsStock));

      TestHost.Call(button, "OnClick", EventArgs.Empty);
      Assert.Equal("Change Color Scheme [Standard]", button.Text);
      Assert.Equal(Color.FromArgb(39, 51, 73), AllSeries().First().PEs[0].Fill);
      Assert.Equal(Color.FromArgb(39, 51, 73), AllSeries().First().PEs[0].Stroke);
      // Each legend swatch panel is tagged with its series and takes that series' colour.
      Panel swatch = legend.Controls.OfType<Panel>().First(p => p.Tag == AllSeries().First());
      Assert.Equal(Color.FromArgb(39, 51, 73), swatch.BackColor);
      Assert.IsType<Bitmap>(button.Appearance.Image);

      TestHost.Call(button, "OnClick", EventArgs.Empty);
      Assert.Equal(ColorSchemes.Linear, _control.CurrentColorScheme);
      // After three clicks the cycle Linear, Random, Standard is back at Linear.
      Assert.Equal(3, stateChanges);
    }

    [Fact]
    public void LegendNameHidesAndShowsItsSeries()
    {
      ClickItem(0);
      NumericSeries series = AllSeries().First();
      Label name = TestHost.Field<TableLayoutPanel>(_control, "tblLegend").Controls.OfType<Panel>()
                   .SelectMany(p => p.Controls.OfType<Label>()).First(l => l.Tag == series);
      Assert.True(name.Visible);
      Assert.Equal("Counter 1", name.Text);

      TestHost.Call(name, "OnClick", EventArgs.Empty);
      Assert.False(series.Visible);
      // A hidden series greys its name, and a second click restores both.
      Assert.Equal(Color.DarkGray, name.ForeColor);

      TestHost.Call(name, "OnClick", EventArgs.Empty);
      Assert.True(series.Visible);
      Assert.Equal(SystemColors.ControlText, name.ForeColor);

      // A hidden series is shown again, with its name, when the selection changes.
      TestHost.Call(name, "OnClick", EventArgs.Empty);
      ClickItem(1);
      Assert.True(series.Visible);
      Assert.Equal(SystemColors.ControlText, name.ForeColor);
    }

    [Fact]
    public void DateTimeBoxesStayInStepAndSetTheXAxisExtent()
    {
      CheckBox left = TestHost.Field<CheckBox>(_control, "chkShowTimeOnXAxisLeft");
      CheckBox right = TestHost.Field<CheckBox>(_control, "chkShowTimeOnXAxisRight");
      AxisItem axisX = _control.perfMonChart.CompositeChart.ChartAreas.FromKey("area1").Axes.FromKey("axisX");

      left.Checked = true;
      // The two boxes mirror each other both ways, and together they set the axis extent: 110 when
      // checked, 0 when not.
      Assert.True(right.Checked);
      Assert.Equal(110, axisX.Extent);
      right.Checked = false;
      Assert.False(left.Checked);
      Assert.Equal(0, axisX.Extent);
      Assert.True(_control.HideAxisXExtend);

      _control.HideAxisXExtend = false;
      // HideAxisXExtend turns the extent back on without touching the boxes.
      Assert.Equal(110, axisX.Extent);
    }

    [Fact]
    public void DisposedControlAndFormCallNoHandler()
    {
      int calls = 0;
      _control.RefreshData += (sender, e) => calls++;
      _control.Click += (sender, e) => calls++;
      UltraButtonEx showChart = TestHost.Field<UltraButtonEx>(_control, "btnShowChart");
      TestHost.Call(showChart, "OnClick", EventArgs.Empty);
      // The button raises RefreshData but not the control's Click, so the count is 1.
      Assert.Equal(1, calls);

      UltraDateTimeEditorEx start = new UltraDateTimeEditorEx(), end = new UltraDateTimeEditorEx();
      ComboBox periods = new ComboBox();
      _form.Controls.AddRange(new Control[] { start, end, periods });
      new StartEndDateTimeHelper(start, end, periods, new UltraToolTipManager(new System.ComponentModel.Container()));
      start.DateTime = end.DateTime.AddDays(1);
      // A start after the end turns the start editor's back colour to 255, 208, 208; a valid range
      // puts it back to white.
      Assert.Equal(Color.FromArgb(255, 208, 208), start.Appearance.BackColor);
      start.DateTime = end.DateTime.AddDays(-1);
      Assert.Equal(Color.White, start.Appearance.BackColor);

      _form.Dispose();
      TestHost.Call(showChart, "OnClick", EventArgs.Empty);
      TestHost.Call(_control, "OnClick", EventArgs.Empty);
      // After disposal neither the button nor the control calls any handler, so the count stays 1.
      Assert.Equal(1, calls);

      // The helper no longer validates: a start after the end keeps the white back colour.
      start.DateTime = end.DateTime.AddDays(1);
      Assert.Equal(Color.White, start.Appearance.BackColor);
    }
  }
}
