// 替身：代替商业控件库 DevComponents.DotNetBar（无任何包源提供），只含 Better.Components 调用的成员，
// 各成员只做其最朴素的工作。
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 边框圆角类型
    /// </summary>
    public enum eCornerType
    {
        /// <summary>
        /// 直角
        /// </summary>
        Square
    }

    /// <summary>
    /// 控件外观风格
    /// </summary>
    public enum eDotNetBarStyle
    {
        /// <summary>
        /// Office2007 风格
        /// </summary>
        Office2007,
        /// <summary>
        /// 由风格管理器决定
        /// </summary>
        StyleManagerControlled
    }

    /// <summary>
    /// 背景与边框的外观设置
    /// </summary>
    public class VisualStyle
    {
        /// <summary>
        /// 外观类名
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// 圆角类型
        /// </summary>
        public eCornerType CornerType { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// 复选框：每次 Checked 改变时同时引发 CheckedChanged 与 CheckValueChanged
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        private readonly VisualStyle _backgroundStyle = new VisualStyle();

        /// <summary>
        /// 背景外观
        /// </summary>
        public VisualStyle BackgroundStyle
        {
            get { return _backgroundStyle; }
        }

        /// <summary>
        /// 外观风格
        /// </summary>
        public eDotNetBarStyle Style { get; set; }

        /// <summary>
        /// 选中状态改变事件
        /// </summary>
        public event EventHandler CheckValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);

            if (CheckValueChanged != null)
                CheckValueChanged(this, e);
        }
    }

    /// <summary>
    /// 文本框：PreventEnterBeep 为 true 时吞掉回车键的字符
    /// </summary>
    public class TextBoxX : TextBox
    {
        private readonly VisualStyle _border = new VisualStyle();

        /// <summary>
        /// 边框外观
        /// </summary>
        public VisualStyle Border
        {
            get { return _border; }
        }

        /// <summary>
        /// 是否吞掉回车键（不发出提示音）
        /// </summary>
        public bool PreventEnterBeep { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (PreventEnterBeep && e.KeyChar == (char)Keys.Enter)
                e.Handled = true;
        }
    }
}
