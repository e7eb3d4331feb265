// Stand-in for the Infragistics Windows Forms suite: Infragistics.Win.UltraWinEditors
// (UltraDateTimeEditor, UltraComboEditor), written from how the project's files call them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// A masked date-time editor: a MaskedTextBox inside does the typing. MaskInput uses y, m, d, h, s
    /// for digits (m before any h is the month, after it the minute); other characters are literals.
    /// The value changes when set by code or when the typed text is a complete, valid date. Key-downs in
    /// the box go to the editor's OnKeyDown first; typing is done in place: a digit clears the selected
    /// positions to the prompt and fills the first digit position from the selection start, backspace
    /// and delete clear the selection or the digit before or after the caret.
    /// </summary>
    public class UltraDateTimeEditor : Control
    {
        private readonly DateBox box = new DateBox();
        private readonly Appearance appearance = new Appearance();
        private string maskInput;
        private string format;
        private DateTime value = DateTime.Today;
        private bool showingValue;

        public UltraDateTimeEditor()
        {
            Editor = new DateTimeEditor(this);
            SetStyle(ControlStyles.Selectable, false);
            box.Owner = this;
            box.Dock = DockStyle.Fill;
            box.TextChanged += BoxTextChanged;
            Controls.Add(box);
            appearance.Changed += (sender, e) => BackColor = box.BackColor = appearance.BackColor.IsEmpty ? SystemColors.Window : appearance.BackColor;
            Size = new Size(144, box.PreferredHeight);
            MaskInput = "yyyy-mm-dd hh:mm:ss";
        }

        public event EventHandler ValueChanged;

        /// <summary>BackColor is shown as the editor's back colour.</summary>
        public Appearance Appearance { get { return appearance; } }

        public DateTimeEditor Editor { get; private set; }

        public string MaskInput
        {
            get { return maskInput; }
            set
            {
                StringBuilder mask = new StringBuilder();
                StringBuilder fmt = new StringBuilder();
                bool time = false;
                foreach (char c in value)
                {
                    if ("ydhms".IndexOf(c) >= 0)
                    {
                        time |= c == 'h';
                        mask.Append('0');
                        fmt.Append(c == 'h' ? 'H' : c == 'm' && !time ? 'M' : c);
                    }
                    else
                    {
                        mask.Append('\\').Append(c);
                        fmt.Append('\\').Append(c);
                    }
                }
                maskInput = value;
                format = fmt.ToString();
                box.Mask = mask.ToString();
                box.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
                ShowValue();
            }
        }

        public char PromptChar { get { return box.PromptChar; } set { box.PromptChar = value; } }

        public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }

        public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }

        public DateTime DateTime
        {
            get { return value; }
            set { SetValue(value, true); }
        }

        internal MaskedTextBox Box { get { return box; } }

        /// <summary>Puts the value's text in the box, or the typed date into the value when applyChanges.</summary>
        internal void ExitEdit(bool force, bool applyChanges)
        {
            DateTime typed;
            if (applyChanges && TryParseText(out typed))
                SetValue(typed, true);
            else if (!applyChanges || force)
                ShowValue();
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            box.Focus();
        }

        private bool IsDigitPosition(int i)
        {
            return i >= 0 && i < maskInput.Length && "ydhms".IndexOf(maskInput[i]) >= 0;
        }

        /// <summary>Types c (a digit, '\b' backspace or '\x7f' delete) into the box in place.</summary>
        private void Type(char c)
        {
            char[] text = box.Text.ToCharArray();
            int start = box.SelectionStart, length = box.SelectionLength;
            if (length == 0 && c == '\b')
            {
                for (start--; start >= 0 && !IsDigitPosition(start); start--)
                {
                }
                length = start < 0 ? 0 : 1;
            }
            else if (length == 0 && c == '\x7f')
                length = 1;
            else if (!char.IsDigit(c) && c != '\b' && c != '\x7f')
                return;
            for (int i = Math.Max(start, 0); i < start + length && i < text.Length; i++)
                if (IsDigitPosition(i))
                    text[i] = PromptChar;
            int caret = Math.Max(start, 0);
            if (char.IsDigit(c))
            {
                while (caret < text.Length && !IsDigitPosition(caret))
                    caret++;
                if (caret >= text.Length)
                    return;
                text[caret++] = c;
            }
            box.Text = new string(text);
            box.Select(caret, 0);
        }

        private void SetValue(DateTime newValue, bool show)
        {
            bool changed = newValue != value;
            value = newValue;
            if (show)
                ShowValue();
            if (changed)
                OnValueChanged(EventArgs.Empty);
        }

        private void ShowValue()
        {
            showingValue = true;
            box.Text = value.ToString(format, CultureInfo.InvariantCulture);
            showingValue = false;
        }

        private bool TryParseText(out DateTime typed)
        {
            typed = DateTime.MinValue;
            return box.MaskCompleted && DateTime.TryParseExact(box.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out typed);
        }

        private void BoxTextChanged(object sender, EventArgs e)
        {
            DateTime typed;
            if (!showingValue && TryParseText(out typed))
                SetValue(typed, false);
        }

        /// <summary>The text box inside: its keys go to the editor, and typing does not shift the text.</summary>
        private sealed class DateBox : MaskedTextBox
        {
            internal UltraDateTimeEditor Owner { get; set; }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                Owner.OnKeyDown(e);
                if (!e.Handled && e.KeyCode == Keys.Delete)
                {
                    Owner.Type('\x7f');
                    e.Handled = true;
                }
                if (!e.Handled)
                    base.OnKeyDown(e);
            }

            protected override void OnKeyPress(KeyPressEventArgs e)
            {
                Owner.OnKeyPress(e);
                if (!e.Handled)
                    Owner.Type(e.KeyChar);
                e.Handled = true;
            }
        }
    }

    /// <summary>The edit state of an UltraDateTimeEditor: it is in edit mode while its box has the focus.</summary>
    public class DateTimeEditor
    {
        private readonly UltraDateTimeEditor owner;

        internal DateTimeEditor(UltraDateTimeEditor owner)
        {
            this.owner = owner;
        }

        public bool IsInEditMode { get { return owner.Box.Focused; } }

        /// <summary>The text in the box, with prompt characters and literals.</summary>
        public string CurrentEditText { get { return owner.Box.Text; } }

        /// <summary>
        /// applyChanges: a complete, valid typed date becomes the value. Otherwise (or when force and the
        /// text is not a date) the text of the value is put back.
        /// </summary>
        public void ExitEditMode(bool force, bool applyChanges)
        {
            owner.ExitEdit(force, applyChanges);
        }
    }

    /// <summary>A combo box with the designer's members.</summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private DropDownStyle dropDownStyle = DropDownStyle.Default;
        private DefaultableBoolean useFlatMode;
        private int dropDownListWidth = -1;

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        /// <summary>DropDownList lets the user only pick an item; Default and DropDown also allow typing.</summary>
        public new DropDownStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set
            {
                dropDownStyle = value;
                base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        /// <summary>Width of the list; -1 (or any value under 1) leaves it as wide as the combo.</summary>
        public int DropDownListWidth
        {
            get { return dropDownListWidth; }
            set
            {
                dropDownListWidth = value;
                if (value > 0)
                    DropDownWidth = value;
            }
        }

        public DefaultableBoolean UseFlatMode
        {
            get { return useFlatMode; }
            set
            {
                useFlatMode = value;
                FlatStyle = value == DefaultableBoolean.True ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }
    }
}
