// Stand-in for the Infragistics Windows Forms suite: Infragistics.Win.UltraWinToolTip (UltraToolTipManager,
// UltraToolTipInfo, ToolTipDisplayStyle), written from how the project's files call them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    public enum ToolTipDisplayStyle { Standard, WindowsVista }

    /// <summary>The tooltip of one control: title, text (plain or with markup), image and whether it may show.</summary>
    public class UltraToolTipInfo
    {
        private readonly Appearance toolTipTitleAppearance = new Appearance();

        public UltraToolTipInfo()
        {
        }

        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            ToolTipImage = toolTipImage;
            ToolTipTitle = toolTipTitle;
            Enabled = enabled;
        }

        public string ToolTipText { get; set; }

        /// <summary>Text with markup (span, br); shown as plain text, in place of ToolTipText when set.</summary>
        public string ToolTipTextFormatted { get; set; }

        public string ToolTipTitle { get; set; }

        public ToolTipImage ToolTipImage { get; set; }

        public Appearance ToolTipTitleAppearance { get { return toolTipTitleAppearance; } }

        /// <summary>False keeps the tooltip from showing; Default and True let it show.</summary>
        public DefaultableBoolean Enabled { get; set; }

        /// <summary>The text to show: ToolTipTextFormatted without its markup, else ToolTipText.</summary>
        internal string ShownText
        {
            get
            {
                if (string.IsNullOrEmpty(ToolTipTextFormatted))
                    return ToolTipText ?? "";
                string text = Regex.Replace(ToolTipTextFormatted, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
                return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
            }
        }
    }

    /// <summary>
    /// Keeps a tooltip info per control and shows it with a System.Windows.Forms.ToolTip (private field
    /// "tip": ToolTipTitle, ToolTipIcon). The private field "shown" holds the control whose tooltip was
    /// last shown and not hidden since (null when none), and "shownText" the text shown for it.
    /// </summary>
    public class UltraToolTipManager : Component
    {
        private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
        private readonly ToolTip tip = new ToolTip();
        private Control shown;
        private string shownText;

        public UltraToolTipManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>Milliseconds a shown tooltip stays up, 5000 as for a ToolTip; 0 keeps it until hidden.</summary>
        public int AutoPopDelay { get; set; } = 5000;

        public ContainerControl ContainingControl { get; set; }

        public ToolTipDisplayStyle DisplayStyle { get; set; }

        /// <summary>The control's info, made and kept the first time it is asked for.</summary>
        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            UltraToolTipInfo info;
            if (!infos.TryGetValue(control, out info))
                infos[control] = info = new UltraToolTipInfo();
            return info;
        }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            infos[control] = info;
        }

        public void ShowToolTip(Control control, Point location)
        {
            ShowToolTip(control, true, location);
        }

        /// <summary>
        /// Shows the control's info at the screen point, unless it is disabled. autoHide hides it after
        /// AutoPopDelay when that is above 0.
        /// </summary>
        public void ShowToolTip(Control control, bool autoHide, Point location)
        {
            UltraToolTipInfo info = GetUltraToolTip(control);
            if (info.Enabled == DefaultableBoolean.False)
                return;
            HideToolTip();
            tip.ToolTipTitle = info.ToolTipTitle;
            tip.ToolTipIcon = info.ToolTipImage == ToolTipImage.Info ? ToolTipIcon.Info : ToolTipIcon.None;
            shown = control;
            shownText = info.ShownText;
            if (control.FindForm() != null)
                tip.Show(shownText, control, control.PointToClient(location), autoHide && AutoPopDelay > 0 ? AutoPopDelay : 0);
        }

        public void HideToolTip()
        {
            if (shown != null && shown.FindForm() != null)
                tip.Hide(shown);
            shown = null;
            shownText = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                tip.Dispose();
            base.Dispose(disposing);
        }
    }
}
