/*
 * A modal dialog that lists a BetterDataGridView's columns by header text in a CheckedListBox,
 * each checked when that column is visible. OK writes every check state back to the Visible
 * property of the column at the same index and closes the dialog with DialogResult.OK. Cancel is
 * both the form's CancelButton and a DialogResult.Cancel button, so it closes the dialog without
 * touching any column.
 */
using System;
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// 运行时配置DataGridView的列是否显示
    /// </summary>
    public class FrmDGVColumnSettingEdit : Form
    {
        private BetterDataGridView _dgv;
        private CheckedListBox clbColumns;
        private Button btnOK;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数，按列标题列出表格的列，勾选表示显示
        /// </summary>
        public FrmDGVColumnSettingEdit(BetterDataGridView dgv)
        {
            InitializeComponent();

            _dgv = dgv;
            // Items follow the Columns index order, not DisplayIndex. Columns with the same header
            // text still get separate items.
            foreach (DataGridViewColumn column in dgv.Columns)
                clbColumns.Items.Add(column.HeaderText, column.Visible);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // 列表与表格的列顺序一致，按勾选写回各列的 Visible
            for (int i = 0; i < clbColumns.Items.Count; i++)
                _dgv.Columns[i].Visible = clbColumns.GetItemChecked(i);

            // Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
            // return OK.
            this.DialogResult = DialogResult.OK;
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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.clbColumns = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clbColumns
            // 
            this.clbColumns.CheckOnClick = true;
            this.clbColumns.FormattingEnabled = true;
            this.clbColumns.Location = new System.Drawing.Point(12, 12);
            this.clbColumns.Name = "clbColumns";
            this.clbColumns.Size = new System.Drawing.Size(200, 228);
            this.clbColumns.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(56, 250);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(137, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmDGVColumnSettingEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 285);
            this.Controls.Add(this.clbColumns);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDGVColumnSettingEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
