/*
 * A user control for choosing an optional range of months from two drop-downs that hold the same
 * list of labels such as "2012年5月". The drop-downs can be used only while the title check box is
 * checked. InitItems and AddItem fill both lists in step. The InputBegYm and InputEndYm getters
 * parse the chosen labels into fields, and BegYear, BegMonth, EndYear and EndMonth only return
 * those fields, so read the matching Input getter first. On validation, an end month listed before
 * the start month is refused.
 */
using System;
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// 选择年月范围
    /// </summary>
    public partial class SelectYearMonthRange : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 左面显示的文字
        /// </summary>
        [System.ComponentModel.Browsable(true),
        System.ComponentModel.Category("自定义属性")]
        public string Title
        {
            get
            {
                return this.ckbTitle.Text;
            }
            set
            {
                // ckbTitle has AutoSize on, so its width follows the new text; the combo box,
                // label and second combo box are then shifted right to keep the row packed.
                ckbTitle.Text = value;
                cmbYmBeg.Left = ckbTitle.Left + ckbTitle.Width;
                label2.Left = cmbYmBeg.Left + cmbYmBeg.Width + 1;
                cmbYmEnd.Left = label2.Left + label2.Width + 1;
            }
        }

        /// <summary>
        /// These fields stay 0 until an Input getter succeeds, and a getter that returns false
        /// leaves the earlier values unchanged.
        /// </summary>
        int _begY = 0;
        int _begM = 0;
        int _endY = 0;
        int _endM = 0;

        /// <summary>
        /// 是否输入了起始年度
        /// </summary>
        public bool InputBegYm
        {
            get
            {
                // Index 0 is the "请选择" placeholder added first by InitItems, so only an index
                // above 0 is a real month; an unchecked title turns the range off.
                if (ckbTitle.Checked && cmbYmBeg.SelectedIndex > 0)
                {
                    string str = cmbYmBeg.Text;
                    // Labels have a four-digit year, "年" at index 4, then the month and a final
                    // "月": for "2012年5月" (length 7) the month is Substring(5, 1) = "5". An AddItem
                    // label in another format makes Convert throw here.
                    _begY = Convert.ToInt32(str.Substring(0, 4));
                    _begM = Convert.ToInt32(str.Substring(5, str.Length - 6));
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// 是否输入了结束年度
        /// </summary>
        public bool InputEndYm
        {
            get
            {
                if (ckbTitle.Checked && cmbYmEnd.SelectedIndex > 0)
                {
                    string str = cmbYmEnd.Text;
                    _endY = Convert.ToInt32(str.Substring(0, 4));
                    _endM = Convert.ToInt32(str.Substring(5, str.Length - 6));

                    // The end is moved to the month after the chosen one, so "2012年12月" gives
                    // EndYear 2013 and EndMonth 1.
                    if (++_endM == 13)
                    {
                        _endM = 1;
                        ++_endY;
                    }

                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// 起始年
        /// </summary>
        public int BegYear
        {
            get { return this._begY; }
        }

        /// <summary>
        /// 起始月
        /// </summary>
        public int BegMonth
        {
            get { return this._begM; }
        }

        /// <summary>
        /// 结束年
        /// </summary>
        public int EndYear
        {
            get { return this._endY; }
        }

        /// <summary>
        /// 结束月
        /// </summary>
        public int EndMonth
        {
            get { return this._endM; }
        }

        public SelectYearMonthRange()
        {
            InitializeComponent();

            // Matches the combo boxes' Enabled state to the check box's starting state.
            SetDataCanInputed();
        }

        /// <summary>
        /// 从指定的年月开始初始化数据，至当前年月。
        /// </summary>
        public void InitItems(DateTime begdt)
        {
            DateTime now = DateTime.Now;
            // Counting months as year*12+month lets one integer drive the loop. For a start of
            // 2011-11 and a current date of 2012-02, ym runs 24143..24146 and adds four labels. A
            // start after now adds only the placeholder, and nothing is cleared first.
            int nowYm = now.Year * 12 + now.Month;
            int year = begdt.Year;
            int month = begdt.Month;
            int ym = year * 12 + month;
            this.AddItem("请选择");
            while (ym <= nowYm)
            {
                this.AddItem(string.Format("{0}年{1}月", year, month));
                if (++month == 13)
                {
                    ++year;
                    month = 1;
                }
                ym++;
            }
        }

        /// <summary>
        /// 添加一个自定义选项
        /// </summary>
        public void AddItem(string item)
        {
            // Keeping both lists identical by index is what lets validation compare SelectedIndex
            // values.
            cmbYmBeg.Items.Add(item);
            cmbYmEnd.Items.Add(item);
        }

        private void ckbTitle_CheckedChanged(object sender, EventArgs e)
        {
            SetDataCanInputed();
        }

        /// <summary>
        /// 根据控制是否允许输出，相应的设置有关内容是否可用
        /// </summary>
        private void SetDataCanInputed()
        {
            cmbYmBeg.Enabled = ckbTitle.Checked;
            cmbYmEnd.Enabled = ckbTitle.Checked;
        }

        private void cmbYm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ckbTitle.Checked && cmbYmEnd.SelectedIndex > 0)
            {
                // Items run in ascending month order, so a larger index means a later month. Both
                // boxes share this check, which runs only when an end month is chosen.
                if (cmbYmBeg.SelectedIndex > cmbYmEnd.SelectedIndex)
                {
                    MessageBox.Show("结束年月应大于等于起始年月");
                    // Cancelling keeps focus on the combo box until the range is corrected.
                    e.Cancel = true;
                }
            }
        }
    }
}
