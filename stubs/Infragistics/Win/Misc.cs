// Stand-in for the Infragistics Windows Forms suite: Infragistics.Win.Misc (UltraButton,
// UltraExpandableGroupBox), written from how the project's files call them.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// A button that paints itself: back colour, a one-pixel border, Appearance.Image and the Text. When it
    /// has the focus it asks its DrawFilter for DrawPhase.AfterDrawFocus (element Rect = its client bounds,
    /// ClipRect = the part being painted) and draws the default focus rectangle only when the filter
    /// returns false.
    /// </summary>
    public class UltraButton : Button
    {
        private Appearance appearance;

        public UltraButton()
        {
            Appearance = new Appearance();
        }

        public Appearance Appearance
        {
            get { return appearance; }
            set
            {
                if (appearance != null)
                    appearance.Changed -= AppearanceChanged;
                appearance = value ?? new Appearance();
                appearance.Changed += AppearanceChanged;
                Invalidate();
            }
        }

        public IUIElementDrawFilter DrawFilter { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = ClientRectangle;
            using (Brush back = new SolidBrush(appearance.BackColor.IsEmpty ? BackColor : appearance.BackColor))
                g.FillRectangle(back, bounds);
            ControlPaint.DrawBorder(g, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);

            Rectangle content = Rectangle.Inflate(bounds, -4, -2);
            Image image = appearance.Image as Image;
            if (image != null)
            {
                g.DrawImage(image, content.X, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                content.X += image.Width + 4;
                content.Width -= image.Width + 4;
            }
            TextRenderer.DrawText(g, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, appearance.TextFlags(HAlign.Center));

            if (Focused)
            {
                UIElementDrawParams drawParams = new UIElementDrawParams(new UIElement(bounds, Rectangle.Intersect(bounds, e.ClipRectangle)), g);
                bool drawn = DrawFilter != null
                    && (DrawFilter.GetPhasesToFilter(ref drawParams) & DrawPhase.AfterDrawFocus) != 0
                    && DrawFilter.DrawElement(DrawPhase.AfterDrawFocus, ref drawParams);
                if (!drawn)
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(bounds, -3, -3));
            }
        }

        private void AppearanceChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
    }

    /// <summary>
    /// A group box with the size it takes while expanded. It is always expanded here, so setting
    /// ExpandedSize resizes it; resizing or scaling the box leaves ExpandedSize as it was.
    /// </summary>
    public class UltraExpandableGroupBox : GroupBox
    {
        private Size expandedSize;

        public UltraExpandableGroupBox()
        {
            expandedSize = Size;
        }

        public Size ExpandedSize
        {
            get { return expandedSize; }
            set
            {
                expandedSize = value;
                Size = value;
            }
        }
    }
}
