using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win;


namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Extends the UltraButton to get the mouse-down state and mouse-over state so we can show a special
    /// focus rect for the button.
    /// </summary>
    public class UltraButtonEx : UltraButton
    {
        public UltraButtonEx()
        {
            // The filter keeps a reference to this button so it can read IsMouseOver and
            // IsMouseLeftButtonDown while the focus is drawn.
            this.DrawFilter = new UltraButtonCustomFocusRect(this);
        }

        /// <summary>
        /// True if the mouse is over this control, otherwise false.
        /// </summary>
        public bool IsMouseOver { get; protected set; }

        /// <summary>
        /// True if the left button has been pressed down but not released on this control, otherwise false.
        /// </summary>
        public bool IsMouseLeftButtonDown { get; protected set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            IsMouseOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            IsMouseOver = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            IsMouseLeftButtonDown = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            IsMouseLeftButtonDown = false;
            base.OnMouseUp(e);
        }
    }

    /// <summary>
    /// Custom focus rect draw filter for UltraButton. This draw filter exists to allow us to change the 
    /// border color of the button. This is used for ultra-financial-button to show the check-box checked color
    /// instead of the normal focus color when the user uses TAB to get keyboard focus. Infragistics is code 
    /// is known to not listen to border properties for the ButtonElement when in some focus state
    /// so we had to implement this custom draw filter to set the focus border color to what we want.
    /// </summary>
    public class UltraButtonCustomFocusRect : IUIElementDrawFilter
    {
        private UltraButtonEx _owner;

        /// <summary>
        /// Static, so one pen is shared by every UltraButtonEx. Setting this changes the focus
        /// colour of all buttons, including ones already created.
        /// </summary>
        public static Color BorderColor
        {
            set
            {
                _theFocusPen.Dispose();
                _theFocusPen = new Pen(value, 1.0f);
            }
        }

        public UltraButtonCustomFocusRect(UltraButtonEx owner)
        {
            _owner = owner;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            if (drawPhase != DrawPhase.AfterDrawFocus)
            {
                return false;
            }

            // Infragistics issue - special case for mouse over. If the left mouse button is being
            // pressed and the mouse is over this control then draw a focus rect. If the mouse is not
            // over this control then DO NOT draw focus rect when left mouse button is pressed. Why?
            // Because when you press and hold the left mouse button down and the mouse is outside
            // this control, this block of code is hit and a large outer rect gets drawn because
            // the focus rect does not change its draw area when the user clicks outside the button
            // but keeps the mouse button pressed down. Pretty weird bug, but we handle it here.
            if (_owner.IsMouseLeftButtonDown != _owner.IsMouseOver)
            {
                // Returning true without drawing hides the focus border while the mouse hovers
                // with no button held, and while the button is held with the mouse outside.
                // Returning false above leaves every other phase to the default drawing.
                return true;
            }

            // This code here actually draws the focus rect, once we know we want to do it. 
            // The draw params rect always draws outside the control for some reason, so manually 
            // compute the correct rect and pass that to DrawRectangle instead.
            Rectangle rect = drawParams.Element.Rect;
            Rectangle clipRect = drawParams.Element.ClipRect;
            Rectangle r;


            // When the element is clipped smaller than its own bounds, the clip rectangle is used
            // so the border stays inside the visible area.
            if (clipRect.Width < rect.Width || clipRect.Height < rect.Height)
                r = clipRect;
            else
                r = rect;

            // Example: an 80x24 element gives (1, 1, 77, 21). DrawRectangle covers width + 1
            // pixels, so the border runs from x 1 to 78 and stays one pixel inside each edge.
            r = new Rectangle(r.X + _xOffset, r.Y + _yOffset, r.Width + _wOffset, r.Height + _hOffset);
            drawParams.Graphics.DrawRectangle(_theFocusPen, r);
            return true;
        }

        /// <summary>
        /// Holds Color.Empty until BorderColor is set.
        /// </summary>
        private static Pen _theFocusPen = new Pen(Color.Empty, 1.0f);
        private static int _xOffset = 1;
        private static int _yOffset = 1;
        private static int _wOffset = -3;
        private static int _hOffset = -3;

        /// <summary>
        /// Only this phase is requested, which matches the check at the top of DrawElement.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return DrawPhase.AfterDrawFocus;
        }
    }
}
