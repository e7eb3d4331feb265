using System;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// Class that wraps the Infragistics UltraDateTimeEditor control and provides additional functionality for capturing keystrokes.
    /// </summary>
    public class UltraDateTimeEditorEx : UltraDateTimeEditor
    {
        /// <summary>
        /// Runs after the base editor has handled the key, so the selection read below already
        /// reflects that processing.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (!e.Alt && !e.Control && !e.Shift && e.KeyCode == Keys.Escape)
            {
                this.Editor.ExitEditMode(true, false);

                return;
            }

            // Only plain digit keys 0-9 on the main row (Keys.D0 to Keys.D9) go on to the selection
            // logic. Any modifier, or a numpad digit, leaves the selection as it is.
            if (e.Alt || e.Control || e.Shift || e.KeyValue < (int)Keys.D0 || e.KeyValue > (int)Keys.D9)
            {
                return;
            }

            int selLength = this.SelectionLength;

            // An existing selection is left alone, so the typed digits replace only what the user
            // chose.
            if (selLength > 0)
            {
                return;
            }

            int selStart = this.SelectionStart;
            int spaceIndex = this.MaskInput.IndexOf(' ');

            if (selStart == spaceIndex)
            {
                // NOTE: if we are here then the date is partially entered with no day filled in,
                // We don't want to extend the selection in that case.

                string pattern = string.Format( "(?<year>[\\d{0}]*)-(?<month>[\\d{0}]*)-(?<day>[\\d]*)", this.PromptChar );
                System.Text.RegularExpressions.Regex regEx =
                    new System.Text.RegularExpressions.Regex( pattern );

                System.Text.RegularExpressions.Match match = regEx.Match( this.Editor.CurrentEditText );
                if (match.Success && string.IsNullOrEmpty( match.Groups["day"].Value ))
                {
                    return;
                }
            }

            // Example: with mask "yyyy-mm-dd hh:mm" and the caret at 5, the selection is limited
            // to the date part, giving 10 - 5 = 5 characters.
            int maskLength = this.MaskInput.Length;
            if (spaceIndex >= 0 && selStart < spaceIndex)
            {
                maskLength = spaceIndex;
            }

            this.SelectionLength = maskLength - selStart;
        }
    }
}
