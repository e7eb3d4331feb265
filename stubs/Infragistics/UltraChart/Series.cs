// Stand-in for the Infragistics Windows Forms suite: chart series bound to a DataTable
// (Infragistics.UltraChart.Data.Series) and the chart's data error (Infragistics.UltraChart).
using System;
using System.Collections.Generic;
using System.Data;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;

namespace Infragistics.UltraChart
{
    /// <summary>Data the chart cannot draw or bind.</summary>
    public class ChartException : Exception
    {
        public ChartException(string message) : base(message)
        {
        }
    }
}

namespace Infragistics.UltraChart.Data.Series
{
    public interface ISeries
    {
        string Key { get; set; }
        string Label { get; set; }
        bool Visible { get; set; }
        ChartItemCollection<PaintElement> PEs { get; }
    }

    public class SeriesCollection : ChartItemCollection<ISeries>
    {
        internal SeriesCollection(Action<ISeries> attach) : base(s => s.Key, attach)
        {
        }
    }

    /// <summary>Where a numeric series takes its points: a DataTable, its value and label columns.</summary>
    public class NumericDataAppearance
    {
        public object DataSource { get; set; }
        public string ValueColumn { get; set; }
        public string LabelColumn { get; set; }
    }

    /// <summary>A series of numbers, one point per row of its data source; an empty value is no point.</summary>
    public class NumericSeries : ISeries
    {
        private bool _visible = true;

        public NumericSeries()
        {
            Label = string.Empty;
            PEs = new ChartItemCollection<PaintElement>(null, null);
            Data = new NumericDataAppearance();
            Values = new List<double?>();
            Labels = new List<string>();
        }

        public string Key { get; set; }
        public string Label { get; set; }
        public ChartItemCollection<PaintElement> PEs { get; private set; }
        public NumericDataAppearance Data { get; private set; }
        internal List<double?> Values { get; private set; }
        internal List<string> Labels { get; private set; }
        internal Infragistics.Win.UltraWinChart.UltraChart Chart { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Repaint();
            }
        }

        /// <summary>Reads the points from the rows of Data.DataSource (none without a value column).</summary>
        public void DataBind()
        {
            Values.Clear();
            Labels.Clear();
            DataTable table = Data.DataSource as DataTable;
            if (table == null && Data.DataSource != null)
                throw new ChartException("A numeric series binds to a DataTable, not to " + Data.DataSource.GetType().Name + ".");
            if (table != null && !string.IsNullOrEmpty(Data.ValueColumn))
            {
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    object value = row[Data.ValueColumn];
                    Values.Add(value == DBNull.Value ? (double?)null : Convert.ToDouble(value));
                    Labels.Add(string.IsNullOrEmpty(Data.LabelColumn) ? null : Convert.ToString(row[Data.LabelColumn]));
                }
            }
            Repaint();
        }

        private void Repaint()
        {
            if (Chart != null)
                Chart.Invalidate();
        }
    }
}
