/*
 * A TextBoxX for numbers. It can block the minus key, and once the text has validated it rewrites
 * the content as a fixed-point number with DecimalLength decimals. m_valueFormatStr is the state
 * shared by DecimalLength and OnValidated. It is rebuilt by the virtual SetValueFormatStr, which
 * runs in the constructor and on every DecimalLength change, so derived classes can supply another
 * format.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace Better.Components
{
    /// <summary>
    /// 数值文本框：离开时按格式显示数值，可禁止输入负号
    /// </summary>
    public class NumericTextBox : TextBoxX
    {
        /// <summary>
        /// 小数位数
        /// </summary>
        protected int m_decimalLength = 0;

        /// <summary>
        /// 数值的显示格式
        /// </summary>
        protected string m_valueFormatStr;

        /// <summary>
        /// 构造函数
        /// </summary>
        public NumericTextBox()
        {
            AllowNegative = true;
            SetValueFormatStr();
        }

        /// <summary>
        /// 是否允许输入负号
        /// </summary>
        [Category("扩展属性")]
        [Description("是否允许输入负号")]
        public bool AllowNegative { get; set; }

        /// <summary>
        /// 小数位数
        /// </summary>
        [Category("扩展属性")]
        [Description("数值显示的小数位数")]
        public int DecimalLength
        {
            get { return m_decimalLength; }
            set
            {
                m_decimalLength = value;
                SetValueFormatStr();
            }
        }

        /// <summary>
        /// 文本去掉千分位后的整数值
        /// </summary>
        [Browsable(false)]
        public int IntValue
        {
            get
            {
                int value;
                // Commas are stripped first, so 1,234 gives 1234. Text with a decimal part, text
                // beyond the int range, or non-numeric text fails TryParse and gives 0.
                int.TryParse(base.Text.Replace(",", ""), out value);
                return value;
            }
        }

        /// <summary>
        /// 重置数值的显示格式
        /// </summary>
        protected virtual void SetValueFormatStr()
        {
            // Standard fixed-point format: DecimalLength 2 gives F2, so 3.14159 shows as 3.14 and
            // 5 shows as 5.00.
            m_valueFormatStr = "F" + m_decimalLength;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Only a typed minus key is blocked; pasted text or Text set from code can still
            // contain a minus sign.
            if (!AllowNegative && e.KeyChar == '-')
                e.Handled = true;

            base.OnKeyPress(e);
        }

        /// <summary>
        /// 验证通过离开时，按格式显示数值
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            decimal value;
            // Text that does not parse is left as typed. For example, 1,234.5 with DecimalLength 2
            // becomes 1234.50 (in a culture that uses a dot for decimals), losing its thousands
            // separator.
            if (decimal.TryParse(base.Text.Replace(",", ""), out value))
                base.Text = value.ToString(m_valueFormatStr);

            base.OnValidated(e);
        }
    }
}
