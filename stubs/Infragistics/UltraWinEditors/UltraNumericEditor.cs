// Stands in for Infragistics.Win.UltraWinEditors.UltraNumericEditor (integer editor of the Infragistics
// WinForms suite), written from the callers: a WinForms NumericUpDown whose Value is a boxed int.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraNumericEditor : NumericUpDown
    {
        public UltraNumericEditor()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
            ThousandsSeparator = true;
        }

        /// <summary>The edited value as an int.</summary>
        [Browsable(false)]
        public new object Value
        {
            get { return (int)base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value ?? 0))); }
        }

        public object MinValue
        {
            get { return (int)Minimum; }
            set { Minimum = Convert.ToDecimal(value); }
        }

        public object MaxValue
        {
            get { return (int)Maximum; }
            set { Maximum = Convert.ToDecimal(value); }
        }

        /// <summary>Input mask; "n" places are digits, "," groups thousands.</summary>
        public string MaskInput
        {
            get { return maskInput; }
            set { maskInput = value; ThousandsSeparator = value != null && value.Contains(","); }
        }
        private string maskInput;

        public char PromptChar { get; set; }

        public TextRenderingMode TextRenderingMode { get; set; }
    }
}
