/*
 * Draws a combo-like face and, on a left click, toggles a ToolStripDropDown that hosts a panel
 * with a group chooser and an UltraListView. The list's check events keep _checkedItems in the
 * order items became checked and refuse checks beyond DropDownMaxCheckedItems. Every change of the
 * checked set ends in OnCheckedItemsChanged, which rebuilds Text from the checked texts, repaints
 * and raises CheckedItemsCollectionChanged. Batch changes from SetCheckedTextValues and
 * SelectedGroup go through SetCheckedItems, which sets _updating so that the event is raised only
 * once. SetPredefinedGroups must run before a group can be chosen, either in the header combo or
 * through SelectedGroup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;

namespace TeltaTia
{
    /// <summary>
    /// Drop-down check list. The face shows the checked items' text; the drop-down holds an optional
    /// header with a chooser of the predefined groups and the list of items, where a click toggles an
    /// item and a shift-click checks a range (CheckListSelectionStrategy). Checked items keep the order
    /// in which they were checked.
    /// </summary>
    public class UltraCheckComboBox : Control
    {
        /// <summary>
        /// Raised after each single check change, once per batch, and by SetItems only when
        /// something had been checked.
        /// </summary>
        public event EventHandler CheckedItemsCollectionChanged;

        private readonly UltraListView _listView = new UltraListView();
        private readonly Panel _header = new Panel();
        private readonly ComboBox _cmbGroups = new ComboBox();
        private readonly Panel _dropDownPanel = new Panel();
        private readonly ToolStripControlHost _dropDownHost;
        private readonly ToolStripDropDown _dropDown = new ToolStripDropDown();
        /// <summary>
        /// The order of checking decides the face text: checking B and then A gives "B, A".
        /// </summary>
        private readonly List<UltraListViewItem> _checkedItems = new List<UltraListViewItem>();
        private Dictionary<string, string[]> _PredefinedGroups = new Dictionary<string, string[]>();
        /// <summary>
        /// Stays null until SetPredefinedGroups runs; SelectedGroup cannot reach it before then
        /// because _PredefinedGroups starts empty and TryGetValue fails.
        /// </summary>
        private Func<IList<string>, string, bool> _IsInGroup;
        /// <summary>
        /// True while several checks change at once, so CheckedItemsCollectionChanged is raised once.
        /// </summary>
        private bool _updating;

        public UltraCheckComboBox()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = SystemColors.Window;

            _listView.Dock = DockStyle.Fill;
            _listView.SelectionStrategyFilter = new CheckListSelectionStrategy(_listView);
            _listView.ItemCheckStateChanging += (sender, e) =>
            {
                // At most DropDownMaxCheckedItems items stay checked: a further check is refused.
                if (e.NewValue == CheckState.Checked && _checkedItems.Count >= DropDownMaxCheckedItems)
                    e.Cancel = true;
            };
            _listView.ItemCheckStateChanged += (sender, e) =>
            {
                // Removing first keeps each item in the list at most once and moves a re-checked
                // item to the end; Remove does nothing for an item not present.
                _checkedItems.Remove(e.Item);
                if (e.Item.CheckState == CheckState.Checked)
                    _checkedItems.Add(e.Item);
                // During a batch the event is held back, and SetCheckedItems raises it once at the
                // end.
                if (!_updating)
                    OnCheckedItemsChanged();
            };

            _cmbGroups.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbGroups.Dock = DockStyle.Fill;
            _cmbGroups.SelectedIndexChanged += (sender, e) =>
            {
                // Setting SelectedGroup assigns _cmbGroups.SelectedItem, which raises this handler
                // again; _SelectedGroup already equals the item by then, so the check stops the
                // loop.
                if (!Equals(_cmbGroups.SelectedItem, _SelectedGroup))
                    SelectedGroup = _cmbGroups.SelectedItem as string;
            };
            _header.Padding = new Padding(3);
            // The six extra pixels cover the three-pixel padding above and below the combo.
            _header.Height = _cmbGroups.Height + 6;
            _header.Dock = DockStyle.Top;
            _header.Controls.Add(_cmbGroups);

            _dropDownPanel.Controls.Add(_listView);
            // The header is added last and so docked first, taking the top, while the list fills
            // the rest.
            _dropDownPanel.Controls.Add(_header);
            _dropDownHost = new ToolStripControlHost(_dropDownPanel);
            // Without AutoSize the host keeps the size assigned from DropDownSize on each opening.
            _dropDownHost.AutoSize = false;
            _dropDownHost.ControlAlign = ContentAlignment.TopLeft;
            _dropDownHost.Margin = Padding.Empty;
            _dropDown.Padding = Padding.Empty;
            _dropDown.Items.Add(_dropDownHost);
            // OnPaint highlights the button from _dropDown.Visible, so the face must repaint when
            // the drop-down closes.
            _dropDown.Closed += (sender, e) => Invalidate();
        }

        #region Designer properties

        public Infragistics.Win.Appearance DropDownButtonAppearance { get; } = new Infragistics.Win.Appearance();
        public Color DropDownButtonSelectionBackColor { get; set; } = SystemColors.Highlight;
        public Color DropDownButtonSelectionForeColor { get; set; } = SystemColors.HighlightText;
        /// <summary>
        /// No value of its own: it reads and writes the header panel's colour.
        /// </summary>
        public Color DropDownHeaderBackColor
        {
            get { return _header.BackColor; }
            set { _header.BackColor = value; }
        }
        /// <summary>
        /// Read on each opening, so a change while the drop-down is open shows the next time.
        /// </summary>
        public bool DropDownHeaderVisible { get; set; }
        public bool DropDownListViewPartUseAppStyling { get; set; }
        /// <summary>
        /// The default of int.MaxValue puts no practical cap on checks.
        /// </summary>
        public int DropDownMaxCheckedItems { get; set; } = int.MaxValue;
        public string DropDownSelectedValuesSeparator { get; set; } = ", ";
        public Size DropDownSize { get; set; } = new Size(300, 200);
        public Infragistics.Win.Appearance ToolTipsAppearance { get; } = new Infragistics.Win.Appearance();

        #endregion

        /// <summary>
        /// Fills the list with one item per object, showing its displayMember property. No item is checked.
        /// </summary>
        public void SetItems(IList items, string displayMember)
        {
            // Recorded before clearing, so filling a control with nothing checked raises no event.
            bool hadChecked = _checkedItems.Count > 0;
            _checkedItems.Clear();
            _listView.Items.Clear();
            if (items != null)
            {
                foreach (object item in items)
                {
                    // When displayMember names no property, the indexer gives null and the
                    // object's own string is shown; Tag keeps the object for GetCheckedItems.
                    PropertyDescriptor property = TypeDescriptor.GetProperties(item)[displayMember];
                    _listView.Items.Add(new UltraListViewItem(Convert.ToString(property != null ? property.GetValue(item) : item)) { Tag = item });
                }
            }
            if (hadChecked)
                OnCheckedItemsChanged();
        }

        /// <summary>
        /// The checked item objects, in the order they were checked.
        /// </summary>
        public List<T> GetCheckedItems<T>()
        {
            // T must match the Tag objects' type, or the cast throws InvalidCastException while
            // the list is built.
            return _checkedItems.Select(item => (T)item.Tag).ToList();
        }

        public string[] GetCheckedTextValues()
        {
            return _checkedItems.Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// Checks exactly the items of these texts, in this order.
        /// </summary>
        public void SetCheckedTextValues(string[] values)
        {
            // Texts with no matching item are dropped, and items are checked in the order of
            // values: {"B", "X", "A"} over items A and B gives "B, A". A null values throws in
            // Select.
            SetCheckedItems(values.Select(value => _listView.Items.FirstOrDefault(item => item.Text == value)).Where(item => item != null));
        }

        /// <summary>
        /// Groups of item texts, offered in the drop-down's header. An item belongs to a group when
        /// isInGroup(groupTexts, itemText) holds.
        /// </summary>
        public void SetPredefinedGroups(Dictionary<string, string[]> groups, Func<IList<string>, string, bool> isInGroup)
        {
            _PredefinedGroups = groups;
            _IsInGroup = isInGroup;
            _cmbGroups.Items.Clear();
            // The combo lists the keys in the dictionary's enumeration order.
            _cmbGroups.Items.AddRange(groups.Keys.ToArray());
        }

        private string _SelectedGroup;
        /// <summary>
        /// Setting a group's name checks the items of that group, in list order.
        /// </summary>
        public string SelectedGroup
        {
            get { return _SelectedGroup; }
            set
            {
                // The name is stored before it is checked, so an unknown name or null is
                // remembered but leaves the checks and the combo unchanged.
                _SelectedGroup = value;
                string[] groupTexts;
                if (value == null || !_PredefinedGroups.TryGetValue(value, out groupTexts))
                    return;

                _cmbGroups.SelectedItem = value;
                // Items are checked in list order, not in the group's order: group {"C", "A"} over
                // items A, B, C gives "A, C".
                SetCheckedItems(_listView.Items.Where(item => _IsInGroup(groupTexts, item.Text)));
            }
        }

        private void SetCheckedItems(IEnumerable<UltraListViewItem> items)
        {
            _updating = true;
            try
            {
                // A copy is needed because each uncheck removes its item from _checkedItems
                // through ItemCheckStateChanged, and changing a list while it is enumerated
                // throws.
                foreach (UltraListViewItem item in _checkedItems.ToArray())
                    item.CheckState = CheckState.Unchecked;
                // Because the old checks are cleared first, the cap applies to the new set: with a
                // cap of 3 and a five-item group, only the first three stay checked.
                foreach (UltraListViewItem item in items.ToArray())
                    item.CheckState = CheckState.Checked;
            }
            finally
            {
                // The finally block keeps a throwing handler from leaving the event held back for
                // later changes.
                _updating = false;
            }
            // Raised once per batch, even when the checked set ends up unchanged.
            OnCheckedItemsChanged();
        }

        private void OnCheckedItemsChanged()
        {
            // With the default separator, B checked and then A gives "B, A".
            Text = string.Join(DropDownSelectedValuesSeparator, GetCheckedTextValues());
            Invalidate();
            if (CheckedItemsCollectionChanged != null)
                CheckedItemsCollectionChanged(this, EventArgs.Empty);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;

            // A press while the list is open closes it instead of opening it again.
            if (_dropDown.Visible)
            {
                _dropDown.Close();
                return;
            }

            _header.Visible = DropDownHeaderVisible;
            _dropDownHost.Size = DropDownSize;
            // The drop-down opens at the control's bottom-left corner, in control coordinates.
            _dropDown.Show(this, new Point(0, Height));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The face: the checked items' text, then the drop-down button, highlighted while dropped down.
            Rectangle button = new Rectangle(Width - 18, 1, 17, Height - 2);
            bool dropped = _dropDown.Visible;
            using (SolidBrush brush = new SolidBrush(dropped ? DropDownButtonSelectionBackColor : SystemColors.Control))
                e.Graphics.FillRectangle(brush, button);
            using (SolidBrush brush = new SolidBrush(dropped ? DropDownButtonSelectionForeColor : ForeColor))
            {
                // The arrow is 8 pixels wide and 4 high: on a 120 by 22 control the button starts
                // at x = 102, so the centre is (110, 11) and the points are (106, 9), (114, 9) and
                // (110, 13).
                Point center = new Point(button.X + button.Width / 2, Height / 2);
                e.Graphics.FillPolygon(brush, new Point[] { new Point(center.X - 4, center.Y - 2), new Point(center.X + 4, center.Y - 2), new Point(center.X, center.Y + 2) });
            }
            // The text is clipped between x = 3 and the button's left edge and ends with an
            // ellipsis when it does not fit.
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(3, 0, button.X - 3, Height), ForeColor,
                                  TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The drop-down is not in Controls, so it is not disposed with this control and must
            // be disposed here.
            if (disposing)
                _dropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
