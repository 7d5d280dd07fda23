// Stand-in for the control vendor's C1TextBox (C1.Win.C1Input) and its format, parse and
// validation settings, written on plain WinForms: a text box that keeps a typed Value, shows it
// through DisplayFormat/EditFormat and reads typed text back into it.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C1.Win.C1Themes;

namespace C1.Win.C1Input
{
    public enum VisualStyle
    {
        Office2007Blue,
        Office2010Blue,
        Office2013,
        Office2013White,
    }

    public enum FormatTypeEnum
    {
        DefaultFormat,
        GeneralNumber,
        CustomFormat,
    }

    [Flags]
    public enum FormatInfoInheritFlags
    {
        None = 0,
        NullText = 1,
        EmptyAsNull = 2,
        TrimStart = 4,
        TrimEnd = 8,
    }

    public enum CalendarType { Default }
    [Flags] public enum DateTimeStyleFlags { None = 0 }
    [Flags] public enum NumberStyleFlags { None = 0 }
    [Flags] public enum MaskInfoInheritFlags { None = 0 }
    [Flags] public enum ParseInfoInheritFlags { None = 0 }
    [Flags] public enum PostValidationInheritFlags { None = 0 }
    [Flags] public enum PreValidationInheritFlags { None = 0 }
    [Flags] public enum RegexOptionFlags { None = 0, IgnoreCase = 1 }
    public enum ShowLiteralsEnum { Default }

    public enum PreValidationTypeEnum
    {
        None,
        RegularExpression,
    }

    public enum PostValidationTypeEnum
    {
        ValuesAndIntervals,
        PreValidation,
    }

    public enum ErrorActionEnum
    {
        /// <summary>The previous value is put back.</summary>
        ResetValue,
        /// <summary>The value is cleared.</summary>
        SetValueOnError,
    }

    /// <summary>How a value is turned into text.</summary>
    public class FormatInfo
    {
        public CalendarType CalendarType { get; set; }
        public FormatInfoInheritFlags Inherit { get; set; } = FormatInfoInheritFlags.NullText | FormatInfoInheritFlags.EmptyAsNull | FormatInfoInheritFlags.TrimStart | FormatInfoInheritFlags.TrimEnd;
        public FormatTypeEnum FormatType { get; set; }
        public string CustomFormat { get; set; } = string.Empty;

        internal string Format(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (value is IFormattable f)
            {
                if (FormatType == FormatTypeEnum.GeneralNumber)
                    return f.ToString("G", CultureInfo.CurrentCulture);
                if (FormatType == FormatTypeEnum.CustomFormat && !string.IsNullOrEmpty(CustomFormat))
                    return f.ToString(CustomFormat, CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>What happens when typed text can't be taken as a value.</summary>
    public class ErrorInfo
    {
        public bool BeepOnError { get; set; }
        public string ErrorMessage { get; set; } = string.Empty;
        public string ErrorMessageCaption { get; set; } = string.Empty;
        public bool ShowErrorMessage { get; set; } = true;
        public ErrorActionEnum ErrorAction { get; set; }
    }

    public class MaskInfo
    {
        public bool AutoTabWhenFilled { get; set; }
        public bool CopyWithLiterals { get; set; }
        public MaskInfoInheritFlags Inherit { get; set; }
        public char PromptChar { get; set; } = '_';
        public ShowLiteralsEnum ShowLiterals { get; set; }
        public char StoredEmptyChar { get; set; } = '_';
    }

    public class ParseInfo
    {
        public DateTimeStyleFlags DateTimeStyle { get; set; }
        public ParseInfoInheritFlags Inherit { get; set; }
        public NumberStyleFlags NumberStyle { get; set; }
    }

    public class PostValidation
    {
        public PostValidationInheritFlags Inherit { get; set; }
        public PostValidationTypeEnum Validation { get; set; }
    }

    /// <summary>A check on the typed text before it is parsed.</summary>
    public class PreValidation
    {
        public PreValidationInheritFlags Inherit { get; set; }
        public string ItemSeparator { get; set; } = "|";
        public string PatternString { get; set; } = string.Empty;
        public RegexOptionFlags RegexOptions { get; set; }
        public PreValidationTypeEnum Validation { get; set; }

        internal bool Accepts(string text)
        {
            if (Validation != PreValidationTypeEnum.RegularExpression || string.IsNullOrEmpty(PatternString))
                return true;
            var options = (RegexOptions & RegexOptionFlags.IgnoreCase) != 0 ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None;
            foreach (string p in PatternString.Split(new[] { ItemSeparator }, StringSplitOptions.RemoveEmptyEntries))
                if (Regex.IsMatch(text, "^(?:" + p + ")$", options))
                    return true;
            return false;
        }
    }

    /// <summary>A text box holding a Value of any type, shown through DisplayFormat and edited through EditFormat.</summary>
    public class C1TextBox : TextBox, ISupportInitialize
    {
        private object value;
        private Type valueType = typeof(string);
        private bool textDetached;
        private bool settingText;
        private System.Drawing.Color positiveForeColor = System.Drawing.SystemColors.WindowText;
        private System.Drawing.Color negativeForeColor = System.Drawing.SystemColors.WindowText;
        private bool applyingForeColor;
        private string placeholder = string.Empty;

        public C1TextBox()
        {
        }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public ErrorInfo ErrorInfo { get; } = new ErrorInfo();
        public MaskInfo MaskInfo { get; } = new MaskInfo();
        public ParseInfo ParseInfo { get; } = new ParseInfo();
        public PostValidation PostValidation { get; } = new PostValidation();
        public PreValidation PreValidation { get; } = new PreValidation();
        public VisualStyle VisualStyle { get; set; }
        public VisualStyle VisualStyleBaseStyle { get; set; }

        /// <summary>The value; its text is shown unless TextDetached.</summary>
        [Bindable(true)]
        public object Value
        {
            get => value;
            set
            {
                this.value = value;
                if (value != null && !(value is DBNull))
                    valueType = value.GetType();
                if (!textDetached)
                    ShowValue();
                ApplyForeColor();
            }
        }

        /// <summary>Grey text shown while the box is empty and not focused.</summary>
        public string Placeholder
        {
            get => placeholder;
            set { placeholder = value ?? string.Empty; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x000F && placeholder.Length > 0 && TextLength == 0 && !Focused)
                using (var g = CreateGraphics())
                    TextRenderer.DrawText(g, placeholder, Font, ClientRectangle, System.Drawing.SystemColors.GrayText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        /// <summary>When set, Text and Value are kept apart.</summary>
        public bool TextDetached
        {
            get => textDetached;
            set { textDetached = value; }
        }

        /// <summary>The text colour while Value is a negative number.</summary>
        public System.Drawing.Color NegativeForeColor
        {
            get => negativeForeColor;
            set { negativeForeColor = value; ApplyForeColor(); }
        }

        private bool IsNegative
        {
            get
            {
                try { return value != null && !(value is string) && value is IConvertible && Convert.ToDouble(value, CultureInfo.InvariantCulture) < 0; }
                catch (Exception) { return false; }
            }
        }

        /// <summary>Whether typed text is read back into Value.</summary>
        internal virtual bool ValueFollowsText => true;

        /// <summary>Shows NegativeForeColor while Value is negative, else the colour last given to ForeColor.</summary>
        private void ApplyForeColor()
        {
            applyingForeColor = true;
            try { ForeColor = IsNegative ? negativeForeColor : positiveForeColor; }
            finally { applyingForeColor = false; }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            if (!applyingForeColor)
            {
                positiveForeColor = ForeColor;
                if (IsNegative)
                    ApplyForeColor();
            }
            base.OnForeColorChanged(e);
        }

        /// <summary>Takes the theme's window colours.</summary>
        public void ThemeChanged(object theme)
        {
            if (theme is C1Theme t)
            {
                BackColor = t.GetColor("Window");
                ForeColor = t.GetColor("WindowText");
            }
        }

        protected virtual void BeginInit() { }
        protected virtual void EndInit()
        {
            if (!textDetached && value != null)
                ShowValue();
        }

        void ISupportInitialize.BeginInit() => BeginInit();
        void ISupportInitialize.EndInit() => EndInit();

        private void ShowValue()
        {
            settingText = true;
            try { base.Text = (Focused ? EditFormat : DisplayFormat).Format(value); }
            finally { settingText = false; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Typed text goes into Value at once when it parses; a failure is handled on leaving.
            if (!settingText && !textDetached && ValueFollowsText && TryParse(Text, out object v))
            {
                value = v;
                ApplyForeColor();
            }
            base.OnTextChanged(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (!textDetached && !ReadOnly && ValueFollowsText)
                ShowValue();
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (textDetached || ReadOnly || !ValueFollowsText)
                return;
            if (!TryParse(Text, out object v))
            {
                if (ErrorInfo.BeepOnError)
                    SystemSounds.Beep.Play();
                if (ErrorInfo.ShowErrorMessage && ErrorInfo.ErrorMessage.Length > 0)
                    MessageBox.Show(this, ErrorInfo.ErrorMessage, ErrorInfo.ErrorMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (ErrorInfo.ErrorAction == ErrorActionEnum.SetValueOnError)
                    value = null;
            }
            else
                value = v;
            ShowValueUnfocused();
        }

        private void ShowValueUnfocused()
        {
            settingText = true;
            try { base.Text = DisplayFormat.Format(value); }
            finally { settingText = false; }
            ApplyForeColor();
        }

        /// <summary>Reads text as a value of the type Value was last given (a string before that).</summary>
        private bool TryParse(string text, out object result)
        {
            FormatInfoInheritFlags flags = EditFormat.Inherit;
            if ((flags & FormatInfoInheritFlags.TrimStart) != 0)
                text = text.TrimStart();
            if ((flags & FormatInfoInheritFlags.TrimEnd) != 0)
                text = text.TrimEnd();
            result = null;
            if (!PreValidation.Accepts(text))
                return false;
            Type type = valueType;
            if (text.Length == 0 && (flags & FormatInfoInheritFlags.EmptyAsNull) != 0 && type != typeof(string))
                return true;
            if (type == typeof(string))
            {
                result = text;
                return true;
            }
            try
            {
                result = Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }
    }
}
