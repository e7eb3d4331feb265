/*
 * Plots up to five performance counters against a left Y axis and five against a right Y axis of
 * one composite line chart, with a clickable legend and a choice of colour schemes. The user
 * checks counters in two check-combo boxes; Show Chart only raises RefreshData, and
 * RefreshControlData then runs the stored procedure for the checked counter ids and hands the
 * filled table to RefreshControlDataUI, which binds it to every series and refreshes the legend.
 * _LeftCurrentCounters and _RightCurrentCounters hold the names of the last queried counters.
 * Whenever the checked items differ from them, the series are bound to the empty DefaultTable
 * rather than to data fetched for other counters. InitializeComponent must run before
 * InitializeLegends, because the legend is built from the chart's series.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Data.Series;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinEditors;

namespace TeltaTia
{
    public class PerfMonCountersUserControl : UserControl
    {
        /// <summary>
        /// Raised only by btnChangeColorScheme_Click, after the scheme has changed.
        /// </summary>
        public event EventHandler StateChanged;
        /// <summary>
        /// Raised by the Show Chart button. The control runs no query on that click itself.
        /// </summary>
        public event EventHandler RefreshData;
        /// <summary>
        /// Raised from the catch block of RefreshControlData, with IsTerminating set to false.
        /// </summary>
        public event UnhandledExceptionEventHandler ErrorOccurred;

        private Dictionary<string, string[]> _PredefinedCounters;
        public Dictionary<string, string[]> PredefinedCounters
        {
            get     { return _PredefinedCounters; }
            set
            {
                _PredefinedCounters = value;
                
                // Assigning null stores null and leaves both combo boxes as they were.
                if (_PredefinedCounters != null)
                {
                    // Both combo boxes get the same dictionary and the same containment predicate.
                    cmbLeftCustomCounters.SetPredefinedGroups(_PredefinedCounters, (x, y) => x.Contains(y));
                    cmbRightCustomCounters.SetPredefinedGroups(_PredefinedCounters, (x, y) => x.Contains(y));
                }
            }
        }

        /// <summary>
        /// Copied into SelectCommand.CommandTimeout, which SqlCommand reads in seconds.
        /// </summary>
        private int _CommandTimeout = 5;
        public int CommandTimeout
        {
            get        { return _CommandTimeout; }
            set        { _CommandTimeout = value; }
        }

        /// <summary>
        /// Used as the target name of the adapter's "Table" mapping in RefreshControlData.
        /// </summary>
        private string _TableMapping = string.Empty;
        public string TableMapping
        {
            get { return _TableMapping; }
            set { _TableMapping = value; }
        }

        private ColorSchemes _ColorScheme;
        public ColorSchemes CurrentColorScheme
        {
            get { return _ColorScheme; }
            set
            {
                // Assigning the current scheme again does nothing, so the Random scheme is not
                // re-drawn by a repeated assignment.
                if (value != _ColorScheme)
                {
                    _ColorScheme = value;
                    SetColorScheme(value);
                }
            }
        }

        private string _LeftPredefinedGroup;
        public string LeftPredefinedGroup
        {
            get { return _LeftPredefinedGroup; }
            set
            {
                _LeftPredefinedGroup = value;
                cmbLeftCustomCounters.SelectedGroup = _LeftPredefinedGroup;
            }
        }

        private string _RightPredefinedGroup;
        public string RightPredefinedGroup
        {
            get { return _RightPredefinedGroup; }
            set
            {
                _RightPredefinedGroup = value;
                cmbRightCustomCounters.SelectedGroup = _RightPredefinedGroup;
            }
        }

        private string[] _LeftCurrentCounters = new string[0];
        public string[] LeftCurrentCounters
        {
            get { return _LeftCurrentCounters; }
            set
            {
                _LeftCurrentCounters = value;
                // Besides storing the names, this checks the same names in the left combo box, so
                // the checked items and the executed counters start out equal.
                cmbLeftCustomCounters.SetCheckedTextValues(_LeftCurrentCounters);
            }
        }
        
        private string[] _RightCurrentCounters = new string[0];
        public string[] RightCurrentCounters
        {
            get { return _RightCurrentCounters; }
            set
            {
                _RightCurrentCounters = value;
                // Mirrors LeftCurrentCounters for the right combo box.
                cmbRightCustomCounters.SetCheckedTextValues(_RightCurrentCounters);
            }
        }

        /// <summary>
        /// Layer 0 is leftLayer and layer 1 is rightLayer, in the order InitializeComponent adds
        /// them, and each lists five series.
        /// </summary>
        private SeriesCollection LeftSeries { get { return perfMonChart.CompositeChart.ChartLayers[0].Series; } }
        private SeriesCollection RightSeries { get { return perfMonChart.CompositeChart.ChartLayers[1].Series; } }

        /// <summary>
        /// Built lazily on first read, with the columns the series bind to and no rows. It is bound
        /// while the selection differs from the executed counters, and when a query returns no
        /// rows.
        /// </summary>
        private DataTable _DefaultTable;
        public DataTable DefaultTable
        {
            get
            {
                if (_DefaultTable == null)
                    _DefaultTable = CreateDefaultTable();
                return _DefaultTable;
            }
        }

        /// <summary>
        /// Ten colours in series order, five blues for the left layer and five oranges for the
        /// right, the same values InitializeComponent gives the series. SetColorScheme applies them
        /// only when their count equals the chart's series count.
        /// </summary>
        Color[] standardColors = new Color[] { Color.FromArgb(39, 51, 73), 
                                                Color.FromArgb(65, 84, 119), 
                                                Color.FromArgb(90, 118, 166), 
                                                Color.FromArgb(132, 152, 188), 
                                                Color.FromArgb(171, 185, 209), 
                                                Color.FromArgb(116, 58, 0), 
                                                Color.FromArgb(176, 88, 0), 
                                                Color.FromArgb(236, 118, 0), 
                                                Color.FromArgb(255, 150, 45), 
                                                Color.FromArgb(255, 183, 111)};
        string strConnectionString;
        string serverName;
        /// <summary>
        /// The items offered by both combo boxes; the same list is given to both.
        /// </summary>
        List<PerfMonCounterItem> counterItems;

        /// <summary>
        /// Static, so every instance draws from one generator.
        /// </summary>
        private static Random randomGenerator = new Random();

        private DataTable _CurrentDataTable;
        public DataTable CurrentDataTable
        {
            get
            {
                return _CurrentDataTable;
            }
            set
            {
                _CurrentDataTable = value;
            }
        }

        #region Constructor

        public PerfMonCountersUserControl(string serverName, List<PerfMonCounterItem> counterItems, string strConnectionString)
        {
            // InitializeLegends reads perfMonChart's series, so it has to come after
            // InitializeComponent.
            InitializeComponent();
            InitializeLegends();

            this.serverName = serverName;
            this.strConnectionString = strConnectionString;
            this.counterItems = counterItems;

            Disposed += PerfMonCountersUserControl_Disposed;

            // Each item is shown by its "Name" value, and those names are what the check lists and
            // the current-counter arrays compare.
            cmbLeftCustomCounters.SetItems(this.counterItems, "Name");
            cmbRightCustomCounters.SetItems(this.counterItems, "Name");
        }

        #endregion

        private void PerfMonCountersUserControl_Load(object sender, EventArgs e)
        {
            // With no counter items the series are never bound to columns.
            if (counterItems == null)
                return;

            perfMonChart.Data.SwapRowsAndColumns = true;
            NumericSeries series = null;
            for (int i = 0; i < LeftSeries.Count; i++)
            {
                series = LeftSeries[i] as NumericSeries;
                if (series != null)
                {
                    // The column names follow the pattern LeftValue1 to LeftValue5 and RightValue1
                    // to RightValue5. They must match CreateDefaultTable and the stored
                    // procedure's result; for example, left series index 2 reads "LeftValue3".
                    series.Data.ValueColumn = "LeftValue" + (i + 1);
                    series.Data.LabelColumn = "Label";
                    // Series without an executed counter get an empty label, which UpdateLegends
                    // treats as hidden.
                    series.Label = i < _LeftCurrentCounters.Length ? _LeftCurrentCounters[i] : string.Empty;
                }
            }
            for (int i = 0; i < RightSeries.Count; i++)
            {
                series = RightSeries[i] as NumericSeries;
                if (series != null)
                {
                    series.Data.ValueColumn = "RightValue" + (i + 1);
                    series.Data.LabelColumn = "Label";

                    series.Label = i < _RightCurrentCounters.Length ? _RightCurrentCounters[i] : string.Empty;
                }
            }

            // Applied here rather than in the setter, because the setter skips an unchanged value.
            SetColorScheme(CurrentColorScheme);

            perfMonChart.InvalidateLayers();
        }

        private void PerfMonCountersUserControl_Resize(object sender, EventArgs e)
        {
            // Setting Dock to None and back to its old value makes the header table, chart and
            // legend be docked again at the new size.
            var controlsToResetDocking = new Control[] { tableLayoutPanel2, perfMonChart, tblLegend };

            foreach (var item in controlsToResetDocking)
            {
                var originalDockStyle = item.Dock;
                item.Dock = DockStyle.None;
                item.Dock = originalDockStyle;
            }
        }

        private void PerfMonCountersUserControl_Disposed(object sender, EventArgs e)
        {
            this.RemoveAllEventHandlers();
        }

        private void chkShowTimeOnXAxis_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cBox = sender as CheckBox;
            // Both check boxes share this handler. The other box is unhooked while its Checked
            // value is copied, so the copy does not call this handler again.
            CheckBox otherCBox = cBox.Equals(chkShowTimeOnXAxisLeft) ? chkShowTimeOnXAxisRight : chkShowTimeOnXAxisLeft;
            otherCBox.CheckedChanged -= chkShowTimeOnXAxis_CheckedChanged;
            otherCBox.Checked = cBox.Checked;
            otherCBox.CheckedChanged += chkShowTimeOnXAxis_CheckedChanged;

            // 110 is the extent InitializeComponent gives axisX, and 0 removes the space for the
            // time labels.
            perfMonChart.CompositeChart.ChartAreas.FromKey("area1").Axes.FromKey("axisX").Extent = (cBox.Checked ? 110 : 0);
        }

        private void cmbCustomCounters_ItemCheckChanged(object sender, EventArgs e)
        {
            // When the checks match the last query, the counter names and the last fetched table
            // are bound again, which brings the drawn data back.
            if (IsCurrentSelection())
            {
                UpdateSeries(LeftSeries, _LeftCurrentCounters, CurrentDataTable);
                UpdateSeries(RightSeries, _RightCurrentCounters, CurrentDataTable);

                UpdateLegends();
            }
            else
            { 
                // Otherwise the new names are shown with the empty DefaultTable until the next
                // query.
                UpdateSeries(LeftSeries, cmbLeftCustomCounters.GetCheckedTextValues(), DefaultTable);
                UpdateSeries(RightSeries, cmbRightCustomCounters.GetCheckedTextValues(), DefaultTable);

                UpdateLegends();            
            }
        }

        private void cmbPredefinedCounters_SelectedIndexChanged(object sender, EventArgs e)
        {
 
        }

        private void tbCommandMenu_Click(object sender, EventArgs e)
        {

        }

        private void ctxMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            
        }

        private void ctxMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }

        private void lblName_Click(object sender, EventArgs e)
        {
            // Tag is set to the label's series in InitializeLegends.
            Label label = sender as Label;
            NumericSeries series = label.Tag as NumericSeries;
            if (series == null)
                return;

            // Toggles between dark grey and ControlText together with the series' visibility.
            // UpdateLegends turns a grey label back.
            label.ForeColor = label.ForeColor == SystemColors.ControlText ? Color.DarkGray : SystemColors.ControlText;
            series.Visible = !series.Visible;
        }

        private void btnChangeColorScheme_Click(object sender, EventArgs e)
        {
            // Steps to the next enum value by integer and wraps to 0 once it reaches the number of
            // names. This relies on the values being numbered from 0 without gaps.
            int current = (int)CurrentColorScheme;
            current++;
            if (current >= Enum.GetNames(typeof(ColorSchemes)).Length)
                current = 0;

            CurrentColorScheme = (ColorSchemes)current;
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        private void btnShowChart_Click(object sender, EventArgs e)
        {
            if (RefreshData != null)
                RefreshData(this, EventArgs.Empty);
        }

        private void tbRestoreCounters_Click(object sender, EventArgs e)
        {
            // Re-checks the names from the last query in the side whose button was clicked.
            if (sender.Equals(tbRestoreCountersLeft))
                cmbLeftCustomCounters.SetCheckedTextValues(_LeftCurrentCounters);
            else
                cmbRightCustomCounters.SetCheckedTextValues(_RightCurrentCounters);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void Control_MouseHoverTooltip(object sender, EventArgs e)
        {
            Point currPosition = Control.MousePosition;
            // The tooltip is shown 16 pixels right of and below the cursor.
            currPosition.Offset(16, 16);

            if (sender is ToggleButton)
            {
                // Only ToggleButtons get a tooltip, and its text is copied from the button's
                // current appearance.
                UltraToolTipInfo tooltipInfo = this.ultraToolTipManager.GetUltraToolTip(sender as Control);
                tooltipInfo.ToolTipText = (sender as ToggleButton).CurrentAppearance.ToolTip;
                ultraToolTipManager.ShowToolTip(sender as Control, currPosition);
            }
        }


        /// <summary>
        /// When cn is given, releaseConnection is true: the connection is used as it is and is
        /// neither opened nor closed here. Otherwise a connection is opened from
        /// strConnectionString and closed in the finally block.
        /// </summary>
        public void RefreshControlData(object startTime, object endTime, int timeInterval, int serverId, SqlConnection cn = null)
        {
            bool releaseConnection = cn != null;
            // The last executed counters, put back when this query fails.
            string[] executedLeft = _LeftCurrentCounters, executedRight = _RightCurrentCounters;

            try
            {
                // The control stays disabled for the whole query and is enabled again in finally,
                // even on failure.
                this.SetProperty("Enabled", false);

                if (!releaseConnection)
                {
                    cn = new SqlConnection(strConnectionString);
                    cn.Open();
                }

                using (SqlDataAdapter daChartData = new SqlDataAdapter("exec sp_GetTimeTravelChartDataForPerfMon2 @StartTime, @EndTime, @LeftCounterID1, @LeftCounterID2, @LeftCounterID3, @LeftCounterID4, @LeftCounterID5, @RightCounterID1, @RightCounterID2, @RightCounterID3, @RightCounterID4, @RightCounterID5, @TimeInterval, @ServerID", cn))
                {
                    daChartData.SelectCommand.Parameters.AddWithValue("@StartTime", startTime);
                    daChartData.SelectCommand.Parameters.AddWithValue("@EndTime", endTime);
                                       
                    // Counter ids are passed in check order. For example, with two left counters
                    // checked, @LeftCounterID1 and @LeftCounterID2 get their ids, @LeftCounterID3
                    // to 5 get -1, and _LeftCurrentCounters gets length 2.
                    List<PerfMonCounterItem> counterItems = cmbLeftCustomCounters.GetCheckedItems<PerfMonCounterItem>();
                    // Names of the queried counters are recorded before the query runs, and
                    // the catch block puts back the previous ones when it fails.
                    // IsCurrentSelection and the restore buttons compare against them.
                    _LeftCurrentCounters = new string[counterItems.Count];

                    int i = 0;
                    // The loop runs over LeftSeries.Count, not the checked count, so that all five
                    // left parameters named in the command text get a value.
                    while (i < LeftSeries.Count) 
                    { 
                        if (counterItems.Count > i) 
                        {
                            _LeftCurrentCounters[i] = counterItems[i].Name;
                            daChartData.SelectCommand.Parameters.AddWithValue("@LeftCounterID" + (i + 1), counterItems[i].Id);
                        }
                        else
                            daChartData.SelectCommand.Parameters.AddWithValue("@LeftCounterID" + (i + 1), -1);

                        i++; 
                    }

                    // Same filling for the right side and its five @RightCounterID parameters.
                    counterItems = cmbRightCustomCounters.GetCheckedItems<PerfMonCounterItem>();
                    _RightCurrentCounters = new string[counterItems.Count];
                    
                    int j = 0;
                    while (j < RightSeries.Count)
                    {
                        if (counterItems.Count > j)
                        {
                            _RightCurrentCounters[j] = counterItems[j].Name;
                            daChartData.SelectCommand.Parameters.AddWithValue("@RightCounterID" + (j + 1), counterItems[j].Id);
                        }
                        else
                            daChartData.SelectCommand.Parameters.AddWithValue("@RightCounterID" + (j + 1), -1);

                        j++;
                    }

                    daChartData.SelectCommand.Parameters.AddWithValue("@TimeInterval", timeInterval);
                    daChartData.SelectCommand.Parameters.AddWithValue("@ServerID", serverId);

                    daChartData.SelectCommand.CommandTimeout = CommandTimeout;
                    // The procedure's first result set, which the adapter names "Table", is mapped
                    // to TableMapping.
                    daChartData.TableMappings.Add("Table", TableMapping);

                    DataTable dtChartData = new DataTable();
                    daChartData.Fill(dtChartData);

                    // The table is handed over as an object, so that RefreshControlDataUI can post
                    // itself to the UI thread when this runs elsewhere.
                    RefreshControlDataUI(dtChartData);
                }
            }
            catch (Exception ex)
            {
                // Restoring the saved arrays keeps IsCurrentSelection and the restore buttons
                // pointing at the counters that were actually charted.
                _LeftCurrentCounters = executedLeft;
                _RightCurrentCounters = executedRight;
                if (ErrorOccurred != null)
                    ErrorOccurred(this, new UnhandledExceptionEventArgs(ex, false));
            }
            finally
            {
                if (!releaseConnection && cn != null)
                    cn.Close();

                this.SetProperty("Enabled", true);
            }
        }

        /// <summary>
        /// Off the UI thread this posts itself with BeginInvoke and returns before anything is
        /// bound. A state that is not a DataTable is ignored.
        /// </summary>
        public void RefreshControlDataUI(object state)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<object>(RefreshControlDataUI), new object[] { state });
                return;
            }

            DataTable dtChartData = state as DataTable;
            if (dtChartData == null)
                return;

            perfMonChart.SetChartAxes(1, 1, 0, 0);

            // A table with no rows is replaced by DefaultTable, so the series still bind to
            // columns that exist.
            if (dtChartData.Rows.Count == 0)
                dtChartData = DefaultTable;
            
            // Kept so that cmbCustomCounters_ItemCheckChanged can bind this table again when the
            // checks return to the executed selection.
            CurrentDataTable = dtChartData;

            perfMonChart.Data.SwapRowsAndColumns = true;

            UpdateSeries(LeftSeries, _LeftCurrentCounters, dtChartData);
            UpdateSeries(RightSeries, _RightCurrentCounters, dtChartData);
            UpdateLegends();

            perfMonChart.InvalidateLayers();
        }

        #region Helper Methods

        private void SetColorScheme(ColorSchemes scheme)
        {
            Color[] colors = null;
            // Linear and Random build one colour per series, while Standard uses the fixed ten.
            // Image indexes 0, 1 and 2 follow the keys set on imgListColorChemes.
            switch (scheme)
            {
                case ColorSchemes.Linear:
                    colors = GetLinearColors(perfMonChart.Series.Count);
                    btnChangeColorScheme.Appearance.Image = imgListColorChemes.Images[0];
                    break;
                case ColorSchemes.Random:
                    colors = GetRandomColors(perfMonChart.Series.Count);
                    btnChangeColorScheme.Appearance.Image = imgListColorChemes.Images[1];
                    break;
                case ColorSchemes.Standard:
                    colors = standardColors;
                    btnChangeColorScheme.Appearance.Image = imgListColorChemes.Images[2];
                    break;
            }

            btnChangeColorScheme.Text = string.Format("Change Color Scheme [{0}]", CurrentColorScheme.ToString());

            // With a count mismatch, the button's image and text still change but the series keep
            // their colours.
            if (colors.Length != perfMonChart.Series.Count)
                return;

            NumericSeries series = null;
            for (int i = 0; i < perfMonChart.Series.Count; i++)
            {
                series = perfMonChart.Series[i] as NumericSeries;
                if (series != null)
                {
                    // Fill and stroke get the same colour, and UpdateLegends copies Fill into the
                    // legend swatches.
                    series.PEs[0].Fill = colors[i];
                    series.PEs[0].Stroke = colors[i];
                }
            }

            UpdateLegends();

            perfMonChart.InvalidateLayers();
        }

        /// <summary>
        /// Distinct colours are drawn from ColorsHelper.ColorsStock while the index is below the
        /// stock's length. After that, distinct random RGB colours are used. For example, a stock
        /// of 4 and a count of 10 gives 4 stock colours and 6 random ones.
        /// </summary>
        private Color[] GetRandomColors(int count)
        {
            List<Color> colors = new List<Color>(count);
            Color[] stock = ColorsHelper.ColorsStock;
            Color color = Color.Empty;
            for (int i = 0; i < count; i++)
            {
                if (stock.Length > i)
                {
                    do
                    {
                        color = stock[randomGenerator.Next(0, stock.Length)];
                    }
                    while (colors.Contains(color));
                }
                else
                {
                    do
                    {
                        color = Color.FromArgb(randomGenerator.Next(0, 256), randomGenerator.Next(0, 256), randomGenerator.Next(0, 256));
                    }
                    while (colors.Contains(color));
                }

                colors.Add(color);
            }
            return colors.ToArray();
        }

        /// <summary>
        /// Takes the stock colours in order and starts again at the first one when the stock runs
        /// out. For example, a stock of 4 and a count of 10 uses indexes 0,1,2,3,0,1,2,3,0,1.
        /// </summary>
        private Color[] GetLinearColors(int count)
        {
            Color[] colors = new Color[count];
            Color[] stock = ColorsHelper.ColorsStock;
            int i = 0, j = 0;
            while (i < colors.Length)
            {
                if (j >= stock.Length) // Colors of the stock are finished, restart the stock
                    j = 0;

                colors[i] = stock[j];
                i++;
                j++;
            }
            return colors;
        }

        /// <summary>
        /// The columns are Label, then LeftValue1, RightValue1 and so on up to the fifth pair, then
        /// StartTime. The right columns are counted by LeftSeries.Count, so both layers are taken
        /// to hold the same number of series.
        /// </summary>
        private DataTable CreateDefaultTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Label", typeof(string));
            for (int i = 1; i <= LeftSeries.Count; i++)
            {
                table.Columns.Add("LeftValue" + i, typeof(int));
                table.Columns.Add("RightValue" + i, typeof(int));
            }
            table.Columns.Add("StartTime", typeof(string));
            return table;
        }

        private void InitializeLegends()
        {
            // With five series per layer, this gives five rows, and the colour scheme button in
            // column 2 spans all of them.
            tblLegend.RowCount = Math.Max(LeftSeries.Count, RightSeries.Count);

            foreach (RowStyle item in tblLegend.RowStyles)
                item.SizeType = SizeType.AutoSize;

            tblLegend.SetRowSpan(btnChangeColorScheme, tblLegend.RowCount);

            Panel panel = null;
            Label label = null;
            Panel colorPanel = null;
            bool isLeft = false;

            int li = 0, ri = 0; //label counter

            // Left series get a swatch in column 0 and a label in column 1; right series get a
            // label in column 3 and a swatch in column 4. li and ri give each side its own row
            // number.
            for (int i = 0; i < perfMonChart.Series.Count; i++)
            {
                isLeft = LeftSeries.Contains(perfMonChart.Series[i]);

                label = new Label();
                label.AutoSize = true;
                label.Tag = perfMonChart.Series[i];
                label.Margin = new Padding(0);
                label.Cursor = Cursors.Hand;
                label.Click += lblName_Click;
                // Every swatch and label starts hidden, and UpdateLegends shows those whose series
                // has a label.
                label.Visible = false;

                panel = new Panel();
                panel.AutoSize = true;
                panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                panel.Margin = new Padding(0, 0, 0, 0);
                // The label sits in a panel docked toward its own edge, so right-side names line
                // up against the right border.
                panel.Dock = isLeft ? DockStyle.Left : DockStyle.Right;
                panel.Controls.Add(label);

                colorPanel = new Panel();
                colorPanel.Size = new Size(10, 10);
                colorPanel.BorderStyle = BorderStyle.FixedSingle;
                colorPanel.Margin = new Padding(1, 3, 3, 1);
                colorPanel.Tag = perfMonChart.Series[i];
                colorPanel.Visible = false;

                tblLegend.Controls.Add(colorPanel, isLeft ? 0 : 4, isLeft ? li : ri);
                tblLegend.Controls.Add(panel, isLeft ? 1 : 3, isLeft ? li : ri);

                if (isLeft)
                    li++;
                else
                    ri++;
            }
        }

        /// <summary>
        /// Walks the legend breadth-first by adding to the list it loops over. Panels that have
        /// children and no Tag are the label wrappers, so they are queued to reach their labels;
        /// swatches carry a Tag and are not queued.
        /// </summary>
        private void UpdateLegends()
        {
            List<Control> ctrlCollection = new List<Control>() { tblLegend };

            for (int i = 0; i < ctrlCollection.Count; i++)
            {
                foreach (Control ctrl in ctrlCollection[i].Controls)
                {
                    if (ctrl is Panel && ctrl.Controls.Count > 0 && ctrl.Tag == null)
                        ctrlCollection.Add(ctrl);

                    if (ctrl.Tag is NumericSeries)
                    {
                        if (ctrl is Label)
                        {
                            // A greyed label returns to ControlText, and its series is shown again
                            // when it has a counter, as UpdateSeries has just set it.
                            if (ctrl.ForeColor != SystemColors.ControlText)
                            {
                                ctrl.ForeColor = SystemColors.ControlText;
                                (ctrl.Tag as NumericSeries).Visible = !string.IsNullOrEmpty((ctrl.Tag as NumericSeries).Label);
                            }

                            ctrl.Text = (ctrl.Tag as NumericSeries).Label;
                        }
                        else if (ctrl is Panel)
                        {
                            // The swatch takes the series' current Fill, so it follows
                            // SetColorScheme.
                            ctrl.BackColor = (ctrl.Tag as NumericSeries).PEs[0].Fill;
                        }
                        // Swatch and label are hidden when their series has an empty label, that
                        // is, when no counter occupies that slot.
                        ctrl.Visible = !string.IsNullOrEmpty((ctrl.Tag as NumericSeries).Label);
                    }
                }
            }
        }

        /// <summary>
        /// Counter i goes to series i. Series past the end of counters get an empty label and are
        /// hidden, but every series is still bound to dt.
        /// </summary>
        private void UpdateSeries(SeriesCollection seriesList, string[] counters, DataTable dt)
        {
            NumericSeries series = null;
            for (int i = 0; i < seriesList.Count; i++)
            {
                series = seriesList[i] as NumericSeries;
                if (series != null)
                {
                    if (counters.Length > i)
                    {
                        series.Label = counters[i];
                        series.Visible = true;
                    }
                    else
                    {
                        series.Label = string.Empty;
                        series.Visible = false;
                    }
                    series.Data.DataSource = dt;
                    series.DataBind();
                }
            }
        }

        /// <summary>
        /// Compares the checked names with the last executed names element by element and in order,
        /// side by side. For example, checked {A, B} against executed {B, A} gives false.
        /// </summary>
        private bool IsCurrentSelection()
        {
            string[] txtValues = cmbLeftCustomCounters.GetCheckedTextValues();
            if (txtValues.Length != _LeftCurrentCounters.Length)
                return false;

            for (int i = 0; i < txtValues.Length; i++)
            {
                if (txtValues[i] != _LeftCurrentCounters[i])
                    return false;
            }

            txtValues = cmbRightCustomCounters.GetCheckedTextValues();
            if (txtValues.Length != _RightCurrentCounters.Length)
                return false;

            for (int i = 0; i < txtValues.Length; i++)
            {
                if (txtValues[i] != _RightCurrentCounters[i])
                    return false;
            }

            return true;
        }

        public bool HideAxisXExtend
        {
            get
            {
                // Reads and writes the chart's own HideAxisXExtend.
                return perfMonChart.HideAxisXExtend;
            }
            set
            {
                perfMonChart.HideAxisXExtend = value;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the context menu, tooltip manager and image list, and Dispose disposes them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel pnlHeader;
        private Panel pnlContent;
        private Label label5;
        public UltraChartExPerfMon perfMonChart;
        private CheckBox chkShowTimeOnXAxisLeft;
        private Label label1;
        private Panel pnlFooter;
        private TableLayoutPanel tblLegend;
        private Label label3;
        private Label label2;
        private Panel pnlChartOptions;
        private CheckBox chkShowTimeOnXAxisRight;
        private ToggleButton tbRestoreCountersRight;
        private ToggleButton tbRestoreCountersLeft;
        private ContextMenuStrip ctxCommandMenu;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private UltraCheckComboBox cmbLeftCustomCounters;
        private UltraCheckComboBox cmbRightCustomCounters;
        private UltraComboEditor cmbCounterGroupsRight;
        private UltraComboEditor cmbCounterGroupsLeft;
        private TableLayoutPanel tableLayoutPanel2;
        private UltraButtonEx btnShowChart;
        private UltraButtonEx btnChangeColorScheme;
        private ImageList imgListColorChemes;
        private UltraToolTipManager ultraToolTipManager;

        /// <summary>
        /// Only disposes components when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header with the two counter combo boxes, each limited to five checked items,
        /// the chart, and the footer legend. The chart has area "area1" with axes "axisX", "axisY1"
        /// for the left layer and "axisY2" for the right layer. The handlers look these keys up and
        /// rely on the layer order.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            PaintElement axisPaintElement = new PaintElement();
            ChartArea chartArea1 = new ChartArea();
            AxisItem axisX = new AxisItem();
            AxisItem axisY1 = new AxisItem();
            AxisItem axisY2 = new AxisItem();
            PaintElement gridPaintElement = new PaintElement();
            PaintElement areaPaintElement = new PaintElement();
            ChartLayerAppearance leftLayer = new ChartLayerAppearance();
            LineChartAppearance leftLineAppearance = new LineChartAppearance();
            ChartLayerAppearance rightLayer = new ChartLayerAppearance();
            LineChartAppearance rightLineAppearance = new LineChartAppearance();
            NumericSeries series1 = new NumericSeries();
            PaintElement seriesPE1 = new PaintElement();
            NumericSeries series2 = new NumericSeries();
            PaintElement seriesPE2 = new PaintElement();
            NumericSeries series3 = new NumericSeries();
            PaintElement seriesPE3 = new PaintElement();
            NumericSeries series4 = new NumericSeries();
            PaintElement seriesPE4 = new PaintElement();
            NumericSeries series5 = new NumericSeries();
            PaintElement seriesPE5 = new PaintElement();
            NumericSeries series6 = new NumericSeries();
            PaintElement seriesPE6 = new PaintElement();
            NumericSeries series7 = new NumericSeries();
            PaintElement seriesPE7 = new PaintElement();
            NumericSeries series8 = new NumericSeries();
            PaintElement seriesPE8 = new PaintElement();
            NumericSeries series9 = new NumericSeries();
            PaintElement seriesPE9 = new PaintElement();
            NumericSeries series10 = new NumericSeries();
            PaintElement seriesPE10 = new PaintElement();
            GradientEffect gradientEffect1 = new GradientEffect();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PerfMonCountersUserControl));
            UltraToolTipInfo chartToolTipInfo = new UltraToolTipInfo("", ToolTipImage.Default, null, DefaultableBoolean.False);
            ctxCommandMenu = new ContextMenuStrip(components);
            toolStripMenuItem1 = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripMenuItem();
            pnlFooter = new Panel();
            tblLegend = new TableLayoutPanel();
            btnChangeColorScheme = new UltraButtonEx();
            pnlChartOptions = new Panel();
            chkShowTimeOnXAxisRight = new CheckBox();
            chkShowTimeOnXAxisLeft = new CheckBox();
            pnlContent = new Panel();
            perfMonChart = new UltraChartExPerfMon();
            ultraToolTipManager = new UltraToolTipManager(components);
            pnlHeader = new Panel();
            tableLayoutPanel2 = new TableLayoutPanel();
            label1 = new Label();
            cmbRightCustomCounters = new UltraCheckComboBox();
            cmbCounterGroupsRight = new UltraComboEditor();
            tbRestoreCountersLeft = new ToggleButton();
            label3 = new Label();
            cmbCounterGroupsLeft = new UltraComboEditor();
            tbRestoreCountersRight = new ToggleButton();
            label5 = new Label();
            cmbLeftCustomCounters = new UltraCheckComboBox();
            label2 = new Label();
            btnShowChart = new UltraButtonEx();
            imgListColorChemes = new ImageList(components);
            ctxCommandMenu.SuspendLayout();
            pnlFooter.SuspendLayout();
            tblLegend.SuspendLayout();
            pnlChartOptions.SuspendLayout();
            pnlContent.SuspendLayout();
            ((ISupportInitialize)perfMonChart).BeginInit();
            pnlHeader.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)cmbCounterGroupsRight).BeginInit();
            ((ISupportInitialize)cmbCounterGroupsLeft).BeginInit();
            SuspendLayout();
            // 
            // ctxCommandMenu
            // 
            ctxCommandMenu.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, toolStripMenuItem2 });
            ctxCommandMenu.Name = "ctxMenu";
            ctxCommandMenu.Size = new Size(166, 48);
            ctxCommandMenu.Text = "Actions";
            ctxCommandMenu.Closed += new ToolStripDropDownClosedEventHandler(ctxMenu_Closed);
            ctxCommandMenu.ItemClicked += new ToolStripItemClickedEventHandler(ctxMenu_ItemClicked);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(165, 22);
            toolStripMenuItem1.Text = "Current Selection";
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(165, 22);
            toolStripMenuItem2.Text = "Clear Selection";
            toolStripMenuItem2.Visible = false;
            // 
            // pnlFooter
            // 
            pnlFooter.AutoSize = true;
            pnlFooter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pnlFooter.Controls.Add(tblLegend);
            pnlFooter.Controls.Add(pnlChartOptions);
            pnlFooter.Dock = DockStyle.Bottom;
            pnlFooter.Location = new Point(0, 252);
            pnlFooter.Margin = new Padding(0);
            pnlFooter.MinimumSize = new Size(0, 20);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(850, 58);
            pnlFooter.TabIndex = 33;
            // 
            // tblLegend
            // 
            tblLegend.AutoSize = true;
            tblLegend.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tblLegend.ColumnCount = 5;
            tblLegend.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 14F));
            tblLegend.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tblLegend.ColumnStyles.Add(new ColumnStyle());
            tblLegend.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tblLegend.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            tblLegend.Controls.Add(btnChangeColorScheme, 2, 0);
            tblLegend.Dock = DockStyle.Fill;
            tblLegend.Location = new Point(0, 21);
            tblLegend.Margin = new Padding(0);
            tblLegend.Name = "tblLegend";
            tblLegend.RowCount = 1;
            tblLegend.RowStyles.Add(new RowStyle());
            tblLegend.Size = new Size(850, 37);
            tblLegend.TabIndex = 0;
            // 
            // btnChangeColorScheme
            // 
            appearance1.TextHAlignAsString = "Center";
            btnChangeColorScheme.Appearance = appearance1;
            btnChangeColorScheme.Dock = DockStyle.Bottom;
            btnChangeColorScheme.Location = new Point(327, 3);
            btnChangeColorScheme.Margin = new Padding(7, 3, 7, 10);
            btnChangeColorScheme.Name = "btnChangeColorScheme";
            btnChangeColorScheme.Size = new Size(195, 24);
            btnChangeColorScheme.TabIndex = 37;
            btnChangeColorScheme.Text = "Change Color Scheme [Standard]";
            btnChangeColorScheme.Click += new EventHandler(btnChangeColorScheme_Click);
            // 
            // pnlChartOptions
            // 
            pnlChartOptions.AutoSize = true;
            pnlChartOptions.Controls.Add(chkShowTimeOnXAxisRight);
            pnlChartOptions.Controls.Add(chkShowTimeOnXAxisLeft);
            pnlChartOptions.Dock = DockStyle.Top;
            pnlChartOptions.Location = new Point(0, 0);
            pnlChartOptions.Margin = new Padding(0);
            pnlChartOptions.Name = "pnlChartOptions";
            pnlChartOptions.Size = new Size(850, 21);
            pnlChartOptions.TabIndex = 33;
            pnlChartOptions.Visible = false;
            // 
            // chkShowTimeOnXAxisRight
            // 
            chkShowTimeOnXAxisRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkShowTimeOnXAxisRight.AutoSize = true;
            chkShowTimeOnXAxisRight.CheckAlign = ContentAlignment.MiddleRight;
            chkShowTimeOnXAxisRight.Location = new Point(739, 1);
            chkShowTimeOnXAxisRight.Name = "chkShowTimeOnXAxisRight";
            chkShowTimeOnXAxisRight.Size = new Size(107, 17);
            chkShowTimeOnXAxisRight.TabIndex = 47;
            chkShowTimeOnXAxisRight.Text = "Show Date/Time";
            chkShowTimeOnXAxisRight.UseVisualStyleBackColor = true;
            chkShowTimeOnXAxisRight.CheckedChanged += new EventHandler(chkShowTimeOnXAxis_CheckedChanged);
            // 
            // chkShowTimeOnXAxisLeft
            // 
            chkShowTimeOnXAxisLeft.AutoSize = true;
            chkShowTimeOnXAxisLeft.Location = new Point(6, 1);
            chkShowTimeOnXAxisLeft.Name = "chkShowTimeOnXAxisLeft";
            chkShowTimeOnXAxisLeft.Size = new Size(107, 17);
            chkShowTimeOnXAxisLeft.TabIndex = 46;
            chkShowTimeOnXAxisLeft.Text = "Show Date/Time";
            chkShowTimeOnXAxisLeft.UseVisualStyleBackColor = true;
            chkShowTimeOnXAxisLeft.CheckedChanged += new EventHandler(chkShowTimeOnXAxis_CheckedChanged);
            // 
            // pnlContent
            // 
            pnlContent.Controls.Add(perfMonChart);
            pnlContent.Dock = DockStyle.Fill;
            pnlContent.Location = new Point(0, 52);
            pnlContent.Margin = new Padding(0);
            pnlContent.Name = "pnlContent";
            pnlContent.Size = new Size(850, 200);
            pnlContent.TabIndex = 1;
            // 
            // perfMonChart
            // 
            perfMonChart.ChartType = ChartType.Composite;
            perfMonChart.AutoSize = true;
            perfMonChart.Axis.BackColor = Color.FromArgb(255, 248, 220);
            axisPaintElement.ElementType = PaintElementType.None;
            axisPaintElement.Fill = Color.FromArgb(255, 248, 220);
            perfMonChart.Axis.PE = axisPaintElement;
            perfMonChart.Axis.X.Labels.Font = new Font("Verdana", 7F);
            perfMonChart.Axis.X.Labels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            perfMonChart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            perfMonChart.Axis.X.Labels.SeriesLabels.FormatString = "";
            perfMonChart.Axis.X.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            perfMonChart.Axis.X.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.X.Labels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.X.LineThickness = 1;
            perfMonChart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.X.MajorGridLines.Color = Color.Gainsboro;
            perfMonChart.Axis.X.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.X.MajorGridLines.Visible = true;
            perfMonChart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.X.MinorGridLines.Color = Color.LightGray;
            perfMonChart.Axis.X.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.X.MinorGridLines.Visible = false;
            perfMonChart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            perfMonChart.Axis.X.Visible = true;
            perfMonChart.Axis.X2.Labels.Font = new Font("Verdana", 7F);
            perfMonChart.Axis.X2.Labels.HorizontalAlign = StringAlignment.Far;
            perfMonChart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
            perfMonChart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            perfMonChart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            perfMonChart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Far;
            perfMonChart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            perfMonChart.Axis.X2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.X2.Labels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.X2.Labels.Visible = false;
            perfMonChart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.X2.MajorGridLines.Color = Color.Gainsboro;
            perfMonChart.Axis.X2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.X2.MajorGridLines.Visible = true;
            perfMonChart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.X2.MinorGridLines.Color = Color.LightGray;
            perfMonChart.Axis.X2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.X2.MinorGridLines.Visible = false;
            perfMonChart.Axis.X2.Visible = false;
            perfMonChart.Axis.Y.Labels.Font = new Font("Verdana", 7F);
            perfMonChart.Axis.Y.Labels.HorizontalAlign = StringAlignment.Far;
            perfMonChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            perfMonChart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            perfMonChart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Far;
            perfMonChart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Y.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Y.Labels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Y.MajorGridLines.Color = Color.Transparent;
            perfMonChart.Axis.Y.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Y.MajorGridLines.Visible = true;
            perfMonChart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Y.MinorGridLines.Color = Color.Transparent;
            perfMonChart.Axis.Y.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Y.MinorGridLines.Visible = true;
            perfMonChart.Axis.Y.TickmarkInterval = 50D;
            perfMonChart.Axis.Y.TickmarkStyle = AxisTickStyle.Smart;
            perfMonChart.Axis.Y.Visible = true;
            perfMonChart.Axis.Y2.Labels.Font = new Font("Verdana", 7F);
            perfMonChart.Axis.Y2.Labels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            perfMonChart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            perfMonChart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Y2.Labels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Y2.Labels.Visible = false;
            perfMonChart.Axis.Y2.LineThickness = 1;
            perfMonChart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Y2.MajorGridLines.Color = Color.Gainsboro;
            perfMonChart.Axis.Y2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Y2.MajorGridLines.Visible = true;
            perfMonChart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Y2.MinorGridLines.Color = Color.LightGray;
            perfMonChart.Axis.Y2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Y2.MinorGridLines.Visible = false;
            perfMonChart.Axis.Y2.Visible = false;
            perfMonChart.Axis.Z.Labels.Font = new Font("Verdana", 7F);
            perfMonChart.Axis.Z.Labels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.Z.Labels.ItemFormatString = "<ITEM_LABEL>";
            perfMonChart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Z.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Z.Labels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Z.MajorGridLines.Color = Color.Gainsboro;
            perfMonChart.Axis.Z.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Z.MajorGridLines.Visible = true;
            perfMonChart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Z.MinorGridLines.Color = Color.LightGray;
            perfMonChart.Axis.Z.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Z.MinorGridLines.Visible = false;
            perfMonChart.Axis.Z.Visible = false;
            perfMonChart.Axis.Z2.Labels.Font = new Font("Verdana", 7F);
            perfMonChart.Axis.Z2.Labels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.Z2.Labels.ItemFormatString = "";
            perfMonChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            perfMonChart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            perfMonChart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Z2.Labels.VerticalAlign = StringAlignment.Center;
            perfMonChart.Axis.Z2.Labels.Visible = false;
            perfMonChart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Z2.MajorGridLines.Color = Color.Gainsboro;
            perfMonChart.Axis.Z2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Z2.MajorGridLines.Visible = true;
            perfMonChart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            perfMonChart.Axis.Z2.MinorGridLines.Color = Color.LightGray;
            perfMonChart.Axis.Z2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            perfMonChart.Axis.Z2.MinorGridLines.Visible = false;
            perfMonChart.Axis.Z2.Visible = false;
            perfMonChart.BackColor = Color.Empty;
            perfMonChart.BackgroundImageLayout = ImageLayout.Center;
            perfMonChart.Border.Color = Color.FromArgb(191, 219, 255);
            perfMonChart.Border.Thickness = 0;
            perfMonChart.ColorModel.AlphaLevel = ((byte)(150));
            perfMonChart.ColorModel.ModelStyle = ColorModels.CustomSkin;
            axisX.DataType = AxisDataType.String;
            axisX.Extent = 110;
            axisX.Key = "axisX";
            axisX.Labels.Font = new Font("Tahoma", 7.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            axisX.Labels.HorizontalAlign = StringAlignment.Near;
            axisX.Labels.ItemFormatString = "<ITEM_LABEL>";
            axisX.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            axisX.Labels.SeriesLabels.Font = new Font("Arial", 10F);
            axisX.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            axisX.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            axisX.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            axisX.Labels.VerticalAlign = StringAlignment.Center;
            axisX.LineThickness = 1;
            axisX.MajorGridLines.AlphaLevel = ((byte)(255));
            axisX.MajorGridLines.Color = Color.Gainsboro;
            axisX.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            axisX.MajorGridLines.Visible = true;
            axisX.MinorGridLines.AlphaLevel = ((byte)(255));
            axisX.MinorGridLines.Color = Color.LightGray;
            axisX.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            axisX.MinorGridLines.Visible = false;
            axisX.OrientationType = AxisNumber.X_Axis;
            axisX.ScrollScale.Visible = true;
            axisX.SetLabelAxisType = SetLabelAxisType.ContinuousData;
            axisX.TickmarkInterval = 1D;
            axisX.TickmarkStyle = AxisTickStyle.Smart;
            axisY1.DataType = AxisDataType.Numeric;
            axisY1.Extent = 60;
            axisY1.Key = "axisY1";
            axisY1.Labels.Font = new Font("Tahoma", 8.25F);
            axisY1.Labels.FontColor = Color.FromArgb(90, 118, 166);
            axisY1.Labels.HorizontalAlign = StringAlignment.Near;
            axisY1.Labels.ItemFormatString = "<DATA_VALUE:#,##0>  ";
            axisY1.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            axisY1.Labels.SeriesLabels.Font = new Font("Arial", 10F);
            axisY1.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            axisY1.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            axisY1.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            axisY1.Labels.VerticalAlign = StringAlignment.Center;
            axisY1.LineColor = Color.FromArgb(90, 118, 166);
            axisY1.MajorGridLines.AlphaLevel = ((byte)(96));
            axisY1.MajorGridLines.Color = Color.Orange;
            axisY1.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            axisY1.MajorGridLines.Visible = true;
            axisY1.MinorGridLines.AlphaLevel = ((byte)(255));
            axisY1.MinorGridLines.Color = Color.LightGray;
            axisY1.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            axisY1.MinorGridLines.Visible = false;
            axisY1.OrientationType = AxisNumber.Y_Axis;
            axisY1.ScrollScale.Visible = true;
            axisY1.SetLabelAxisType = SetLabelAxisType.ContinuousData;
            axisY1.TickmarkInterval = 0.5D;
            axisY1.TickmarkStyle = AxisTickStyle.Smart;
            axisY2.DataType = AxisDataType.Numeric;
            axisY2.Extent = 60;
            axisY2.Key = "axisY2";
            axisY2.Labels.Font = new Font("Tahoma", 8.25F);
            axisY2.Labels.FontColor = Color.FromArgb(236, 118, 0);
            axisY2.Labels.HorizontalAlign = StringAlignment.Near;
            axisY2.Labels.ItemFormatString = "  <DATA_VALUE:#,##0>";
            axisY2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            axisY2.Labels.SeriesLabels.Font = new Font("Arial", 10F);
            axisY2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            axisY2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            axisY2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            axisY2.Labels.VerticalAlign = StringAlignment.Center;
            axisY2.LineColor = Color.FromArgb(236, 118, 0);
            axisY2.MajorGridLines.AlphaLevel = ((byte)(96));
            axisY2.MajorGridLines.Color = Color.YellowGreen;
            axisY2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            axisY2.MajorGridLines.Visible = true;
            axisY2.MinorGridLines.AlphaLevel = ((byte)(255));
            axisY2.MinorGridLines.Color = Color.LightGray;
            axisY2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            axisY2.MinorGridLines.Visible = false;
            axisY2.OrientationType = AxisNumber.Y2_Axis;
            axisY2.ScrollScale.Visible = true;
            axisY2.SetLabelAxisType = SetLabelAxisType.ContinuousData;
            axisY2.TickmarkInterval = 0.5D;
            axisY2.TickmarkStyle = AxisTickStyle.Smart;
            chartArea1.Axes.Add(axisX);
            chartArea1.Axes.Add(axisY1);
            chartArea1.Axes.Add(axisY2);
            chartArea1.Border.Color = Color.Empty;
            gridPaintElement.ElementType = PaintElementType.SolidFill;
            gridPaintElement.Fill = Color.White;
            gridPaintElement.FillGradientStyle = Infragistics.UltraChart.Shared.Styles.GradientStyle.None;
            gridPaintElement.FillStopColor = Color.White;
            gridPaintElement.Hatch = FillHatchStyle.None;
            gridPaintElement.Stroke = Color.White;
            chartArea1.GridPE = gridPaintElement;
            chartArea1.Key = "area1";
            areaPaintElement.Stroke = Color.Gray;
            chartArea1.PE = areaPaintElement;
            perfMonChart.CompositeChart.ChartAreas.Add(chartArea1);
            leftLayer.AxisXKey = "axisX";
            leftLayer.AxisYKey = "axisY1";
            leftLayer.ChartAreaKey = "area1";
            leftLayer.ChartType = ChartType.LineChart;
            leftLineAppearance.EndStyle = LineCapStyle.SquareAnchor;
            leftLineAppearance.StartStyle = LineCapStyle.SquareAnchor;
            leftLayer.ChartTypeAppearance = leftLineAppearance;
            leftLayer.Key = "leftLayer";
            leftLayer.SeriesList = "series1|series2|series3|series4|series5";
            rightLayer.AxisXKey = "axisX";
            rightLayer.AxisYKey = "axisY2";
            rightLayer.ChartAreaKey = "area1";
            rightLayer.ChartType = ChartType.LineChart;
            rightLineAppearance.EndStyle = LineCapStyle.SquareAnchor;
            rightLineAppearance.StartStyle = LineCapStyle.SquareAnchor;
            rightLayer.ChartTypeAppearance = rightLineAppearance;
            rightLayer.Key = "rightLayer";
            rightLayer.SeriesList = "series6|series7|series8|series9|series10";
            perfMonChart.CompositeChart.ChartLayers.AddRange(new ChartLayerAppearance[] { leftLayer, rightLayer });
            series1.Key = "series1";
            seriesPE1.Fill = Color.FromArgb(39, 51, 73);
            seriesPE1.Stroke = Color.FromArgb(39, 51, 73);
            series1.PEs.AddRange(new PaintElement[] { seriesPE1 });
            series2.Key = "series2";
            seriesPE2.Fill = Color.FromArgb(65, 84, 119);
            seriesPE2.Stroke = Color.FromArgb(65, 84, 119);
            series2.PEs.AddRange(new PaintElement[] { seriesPE2 });
            series3.Key = "series3";
            seriesPE3.Fill = Color.FromArgb(90, 118, 166);
            seriesPE3.Stroke = Color.FromArgb(90, 118, 166);
            series3.PEs.AddRange(new PaintElement[] { seriesPE3 });
            series4.Key = "series4";
            seriesPE4.Fill = Color.FromArgb(132, 152, 188);
            seriesPE4.Stroke = Color.FromArgb(132, 152, 188);
            series4.PEs.AddRange(new PaintElement[] { seriesPE4 });
            series5.Key = "series5";
            seriesPE5.Fill = Color.FromArgb(171, 185, 209);
            seriesPE5.Stroke = Color.FromArgb(171, 185, 209);
            series5.PEs.AddRange(new PaintElement[] { seriesPE5 });
            series6.Key = "series6";
            seriesPE6.Fill = Color.FromArgb(116, 58, 0);
            seriesPE6.Stroke = Color.FromArgb(116, 58, 0);
            series6.PEs.AddRange(new PaintElement[] { seriesPE6 });
            series7.Key = "series7";
            seriesPE7.Fill = Color.FromArgb(176, 88, 0);
            seriesPE7.Stroke = Color.FromArgb(176, 88, 0);
            series7.PEs.AddRange(new PaintElement[] { seriesPE7 });
            series8.Key = "series8";
            seriesPE8.Fill = Color.FromArgb(236, 118, 0);
            seriesPE8.Stroke = Color.FromArgb(236, 118, 0);
            series8.PEs.AddRange(new PaintElement[] { seriesPE8 });
            series9.Key = "series9";
            seriesPE9.Fill = Color.FromArgb(255, 150, 45);
            seriesPE9.Stroke = Color.FromArgb(255, 150, 45);
            series9.PEs.AddRange(new PaintElement[] { seriesPE9 });
            series10.Key = "series10";
            seriesPE10.Fill = Color.FromArgb(255, 183, 111);
            seriesPE10.Stroke = Color.FromArgb(255, 183, 111);
            series10.PEs.AddRange(new PaintElement[] { seriesPE10 });
            perfMonChart.CompositeChart.Series.AddRange(new ISeries[] { series1, series2, series3, series4, series5, series6, series7, series8, series9, series10 });
            perfMonChart.Data.EmptyStyle.LineStyle.DrawStyle = LineDrawStyle.Dash;
            perfMonChart.Dock = DockStyle.Fill;
            gradientEffect1.Style = Infragistics.UltraChart.Shared.Styles.GradientStyle.ForwardDiagonal;
            perfMonChart.Effects.Effects.Add(gradientEffect1);
            perfMonChart.EmptyChartText = "Data Not Available.";
            perfMonChart.ForeColor = SystemColors.ControlText;
            perfMonChart.Location = new Point(0, 0);
            perfMonChart.Name = "perfMonChart";
            perfMonChart.ScrollBarImage = ((Bitmap)(resources.GetObject("perfMonChart.ScrollBarImage")));
            perfMonChart.Size = new Size(850, 200);
            perfMonChart.TabIndex = 30;
            perfMonChart.TitleLeft.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            perfMonChart.TitleLeft.FontColor = Color.Firebrick;
            perfMonChart.TitleLeft.HorizontalAlign = StringAlignment.Center;
            perfMonChart.TitleLeft.Margins.Right = 0;
            perfMonChart.TitleLeft.Visible = true;
            perfMonChart.TitleRight.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            perfMonChart.TitleRight.FontColor = Color.ForestGreen;
            perfMonChart.TitleRight.HorizontalAlign = StringAlignment.Center;
            perfMonChart.TitleRight.Margins.Left = 10;
            perfMonChart.TitleRight.Visible = true;
            chartToolTipInfo.Enabled = DefaultableBoolean.False;
            perfMonChart.ToolTipInfo = chartToolTipInfo;
            perfMonChart.ToolTipManager = ultraToolTipManager;
            perfMonChart.Tooltips.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            perfMonChart.Tooltips.FormatString = "";
            perfMonChart.Tooltips.HighlightFillColor = Color.Gold;
            perfMonChart.Tooltips.Overflow = TooltipOverflow.ChartArea;
            ultraToolTipManager.SetUltraToolTip(perfMonChart, chartToolTipInfo);
            // 
            // ultraToolTipManager
            // 
            ultraToolTipManager.AutoPopDelay = 0;
            ultraToolTipManager.ContainingControl = this;
            ultraToolTipManager.DisplayStyle = ToolTipDisplayStyle.WindowsVista;
            // 
            // pnlHeader
            // 
            pnlHeader.AutoScroll = true;
            pnlHeader.AutoScrollMinSize = new Size(600, 37);
            pnlHeader.Controls.Add(tableLayoutPanel2);
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Location = new Point(0, 0);
            pnlHeader.Margin = new Padding(0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new Size(850, 52);
            pnlHeader.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 11;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 21F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.Controls.Add(label1, 10, 0);
            tableLayoutPanel2.Controls.Add(cmbRightCustomCounters, 9, 0);
            tableLayoutPanel2.Controls.Add(cmbCounterGroupsRight, 7, 0);
            tableLayoutPanel2.Controls.Add(tbRestoreCountersLeft, 4, 0);
            tableLayoutPanel2.Controls.Add(label3, 8, 0);
            tableLayoutPanel2.Controls.Add(cmbCounterGroupsLeft, 3, 0);
            tableLayoutPanel2.Controls.Add(tbRestoreCountersRight, 6, 0);
            tableLayoutPanel2.Controls.Add(label5, 0, 0);
            tableLayoutPanel2.Controls.Add(cmbLeftCustomCounters, 1, 0);
            tableLayoutPanel2.Controls.Add(label2, 2, 0);
            tableLayoutPanel2.Controls.Add(btnShowChart, 5, 0);
            tableLayoutPanel2.Dock = DockStyle.Top;
            tableLayoutPanel2.Location = new Point(0, 0);
            tableLayoutPanel2.Margin = new Padding(0);
            tableLayoutPanel2.MinimumSize = new Size(600, 37);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new Size(850, 37);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Right;
            label1.AutoSize = true;
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(815, 12);
            label1.Margin = new Padding(3, 10, 3, 10);
            label1.Name = "label1";
            label1.Size = new Size(32, 13);
            label1.TabIndex = 47;
            label1.Text = "Right";
            // 
            // cmbRightCustomCounters
            // 
            cmbRightCustomCounters.Dock = DockStyle.Top;
            cmbRightCustomCounters.DropDownButtonAppearance.TextHAlignAsString = "Left";
            cmbRightCustomCounters.DropDownButtonSelectionBackColor = SystemColors.HotTrack;
            cmbRightCustomCounters.DropDownButtonSelectionForeColor = Color.White;
            cmbRightCustomCounters.DropDownHeaderBackColor = Color.Empty;
            cmbRightCustomCounters.DropDownHeaderVisible = true;
            cmbRightCustomCounters.DropDownListViewPartUseAppStyling = false;
            cmbRightCustomCounters.DropDownMaxCheckedItems = 5;
            cmbRightCustomCounters.DropDownSelectedValuesSeparator = ", ";
            cmbRightCustomCounters.DropDownSize = new Size(480, 200);
            cmbRightCustomCounters.Location = new Point(644, 8);
            cmbRightCustomCounters.Margin = new Padding(5, 8, 5, 8);
            cmbRightCustomCounters.Name = "cmbRightCustomCounters";
            cmbRightCustomCounters.Size = new Size(162, 21);
            cmbRightCustomCounters.TabIndex = 56;
            cmbRightCustomCounters.ToolTipsAppearance.BackColor = Color.FromArgb(255, 255, 225);
            cmbRightCustomCounters.ToolTipsAppearance.BackColor2 = Color.FromArgb(255, 255, 225);
            cmbRightCustomCounters.CheckedItemsCollectionChanged += new EventHandler(cmbCustomCounters_ItemCheckChanged);
            // 
            // cmbCounterGroupsRight
            // 
            cmbCounterGroupsRight.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cmbCounterGroupsRight.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            cmbCounterGroupsRight.DropDownListWidth = -1;
            cmbCounterGroupsRight.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            cmbCounterGroupsRight.Location = new Point(512, 8);
            cmbCounterGroupsRight.Margin = new Padding(5);
            cmbCounterGroupsRight.Name = "cmbCounterGroupsRight";
            cmbCounterGroupsRight.Size = new Size(103, 19);
            cmbCounterGroupsRight.TabIndex = 57;
            cmbCounterGroupsRight.UseFlatMode = DefaultableBoolean.True;
            cmbCounterGroupsRight.Visible = false;
            // 
            // tbRestoreCountersLeft
            // 
            tbRestoreCountersLeft.Anchor = AnchorStyles.Left;
            tbRestoreCountersLeft.Appearance.Image = ((Image)(resources.GetObject("tbRestoreCountersLeft.Appearance.Image")));
            tbRestoreCountersLeft.Appearance.ImageKey = null;
            tbRestoreCountersLeft.Appearance.ToolTip = "Restore Last Executed Selection";
            tbRestoreCountersLeft.AutoSize = true;
            tbRestoreCountersLeft.BackColor = Color.Transparent;
            tbRestoreCountersLeft.CheckedAppearance.ImageKey = null;
            tbRestoreCountersLeft.CheckOnClick = false;
            tbRestoreCountersLeft.FlatAppearance.BorderSize = 0;
            tbRestoreCountersLeft.FlatStyle = FlatStyle.Flat;
            tbRestoreCountersLeft.Image = ((Image)(resources.GetObject("tbRestoreCountersLeft.Image")));
            tbRestoreCountersLeft.Location = new Point(335, 7);
            tbRestoreCountersLeft.Margin = new Padding(0);
            tbRestoreCountersLeft.MaximumSize = new Size(21, 22);
            tbRestoreCountersLeft.MinimumSize = new Size(21, 22);
            tbRestoreCountersLeft.Name = "tbRestoreCountersLeft";
            tbRestoreCountersLeft.Size = new Size(21, 22);
            tbRestoreCountersLeft.TabIndex = 53;
            tbRestoreCountersLeft.ToolTip = null;
            tbRestoreCountersLeft.UseVisualStyleBackColor = false;
            tbRestoreCountersLeft.Click += new EventHandler(tbRestoreCounters_Click);
            tbRestoreCountersLeft.MouseHover += new EventHandler(Control_MouseHoverTooltip);
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new Point(620, 12);
            label3.Margin = new Padding(0, 10, 0, 10);
            label3.Name = "label3";
            label3.Size = new Size(19, 13);
            label3.TabIndex = 52;
            label3.Text = "-->";
            label3.Visible = false;
            // 
            // cmbCounterGroupsLeft
            // 
            cmbCounterGroupsLeft.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            cmbCounterGroupsLeft.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            cmbCounterGroupsLeft.DropDownListWidth = -1;
            cmbCounterGroupsLeft.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            cmbCounterGroupsLeft.Location = new Point(227, 8);
            cmbCounterGroupsLeft.Margin = new Padding(5);
            cmbCounterGroupsLeft.Name = "cmbCounterGroupsLeft";
            cmbCounterGroupsLeft.Size = new Size(103, 19);
            cmbCounterGroupsLeft.TabIndex = 55;
            cmbCounterGroupsLeft.UseFlatMode = DefaultableBoolean.True;
            cmbCounterGroupsLeft.Visible = false;
            // 
            // tbRestoreCountersRight
            // 
            tbRestoreCountersRight.Anchor = AnchorStyles.Right;
            tbRestoreCountersRight.Appearance.Image = ((Image)(resources.GetObject("tbRestoreCountersRight.Appearance.Image")));
            tbRestoreCountersRight.Appearance.ImageKey = null;
            tbRestoreCountersRight.Appearance.ToolTip = "Restore Last Executed Selection";
            tbRestoreCountersRight.AutoSize = true;
            tbRestoreCountersRight.CheckedAppearance.ImageKey = null;
            tbRestoreCountersRight.CheckOnClick = false;
            tbRestoreCountersRight.FlatAppearance.BorderSize = 0;
            tbRestoreCountersRight.FlatStyle = FlatStyle.Flat;
            tbRestoreCountersRight.Image = ((Image)(resources.GetObject("tbRestoreCountersRight.Image")));
            tbRestoreCountersRight.Location = new Point(486, 7);
            tbRestoreCountersRight.Margin = new Padding(0);
            tbRestoreCountersRight.MaximumSize = new Size(21, 22);
            tbRestoreCountersRight.MinimumSize = new Size(21, 22);
            tbRestoreCountersRight.Name = "tbRestoreCountersRight";
            tbRestoreCountersRight.Size = new Size(21, 22);
            tbRestoreCountersRight.TabIndex = 54;
            tbRestoreCountersRight.ToolTip = null;
            tbRestoreCountersRight.UseVisualStyleBackColor = false;
            tbRestoreCountersRight.Click += new EventHandler(tbRestoreCounters_Click);
            tbRestoreCountersRight.MouseHover += new EventHandler(Control_MouseHoverTooltip);
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            label5.AutoSize = true;
            label5.ImeMode = ImeMode.NoControl;
            label5.Location = new Point(3, 12);
            label5.Margin = new Padding(3, 10, 3, 10);
            label5.Name = "label5";
            label5.Size = new Size(25, 13);
            label5.TabIndex = 44;
            label5.Text = "Left";
            // 
            // cmbLeftCustomCounters
            // 
            cmbLeftCustomCounters.Dock = DockStyle.Top;
            cmbLeftCustomCounters.DropDownButtonAppearance.TextHAlignAsString = "Left";
            cmbLeftCustomCounters.DropDownButtonSelectionBackColor = SystemColors.HotTrack;
            cmbLeftCustomCounters.DropDownButtonSelectionForeColor = Color.White;
            cmbLeftCustomCounters.DropDownHeaderBackColor = Color.Empty;
            cmbLeftCustomCounters.DropDownHeaderVisible = true;
            cmbLeftCustomCounters.DropDownListViewPartUseAppStyling = false;
            cmbLeftCustomCounters.DropDownMaxCheckedItems = 5;
            cmbLeftCustomCounters.DropDownSelectedValuesSeparator = ", ";
            cmbLeftCustomCounters.DropDownSize = new Size(480, 200);
            cmbLeftCustomCounters.Location = new Point(36, 8);
            cmbLeftCustomCounters.Margin = new Padding(5, 8, 5, 8);
            cmbLeftCustomCounters.Name = "cmbLeftCustomCounters";
            cmbLeftCustomCounters.Size = new Size(162, 21);
            cmbLeftCustomCounters.TabIndex = 54;
            cmbLeftCustomCounters.ToolTipsAppearance.BackColor = Color.FromArgb(255, 255, 225);
            cmbLeftCustomCounters.ToolTipsAppearance.BackColor2 = Color.FromArgb(255, 255, 225);
            cmbLeftCustomCounters.CheckedItemsCollectionChanged += new EventHandler(cmbCustomCounters_ItemCheckChanged);
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new Point(203, 12);
            label2.Margin = new Padding(0, 10, 0, 10);
            label2.Name = "label2";
            label2.Size = new Size(19, 13);
            label2.TabIndex = 51;
            label2.Text = "<--";
            label2.Visible = false;
            // 
            // btnShowChart
            // 
            btnShowChart.Location = new Point(361, 7);
            btnShowChart.Margin = new Padding(5, 7, 5, 5);
            btnShowChart.Name = "btnShowChart";
            btnShowChart.Size = new Size(120, 23);
            btnShowChart.TabIndex = 58;
            btnShowChart.Text = "Show Chart";
            btnShowChart.Click += new EventHandler(btnShowChart_Click);
            // 
            // imgListColorChemes
            // 
            imgListColorChemes.ImageStream = ((ImageListStreamer)(resources.GetObject("imgListColorChemes.ImageStream")));
            imgListColorChemes.TransparentColor = Color.Transparent;
            imgListColorChemes.Images.SetKeyName(0, "ColorSchemeLinear.png");
            imgListColorChemes.Images.SetKeyName(1, "ColorSchemeRandom.png");
            imgListColorChemes.Images.SetKeyName(2, "ColorSchemeStandard.png");
            // 
            // PerfMonCountersUserControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlContent);
            Controls.Add(pnlFooter);
            Controls.Add(pnlHeader);
            Name = "PerfMonCountersUserControl";
            Size = new Size(850, 310);
            Load += new EventHandler(PerfMonCountersUserControl_Load);
            Resize += new EventHandler(PerfMonCountersUserControl_Resize);
            ctxCommandMenu.ResumeLayout(false);
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            tblLegend.ResumeLayout(false);
            pnlChartOptions.ResumeLayout(false);
            pnlChartOptions.PerformLayout();
            pnlContent.ResumeLayout(false);
            pnlContent.PerformLayout();
            ((ISupportInitialize)perfMonChart).EndInit();
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)cmbCounterGroupsRight).EndInit();
            ((ISupportInitialize)cmbCounterGroupsLeft).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
