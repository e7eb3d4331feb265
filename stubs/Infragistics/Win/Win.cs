// Stand-in for the Infragistics Windows Forms suite: the shared Infragistics.Win types (appearances,
// alignments, draw filters, selection strategies and the enums the designer code sets) and
// Infragistics.Shared.ISelectableItem, written from how the project's files call them.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Shared
{
    /// <summary>An item a selection manager can hold, such as a list view item.</summary>
    public interface ISelectableItem
    {
    }
}

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum HAlign { Default, Left, Center, Right }

    public enum VAlign { Default, Top, Middle, Bottom }

    public enum ToolTipImage { Default, Info }

    public enum EmbeddableElementDisplayStyle { Default, Office2007 }

    public enum DropDownStyle { Default, DropDown, DropDownList }

    /// <summary>Colours, image and text alignment of a part of a control; its owner repaints when it changes.</summary>
    public class Appearance
    {
        private Color backColor;
        private Color backColor2;
        private object image;
        private HAlign textHAlign;
        private VAlign textVAlign;

        internal event EventHandler Changed;

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }

        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }

        /// <summary>An Image to show; other objects are kept but not drawn.</summary>
        public object Image { get { return image; } set { image = value; OnChanged(); } }

        public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; OnChanged(); } }

        public VAlign TextVAlign { get { return textVAlign; } set { textVAlign = value; OnChanged(); } }

        /// <summary>TextHAlign by name, such as "Center" (case ignored).</summary>
        public string TextHAlignAsString
        {
            get { return textHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        /// <summary>Text flags for the alignment, with defaultH where TextHAlign is Default.</summary>
        internal TextFormatFlags TextFlags(HAlign defaultH)
        {
            HAlign h = textHAlign == HAlign.Default ? defaultH : textHAlign;
            TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
            flags |= h == HAlign.Right ? TextFormatFlags.Right : h == HAlign.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
            flags |= textVAlign == VAlign.Top ? TextFormatFlags.Top : textVAlign == VAlign.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            return flags;
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>The drawing steps a draw filter can take over.</summary>
    [Flags]
    public enum DrawPhase
    {
        None = 0,
        AfterDrawFocus = 1
    }

    /// <summary>A drawn part of a control: its bounds and the part of them being painted.</summary>
    public class UIElement
    {
        internal UIElement(Rectangle rect, Rectangle clipRect)
        {
            Rect = rect;
            ClipRect = clipRect;
        }

        public Rectangle Rect { get; private set; }

        public Rectangle ClipRect { get; private set; }
    }

    /// <summary>What a draw filter gets: the element being drawn and the Graphics to draw on.</summary>
    public struct UIElementDrawParams
    {
        internal UIElementDrawParams(UIElement element, Graphics graphics) : this()
        {
            Element = element;
            Graphics = graphics;
        }

        public UIElement Element { get; private set; }

        public Graphics Graphics { get; private set; }
    }

    /// <summary>
    /// Takes over drawing phases: the control asks GetPhasesToFilter, then DrawElement for each of those
    /// phases, and does its own drawing of a phase only where DrawElement returns false.
    /// </summary>
    public interface IUIElementDrawFilter
    {
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);

        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
    }

    /// <summary>The mouse button and position of a mouse message.</summary>
    public struct MouseMessageInfo
    {
        public MouseButtons Buttons { get; set; }

        public int X { get; set; }

        public int Y { get; set; }
    }

    /// <summary>Keeps the pivot item that range selections start from.</summary>
    public interface ISelectionManager
    {
        ISelectableItem GetPivotItem(ISelectableItem item);

        void SetPivotItem(ISelectableItem item, bool isRangeSelect);
    }

    /// <summary>Turns mouse messages on items into selection changes.</summary>
    public interface ISelectionStrategy
    {
        bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo);
    }

    /// <summary>Picks the strategy for an item; null leaves the choice to the selection manager.</summary>
    public interface ISelectionStrategyFilter
    {
        ISelectionStrategy GetSelectionStrategy(ISelectableItem item);
    }

    /// <summary>A strategy that selects nothing.</summary>
    public class SelectionStrategyNone : ISelectionStrategy
    {
        public SelectionStrategyNone(ISelectionManager manager)
        {
            SelectionManager = manager;
        }

        protected ISelectionManager SelectionManager { get; private set; }

        /// <summary>Does nothing and returns false: the message is not handled.</summary>
        public virtual bool OnMouseDown(ISelectableItem item, ref MouseMessageInfo msginfo)
        {
            return false;
        }
    }
}
