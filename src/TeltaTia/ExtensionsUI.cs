using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;

namespace TeltaTia
{
  /// <summary>
  /// Grid and data-column helpers that share one list of numeric types, so the DataSet path and the
  /// UltraDataSource path treat the same CLR types as numeric.
  /// </summary>
  public static class ExtensionsUI
  {
    #region Misc

    /// <summary>
    /// Returns whether a Datacolumn's datatype is numeric.
    /// </summary>
    /// <param name="col">The input datacolumn.</param>
    /// <returns></returns>
    public static bool DataColumn_IsNumericType(DataColumn col)
    {
      // A null column is reported as not numeric rather than throwing, so callers can pass an
      // indexer result straight in.
      if (col == null)
        return false;

      return _numericTypes.Contains(col.DataType);
    }

    /// <summary>
    /// Holds the exact CLR numeric types only; nullable wrappers, char, bool and DateTime do not
    /// match, so such columns keep their default alignment.
    /// </summary>
    private static List<Type> _numericTypes = new List<Type>() { typeof(byte), typeof(decimal), typeof(double), typeof(short), typeof(int), typeof(long), typeof(sbyte), typeof(float), typeof(ushort), typeof(uint), typeof(ulong) };

    #endregion

    #region Control_Extension

    /// <summary>
    /// Sets a property of the control by name, on the control's UI thread when called from another thread.
    /// </summary>
    public static void SetProperty(this Control control, string propertyName, object value)
    {
      if (control.InvokeRequired)
      {
        control.Invoke(new Action<Control, string, object>(SetProperty), control, propertyName, value);
        return;
      }

      control.GetType().GetProperty(propertyName).SetValue(control, value, null);
    }

    /// <summary>
    /// Detaches every handler of the control's events: those kept in Component.Events and those kept in
    /// the event fields of the control's own classes.
    /// </summary>
    public static void RemoveAllEventHandlers(this Control control)
    {
      EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control, null);
      events.Dispose();

      for (Type type = control.GetType(); type != typeof(Control); type = type.BaseType)
      {
        foreach (EventInfo ev in type.GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          FieldInfo field = type.GetField(ev.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
          if (field != null && typeof(Delegate).IsAssignableFrom(field.FieldType))
            field.SetValue(control, null);
        }
      }
    }

    #endregion

    #region UltraGrid_Extension

    /// <summary>
    /// Nested static class, so callers name it as ExtensionsUI.UltraGridExtensions.
    /// </summary>
    public static class UltraGridExtensions
    {
      /// <summary>
      /// Returns whether a UltraDataColumn's datatype is numeric.
      /// </summary>
      /// <param name="col">The input UltraDataColumn.</param>
      /// <returns></returns>
      public static bool UltraDataColumn_IsNumericType(UltraDataColumn col)
      {
        if (col == null)
          return false;

        return ExtensionsUI._numericTypes.Contains(col.DataType);
      }

      /// <summary>
      /// It handles both the cases when UltraGrid control's DataSource is set to a ADO.NET DataSet and when  DataSource is set to an UltraDataSource. 
      /// If the column is integer (signed/unsigned) or floating type then sets its cell appearance text alignment to the given alignment.
      /// </summary>
      /// <param name="grd"></param>
      /// <param name="hAlign"></param>
      /// <param name="vAlign"></param>
      public static void UltraGrid_AlignNumericColumns(UltraGrid grd, HAlign hAlign, VAlign vAlign)
      {
        // Both type checks run in turn; a data source that is neither an UltraDataSource nor a
        // DataSet leaves the grid unchanged.
        if (grd.DataSource is UltraDataSource)
        {
          UltraDataSource uds = grd.DataSource as UltraDataSource;
          for (int j = 0; j < uds.Band.Columns.Count; j++)
          {
            UltraDataColumn dc = uds.Band.Columns[j];
            if (UltraDataColumn_IsNumericType(dc))
            {
              // Data column j is assumed to map to grid column j of band 0; a reordered or hidden
              // column layout would align the wrong column or throw if the band has fewer columns.
              grd.DisplayLayout.Bands[0].Columns[j].CellAppearance.TextHAlign = hAlign;
              grd.DisplayLayout.Bands[0].Columns[j].CellAppearance.TextVAlign = vAlign;
            }
          }
        }

        if (grd.DataSource is DataSet)
        {
          DataSet ds = grd.DataSource as DataSet;
          // When DataMember does not name a table in the set, nothing is aligned and no error is
          // raised.
          if (ds.Tables.Contains(grd.DataMember))
          {
            DataTable dt = ds.Tables[grd.DataMember];
            for (int j = 0; j < dt.Columns.Count; j++)
            {
              DataColumn col = dt.Columns[j];
              if (ExtensionsUI.DataColumn_IsNumericType(col))
              {
                grd.DisplayLayout.Bands[0].Columns[j].CellAppearance.TextHAlign = hAlign;
                grd.DisplayLayout.Bands[0].Columns[j].CellAppearance.TextVAlign = vAlign;
              }
            }
          }
        }
      }

      /// <summary>
      /// Used to set the column headers of an Infragistics UltraGrid If the column is of integer, float or date type then sets the header's text alignment 
      /// appropriately (so that the header is right or left aligned respectively).
      /// </summary>
      /// <param name="grd">a valid UltraGrid</param>
      public static void UltraGrid_SetColumnHeadersHeight(UltraGrid grd, int height)
      {
        // Convenience overload that forwards the grid's layout.
        UltraGrid_SetColumnHeadersHeight(grd.DisplayLayout, height);
      }

      /// <summary>
      /// Applies to every band: sets number and date formats and header alignment by column type,
      /// then forces each header label to the given height. The band sizing overrides are switched
      /// to Both only for this pass and restored afterwards.
      /// </summary>
      public static void UltraGrid_SetColumnHeadersHeight(UltraGridLayout layout, int height)
      {
        // Operate on all bands -- but the user's won't have more than one.
        for (int i = 0; i < layout.Bands.Count; i++)
        {
          UltraGridBand band = layout.Bands[i];

          // A single row band may be displayed in a horizontal layout or a multi-row layout.  Specify the
          // settings for the horizontal layout
          //
          band.RowLayoutStyle = RowLayoutStyle.ColumnLayout;

          // This determines whether the size of the column is affected when the
          // label or cell size is changed.  In this case we want both the label
          // and the cell changes to affect the column size
          //
          RowLayoutSizing prevCellSize = band.Override.AllowRowLayoutCellSizing;
          // The previous values are saved first so the band's own sizing policy comes back once
          // the label sizes have been written.
          band.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Both;

          RowLayoutSizing prevLabelSize = band.Override.AllowRowLayoutLabelSizing;
          band.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.Both;

          // Now iterate through each column in the band setting the column label and cell
          // appearance column header.
          //
          int actualCellSize = 0;

          foreach (UltraGridColumn col in band.Columns)
          {
            // Integer columns get thousands separators and no decimals, for example 1234567 shows
            // as 1,234,567.
            if (col.DataType == typeof(byte) ||
              col.DataType == typeof(sbyte) ||
              col.DataType == typeof(short) ||
              col.DataType == typeof(int) ||
              col.DataType == typeof(long) ||
              col.DataType == typeof(ushort) ||
              col.DataType == typeof(uint) ||
              col.DataType == typeof(ulong)) // Integer types
            {
              col.Format = "N0";
              col.Header.Appearance.TextHAlign = HAlign.Right;
              col.CellAppearance.TextHAlign = HAlign.Right;
            }
            else if ((col.DataType == typeof(float)) || // Containing floating point
              (col.DataType == typeof(double)) ||
              (col.DataType == typeof(decimal)))
            {
              // Floating and decimal columns show two decimals, for example 1234.5 shows as
              // 1,234.50.
              col.Format = "N2";
              col.Header.Appearance.TextHAlign = HAlign.Right;
              col.CellAppearance.TextHAlign = HAlign.Right;
            }
            else if ((col.DataType == typeof(DateTime)))
            {
              // Columns of any other type keep their existing format and alignment and only have
              // their header height changed.
              col.Format = "yyyy-MM-dd HH:mm:ss";
              col.Header.Appearance.TextHAlign = HAlign.Left;
              col.CellAppearance.TextHAlign = HAlign.Left;
            }

            RowLayoutColumnInfo colLayoutInfo = col.RowLayoutColumnInfo;
            // Columns already at the requested label height are skipped, so calling this again
            // does not grow the cells again.
            if (colLayoutInfo.ActualLabelSize.Height != height)
            {
              // When setting the label size on the RowLayoutColumnInfo object
              // the change will effect the RowLayoutColumnInfo object because
              // the AllowRowLayout* setting on the band has been
              // set to Both
              //
              colLayoutInfo.MinimumLabelSize = new Size(col.Width, height);
              colLayoutInfo.PreferredLabelSize = new Size(col.Width, height);
              // Minimum, preferred and actual label sizes are all set so the layout cannot shrink
              // the header back below the height.
              colLayoutInfo.ActualLabelSize = new Size(col.Width, height);

              // Make the cell size 1 pixel taller since we've 
              // increased the size of the header.
              //		
              if (actualCellSize <= 0)
                actualCellSize = colLayoutInfo.ActualCellSize.Height + 1;

              // The cell height is taken once from the first changed column and reused for every
              // later column in the band, so all cells share one height. Example: first cell
              // height 20 gives 21 for every changed column.
              colLayoutInfo.ActualCellSize = new Size(colLayoutInfo.ActualCellSize.Width, actualCellSize);
            }
          }

          // Restore the settings for the band.
          //
          band.Override.AllowRowLayoutCellSizing = prevCellSize;
          // Runs after all columns so the new label sizes are applied while sizing is still Both.
          band.Override.AllowRowLayoutLabelSizing = prevLabelSize;
        }
      }
    }

    #endregion
  }
}
