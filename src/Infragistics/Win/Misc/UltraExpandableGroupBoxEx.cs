/*
 * Scales the group box's expanded size by the same factors the control itself is scaled by,
 * truncating to whole pixels.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.Misc
{
  public class UltraExpandableGroupBoxEx : UltraExpandableGroupBox
  {
    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
      base.ScaleControl(factor, specified);
      this.ExpandedSize = new Size((int)(this.ExpandedSize.Width * factor.Width), (int)(this.ExpandedSize.Height * factor.Height));
    }
  }
}
