/*
 * A DateTimePicker that can show "no date". The nullable ValueX is the value callers use.
 * ShowValueX switches the display between a blank custom format when ValueX is null and
 * OriginalFormat with FormatString when it holds a date. Assigning a date to ValueX copies it into
 * the base Value, and user changes to Value flow back into ValueX, so the two stay in step once a
 * date is chosen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// 可为空的日期输入框：ValueX 为空时不显示日期
    /// </summary>
    public class DateTimePickerX : DateTimePicker
    {
        private string _formatString = "yyyy-MM-dd";
        private DateTime? _valueX = null;

        /// <summary>
        /// 构造函数，初始无值，显示空白
        /// </summary>
        public DateTimePickerX()
        {
            ShowValueX();
        }

        /// <summary>
        /// 有值时的显示格式
        /// </summary>
        [Category("扩展属性")]
        public string FormatString
        {
            get { return _formatString; }
            set
            {
                _formatString = value;
                // While ValueX is null the new format is only stored; it shows once a date is set.
                ShowValueX();
            }
        }

        /// <summary>
        /// 有值时使用的日期格式类型
        /// </summary>
        [Category("扩展属性")]
        public DateTimePickerFormat OriginalFormat { get; set; } = DateTimePickerFormat.Custom;

        /// <summary>
        /// 可为空的日期值
        /// </summary>
        [Browsable(false)]
        public DateTime? ValueX
        {
            get { return _valueX; }
            set
            {
                _valueX = value;
                // Setting Value raises OnValueChanged, which assigns ValueX again with the same
                // date. Value no longer changes on that second pass, so the recursion stops after
                // one round.
                if (value.HasValue)
                    Value = value.Value;
                ShowValueX();
            }
        }

        /// <summary>
        /// 为空时显示空白，有值时按 FormatString 显示
        /// </summary>
        private void ShowValueX()
        {
            if (_valueX.HasValue)
            {
                Format = OriginalFormat;
                CustomFormat = _formatString;
            }
            else
            {
                Format = DateTimePickerFormat.Custom;
                // A custom format of one space renders as blank text, which is how the null state
                // is shown.
                CustomFormat = " ";
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            ValueX = Value;
            base.OnValueChanged(eventargs);
        }

        /// <summary>
        /// 选中的日期与原值相同（如当天）时也记为已输入
        /// </summary>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            // Example: the picker is blank but its Value is already today. Clicking today raises
            // no ValueChanged, yet this still sets ValueX to today and shows it.
            ValueX = Value;
            base.OnCloseUp(eventargs);
        }
    }
}
