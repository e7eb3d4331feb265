using System;
using System.Drawing;
using System.Windows.Forms;

namespace TeltaTia
{
  /// <summary>
  /// A button with a checked state, showing the image of the appearance for that state.
  /// </summary>
  public class ToggleButton : Button
  {
    private bool _Checked;
    public bool Checked
    {
      get { return _Checked; }
      set
      {
        _Checked = value;
        if (CurrentAppearance.Image != null)
          Image = CurrentAppearance.Image;
        if (ToolTip != null)
          ToolTip.SetToolTip(this, CurrentAppearance.ToolTip);
      }
    }

    /// <summary>
    /// False keeps a click from toggling the state.
    /// </summary>
    public bool CheckOnClick { get; set; } = true;

    public ToggleButtonAppearance Appearance { get; } = new ToggleButtonAppearance();
    public ToggleButtonAppearance CheckedAppearance { get; } = new ToggleButtonAppearance();

    /// <summary>
    /// The appearance of the present state.
    /// </summary>
    public ToggleButtonAppearance CurrentAppearance
    {
      get { return _Checked ? CheckedAppearance : Appearance; }
    }

    private ToolTip _ToolTip;
    /// <summary>
    /// When set, shows the current appearance's tooltip text.
    /// </summary>
    public ToolTip ToolTip
    {
      get { return _ToolTip; }
      set
      {
        _ToolTip = value;
        if (_ToolTip != null)
          _ToolTip.SetToolTip(this, CurrentAppearance.ToolTip);
      }
    }

    protected override void OnClick(EventArgs e)
    {
      if (CheckOnClick)
        Checked = !Checked;
      base.OnClick(e);
    }
  }

  public class ToggleButtonAppearance
  {
    public Image Image { get; set; }
    public string ImageKey { get; set; }
    public string ToolTip { get; set; }
  }
}
