/*
 * xUnit tests for BetterDataGridView. They cover the summary row driven by TotalColumn and its
 * context-menu toggle, row-header numbering, fuzzy row highlighting, Enter navigation, the
 * selection mode chosen by ReadOnly, and the 设置 item that opens FrmDGVColumnSettingEdit. Each test
 * builds a grid with Grid, shows it through Ui.Show, and checks properties, menu items or rendered
 * pixels.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Better.Components;
using Xunit;

public class GridTests
{
    static BetterDataGridView Grid(params string[] names)
    {
        BetterDataGridView grid = new BetterDataGridView { Width = 400 };
        // Each name serves as both the column name and its header text.
        foreach (string name in names)
            grid.Columns.Add(name, name);
        return grid;
    }

    static ToolStripItem Item(BetterDataGridView grid, string text)
    {
        // Single throws when the menu has no item with that text or more than one, so every lookup
        // also asserts the item appears exactly once.
        return grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
    }

    [Fact]
    public void SummaryRowTotalsNumericCellsAndMenuTogglesIt()
    {
        BetterDataGridView grid = Grid("Name", "Amount", "Price");
        grid.Columns["Amount"].DefaultCellStyle.Format = "0.00";
        grid.Columns["Price"].DefaultCellStyle.Format = "C2";
        // Amount and Price each total 1.5+2.25=3.75. The text n/a and the null cells are expected
        // to be skipped, and each total is formatted with its own column's format: 0.00 gives
        // 3.75, C2 gives the culture's currency text.
        grid.Rows.Add("a", 1.5, 1.5);
        grid.Rows.Add("b", "n/a");
        grid.Rows.Add("c", null);
        grid.Rows.Add("d", 2.25, 2.25);
        // Leading and trailing commas are tolerated, and a name with no matching column gets no
        // summary entry.
        grid.TotalColumn = ",Amount,Price,Missing,";
        using (Ui.Show(grid))
        {
            grid.Refresh();
            Application.DoEvents();
            Assert.Equal("3.75", grid.SummaryValueDict["Amount"]);
            Assert.Equal(3.75.ToString("C2"), grid.SummaryValueDict["Price"]);
            Assert.False(grid.SummaryValueDict.ContainsKey("Missing"));
            // While shown, the summary row is one pixel shorter than a template row; once hidden
            // it is 0 high.
            Assert.Equal(grid.RowTemplate.Height - 1, grid.SummaryRow.Height);

            Item(grid, "隐藏统计").PerformClick();
            Assert.False(grid.ShowSummaryRow);
            Assert.Equal(0, grid.SummaryRow.Height);
            Item(grid, "显示统计").PerformClick();
            Assert.True(grid.ShowSummaryRow);

            // Clearing TotalColumn is expected to hide the summary row as well.
            grid.TotalColumn = "";
            Assert.False(grid.ShowSummaryRow);
        }
    }

    [Fact]
    public void SequenceColumnNumbersRowHeaders()
    {
        BetterDataGridView grid = Grid("Name");
        grid.Rows.Add("a");
        grid.Rows.Add("b");
        using (Ui.Show(grid))
        {
            // Column index -1 addresses the header of the second row. It must stay blank until
            // ShowSequenceCol is set, after which a number makes it partly dark.
            Rectangle header = grid.GetCellDisplayRectangle(-1, 1, false);
            Assert.Equal(0, Ui.Count(Ui.Draw(grid), header, Ui.Dark));
            grid.ShowSequenceCol = true;
            Assert.True(Ui.Count(Ui.Draw(grid), header, Ui.Dark) > 0);
        }
    }

    [Fact]
    public void FuzzyLocateTurnsMatchingRowsOrange()
    {
        BetterDataGridView grid = Grid("Name");
        grid.Rows.Add("xabc");
        grid.Rows.Add("zzz");
        grid.Rows.Add("ABC");
        // Matching is expected to be a case-sensitive substring test: xabc turns orange, zzz and
        // ABC do not.
        grid.RowFuzzyLocateColumnName = "Name";
        grid.RowFuzzyLocateCondStr = "ab";
        using (Ui.Show(grid))
        {
            grid.Refresh();
            Application.DoEvents();
            Assert.Equal(Color.Orange, grid.Rows[0].DefaultCellStyle.BackColor);
            Assert.NotEqual(Color.Orange, grid.Rows[1].DefaultCellStyle.BackColor);
            Assert.NotEqual(Color.Orange, grid.Rows[2].DefaultCellStyle.BackColor);
        }
    }

    [Fact]
    public void EnterMovesToNextCellAndReadOnlyPicksSelectionMode()
    {
        BetterDataGridView grid = Grid("A", "B");
        grid.Rows.Add("a1", "b1");
        grid.Rows.Add("a2", "b2");
        // A new grid is read-only with full-row selection; making it editable switches it to
        // RowHeaderSelect.
        Assert.Equal(DataGridViewSelectionMode.FullRowSelect, grid.SelectionMode);
        grid.ReadOnly = false;
        Assert.Equal(DataGridViewSelectionMode.RowHeaderSelect, grid.SelectionMode);
        using (Ui.Show(grid))
        {
            grid.Focus();
            Ui.Go(grid, 0, 1);
            // 0x100 is WM_KEYDOWN, sent to the editor when one is open. Enter on column 0 of row 1
            // must move right to column 1 of the same row, not down.
            Ui.Key(grid.EditingControl ?? grid, 0x100, (int)Keys.Enter);
            Assert.Equal(new Point(1, 1), grid.CurrentCellAddress);
        }
    }

    [Fact]
    public void SettingItemOpensColumnDialogAndGivenStripGetsBothItems()
    {
        BetterDataGridView grid = Grid("A", "B");
        grid.CanSetting = true;
        int settings = 0, clicks = 0;
        grid.SettingMenuItemClick += (s, e) => settings++;
        grid.ContextMenuItemClick += (s, e) => clicks++;
        using (Ui.Show(grid))
        {
            // 右键弹出表格的菜单
            Point at = grid.PointToScreen(new Point(20, 20));
            // 0x7B is WM_CONTEXTMENU; lParam packs the screen Y coordinate in the high word and X
            // in the low word.
            Message m = Message.Create(grid.Handle, 0x7B, grid.Handle, (IntPtr)(at.Y << 16 | at.X));
            grid.WindowTarget.OnMessage(ref m);
            Application.DoEvents();
            Assert.True(grid.ContextMenuStrip.Visible);
            grid.ContextMenuStrip.Close();

            // 取消：不改变列
            Ui.CloseForms(() => Item(grid, "设置").PerformClick(), f => f.CancelButton.PerformClick());
            // After Cancel, SettingMenuItemClick has not fired and all columns are unchanged; the
            // event is expected only when the dialog returns OK.
            Assert.Equal(0, settings);
            Assert.True(grid.Columns[0].Visible);

            // 确定：去掉第一列的勾选写回表格
            var shown = Ui.CloseForms(() => Item(grid, "设置").PerformClick(), f =>
            {
                CheckedListBox list = f.Controls.OfType<CheckedListBox>().Single();
                Assert.Equal(new[] { "A", "B" }, list.Items.Cast<string>());
                list.SetItemChecked(0, false);
                f.AcceptButton.PerformClick();
            });
            // Exactly one form, the dialog titled 设置, is expected to open.
            Assert.Equal(new[] { "设置" }, shown);
            Assert.Equal(1, settings);
            Assert.False(grid.Columns[0].Visible);
            Assert.True(grid.Columns[1].Visible);

            ContextMenuStrip strip = new ContextMenuStrip();
            strip.Items.Add("导出");
            grid.ContextMenuStrip = strip;
            // Assigning a caller's strip is expected to append the grid's 设置 and 显示统计 items after
            // the caller's own items.
            Assert.Equal(new[] { "导出", "设置", "显示统计" }, strip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            strip.Show(grid, Point.Empty);
            Application.DoEvents();
            // Clicking 5 pixels below the top of the caller's 导出 item must raise
            // ContextMenuItemClick once.
            Ui.Click(strip, new Point(10, strip.Items[0].Bounds.Top + 5));
            Assert.Equal(1, clicks);
        }
    }
}
