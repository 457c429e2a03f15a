/*
 * Extends DataGridView with a bottom summary row, row numbers in the row header, a right-click
 * menu, orange highlighting of matching rows, and Enter that moves to the next cell like Tab. The
 * summary row is a child Panel laid over the grid's last row-height strip. Each time the grid
 * paints, OnPaint moves that panel into place and invalidates it. The panel's Paint handler then
 * sums every column named in TotalColumn through CalcSum, stores each result in SummaryValueDict
 * and draws it under that column. The property setters call the same handler with null arguments,
 * which only sets the panel's height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Better.Components
{
    /// <summary>
    /// 显示序号(包括右键菜单项)的DataGridView扩展, 支持右键菜单用于导出Excel等
    /// </summary>
    [Designer(typeof(BetterDataGridViewDesigner))]
    public class BetterDataGridView : DataGridView
    {
        #region 接口

        /// <summary>
        /// 此DataGridView的右键菜单
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            // Returns the private strip field; the setter keeps it and the base control's strip
            // the same.
            get { return _DGVContextMenu; }
            // The setter appends the settings and summary items to whatever strip is assigned, so
            // a strip that replaces the default also gets both items and raises ContextMenuItemClick;
            // setting null leaves no menu.
            set
            {
                _DGVContextMenu = value;
                // The base control shows its own stored strip on a right click.
                base.ContextMenuStrip = value;

                if (value != null)
                {
                    value.Items.Add(_SettingMenu);
                    value.Items.Add(_ShowSummaryMenu);
                    // This handler is attached to the strip, not to single items, so it fires when
                    // the strip itself is clicked.
                    value.Click += new EventHandler(_DGVContextMenu_Click);
                }
            }
        }

        /// <summary>
        /// 底部统计行
        /// </summary>
        [Description("显示在底部的统计行")]
        public Panel SummaryRow
        {
            get { return bottom; }
            set
            {
                // The new panel takes the old one's place on the grid and is painted as the summary
                // row.
                Controls.Remove(bottom);
                // The old panel is unhooked first, so its Paint event no longer draws the summary.
                bottom.Paint -= bottom_paint;
                bottom = value;
                // The assigned panel must be non-null, because its Paint event is hooked straight
                // away.
                bottom.Paint += new PaintEventHandler(bottom_paint);
                Controls.Add(bottom);
            }
        }

        /// <summary>
        /// 是否显示统计行
        /// </summary>
        [Description("是否显示在底部的统计行")]
        public bool ShowSummaryRow
        {
            get { return _ShowSummaryRow; }
            set
            {
                _ShowSummaryRow = value;

                _ShowSummaryMenu.Text = _ShowSummaryRow ? "隐藏统计" : "显示统计";

                // With null arguments, bottom_paint only resizes the panel: to 0 when hidden, or
                // to the row height minus 1 when shown. The values are drawn on the panel's next
                // Paint.
                bottom_paint(null, null);
            }
        }

        /// <summary>
        /// 需要统计的列
        /// </summary>
        [Description("需要显示的列名用豆号隔开(如:col1,col2...,)前后都加逗号")]
        public string TotalColumn
        {
            get { return totalColumn; }
            set
            {
                totalColumn = value;
                // A non-empty list shows both the row and its menu item, and an empty or null list
                // hides both. Names that match no column are skipped when painting.
                ShowSummaryRow = !string.IsNullOrEmpty(value);
                _ShowSummaryMenu.Visible = !string.IsNullOrEmpty(value);

                bottom_paint(null, null);
            }
        }

        /// <summary>
        /// 是否可以设置
        /// </summary>
        [Description("设置是否可在运行时配置DataGridView的列")]
        public bool CanSetting
        {
            get { return _CanSetting; }
            set
            {
                _CanSetting = value;
                // The settings item is only visible while this is true; the constructor starts it
                // hidden.
                _SettingMenu.Visible = _CanSetting;
            }
        }

        /// <summary>
        /// 是否显示序列
        /// </summary>
        public bool ShowSequenceCol
        {
            get
            {
                return _showSequenceCol;
            }
            set
            {
                _showSequenceCol = value;
            }
        }

        /// <summary>
        /// 统计行的文本
        /// </summary>
        public string SummaryText { get { return _summaryText; } set { _summaryText = value; } }

        /// <summary>
        /// 行筛选条件包含字符串
        /// </summary>
        public string RowFuzzyLocateCondStr { get; set; }

        /// <summary>
        /// 行筛选条件列
        /// </summary>
        public string RowFuzzyLocateColumnName { get; set; }

        /// <summary>
        /// 统计值
        /// </summary>
        public SortedList<string, string> SummaryValueDict { get { return _SummaryValueDict; } }

        /// <summary>
        /// 右键菜单事件
        /// </summary>
        public event DGVContextMenuItemClick ContextMenuItemClick;

        /// <summary>
        /// 设置菜单被点击事件
        /// </summary>
        public event DGVContextMenuItemClick SettingMenuItemClick;
        #endregion

        /// <summary>
        /// This hides the base property rather than overriding it, so code that holds the control
        /// as a plain DataGridView sets ReadOnly without the selection change. Read-only selects
        /// whole rows, and editable falls back to row-header selection.
        /// </summary>
        public new bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
                if (value) SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                else SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            }
        }

        private ContextMenuStrip _DGVContextMenu = new ContextMenuStrip();
        /// <summary>
        /// This panel is the summary row. It is added to the grid's Controls and redrawn by
        /// bottom_paint.
        /// </summary>
        private Panel bottom = new Panel();

        private ToolStripMenuItem _ShowSummaryMenu = new ToolStripMenuItem("显示统计");
        private ToolStripMenuItem _SettingMenu = new ToolStripMenuItem("设置");

        private bool _ShowSummaryRow = false; // 是否显示统计行

        private string totalColumn = "";
        private bool _CanSetting = false; // 是否可以设置
        private bool _showSequenceCol = false; // 是否显示序列
        private string _summaryText = string.Empty; // 统计行显示的文本
        /// <summary>
        /// bottom_paint writes one entry per drawn column, keyed by column name, holding the
        /// formatted sum. Entries are only added or overwritten here, never removed.
        /// </summary>
        private SortedList<string, string> _SummaryValueDict = new SortedList<string, string>(); // 保存统计值列表

        /// <summary>
        /// This value is static, so it is shared by every grid. It is read only in the constructor,
        /// so a change affects only grids created afterwards.
        /// </summary>
        public static Color BackGndColor = SystemColors.Window;

        public BetterDataGridView()
        {
            BackgroundColor = BackGndColor;
            EditMode = DataGridViewEditMode.EditOnEnter;
            
            DefaultCellStyle.SelectionBackColor = SystemColors.GradientActiveCaption;
            DefaultCellStyle.SelectionForeColor = SystemColors.ControlLightLight;

            AutoGenerateColumns = false;
            
            // This goes through the new ReadOnly setter, so the default selection mode becomes
            // FullRowSelect.
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            this.Resize += new System.EventHandler(BetterDataGridView_Resize);

            // When the vertical bar appears, the scroll step is set to two rows.
            VerticalScrollBar.VisibleChanged += new EventHandler(VerticalScrollBar_VisibleChanged);

            _summaryText = "合计";
            
            this.RowTemplate.Height = 21;
            
            //统计行
            this.DataError += new DataGridViewDataErrorEventHandler(BetterDataGridView_DataError);

            this.RowPrePaint += new DataGridViewRowPrePaintEventHandler(BetterDataGridView_RowPrePaint);

            //bottom事件操作
            bottom.AutoSize = false;
            bottom.Text = "";

            bottom.Paint += new PaintEventHandler(bottom_paint);

            // The summary panel is one pixel shorter than a 21-pixel row.
            bottom.Height = this.RowTemplate.Height-1;
            bottom.Font = new Font("宋体", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            
            Controls.Add(bottom);

            // This grows the height to make room for the summary strip. For a height of 150: 150 /
            // 21 = 7 by integer division, 7 * 21 = 147, and 147 + 19 = 166, so the height becomes
            // 316.
            this.Height += (this.Height / RowTemplate.Height) * RowTemplate.Height + (RowTemplate.Height - 2);

            // The settings item comes first and the summary toggle second. The toggle's label
            // follows ShowSummaryRow.
            _DGVContextMenu.Items.Add(_SettingMenu);

            _SettingMenu.Click += new EventHandler(_SettingMenu_Click);

            _SettingMenu.Visible = _CanSetting;

            _DGVContextMenu.Items.Add(_ShowSummaryMenu);
            _ShowSummaryMenu.Click += new EventHandler(_ShowSummaryMenu_Click);

            _DGVContextMenu.Click += new EventHandler(_DGVContextMenu_Click);
            // The base property is set directly, because the overridden setter would add both
            // items a second time.
            base.ContextMenuStrip = _DGVContextMenu;
        }

        /// <summary>
        /// 在每一行绘图之前调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BetterDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // A row is highlighted only when both the text and the column name are set. The match
            // is a case-sensitive substring test on the cell value's ToString.
            if (string.IsNullOrEmpty(RowFuzzyLocateCondStr) || string.IsNullOrEmpty(RowFuzzyLocateColumnName)) 
                return;

            // The row is only ever set to orange here; nothing in this class sets it back to
            // another color.
            object cellValue = Rows[e.RowIndex].Cells[RowFuzzyLocateColumnName].Value;

            if (cellValue != null && cellValue.ToString().Contains(RowFuzzyLocateCondStr))
                Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Orange;
        }

        void _SettingMenu_Click(object sender, EventArgs e)
        {
            // The dialog is given this grid, and SettingMenuItemClick is raised only when it
            // closes with OK.
            FrmDGVColumnSettingEdit frm = new FrmDGVColumnSettingEdit(this);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (SettingMenuItemClick != null)
                    SettingMenuItemClick(sender, e);
            }
        }

        private void BetterDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError keeps the grid from showing its default error dialog. Every data
            // error is cancelled, with nothing reported.
            e.Cancel = true;
        }

        /// <summary>
        /// This raises ContextMenuItemClick with the strip as sender, and does nothing if there are
        /// no subscribers.
        /// </summary>
        public void _DGVContextMenu_Click(object sender, EventArgs e)
        {
            if (ContextMenuItemClick != null)
                ContextMenuItemClick(sender, e);
        }

        private void _ShowSummaryMenu_Click(object sender, EventArgs e)
        {
            ShowSummaryRow = !ShowSummaryRow;

            _ShowSummaryMenu.Text = ShowSummaryRow ? "隐藏统计" : "显示统计";
        }

        private void BetterDataGridView_Resize(object sender, EventArgs e)
        {
            // Repainting the whole grid runs OnPaint, which moves the summary panel to the new
            // bottom edge.
            this.Invalidate();
        }

        private void bottom_paint(object sender, PaintEventArgs e)
        {
            // A height of 0 hides the panel without removing it from Controls.
            if (!_ShowSummaryRow || string.IsNullOrEmpty(totalColumn))
            {
                bottom.Height = 0;
            }
            else
            {
                bottom.Height = RowTemplate.Height - 1;

                // A null e means a property setter made the call; only the height changes, and
                // drawing waits for a real Paint.
                if (e == null)
                    return;

                try
                {
                    // The panel is moved before drawing, so the column positions below match the
                    // grid's current size.
                    ResetBottomLocation();

                    Graphics g = e.Graphics;
                    
                    g.Clear(ColumnHeadersDefaultCellStyle.BackColor); // 若不清除，底部每次刷新都增加一次高度

                    Pen p = new Pen(GridColor);

                    StringFormat strFmt = new StringFormat();
                    strFmt.Alignment = StringAlignment.Center;
                    strFmt.LineAlignment = StringAlignment.Far;

                    // Names are separated by commas. Empty entries, such as those from leading or
                    // trailing commas, go through the same lookup as other names.
                    string[] strFields = totalColumn.Split(new char[] { ',' });

                    foreach (string strField in strFields)
                    {
                        // 統計的列
                        DataGridViewColumn column = this.Columns[strField];

                        if (column == null)
                        {
                            continue;
                        }

                        // Row index -1 gives the column header's rectangle. Its Left and Width
                        // place the column's cell in the panel, because the panel sits at x = 1.
                        Rectangle rectangle = this.GetCellDisplayRectangle(column.Index, -1, false);

                        // The sum is computed on every paint, so edits to cells show up the next
                        // time the grid repaints.
                        string strCalcValue = CalcSum(strField);
                        _SummaryValueDict[strField] = strCalcValue;

                        SizeF valueSize = g.MeasureString(strCalcValue, this.bottom.Font);

                        using (SolidBrush brush = new SolidBrush(this.bottom.BackColor)) g.FillRectangle(brush, new Rectangle(rectangle.Left, 0, rectangle.Width - 1, bottom.Height)); // 清除上次绘图，根据帐户可见区域确定要清除的范围

                        // 绘出单元格边框
                        Rectangle rect = new Rectangle(rectangle.Left - 2, 0, rectangle.Width, this.bottom.Height - 1);
                        // The border starts 2 pixels left of the header so it lines up with the
                        // grid lines above.
                        g.DrawRectangle(p, rect);

                        // 绘制黑色文字
                        if (rectangle.Right - rectangle.Left - valueSize.Width > 0)
                            g.DrawString(strCalcValue, this.bottom.Font, Brushes.Black, new Rectangle(rect.Right - (int)valueSize.Width - 4, rect.Y + (int)((rect.Height - valueSize.Height) / 2) + 1, rect.Width, rect.Height));
                        else //exceed the column width
                        {
                            // When the text does not fit, nothing is drawn and the column is
                            // widened instead. For example, text 58.4 pixels wide in a 50-pixel
                            // column sets the width to 61, and the next paint draws the text.
                            if (Columns[column.Index].Width < ((int)valueSize.Width) + 3) //if current column width less than text measured width then change current colume width as text measured width
                                Columns[column.Index].Width = ((int)valueSize.Width) + 3;
                        }

                    }

                    // 绘制统计行头部
                    if (RowHeadersVisible)
                    {
                        // The row-header part of the panel shows SummaryText in place of a row
                        // number.
                        using (SolidBrush brush = new SolidBrush(this.bottom.BackColor)) g.FillRectangle(brush, new Rectangle(0, 0, RowHeadersWidth, bottom.Height)); // 清除

                        if(!string.IsNullOrEmpty(_summaryText))
                            using (SolidBrush brush = new SolidBrush(this.bottom.ForeColor)) g.DrawString(_summaryText, this.bottom.Font, brush, new Rectangle(2, 4, RowHeadersWidth - 1, bottom.Height));
                        
                        g.DrawLine(p, new Point(RowHeadersWidth - 1, 0), new Point(RowHeadersWidth - 1, bottom.Height));
                    }

                    // Lines along the top and bottom edges close the row across the panel's full
                    // width.
                    g.DrawLine(p, new Point(0, 0), new Point(bottom.Width, 0));
                    g.DrawLine(p, new Point(0, bottom.Height - 1), new Point(bottom.Width, bottom.Height - 1));
                    // The pen and format are disposed only on the normal path; an exception skips
                    // these calls.
                    p.Dispose();
                    strFmt.Dispose();
                }
                catch
                { }
            }
        }

        private string CalcSum(string columnName)
        {
            try
            {
                // Cells that are null, empty or not numeric are skipped. Each value is rounded to
                // the column format before it is added, so "0.00" turns 1.005 and 2.004 into 1.00
                // + 2.00 = 3.00; a currency format is read back with its symbol, and a value whose
                // formatted text is no plain number, such as a percentage, is added unrounded.
                double total = 0;
                // An empty format makes both the rounding and the final ToString use the general
                // numeric format.
                string format = Columns[columnName].DefaultCellStyle.Format;

                for (int i = 0; i < Rows.Count; i++)
                {

                    if (Rows[i].Cells[columnName].Value != null && Rows[i].Cells[columnName].Value.ToString() != "")
                    {
                        try
                        {
                            string value = Rows[i].Cells[columnName].Value.ToString();
                            // double.Parse uses the current culture. A cell that fails to parse
                            // throws into the inner catch and adds nothing.
                            double tempValue = double.Parse(value);
                            double rounded;
                            if (double.TryParse(tempValue.ToString(format), System.Globalization.NumberStyles.Any, null, out rounded))
                                tempValue = rounded;
                            total += tempValue;
                        }
                        catch { }
                    }
                }
                // The total uses the column format. If any step outside the cell loop fails, such
                // as a missing column name, the result is "0.00".
                return total.ToString(format);
            }
            catch
            {
                return "0.00";
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The panel is moved on every size change so it stays on the bottom edge.
            ResetBottomLocation();
        }

        protected override void OnBorderStyleChanged(EventArgs e)
        {
            base.OnBorderStyleChanged(e);

            // A border change also changes the edge the panel sits against.
            ResetBottomLocation();
        }

        private void VerticalScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            if (VerticalScrollBar.Visible)
            {
                // With 21-pixel rows, one arrow click scrolls 42 pixels.
                VerticalScrollBar.SmallChange = RowTemplate.Height * 2;
            }
        }
        
       /// <summary>
        /// 重设统计栏的位置
        /// </summary>
        private void ResetBottomLocation()
        {
            // The panel covers the last row-height strip, above the horizontal scroll bar when it
            // shows. Without the bar, a height of 316 gives 316 - 21 + 1 = 296 for Top.
            int dRowHeight = RowTemplate.Height;

            if (HorizontalScrollBar.Visible)
                bottom.Top = this.Height - dRowHeight - HorizontalScrollBar.Height + 1;
            else
                bottom.Top = this.Height - dRowHeight + 1;

            // One pixel is left on each side, so the panel sits inside the grid's border.
            bottom.Left = 1;
            bottom.Width = this.Width - 2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ResetBottomLocation();

            // Invalidating the panel on each grid paint keeps the summary in step with scrolling,
            // column resizing and edits.
            bottom.Invalidate();

            base.OnPaint(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // A column index of -1 is the row header; with row index -1 too it is the top-left
            // corner cell.
            if (e.ColumnIndex < 0) // 绘制列头序号
            {
                if (_showSequenceCol)
                {
                    // The header is painted in full first, so the number is drawn over the normal
                    // header look.
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

                    Rectangle rect = e.CellBounds;
                    rect.Inflate(-2, -2);

                    if (e.RowIndex >= 0)
                    {
                        // The number is the row's position plus 1, so the row at index 0 shows 1.
                        TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.CellStyle.Font, rect, e.CellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }
                    else
                    {
                        TextRenderer.DrawText(e.Graphics, "序号", e.CellStyle.Font, rect, e.CellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    }

                    // Handled stops the grid from painting this cell again over the number. The
                    // base call still raises CellPainting.
                    e.Handled = true;
                }
            }

            base.OnCellPainting(e);
        }   

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Masking with KeyCode drops the modifier keys, so Shift+Enter and Ctrl+Enter also
            // move forward.
            if ((keyData & Keys.KeyCode) == Keys.Return)
            {
                // With StandardTab off, Tab moves between cells rather than to the next control on
                // the form.
                this.StandardTab = false;
                this.ProcessTabKey(Keys.Tab);
                // Returning true marks Enter as consumed, so the grid does not also move down a
                // row.
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }

        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // The same Enter-as-Tab step runs on this path, for keys the grid handles itself.
            if (e.KeyCode == Keys.Return)
            {
                this.StandardTab = false;
              
                this.ProcessTabKey(Keys.Tab);
                
                return true;
            }
            else
            {
                return base.ProcessDataGridViewKey(e);
            }
        }

        #region 设计时特殊处理

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is set only by InitializeComponent; while it is null, only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
