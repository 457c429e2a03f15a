/*
 * Builds a demo window for the Better.Components controls. A 25-row in-memory table is served one
 * page at a time to a BetterDataGridView through a shared BindingSource and a SmallPageNavigator,
 * and numeric and date-range inputs sit below the grid. The pager's callback does the paging
 * itself: it slices the table and reports the full row count. The first page is requested just
 * before the form runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Better.Components.Example
{
    /// <summary>
    /// 示例：在一个窗体上使用 Better.Components 的控件
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 入口。第一个参数为图片列使用的地址（file:// 或 http://），可省略
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Without an argument, the Image column holds null in every row.
            string imageUrl = args.Length > 0 ? args[0] : null;

            DataTable table = new DataTable();
            table.Columns.Add("Amount", typeof(double));
            table.Columns.Add("BarCode", typeof(string));
            table.Columns.Add("Image", typeof(string));
            table.Columns.Add("Kind", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));
            // Even rows get kind 甲 and a barcode ending in 2; odd rows get 乙 and one ending in 0.
            // For example, row 3 has amount 3*1.25 = 3.75, kind 乙 and a date three days before
            // today.
            for (int i = 1; i <= 25; i++)
                table.Rows.Add(i * 1.25, "690123456789" + (i % 2 == 0 ? "2" : "0"), imageUrl, i % 2 == 0 ? "甲" : "乙", DateTime.Today.AddDays(-i));

            BetterDataGridView grid = new BetterDataGridView { Left = 10, Top = 10, Width = 660, Height = 300, ShowSequenceCol = true, CanSetting = true, ReadOnly = false };
            grid.RowTemplate.Height = 40;
            DataGridViewTextBoxColumn amount = new DataGridViewTextBoxColumn { Name = "Amount", HeaderText = "金额", DataPropertyName = "Amount" };
            // Format 0.00 shows two decimals, so row 2's amount of 2.5 is displayed as 2.50.
            amount.DefaultCellStyle.Format = "0.00";
            DataGridViewComboEditBoxColumn kind = new DataGridViewComboEditBoxColumn { Name = "Kind", HeaderText = "类别", DataPropertyName = "Kind" };
            kind.Items.AddRange("甲", "乙", "丙");
            grid.Columns.AddRange(
                amount,
                new DataGridViewBarCodeColumn { Name = "BarCode", HeaderText = "条码", DataPropertyName = "BarCode", CodeFormat = BarCodeFormat.EAN_13, Width = 150, ReadOnly = true },
                new DataGridViewCustomImageColumn { Name = "Image", HeaderText = "图片", DataPropertyName = "Image", ReadOnly = true },
                kind,
                new DataGridViewDateShowColumn { Name = "Date", HeaderText = "日期", DataPropertyName = "Date" });
            // TotalColumn names the column that is totalled; the grid tests also pass a
            // comma-separated list here.
            grid.TotalColumn = "Amount";

            BindingSource source = new BindingSource();
            grid.DataSource = source;
            SmallPageNavigator pager = new SmallPageNavigator { Left = 10, Top = 320, BindingSrc = source };
            // The callback treats pageIndex as one-based. Page 2 of size 10 skips 10 rows and
            // takes rows 11 to 20. Page 3 returns only the last 5 of the 25 rows, while
            // recordCount stays 25.
            pager.GetPagerDataExternal = (int pageSize, int pageIndex, out int recordCount) =>
            {
                recordCount = table.Rows.Count;
                // Clone copies only the schema, so each page starts empty with the same columns
                // and ImportRow can fill it.
                DataTable page = table.Clone();
                foreach (DataRow row in table.Rows.Cast<DataRow>().Skip((pageIndex - 1) * pageSize).Take(pageSize))
                    page.ImportRow(row);
                return page;
            };

            BetterTextBox price = new BetterTextBox { Left = 10, Top = 360, FiledType = InputType.Double, DecimalLength = 2, NeedNumValid = true, DoubleMinValue = 0, DoubleMaxValue = 10000, PerErrorMsg = "单价" };
            InputDateRange dates = new InputDateRange { Left = 10, Top = 390 };
            SelectYearMonthRange months = new SelectYearMonthRange { Left = 10, Top = 420 };
            months.InitItems(DateTime.Now.AddYears(-1));
            SelectYearRange years = new SelectYearRange { Left = 10, Top = 450 };

            Form form = new Form { Text = "Better.Components", Width = 700, Height = 520 };
            form.Controls.AddRange(new Control[] { grid, pager, price, dates, months, years });
            pager.GetData();
            Application.Run(form);
        }
    }
}
