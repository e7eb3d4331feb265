/*
 * Tests the ExtensionsUI.UltraGridExtensions helpers on grids with six columns, C0 to C5, typed by
 * Types in order. Each grid is bound either to a DataSet table or to an UltraDataSource. Numeric
 * alignment is read back from band 0's cell appearances through Aligned. Header height is checked
 * on formats, alignments, label sizes and a one-pixel growth in cell height.
 */
using System;
using System.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace TeltaTia.Tests
{
  /// <summary>
  /// The grid helpers of ExtensionsUI on grids bound to a DataSet table and to an UltraDataSource.
  /// </summary>
  public class GridTests
  {
    /// <summary>
    /// The column order is fixed: index i is column "C" + i. long? shows the difference between the
    /// two sources: a DataTable stores it as long, but an UltraDataSource keeps the Nullable type.
    /// </summary>
    private static readonly Type[] Types = { typeof(string), typeof(int), typeof(double), typeof(DateTime), typeof(long?), typeof(bool) };

    private static UltraGrid DataSetGrid()
    {
      DataSet set = new DataSet();
      DataTable table = set.Tables.Add("Samples");
      for (int i = 0; i < Types.Length; i++)
        table.Columns.Add("C" + i, Nullable.GetUnderlyingType(Types[i]) ?? Types[i]).AllowDBNull = true;
      return new UltraGrid() { DataSource = set, DataMember = "Samples" };
    }

    [Fact]
    public void NumericColumnsOfATableAndOfAnUltraDataSourceGetTheAlignment()
    {
      UltraGrid grid = DataSetGrid();
      ExtensionsUI.UltraGridExtensions.UltraGrid_AlignNumericColumns(grid, HAlign.Right, VAlign.Bottom);
      // int, double and long (columns 1, 2 and 4) are numeric; string, DateTime and bool are not.
      Assert.Equal(new[] { false, true, true, false, true, false }, Aligned(grid));

      // A DataMember that names no table aligns nothing.
      UltraGrid other = DataSetGrid();
      other.DataMember = "Missing";
      ExtensionsUI.UltraGridExtensions.UltraGrid_AlignNumericColumns(other, HAlign.Right, VAlign.Bottom);
      // The member is set back before reading, so band 0 shows the real table's columns; new
      // bool[6] expects every column unaligned.
      other.DataMember = "Samples";
      Assert.Equal(new bool[6], Aligned(other));

      // Nullable wrappers are not numeric in an UltraDataSource.
      UltraDataSource source = new UltraDataSource();
      for (int i = 0; i < Types.Length; i++)
        source.Band.Columns.Add("C" + i, Types[i]);
      UltraGrid bound = new UltraGrid() { DataSource = source };
      ExtensionsUI.UltraGridExtensions.UltraGrid_AlignNumericColumns(bound, HAlign.Right, VAlign.Bottom);
      Assert.Equal(new[] { false, true, true, false, false, false }, Aligned(bound));
    }

    private static bool[] Aligned(UltraGrid grid)
    {
      bool[] aligned = new bool[Types.Length];
      for (int i = 0; i < aligned.Length; i++)
      {
        Appearance cell = grid.DisplayLayout.Bands[0].Columns[i].CellAppearance;
        // A column counts only when both the horizontal and vertical alignments match.
        aligned[i] = cell.TextHAlign == HAlign.Right && cell.TextVAlign == VAlign.Bottom;
      }
      return aligned;
    }

    [Fact]
    public void HeadersHeightSetsFormatsAlignmentsAndTheLabelHeight()
    {
      UltraGrid grid = DataSetGrid();
      UltraGridBand band = grid.DisplayLayout.Bands[0];
      band.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.Vertical;
      // The cell height is captured before the call so the one-pixel growth can be checked.
      int cellHeight = band.Columns[0].RowLayoutColumnInfo.ActualCellSize.Height;

      ExtensionsUI.UltraGridExtensions.UltraGrid_SetColumnHeadersHeight(grid, 40);
      // The second call with the same height checks that repeating it changes nothing further.
      ExtensionsUI.UltraGridExtensions.UltraGrid_SetColumnHeadersHeight(grid, 40);

      // Integers and long get N0, double N2 and DateTime a full timestamp, all right-aligned
      // except DateTime, which is left-aligned; string and bool keep no format and the default
      // alignment.
      string[] formats = { null, "N0", "N2", "yyyy-MM-dd HH:mm:ss", "N0", null };
      HAlign[] aligns = { HAlign.Default, HAlign.Right, HAlign.Right, HAlign.Left, HAlign.Right, HAlign.Default };
      for (int i = 0; i < formats.Length; i++)
      {
        UltraGridColumn col = band.Columns[i];
        Assert.Equal(formats[i], col.Format);
        Assert.Equal(aligns[i], col.Header.Appearance.TextHAlign);
        Assert.Equal(aligns[i], col.CellAppearance.TextHAlign);
        Assert.Equal(40, col.RowLayoutColumnInfo.ActualLabelSize.Height);
        Assert.Equal(40, col.RowLayoutColumnInfo.PreferredLabelSize.Height);
        // The minimum label width follows the column width, so the label cannot be made narrower
        // than the column.
        Assert.Equal(col.Width, col.RowLayoutColumnInfo.MinimumLabelSize.Width);
        // Every cell is one pixel taller, once: the second call skips columns already at the height.
        Assert.Equal(cellHeight + 1, col.RowLayoutColumnInfo.ActualCellSize.Height);
      }
      Assert.Equal(RowLayoutStyle.ColumnLayout, band.RowLayoutStyle);
      Assert.Equal(RowLayoutSizing.Vertical, band.Override.AllowRowLayoutLabelSizing);
      // The helper switches the band to column layout but keeps the vertical label sizing set
      // above and leaves cell sizing at its default.
      Assert.Equal(RowLayoutSizing.Default, band.Override.AllowRowLayoutCellSizing);
    }
  }
}
