using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Infragistics.UltraChart.Data.Series;
using Infragistics.Win.Misc;
using SqlServer;
using Xunit;

namespace TeltaTia.Tests
{
  /// <summary>
  /// The chart query from the Show Chart button, against the SQL Server stand-in started here on a
  /// free port over samples written here.
  /// </summary>
  public class QueryTests : IDisposable
  {
    private static readonly DateTime Day = new DateTime(2026, 12, 1);
    private readonly string _samples = Path.GetTempFileName();
    private readonly TdsListener _server;
    private readonly List<Form> _forms = new List<Form>();
    private readonly List<string> _errors = new List<string>();
    private readonly PerfMonCountersUserControl _control;
    private DateTime _start = Day.AddHours(10);
    private int _interval = 30;

    public QueryTests()
    {
      // Buckets of 30 minutes from 10:00 to 11:30: counter 1 averages 15.5 at 10:00; counter 2 has 100
      // at 10:00 and 300 at 11:00; counter 3 has 7.25 at 11:00. Server 1 has nothing at 10:30; the
      // samples before the start, at the end and of server 2 are left out. Counter 0 would show if an
      // empty slot sent 0 rather than -1.
      File.WriteAllLines(_samples, new[]
      {
        "ServerID,CounterID,SampleTime,Value", "1,0,2026-12-01 10:00:00,5", "1,1,2026-12-01 09:59:00,900", "1,1,2026-12-01 10:00:00,10",
        "1,1,2026-12-01 10:20:00,21", "1,2,2026-12-01 10:05:00,100", "2,1,2026-12-01 10:40:00,999",
        "1,2,2026-12-01 11:00:00,300", "1,3,2026-12-01 11:10:00,7.25", "1,1,2026-12-01 11:30:00,500"
      });
      _server = new TdsListener(_samples);
      _control = NewControl(_server.Start(0));
    }

    public void Dispose()
    {
      _forms.ForEach(f => f.Dispose());
      _server.Stop();
      File.Delete(_samples);
    }

    /// <summary>
    /// A shown control whose Show Chart runs the query as a host does; errors are noted with the Enabled
    /// state and the first line of the message (the client's Message repeats the server's text).
    /// </summary>
    private PerfMonCountersUserControl NewControl(int port, string extra = "")
    {
      List<PerfMonCounterItem> counters = Enumerable.Range(1, 6).Select(i => new PerfMonCounterItem() { Id = i, Name = "Counter " + i }).ToList();
      string connection = "Data Source=127.0.0.1," + port + ";User ID=u;Password=p;Initial Catalog=PerfMon;Connect Timeout=2;Pooling=false" + extra;
      PerfMonCountersUserControl control = new PerfMonCountersUserControl("srv", counters, connection);
      control.RefreshData += (sender, e) => control.RefreshControlData(_start, _start.AddMinutes(90), _interval, 1);
      control.ErrorOccurred += (sender, e) =>
        _errors.Add(e.ExceptionObject.GetType().Name + (control.Enabled ? " enabled: " : " disabled: ") + ((Exception)e.ExceptionObject).Message.Split('\n')[0]);
      _forms.Add(TestHost.Show(control));
      return control;
    }

    private void Check(string[] left, string[] right)
    {
      TestHost.Field<UltraCheckComboBox>(_control, "cmbLeftCustomCounters").SetCheckedTextValues(left);
      TestHost.Field<UltraCheckComboBox>(_control, "cmbRightCustomCounters").SetCheckedTextValues(right);
    }

    private static void ShowChart(PerfMonCountersUserControl control)
    {
      TestHost.Call(TestHost.Field<UltraButtonEx>(control, "btnShowChart"), "OnClick", EventArgs.Empty);
      TestHost.Pump();
    }

    private NumericSeries Series(int layer, int index)
    {
      return (NumericSeries)_control.perfMonChart.CompositeChart.ChartLayers[layer].Series[index];
    }

    /// <summary>The values the series is bound to, null for DBNull.</summary>
    private static object[] Values(NumericSeries series)
    {
      return ((DataTable)series.Data.DataSource).Rows.Cast<DataRow>()
             .Select(r => r.IsNull(series.Data.ValueColumn) ? null : r[series.Data.ValueColumn]).ToArray();
    }

    private string[] Legend()
    {
      return TestHost.Field<TableLayoutPanel>(_control, "tblLegend").Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Label>())
             .Where(l => l.Tag is NumericSeries && l.Visible).Select(l => l.Text).OrderBy(t => t).ToArray();
    }

    [Fact]
    public void ShowChartQueriesTheCheckedCountersAndBindsTheRows()
    {
      int refreshes = 0;
      _control.RefreshData += (sender, e) => refreshes++;
      Check(new[] { "Counter 3", "Counter 1" }, new[] { "Counter 2" });
      ShowChart(_control);

      Assert.Equal(1, refreshes);
      Assert.Empty(_errors);
      Assert.True(_control.Enabled);
      DataTable result = _control.CurrentDataTable;
      Assert.Equal(_control.DefaultTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName), result.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
      Assert.Equal(new[] { "2026-12-01 10:00", "2026-12-01 11:00" }, result.Rows.Cast<DataRow>().Select(r => (string)r["Label"]));
      Assert.Equal("2026-12-01 11:00:00", result.Rows[1]["StartTime"]);

      // Slots follow the check order: left ids 3, 1, then -1; right id 2, then -1.
      Assert.Equal("Counter 3", Series(0, 0).Label);
      Assert.Equal(new object[] { null, 7 }, Values(Series(0, 0)));
      Assert.Equal("Counter 1", Series(0, 1).Label);
      Assert.Equal(new object[] { 16, null }, Values(Series(0, 1)));
      Assert.Equal("Counter 2", Series(1, 0).Label);
      Assert.Equal(new object[] { 100, 300 }, Values(Series(1, 0)));
      Assert.Same(result, Series(0, 2).Data.DataSource);
      Assert.Equal(new object[] { null, null }, Values(Series(0, 2)));
      Assert.False(Series(0, 2).Visible);
      Assert.Equal("", Series(1, 1).Label);
      Assert.Equal(new[] { "Counter 1", "Counter 2", "Counter 3" }, Legend());

      // A range with no sample binds the empty DefaultTable under the same names.
      _start = Day.AddDays(1);
      ShowChart(_control);
      Assert.Same(_control.DefaultTable, _control.CurrentDataTable);
      Assert.Same(_control.DefaultTable, Series(0, 0).Data.DataSource);
      Assert.Equal("Counter 3", Series(0, 0).Label);
      Assert.Empty(_errors);
    }

    [Fact]
    public void RefusedCallUnreachableServerAndMalformedConnectionRaiseErrorOccurred()
    {
      Check(new[] { "Counter 1" }, new string[0]);
      _interval = 0;
      ShowChart(_control);
      Assert.Equal(new[] { "SqlException disabled: @TimeInterval must be 1 minute or more." }, _errors);
      Assert.True(_control.Enabled);
      // A failed query leaves the last executed counters (none yet) as they were.
      Assert.Empty(_control.LeftCurrentCounters);

      TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
      closed.Start();
      int port = ((IPEndPoint)closed.LocalEndpoint).Port;
      closed.Stop();
      PerfMonCountersUserControl unreachable = NewControl(port);
      _interval = 30;
      ShowChart(unreachable);
      Assert.Equal(2, _errors.Count);
      Assert.StartsWith("SqlException disabled: ", _errors[1]);
      Assert.True(unreachable.Enabled);

      // A malformed connection string fails before any connection exists.
      PerfMonCountersUserControl malformed = NewControl(_server.Port, ";Bogus Key=1");
      ShowChart(malformed);
      Assert.Equal(3, _errors.Count);
      Assert.StartsWith("ArgumentException disabled: ", _errors[2]);
      Assert.True(malformed.Enabled);
    }

    [Fact]
    public void OnlyTheExecutedSelectionKeepsTheResultBound()
    {
      Check(new[] { "Counter 3", "Counter 1" }, new[] { "Counter 2" });
      ShowChart(_control);
      DataTable result = _control.CurrentDataTable;
      Assert.Equal(2, result.Rows.Count);

      Check(new[] { "Counter 3", "Counter 1", "Counter 4" }, new[] { "Counter 2" });
      Assert.Same(_control.DefaultTable, Series(0, 0).Data.DataSource);
      Assert.Same(_control.DefaultTable, Series(1, 0).Data.DataSource);
      Assert.Equal("Counter 4", Series(0, 2).Label);
      Assert.Equal(new[] { "Counter 1", "Counter 2", "Counter 3", "Counter 4" }, Legend());

      // The same names in another order are another selection.
      Check(new[] { "Counter 1", "Counter 3" }, new[] { "Counter 2" });
      Assert.Same(_control.DefaultTable, Series(0, 0).Data.DataSource);
      Assert.Equal("Counter 1", Series(0, 0).Label);

      Check(new[] { "Counter 3", "Counter 1" }, new[] { "Counter 2" });
      Assert.Same(result, Series(0, 0).Data.DataSource);
      Assert.Same(result, Series(1, 0).Data.DataSource);
      Assert.Equal("Counter 3", Series(0, 0).Label);
      Assert.Equal(new[] { "Counter 1", "Counter 2", "Counter 3" }, Legend());

      Check(new[] { "Counter 3", "Counter 1" }, new string[0]);
      Assert.Same(_control.DefaultTable, Series(1, 0).Data.DataSource);
      Assert.False(Series(1, 0).Visible);
      Assert.Equal(new[] { "Counter 1", "Counter 3" }, Legend());
    }
  }
}
