/*
 * Lets the user enter an optional range of whole numbers in two text boxes, enabled by a title
 * check box. KeyPress filtering limits typed input to digits. Validating on either box rejects
 * non-integers and a start above the end. BegYear and EndYear parse the trimmed text on demand and
 * give null for an open or disabled bound. The boxes' enabled state follows the check box through
 * SetDataCanInputed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Better.Components
{
    /// <summary>
    /// 数字范围输入控件
    /// </summary>
    public class SelectYearRange : UserControl
    {
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbTitle;
        private Label label2;
        private TextBox txtBegY;
        private TextBox txtEndY;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 控件标题（靠左边的标签，不包含单位标识）
        /// </summary>
        [Browsable(true), Category("自定义属性")]
        public string Title
        {
            get { return ckbTitle.Text; }
            set
            {
                ckbTitle.Text = value;
                // Rechains the boxes and label 1 pixel apart after the new title width; the
                // control's own Width is left unchanged.
                txtBegY.Left = ckbTitle.Left + ckbTitle.Width;     //起始年份输入框
                label2.Left = txtBegY.Left + txtBegY.Width + 1;      //至
                txtEndY.Left = label2.Left + label2.Width + 1;        //结束年份输入框
            }
        }

        /// <summary>
        /// 获得起始年份
        /// </summary>
        public Int32? BegYear
        {
            get
            {
                // Null when the range is unchecked or the box is blank, so either bound can be
                // left open; text that is no int is also null, and validation refuses it.
                string text = txtBegY.Text.Trim();
                int year;
                if (ckbTitle.Checked && !string.IsNullOrEmpty(text) && int.TryParse(text, out year))
                { return year; }
                return null;
            }
        }

        /// <summary>
        /// 获得结束年份
        /// </summary>
        public Int32? EndYear
        {
            get
            {
                string text = txtEndY.Text.Trim();
                int year;
                if (ckbTitle.Checked && !string.IsNullOrEmpty(text) && int.TryParse(text, out year))
                { return year; }
                return null;
            }
        }

        /// <summary>
        /// 年份区间录入控件
        /// </summary>
        public SelectYearRange()
        {
            InitializeComponent();

            // The designer code leaves the boxes enabled, so this call brings them in line with
            // the unchecked box from the start.
            SetDataCanInputed();
        }

        /// <summary>
        /// Wired in InitializeComponent to CheckBoxX.CheckValueChanged, not to CheckedChanged.
        /// </summary>
        private void ckbTitle_CheckedChanged(object sender, EventArgs e)
        {
            SetDataCanInputed();
        }//end

        /// <summary>
        /// 检查两个文本框是否可编辑
        /// </summary>
        private void SetDataCanInputed()
        {
            // Unchecking only disables the boxes; their text stays, but BegYear and EndYear return
            // null while unchecked.
            this.txtBegY.Enabled = ckbTitle.Checked;
            this.txtEndY.Enabled = ckbTitle.Checked;
        }

        /// <summary>
        /// 检查起始年和结束年的值
        /// </summary>
        private void txtYear_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Both boxes validate: text that is no int, such as pasted letters or too many digits,
            // is refused; the order is checked only when both bounds are filled. Equal values pass;
            // cancel keeps focus on the box.
            string text = ((TextBox)sender).Text.Trim();
            int year;
            // A box that is blank or holds an integer falls through to the order check. Example:
            // start 5 and end 3 shows the order message; start 3 and end 5, or either box empty,
            // passes.
            if (ckbTitle.Checked && !string.IsNullOrEmpty(text) && !int.TryParse(text, out year))
            { MessageBox.Show("请输入整数"); e.Cancel = true; }
            else if (ckbTitle.Checked && this.BegYear.HasValue && this.EndYear.HasValue)
            {
                if (this.BegYear.Value > this.EndYear.Value)
                { MessageBox.Show("结束年份应大于等于起始年份"); e.Cancel = true; }
            }
        }

        private void txtYear_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits, backspace and Enter, so typed values carry no
            // sign. Both boxes share this handler.
            if (e.KeyChar >= '0' && e.KeyChar <= '9' || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Enter) { e.Handled = false; }
            else { e.Handled = true; }
        }

        #region 由系统生成

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Both text boxes share the same KeyPress and Validating handlers, so the checks run
        /// whichever box loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbTitle = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBegY = new System.Windows.Forms.TextBox();
            this.txtEndY = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ckbTitle
            // 
            this.ckbTitle.AutoSize = true;
            // 
            // 
            // 
            this.ckbTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ckbTitle.Location = new System.Drawing.Point(3, 3);
            this.ckbTitle.Name = "ckbTitle";
            this.ckbTitle.Size = new System.Drawing.Size(76, 18);
            this.ckbTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ckbTitle.TabIndex = 17;
            this.ckbTitle.Text = "数字区间";
            this.ckbTitle.CheckValueChanged += new System.EventHandler(this.ckbTitle_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(175, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "至";
            // 
            // txtBegY
            // 
            this.txtBegY.Location = new System.Drawing.Point(78, 0);
            this.txtBegY.Name = "txtBegY";
            this.txtBegY.Size = new System.Drawing.Size(91, 21);
            this.txtBegY.TabIndex = 18;
            this.txtBegY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYear_KeyPress);
            this.txtBegY.Validating += new System.ComponentModel.CancelEventHandler(this.txtYear_Validating);
            // 
            // txtEndY
            // 
            this.txtEndY.Location = new System.Drawing.Point(198, 0);
            this.txtEndY.Name = "txtEndY";
            this.txtEndY.Size = new System.Drawing.Size(88, 21);
            this.txtEndY.TabIndex = 18;
            this.txtEndY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYear_KeyPress);
            this.txtEndY.Validating += new System.ComponentModel.CancelEventHandler(this.txtYear_Validating);
            // 
            // SelectYearRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtEndY);
            this.Controls.Add(this.txtBegY);
            this.Controls.Add(this.ckbTitle);
            this.Controls.Add(this.label2);
            this.Name = "SelectYearRange";
            this.Size = new System.Drawing.Size(303, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #endregion
    }
}
