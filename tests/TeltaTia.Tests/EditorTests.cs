using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;
using Xunit;

namespace TeltaTia.Tests
{
  /// <summary>
  /// The date editor's keys and the start/end helper, typed into as a user does.
  /// </summary>
  public class EditorTests
  {
    /// <summary>Sends a key (and its character, if any) to the editor's text box as the window messages do.</summary>
    private static void Key(Control editor, Keys key, char ch = '\0')
    {
      Control box = editor.Controls[0];
      TestHost.Call(box, "WndProc", Message.Create(box.Handle, 0x100, (IntPtr)(int)key, IntPtr.Zero));
      if (ch != '\0')
        TestHost.Call(box, "WndProc", Message.Create(box.Handle, 0x102, (IntPtr)ch, IntPtr.Zero));
    }

    private static void Type(Control editor, string digits)
    {
      foreach (char c in digits)
        Key(editor, Keys.D0 + (c - '0'), c);
    }

    [Fact]
    public void DigitSelectsToTheEndOfItsPartAndEscapePutsBackTheValue()
    {
      UltraDateTimeEditorEx editor = new UltraDateTimeEditorEx();
      using (TestHost.Show(editor, 200, 30))
      {
        DateTime value = new DateTime(2024, 5, 17, 13, 45, 30);
        editor.DateTime = value;
        editor.Focus();
        TestHost.Pump();

        // Each digit selects to the end of the date part, so the typed digits replace the month and day.
        editor.SelectionStart = 5;
        Type(editor, "06");
        Assert.Equal("2024-06-__ 13:45:30", editor.Editor.CurrentEditText);

        // With the day still empty, a digit at the space selects nothing.
        editor.SelectionStart = 10;
        Key(editor, Keys.D1);
        Assert.Equal(0, editor.SelectionLength);

        // In the time part the selection runs to the end of the mask; a user's selection is left alone;
        // a modified digit or a numpad digit selects nothing.
        editor.SelectionStart = 11;
        Key(editor, Keys.D2);
        Assert.Equal(8, editor.SelectionLength);
        editor.SelectionStart = 0;
        editor.SelectionLength = 2;
        Key(editor, Keys.D2);
        Assert.Equal(2, editor.SelectionLength);
        editor.SelectionLength = 0;
        Key(editor, Keys.NumPad2);
        Assert.Equal(0, editor.SelectionLength);

        // Esc puts back the value's text; the half-typed date never became the value.
        Key(editor, Keys.Escape);
        Assert.Equal("2024-05-17 13:45:30", editor.Editor.CurrentEditText);
        Assert.Equal(value, editor.DateTime);
      }
    }

    [Fact]
    public void PeriodsSetTheTimesTypedTimesPickThePeriodAndAnInvertedRangeIsFlagged()
    {
      Form form = new Form() { ClientSize = new Size(400, 100) };
      UltraDateTimeEditorEx start = new UltraDateTimeEditorEx() { Location = new Point(0, 0) };
      UltraDateTimeEditorEx end = new UltraDateTimeEditorEx() { Location = new Point(0, 30) };
      ComboBox periods = new ComboBox() { Location = new Point(0, 60) };
      form.Controls.AddRange(new Control[] { start, end, periods });
      UltraToolTipManager tips = new UltraToolTipManager(new Container());
      using (form)
      {
        form.Show();
        TestHost.Pump();
        StartEndDateTimeHelper helper = new StartEndDateTimeHelper(start, end, periods, tips);
        DateTime today = DateTime.Today;
        Assert.Equal("2", periods.SelectedValue);
        Assert.Equal(today.AddSeconds(86399), end.DateTime);

        // Choosing Yesterday sets both editors to its range.
        periods.SelectedValue = "3";
        Assert.Equal(today.AddDays(-1), start.DateTime);
        Assert.Equal(today.AddSeconds(-1), end.DateTime);

        // Typing today's date as the end picks Since Yesterday; typing 01:00:00 as the start time picks the blank one.
        end.Focus();
        end.SelectionStart = 0;
        Type(end, today.ToString("yyyyMMdd"));
        Assert.Equal(today.AddSeconds(86399), end.DateTime);
        Assert.Equal("4", periods.SelectedValue);
        start.Focus();
        start.SelectionStart = 11;
        Type(start, "010000");
        Assert.Equal(today.AddDays(-1).AddHours(1), start.DateTime);
        Assert.Equal("0", periods.SelectedValue);
        Assert.True(helper.ValidateStartEndTime(true));
        Assert.Equal(Color.White, start.Appearance.BackColor);

        // A start not before the end colours both editors, shows the start's tooltip and returns false.
        start.DateTime = end.DateTime;
        Color flagged = Color.FromArgb(255, 208, 208);
        Assert.Equal(flagged, start.Appearance.BackColor);
        Assert.Equal(flagged, end.Appearance.BackColor);
        Assert.Same(start, TestHost.Field<object>(tips, "shown"));
        Assert.Equal("Start Time must be less than End Time", tips.GetUltraToolTip(start).ToolTipTitle);
        Assert.False(helper.ValidateStartEndTime(false));
        Assert.Same(end, TestHost.Field<object>(tips, "shown"));
      }
    }
  }
}
