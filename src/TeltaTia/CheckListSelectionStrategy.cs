using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Shared;
using System; 
using System.Windows.Forms;

namespace TeltaTia
{
    /// <summary>
    /// Selection strategy for UltraListView that turns left clicks into check toggles and
    /// shift-clicks into checking a range from the pivot item.
    /// </summary>
    public class CheckListSelectionStrategy : SelectionStrategyNone, ISelectionStrategyFilter
    {
        internal CheckListSelectionStrategy(ISelectionManager manager) : base(manager) { }

        public override bool OnMouseDown(Infragistics.Shared.ISelectableItem item, ref Infragistics.Win.MouseMessageInfo msginfo)
        {
            // Return if item is not a UltraListViewItem or is not the left mouse button
            UltraListViewItem lvItem = item as UltraListViewItem;
            // Right or middle clicks and non-list items fall through to the default behaviour.
            if (lvItem == null || msginfo.Buttons != MouseButtons.Left)
                return base.OnMouseDown(item, ref msginfo);

            // Check the state of the shift key
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                // Determines direction of check.
                int pivot = (this.SelectionManager.GetPivotItem(item) as UltraListViewItem).Index;
                // When the pivot lies after the clicked item, the loop walks backwards. Example:
                // pivot 7, click 3 checks 7,6,5,4,3.
                bool forward = pivot > lvItem.Index;

                UltraListView ulv = this.SelectionManager as UltraListView;

                // Selected items are unchecked first, then the range from the pivot is checked.
                ulv.SelectedItems.SetCheckState(CheckState.Unchecked);

                for (int i = pivot; forward ? i >= lvItem.Index : i <= lvItem.Index; i += forward ? -1 : 1)
                {
                    ulv.Items[i].CheckState = CheckState.Checked;
                    // A check that does not stick, for example one cancelled by an event handler,
                    // ends the range.
                    if (ulv.Items[i].CheckState != CheckState.Checked) // Quit checking if it fails.
                        break;
                }
            }
            else
            {
                // Otherwise, set the pivot to this item and check it.
                this.SelectionManager.SetPivotItem(item, false);
                lvItem.CheckState = (CheckState.Checked == lvItem.CheckState) ? CheckState.Unchecked : CheckState.Checked;
            }
            // The base handler still runs after the check changes.
            return base.OnMouseDown(item, ref msginfo);
        }

        /// <summary>
        /// returns a custom selection strategy.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public ISelectionStrategy GetSelectionStrategy(Infragistics.Shared.ISelectableItem item)
        {
            // Rerturn our custom selection strategy if item is a UltraListViewItem.  
            if (item is UltraListViewItem)
                return this;

            // Otherwise, return null to let the selection manager determine the strategy.
            return null;
        }
    }
}
