/*
 * Lets the user enter an optional date range: a title check box enables two date pickers. BegDate
 * and EndDate report the chosen bounds, or DateTime.MinValue when the range is switched off or the
 * end is empty. InputType chooses between whole days and date with time. Changing it or Title
 * calls AdjustSize, which reformats both pickers, lays out the title, pickers and "至" label from
 * left to right, and resizes the control. Both pickers share one Validating handler that refuses
 * an end earlier than the start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace Better.Components
{
    /// <summary>
    /// 录入一个日期区间
    /// </summary>
    public class InputDateRange : UserControl
    {
        private DevComponents.DotNetBar.Controls.CheckBoxX ckbTitle;
        private Label label2;
        private DateTimePickerX dtiBegDt;
        private DateTimePickerX dtiEndDt;
        private DateTimeInputType _InputType = DateTimeInputType.LongDate;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 控件标题（靠左边的标签，不包含单位标识）
        /// </summary>
        [Browsable(true), Category("自定义属性")]
        public virtual string Title
        {
            get { return ckbTitle.Text; }
            set
            {
                ckbTitle.Text = value;
                AdjustSize();
            }
        }//end

        /// <summary>
        /// Example in date mode with the title at Left 4 and Width 76: the start picker lands at
        /// 76, the label at 174, and the end picker at 192 (label width 17), giving a control width
        /// of 294. The -4 pulls the start picker slightly over the check box's right edge.
        /// </summary>
        private void AdjustSize()
        {
            int DateWidth = 97;
            if (this._InputType != DateTimeInputType.LongDate)
            {
                DateWidth = 151;
                this.dtiBegDt.Format = DateTimePickerFormat.Custom;
                this.dtiBegDt.FormatString = "yyyy-MM-dd HH:mm:ss";
                this.dtiEndDt.Format = DateTimePickerFormat.Custom;
                this.dtiEndDt.FormatString = "yyyy-MM-dd HH:mm:ss";
            }
            else
            {
                this.dtiBegDt.Format = DateTimePickerFormat.Custom;
                this.dtiBegDt.FormatString = "yyyy-MM-dd";
                this.dtiEndDt.Format = DateTimePickerFormat.Custom;
                this.dtiEndDt.FormatString = "yyyy-MM-dd";
            }
            this.dtiBegDt.Width = DateWidth;
            this.dtiEndDt.Width = DateWidth;

            this.dtiBegDt.Left = ckbTitle.Left + ckbTitle.Width - 4;     //起始日期输入框
            this.label2.Left = dtiBegDt.Left + dtiBegDt.Width + 1;      //至
            this.dtiEndDt.Left = label2.Left + label2.Width + 1;        //结束日期输入框

            this.Width = this.dtiEndDt.Left + this.dtiEndDt.Width + 5;  //设置控件整体的宽度
        }

        /// <summary>
        /// 录入框类型：如果为datetime外观为“2012-10-10 23:59:59“，如果为date则为”2012-10-10“格式
        /// </summary>
        [Category("扩展属性"), Description("输入格式控制")]
        public DateTimeInputType InputType
        {
            set
            {
                // Setting the same value again skips the relayout.
                if (this._InputType != value)
                {
                    this._InputType = value;
                    AdjustSize(); //调整控件显示的尺寸大小

                }
            }
            get { return this._InputType; }
        }//end

        /// <summary>
        /// 获得起始日期
        /// </summary>
        public DateTime BegDate 
        {
            get 
            {
                if (!ckbTitle.Checked) return DateTime.MinValue;
                // In date mode the time part is dropped, so the start is midnight of the chosen
                // day.
                if (this._InputType == DateTimeInputType.LongDate)
                { return this.dtiBegDt.Value.Date; }
                else { return dtiBegDt.Value; }
            }
        }//end

        /// <summary>
        /// 获得结束日期
        /// </summary>
        public DateTime EndDate 
        {
            get 
            {
                if (!ckbTitle.Checked) return DateTime.MinValue;
                // An empty end picker leaves the upper bound open. In date mode the end becomes
                // 23:59 of the chosen day (the next midnight minus one minute), so that whole day
                // counts as inside the range.
                if (dtiEndDt.ValueX.HasValue)
                {
                    if (this._InputType == DateTimeInputType.LongDate)
                    { return dtiEndDt.Value.Date.AddDays(1).AddMinutes(-1);}//长日期时获取当天23:59
                    else { return dtiEndDt.Value; }
                }
                else return DateTime.MinValue;
            }
        }//end

        /// <summary>
        /// 日期区间录入控件
        /// </summary>
        public InputDateRange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The pickers start disabled in the designer code, matching the unchecked box, and from
        /// then on follow it.
        /// </summary>
        private void ckbTitle_CheckedChanged(object sender, EventArgs e)
        {
            this.dtiBegDt.Enabled = ckbTitle.Checked;
            this.dtiEndDt.Enabled = ckbTitle.Checked;
        }

        /// <summary>
        /// 检查起始日期和结束日期的值
        /// </summary>
        private void DateInput_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A MinValue end means the range is unchecked or the end is empty, so no order is
            // checked; equal bounds pass. Cancelling keeps focus on the picker until the order is
            // put right.
            if (this.EndDate != DateTime.MinValue)
            {
                if (this.EndDate < this.BegDate)
                {
                    IManageForm form = this.FindForm() as IManageForm;
                    if (form != null) form.IsDateTimePickerRefreshed = true;
                    MessageBox.Show("结束时间应大于等于起始时间"); e.Cancel = true;
                }
            }
        }

		#region 由系统生成

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        private void InitializeComponent()
        {
            this.ckbTitle = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.dtiEndDt = new Better.Components.DateTimePickerX();
            this.dtiBegDt = new Better.Components.DateTimePickerX();
            this.SuspendLayout();
            // 
            // ckbTitle
            // 
            this.ckbTitle.AutoSize = true;
            // 
            // 
            // 
            this.ckbTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ckbTitle.Location = new System.Drawing.Point(4, 1);
            this.ckbTitle.Name = "ckbTitle";
            this.ckbTitle.Size = new System.Drawing.Size(76, 18);
            this.ckbTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ckbTitle.TabIndex = 15;
            this.ckbTitle.Text = "日期区间";
            this.ckbTitle.CheckedChanged += new System.EventHandler(this.ckbTitle_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "至";
            // 
            // dtiEndDt
            // 
            this.dtiEndDt.CustomFormat = " ";
            this.dtiEndDt.Enabled = false;
            this.dtiEndDt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtiEndDt.FormatString = "yyyy-MM-dd";
            this.dtiEndDt.Location = new System.Drawing.Point(198, 0);
            this.dtiEndDt.Name = "dtiEndDt";
            this.dtiEndDt.OriginalFormat = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtiEndDt.Size = new System.Drawing.Size(97, 21);
            this.dtiEndDt.TabIndex = 17;
            this.dtiEndDt.ValueX = null;
            this.dtiEndDt.Validating += new System.ComponentModel.CancelEventHandler(this.DateInput_Validating);
            // 
            // dtiBegDt
            // 
            this.dtiBegDt.CustomFormat = " ";
            this.dtiBegDt.Enabled = false;
            this.dtiBegDt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtiBegDt.FormatString = "yyyy-MM-dd";
            this.dtiBegDt.Location = new System.Drawing.Point(75, 0);
            this.dtiBegDt.Name = "dtiBegDt";
            this.dtiBegDt.OriginalFormat = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtiBegDt.Size = new System.Drawing.Size(97, 21);
            this.dtiBegDt.TabIndex = 16;
            this.dtiBegDt.ValueX = null;
            this.dtiBegDt.Validating += new System.ComponentModel.CancelEventHandler(this.DateInput_Validating);
            // 
            // InputDateRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.dtiEndDt);
            this.Controls.Add(this.dtiBegDt);
            this.Controls.Add(this.ckbTitle);
            this.Controls.Add(this.label2);
            this.Name = "InputDateRange";
            this.Size = new System.Drawing.Size(300, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
