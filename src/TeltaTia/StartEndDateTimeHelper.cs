/*
 * Keeps a pair of date-time editors and an optional preset-period combo box consistent. The
 * constructor binds the combo to the shared PredefinedPeriods list, selects Today, fills the
 * editors from it and hooks the value-change, leave and selection events. Choosing a preset
 * rewrites both editors through GetPredefinedStartEndTime. Editing either editor runs
 * ValidateStartEndTime, which colors both editors and shows a tooltip when start is not before
 * end, then reselects the combo entry matching the range via GetPredefinedPeriod. All hooks are
 * removed when the nearest UserControl or Form ancestor is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;

namespace TeltaTia
{
  #region CLASS: StartEndDateTimeHelper

  /// <summary>
  /// Handles the maintaining the start and end time parameters for History data.
  /// </summary>
  public class StartEndDateTimeHelper
  {
    #region CONSTRUCTOR: StartEndDateTimeHelper

    public StartEndDateTimeHelper(UltraDateTimeEditor txtStartTime, UltraDateTimeEditor txtEndTime, ComboBox cmbPredefinedPeriods, UltraToolTipManager ultraToolTipManager)
    {
      // Walks up from the start editor's parent to the first UserControl or Form; the loop body is
      // empty because the header does the work, and ancestorControl stays null if neither is
      // found.
      for (ancestorControl = txtStartTime.Parent; ancestorControl != null && !(ancestorControl is UserControl) && !(ancestorControl is Form); ancestorControl = ancestorControl.Parent)
      {
      }

      // Without such an ancestor no Disposed hook is added, so this class never removes the editor
      // and combo handlers.
      if (ancestorControl != null)
        ancestorControl.Disposed += new EventHandler(ancestorControl_Disposed);

      // Fields are assigned before any handler is attached, because the combo's
      // SelectedIndexChanged handler reads the editors as soon as binding or the selection below
      // raises it.
      this.txtStartTime = txtStartTime;
      this.txtEndTime = txtEndTime;
      this.cmbPredefinedPeriods = cmbPredefinedPeriods;
      this.ultraToolTipManager = ultraToolTipManager;

      PredefinedPeriodsEnum pp = PredefinedPeriodsEnum.Today;
      if (cmbPredefinedPeriods != null)
      {
        cmbPredefinedPeriods.SelectedIndexChanged += new EventHandler(cmbPredefinedPeriods_SelectedIndexChanged);
        // Binding the list and then setting SelectedValue can raise SelectedIndexChanged; the
        // editors' ValueChanged handlers are not attached yet, so those date writes do not trigger
        // validation.
        cmbPredefinedPeriods.DataSource = PredefinedPeriods;
        cmbPredefinedPeriods.ValueMember = "Key";
        cmbPredefinedPeriods.DisplayMember = "Value";
        // SelectedValue is matched against the Key strings, so the enum's integer value as text
        // picks the entry with that Key.
        cmbPredefinedPeriods.SelectedValue = ((int)pp).ToString();
      }

      txtStartTime.ValueChanged += new EventHandler(txtStartTime_ValueChanged);
      txtEndTime.ValueChanged += new EventHandler(txtEndTime_ValueChanged);
      txtStartTime.Leave += new EventHandler(txtStartTime_Leave);
      txtEndTime.Leave += new EventHandler(txtEndTime_Leave);

      DateTime dtStart, dtEnd;
      // Fills the editors with Today's range, 00:00:00 to 23:59:59 of the current date.
      GetPredefinedStartEndTime(pp, txtStartTime.DateTime, txtEndTime.DateTime, out dtStart, out dtEnd);
      txtStartTime.DateTime = dtStart;
      txtEndTime.DateTime = dtEnd;

      txtStartTimeTooltipInfo = new UltraToolTipInfo();
      txtStartTimeTooltipInfo.ToolTipImage = ToolTipImage.Info;
      txtStartTimeTooltipInfo.ToolTipTitle = "Start Time must be less than End Time";

      txtEndTimeTooltipInfo = new UltraToolTipInfo();
      txtEndTimeTooltipInfo.ToolTipImage = ToolTipImage.Info;
      txtEndTimeTooltipInfo.ToolTipTitle = "End Time must be greater than Start Time";
    }
    
    #endregion
    
    #region FUNCTION: ancestorControl_Disposed

    void ancestorControl_Disposed(object sender, EventArgs e)
    {
      try
      {
        // Removing a freshly created delegate works because delegate removal matches on target and
        // method, not on the instance.
        ancestorControl.Disposed -= new EventHandler(ancestorControl_Disposed);

        if (txtStartTime != null)
        {
          txtStartTime.ValueChanged -= new EventHandler(txtStartTime_ValueChanged);
          txtStartTime.Leave -= new EventHandler(txtStartTime_Leave);
        }

        if (txtEndTime != null)
        {
          txtEndTime.ValueChanged -= new EventHandler(txtEndTime_ValueChanged);
          txtEndTime.Leave -= new EventHandler(txtEndTime_Leave);
        }

        if (cmbPredefinedPeriods != null)
        {
          cmbPredefinedPeriods.SelectedIndexChanged -= new EventHandler(cmbPredefinedPeriods_SelectedIndexChanged);
        }
      }
      catch { }
    }
    
    #endregion

    #region FUNCTION: txtStartTime_ValueChanged

    void txtStartTime_ValueChanged(object sender, EventArgs e)
    {
      try
      {
        UltraDateTimeEditor txt = ((UltraDateTimeEditor)sender);
        // Matches one or more of the editor's prompt characters; while the editor is in edit mode
        // and its text still contains them, the entry is incomplete and validation is skipped.
        Regex rgxPromptChars = new Regex(string.Format("{0}+", txt.PromptChar));
        if (!txt.Editor.IsInEditMode || (txt.Editor.IsInEditMode && !rgxPromptChars.IsMatch(txt.Editor.CurrentEditText)))
        {
          // true marks the start editor as the one that changed, so its tooltip is the one shown
          // if the range is invalid.
          ValidateStartEndTime(true);
        }
      }
      catch { }
    }
    
    #endregion
    
    #region FUNCTION: txtEndTime_ValueChanged

    void txtEndTime_ValueChanged(object sender, EventArgs e)
    {
      try
      {
        UltraDateTimeEditor txt = ((UltraDateTimeEditor)sender);
        Regex rgxPromptChars = new Regex(string.Format("{0}+", txt.PromptChar));
        if (!txt.Editor.IsInEditMode || (txt.Editor.IsInEditMode && !rgxPromptChars.IsMatch(txt.Editor.CurrentEditText)))
        {
          ValidateStartEndTime(false);
        }
      }
      catch { }
    }
    
    #endregion

    #region FUNCTION: txtStartTime_Leave

    void txtStartTime_Leave(object sender, EventArgs e)
    {
      // Leaving the editor always validates, even when ValueChanged skipped the last partial edit.
      ValidateStartEndTime(true);
    }

    #endregion

    #region FUNCTION: txtEndTime_Leave

    void txtEndTime_Leave(object sender, EventArgs e)
    {
      ValidateStartEndTime(false);
    }

    #endregion

    #region FUNCTION: cmbPredefinedPeriods_SelectedIndexChanged

    void cmbPredefinedPeriods_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {

        ComboBox cmb = (ComboBox)sender;
        // SelectedItem is the bound PredefinedPeriodsItem; its numeric Key string is parsed
        // straight into the enum.
        PredefinedPeriodsEnum pp = (PredefinedPeriodsEnum)Enum.Parse(typeof(PredefinedPeriodsEnum), ((PredefinedPeriodsItem)cmb.SelectedItem).Key);

        DateTime dtStart, dtEnd;
        GetPredefinedStartEndTime(pp, txtStartTime.DateTime, txtEndTime.DateTime, out dtStart, out dtEnd);
        txtStartTime.DateTime = dtStart;
        txtEndTime.DateTime = dtEnd;
      }
      catch
      {
        // Any failure, such as no selected item, falls back to Today's range.
        DateTime dtStart, dtEnd;
        GetPredefinedStartEndTime(PredefinedPeriodsEnum.Today, txtStartTime.DateTime, txtEndTime.DateTime, out dtStart, out dtEnd);
        txtStartTime.DateTime = dtStart;
        txtEndTime.DateTime = dtEnd;
      }
    }

    #endregion

    #region FUNCTION: GetPredefinedStartEndTime

    public void GetPredefinedStartEndTime(PredefinedPeriodsEnum predefinedPeriod, DateTime dtStartIn, DateTime dtEndIn, out DateTime dtStartOut, out DateTime dtEndOut)
    {
      // Seeding the outputs with the inputs is what None returns, since its case exits before the
      // end-of-day adjustment.
      dtStartOut = dtStartIn;
      dtEndOut = dtEndIn;

      switch (predefinedPeriod)
      {
        case PredefinedPeriodsEnum.None:
          return;

        case PredefinedPeriodsEnum.LastHour:
          // Last Hour ends at today's midnight here, which the final step turns into 23:59:59
          // today; the start is one hour before now.
          dtEndOut = DateTime.Now.Date;
          dtStartOut = DateTime.Now.AddHours(-1);
          break;

        case PredefinedPeriodsEnum.Today:
          dtStartOut = DateTime.Now.Date;
          dtEndOut = dtStartOut;
          break;

        case PredefinedPeriodsEnum.Yesterday:
          dtStartOut = DateTime.Now.Date.AddDays(-1);
          dtEndOut = dtStartOut;
          break;

        case PredefinedPeriodsEnum.SinceYesterday:
          dtStartOut = DateTime.Now.Date.AddDays(-1);
          dtEndOut = DateTime.Now.Date;
          break;

        case PredefinedPeriodsEnum.ThisWeek:
          // DayOfWeek counts Sunday as 0, so weeks run Sunday to Saturday; on a Wednesday this
          // steps back 3 days to Sunday, and the end is the following Saturday.
          dtStartOut = DateTime.Now.Date.AddDays(-((int)DateTime.Now.Date.DayOfWeek));
          dtEndOut = dtStartOut.AddDays(6);
          break;

        case PredefinedPeriodsEnum.LastWeek:
          dtStartOut = DateTime.Now.Date.AddDays(-7 - ((int)DateTime.Now.Date.DayOfWeek));
          dtEndOut = dtStartOut.AddDays(6);
          break;

        case PredefinedPeriodsEnum.SinceLastWeek:
          dtStartOut = DateTime.Now.Date.AddDays(-7 - ((int)DateTime.Now.Date.DayOfWeek));
          dtEndOut = DateTime.Now.Date;
          break;

        case PredefinedPeriodsEnum.ThisMonth:
          // Subtracting Day-1 lands on the first of the month; for example, 17 May minus 16 days
          // is 1 May, and the end is 1 June minus one day, 31 May.
          dtStartOut = DateTime.Now.Date.AddDays(-DateTime.Now.Date.Day + 1);
          dtEndOut = dtStartOut.AddMonths(1).AddDays(-1);
          break;

        case PredefinedPeriodsEnum.LastMonth:
          dtStartOut = DateTime.Now.Date.AddDays(-DateTime.Now.Date.Day + 1).AddMonths(-1);
          dtEndOut = dtStartOut.AddMonths(1).AddDays(-1);
          break;

        case PredefinedPeriodsEnum.SinceLastMonth:
          dtStartOut = DateTime.Now.Date.AddDays(-DateTime.Now.Date.Day + 1).AddMonths(-1);
          dtEndOut = DateTime.Now.Date;
          break;

        case PredefinedPeriodsEnum.ThisYear:
          // From 15 March, minus 14 days gives 1 March and minus 2 months gives 1 January; the end
          // is 1 January plus 12 months minus a day, 31 December.
          dtStartOut = DateTime.Now.Date.AddDays(-DateTime.Now.Date.Day + 1).AddMonths(-DateTime.Now.Date.Month + 1);
          dtEndOut = dtStartOut.AddMonths(12).AddDays(-1);
          break;

        case PredefinedPeriodsEnum.LastYear:
          dtStartOut = DateTime.Now.Date.AddDays(-DateTime.Now.Date.Day + 1).AddMonths(-DateTime.Now.Date.Month + 1).AddYears(-1);
          dtEndOut = dtStartOut.AddMonths(12).AddDays(-1);
          break;

      }
      // Every preset except None ends at 23:59:59 of its end date, so the range covers that whole
      // day.
      dtEndOut = dtEndOut.AddHours(23).AddMinutes(59).AddSeconds(59);
    }
    #endregion

    public PredefinedPeriodsEnum GetPredefinedPeriod(DateTime dtStart, DateTime dtEnd)
    {
      DateTime nextdtStart, nextdtEnd;
      // Enum.GetValues lists values in ascending numeric order, so the first preset whose computed
      // range matches wins.
      Array pps = Enum.GetValues(typeof(PredefinedPeriodsEnum));
      foreach (object pp in pps)
      {
        // None would always match because it echoes its inputs, so it is skipped and returned only
        // when nothing else fits.
        if ((PredefinedPeriodsEnum)pp == PredefinedPeriodsEnum.None)
          continue;

        GetPredefinedStartEndTime((PredefinedPeriodsEnum)pp, dtStart, dtEnd, out nextdtStart, out nextdtEnd);

        // Both ends must agree within one second; the tolerance absorbs the drift in Last Hour's
        // now-based start between when it was set and when it is checked.
        if (Math.Abs((nextdtStart - dtStart).TotalMilliseconds) < 1000)
        {
          if (Math.Abs((nextdtEnd - dtEnd).TotalMilliseconds) < 1000)
          {
            return (PredefinedPeriodsEnum)pp;
          }
        }
      }
      return PredefinedPeriodsEnum.None;
    }

    #region FUNCTION: SetStartEndTimeFromPredefinedPeriod

    /// <summary>
    /// Reads the combo's current preset and applies it, marshalling to the combo's UI thread
    /// through Invoke when called from another thread; with no combo there is nothing to apply, so
    /// it returns true.
    /// </summary>
    public bool SetStartEndTimeFromPredefinedPeriod()
    {
      if (cmbPredefinedPeriods != null)
      {
        if (cmbPredefinedPeriods.InvokeRequired)
        {
          return (bool)cmbPredefinedPeriods.Invoke(new SetStartEndTimeFromPredefinedPeriodUIDelegate(SetStartEndTimeFromPredefinedPeriod));
        }
        else
        {
          // Throws if nothing is selected, since a null item cannot be unboxed to
          // PredefinedPeriodsItem.
          PredefinedPeriodsEnum pp = (PredefinedPeriodsEnum)Enum.Parse(typeof(PredefinedPeriodsEnum), ((PredefinedPeriodsItem)(cmbPredefinedPeriods.SelectedItem)).Key);
          return SetStartEndTimeFromPredefinedPeriod(pp);
        }
      }
      return true;
    }
    public bool SetStartEndTimeFromPredefinedPeriod(PredefinedPeriodsEnum predefinedPeriod)
    {
      DateTime dtStart, dtEnd;
      GetPredefinedStartEndTime(predefinedPeriod, txtStartTime.DateTime, txtEndTime.DateTime, out dtStart, out dtEnd);
      txtStartTime.DateTime = dtStart;
      txtEndTime.DateTime = dtEnd;

      // Returns false when the computed start is not before the end, after showing the start
      // editor's tooltip.
      return ValidateStartEndTime(true);
    }
    #endregion

    #region FUNCTION: ValidateStartEndTime

    public bool ValidateStartEndTime(bool startTimeIsLeader)
    {
      bool ret = true;
      try
      {
        // Equal times count as invalid, so start must be strictly earlier than end.
        if (txtStartTime.DateTime >= txtEndTime.DateTime)
        {
          ret = false;
          txtStartTime.Appearance.BackColor = Color.FromArgb(255, 208, 208);
          txtEndTime.Appearance.BackColor = Color.FromArgb(255, 208, 208);
          // The leading editor is the one just changed; its tooltip is attached and shown just
          // below its bottom centre, converted to screen coordinates.
          UltraDateTimeEditor activeCtrl = (startTimeIsLeader ? txtStartTime : txtEndTime);
          UltraToolTipInfo activeTtip = (startTimeIsLeader ? txtStartTimeTooltipInfo : txtEndTimeTooltipInfo);
          txtStartTimeTooltipInfo.Enabled = DefaultableBoolean.True;
          txtEndTimeTooltipInfo.Enabled = DefaultableBoolean.True;
          ultraToolTipManager.SetUltraToolTip(activeCtrl, activeTtip);
          Point activeTooltipPos = activeCtrl.PointToScreen(new Point(activeCtrl.Width / 2, activeCtrl.Height));
          ultraToolTipManager.ShowToolTip(activeCtrl, true, activeTooltipPos);
        }
        else
        {
          txtStartTime.Appearance.BackColor = Color.White;
          txtEndTime.Appearance.BackColor = Color.White;
          txtStartTimeTooltipInfo.Enabled = DefaultableBoolean.False;
          txtEndTimeTooltipInfo.Enabled = DefaultableBoolean.False;
        }
        // Reselects the combo entry matching the new range, or the entry for None. This can raise
        // SelectedIndexChanged, which rewrites the editors from that preset. A null combo throws
        // here, but the catch keeps ret as already computed.
        PredefinedPeriodsEnum pp = GetPredefinedPeriod(txtStartTime.DateTime, txtEndTime.DateTime);
        cmbPredefinedPeriods.SelectedValue = ((int)pp).ToString();
      }
      catch { }

      return ret;
    }
    #endregion

    /// <summary>
    /// Static list shared by every helper and bound as each combo's DataSource; Key holds the
    /// numeric string that Enum.Parse and SelectedValue rely on, and Value holds the display text.
    /// </summary>
    public static List<PredefinedPeriodsItem> PredefinedPeriods = new List<PredefinedPeriodsItem>()
    {
      new PredefinedPeriodsItem()
      {
        Key = (0).ToString(),
        Value = "",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (1).ToString(),
        Value = "Last Hour",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (2).ToString(),
        Value = "Today",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (3).ToString(),
        Value = "Yesterday",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (4).ToString(),
        Value = "Since Yesterday",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (5).ToString(),
        Value = "This Week",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (6).ToString(),
        Value = "Last Week",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (7).ToString(),
        Value = "Since Last Week",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (8).ToString(),
        Value = "This Month",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (9).ToString(),
        Value = "Last Month",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (10).ToString(),
        Value = "Since Last Month",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (11).ToString(),
        Value = "This Year",
        Tooltip = string.Empty
      },
      new PredefinedPeriodsItem()
      {
        Key = (12).ToString(),
        Value = "Last Year",
        Tooltip = string.Empty
      }
    };

    #region DELEGATE: SetStartEndTimeFromPredefinedPeriodUIDelegate

    /// <summary>
    /// Matches the parameterless overload so Control.Invoke can call it and return its bool.
    /// </summary>
    private delegate bool SetStartEndTimeFromPredefinedPeriodUIDelegate();

    #endregion

    #region Members
    /// <summary>
    /// Set by the constructor's ancestor walk and used only to unhook its own Disposed handler.
    /// </summary>
    private Control ancestorControl;
    ComboBox cmbPredefinedPeriods;
    UltraDateTimeEditor txtStartTime;
    UltraDateTimeEditor txtEndTime;
    UltraToolTipManager ultraToolTipManager;
    UltraToolTipInfo txtStartTimeTooltipInfo;
    UltraToolTipInfo txtEndTimeTooltipInfo;
    #endregion
  }
  #endregion

  #region STRUCT: PredefinedPeriodsItem

  /// <summary>
  /// Item shape bound to the combo: Key is the value member and Value the display member; Tooltip
  /// is not read here.
  /// </summary>
  public struct PredefinedPeriodsItem
  {
    public string Key { get; set; }
    public string Value { get; set; }
    public string Tooltip { get; set; }
  }
  #endregion
}
