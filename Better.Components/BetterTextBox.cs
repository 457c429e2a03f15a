/*
 * A numeric text box whose input type sets the alignment, a starting value and whether negatives
 * are allowed. Text is shown with group separators through an "N" format, and the separators are
 * removed on entry and in the Text getter. On leaving, typed modes parse the text as int or
 * double, optionally check the bounds and the sign, and refuse focus change with a warning when a
 * check fails. Each mode also has an optional non-empty check.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.ComponentModel;

namespace Better.Components
{
    /// <summary>
    /// 数值格式化对象
    /// </summary>
    public class BetterTextBox : NumericTextBox
    {
        #region 类字段属性

        /// <summary>
        /// 域输入类型
        /// </summary>
        private InputType _inputType = InputType.Normal;
        [Category("扩展属性")]
        [Description("对输入域进行定义输入数据的类型")]
        public InputType FiledType
        {
            get { return _inputType; }
            set
            {
                // Setting a numeric type replaces the current text with "0" or "0.0"; Normal
                // leaves the text and alignment as they are.
                _inputType = value;

                switch (_inputType)
                {
                    case InputType.Normal:
                        break;

                    case InputType.Integer:
                    case InputType.PositiveInt:
                    case InputType.NegativeInt:
                        this.TextAlign = HorizontalAlignment.Right;
                        Text = "0";
                        break;

                    case InputType.Double:
                    case InputType.PositiveDouble:
                    case InputType.NegativeDouble:
                        this.TextAlign = HorizontalAlignment.Right;
                        Text = "0.0";
                        break;
                }

                // Only the two Positive types turn off negatives in the base box; every other
                // type, including Normal, turns them back on.
                if (_inputType == InputType.PositiveInt || _inputType == InputType.PositiveDouble)
                    AllowNegative = false;
                else
                    AllowNegative = true;
            }
        }

        /// <summary>
        /// 是否需要对数值区间进行验证
        /// </summary>
        [Category("扩展属性")]
        [Description("若是数值型数据，True时将校验最大值和最小值")]
        public bool NeedNumValid { get; set; }

        /// <summary>
        /// Int类型的数据最大值
        /// </summary>
        [Category("扩展属性")]
        [Description("对于数值类型的可设置校验的最大值,对Int型数据有效")]
        public int IntMaxValue { get; set; }

        /// <summary>
        /// Int类型的数据最小值
        /// </summary>
        [Category("扩展属性")]
        [Description("对于数值类型的可设置校验的最小值,对Int型数据有效")]
        public int IntMinValue { get; set; }

        /// <summary>
        /// Double类型的数据最大值
        /// </summary>
        [Category("扩展属性")]
        [Description("对于数值类型的可设置校验的最大值,对Double型数据有效")]
        public double DoubleMaxValue { get; set; }

        /// <summary>
        /// Double类型的数据最小值
        /// </summary>
        [Category("扩展属性")]
        [Description("对于数值类型的可设置校验的最小值,对Double型数据有效")]
        public double DoubleMinValue { get; set; }

        /// <summary>
        /// 覆盖基类的Text
        /// </summary>
        public new string Text
        {
            // The getter removes commas, so "1,234.50" reads as "1234.50"; the setter stores the
            // value unchanged.
            get { return base.Text.Replace(",", ""); }
            set { base.Text = value; }
        }

        /// <summary>
        /// 重置格式化NumericTextBox 类重写
        /// </summary>
        protected override void SetValueFormatStr()
        {
            // With a decimal length of 2 this is "N2", which writes 1234.5 as 1,234.50 under a
            // culture that groups with commas.
            this.m_valueFormatStr = "N" + this.m_decimalLength;
        }

        private bool nullChecked = false;

        /// <summary>
        /// 是否进行非空值检查
        /// </summary>
        [Category("扩展属性")]
        [Description("是否对空值或空字符串进行检查")]
        public bool NullChecked
        {
            get { return nullChecked; }
            set { nullChecked = value; }
        }

        private string preErrorMsg = string.Empty;

        /// <summary>
        /// 错误信息
        /// </summary>
        [Category("扩展属性")]
        [Description("错误提示信息前缀")]
        public string PerErrorMsg
        {
            get { return preErrorMsg; }
            set { preErrorMsg = value; }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public BetterTextBox()
            : base()
        {
        }

        /// <summary>
        /// 重写绘制函数 
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary>
        /// 重写OnKeyPress 事件处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        /// <summary>
        /// 进入事件，先去掉逗号
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // A read-only box keeps its formatted text when focused.
            if (ReadOnly)
                return;

            string str = base.Text;

            if (string.IsNullOrEmpty(str.Trim()))
                return;

            // Going through Text stores the value without separators, so the user edits the plain
            // number.
            this.Text = str.Replace(",", "");
        }

        /// <summary>
        /// 重写离开验证事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (_inputType != InputType.Normal)
            {
                // An empty typed box becomes "0", so the non-empty check below can only fail in
                // Normal mode.
                if (string.IsNullOrEmpty(base.Text.Trim()))
                    Text = "0";

                try
                {
                    string str = base.Text.Replace(",", "");

                    if (_inputType == InputType.Integer || _inputType == InputType.PositiveInt || _inputType == InputType.NegativeInt)
                    {
                        // int.Parse uses the current culture, so "12.5" in an integer mode throws
                        // and shows the must-be-numeric warning.
                        int Value = int.Parse(str);

                        if (NeedNumValid == true)
                        {
                            // The bounds are inclusive. Both default to 0, so with NeedNumValid on
                            // and no bounds set, any value other than 0 fails.
                            if (Value > IntMaxValue || Value < IntMinValue)
                            {
                                MessageBox.Show(preErrorMsg + "要求数值数据超出范围！请重新输入", "您的输入出错了",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                e.Cancel = true;
                            }
                        }
                    }
                    else
                    {
                        double Value = double.Parse(str);
                        if (NeedNumValid == true)
                        {
                            if (Value > DoubleMaxValue || Value < DoubleMinValue)
                            {
                                MessageBox.Show(preErrorMsg + "要求数值数据超出范围！请重新输入", "您的输入出错了",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                e.Cancel = true;
                            }
                        }
                    }
                }
                catch
                {
                    MessageBox.Show(preErrorMsg + "要求必须是数值数据！请重新输入", "您的输入出错了",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    e.Cancel = true;
                }

                // The Positive types take no value below zero and the Negative types none above it,
                // whether or not NeedNumValid is set.
                double sign;
                // The sign check is skipped once a warning has already cancelled. Zero passes
                // every type, and in PositiveInt, "-5" fails here even without NeedNumValid.
                if (!e.Cancel && double.TryParse(Text, out sign)
                    && (sign < 0 && (_inputType == InputType.PositiveInt || _inputType == InputType.PositiveDouble)
                        || sign > 0 && (_inputType == InputType.NegativeInt || _inputType == InputType.NegativeDouble)))
                {
                    MessageBox.Show(preErrorMsg + "要求数值数据超出范围！请重新输入", "您的输入出错了",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }

            //非空检查
            if (nullChecked && string.IsNullOrEmpty(base.Text.Trim()))
            {
                MessageBox.Show(preErrorMsg + "不能为空值或空字符串！请重新输入", "您的输入出错了",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                e.Cancel = true;
            }

            // The base call runs last, so Validating handlers see Cancel as set by the checks
            // above.
            base.OnValidating(e);
        }
    }
}
