namespace Better.Components
{
    partial class SelectYearMonthRange
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbTitle = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbYmBeg = new System.Windows.Forms.ComboBox();
            this.cmbYmEnd = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ckbTitle
            // 
            this.ckbTitle.AutoSize = true;
            this.ckbTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ckbTitle.Location = new System.Drawing.Point(3, 3);
            this.ckbTitle.Name = "ckbTitle";
            this.ckbTitle.Size = new System.Drawing.Size(76, 18);
            this.ckbTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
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
            // cmbYmBeg
            // 
            this.cmbYmBeg.FormattingEnabled = true;
            this.cmbYmBeg.Location = new System.Drawing.Point(81, 0);
            this.cmbYmBeg.Name = "cmbYmBeg";
            this.cmbYmBeg.Size = new System.Drawing.Size(88, 20);
            this.cmbYmBeg.TabIndex = 19;
            this.cmbYmBeg.Validating += new System.ComponentModel.CancelEventHandler(this.cmbYm_Validating);
            // 
            // cmbYmEnd
            // 
            this.cmbYmEnd.FormattingEnabled = true;
            this.cmbYmEnd.Location = new System.Drawing.Point(198, 0);
            this.cmbYmEnd.Name = "cmbYmEnd";
            this.cmbYmEnd.Size = new System.Drawing.Size(88, 20);
            this.cmbYmEnd.TabIndex = 19;
            this.cmbYmEnd.Validating += new System.ComponentModel.CancelEventHandler(this.cmbYm_Validating);
            // 
            // SelectYearMonthRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbYmEnd);
            this.Controls.Add(this.cmbYmBeg);
            this.Controls.Add(this.ckbTitle);
            this.Controls.Add(this.label2);
            this.Name = "SelectYearMonthRange";
            this.Size = new System.Drawing.Size(303, 23);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.Controls.CheckBoxX ckbTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbYmBeg;
        private System.Windows.Forms.ComboBox cmbYmEnd;
    }
}
