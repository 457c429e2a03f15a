/*
 * Tests the small page navigator against an in-memory table served one page at a time through its
 * external data callback. The helpers build a numbered table, slice it into pages the way a paged
 * query would, and read the enabled state of the five navigation buttons as a string of 0s and 1s.
 * The tests follow the navigator from an empty prompt through button and typed-page navigation,
 * then check page counts, button states and the compact layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Better.Components;
using Xunit;

public class PagerTests
{
    static DataTable Table(int rows)
    {
        // Each row's No equals its position, so the first No of a page shows which rows were
        // returned.
        DataTable table = new DataTable();
        table.Columns.Add("No", typeof(int));
        for (int i = 1; i <= rows; i++)
            table.Rows.Add(i);
        return table;
    }

    /// <summary>
    /// 从内存表取第 pageIndex 页（从1开始）
    /// </summary>
    static GetPagerData Pages(DataTable table)
    {
        // Skips (pageIndex - 1) * pageSize rows; page 3 of size 10 skips 20 rows and returns rows
        // 21 to 25, while recordCount is always the whole table.
        return (int pageSize, int pageIndex, out int recordCount) =>
        {
            recordCount = table.Rows.Count;
            // Clone copies only the columns, giving an empty table with the same schema to import
            // the page into.
            DataTable page = table.Clone();
            foreach (DataRow row in table.Rows.Cast<DataRow>().Skip((pageIndex - 1) * pageSize).Take(pageSize))
                page.ImportRow(row);
            return page;
        };
    }

    static string Enabled(SmallPageNavigator pager)
    {
        // Yields one digit per button, in the order First, Pre, Next, Last, Go.
        return string.Concat(new[] { "btnFirst", "btnPre", "btnNext", "btnLast", "btnGo" }.Select(n => Ui.Part<Button>(pager, n).Enabled ? "1" : "0"));
    }

    static int FirstNo(BindingSource source)
    {
        return (int)((DataRowView)source[0])["No"];
    }

    [Fact]
    public void PagerPagesThroughExternalData()
    {
        SmallPageNavigator pager = new SmallPageNavigator();
        BindingSource source = new BindingSource();
        pager.BindingSrc = source;
        pager.GetPagerDataExternal = Pages(Table(25));
        List<string> completed = new List<string>();
        pager.SearchComplete += (s, e) => completed.Add(((Control)s).Name);
        using (Ui.Show(pager))
        {
            // Before GetData the prompt shows zero records at the default ten per page.
            Assert.Equal("共0条,10条/页", Ui.Part<Label>(pager, "lblPrompt").Text);
            pager.GetData();
            // 25 records at 10 per page give 3 pages, and the first page fills the binding source
            // with 10 rows.
            Assert.Equal(3, pager.PagesCount);
            Assert.Equal(10, source.Count);
            Assert.Equal("共25条,10条/页", Ui.Part<Label>(pager, "lblPrompt").Text);
            Assert.Equal("/3页", Ui.Part<Label>(pager, "lblPages").Text);
            Assert.Equal("1", Ui.Part<BetterTextBox>(pager, "txtPageNum").Text);

            Ui.Part<Button>(pager, "btnNext").PerformClick();
            // Next moves to page 2, which starts at row 11; Last gives page 3 with its 5 rows; Pre
            // goes back to page 2; First returns to row 1.
            Assert.Equal(11, FirstNo(source));
            Ui.Part<Button>(pager, "btnLast").PerformClick();
            Assert.Equal(5, source.Count);
            Ui.Part<Button>(pager, "btnPre").PerformClick();
            Assert.Equal(2, pager.CurrentPageNum);
            Ui.Part<Button>(pager, "btnFirst").PerformClick();
            Assert.Equal(1, FirstNo(source));

            BetterTextBox page = Ui.Part<BetterTextBox>(pager, "txtPageNum");
            page.Focus();
            page.SelectAll();
            Ui.Type(page, "3");
            Assert.Equal("3", page.Text);
            Ui.Part<Button>(pager, "btnGo").PerformClick();
            // Go loads the typed page 3, whose first row is 21.
            Assert.Equal(21, FirstNo(source));
            // SearchComplete is raised once per navigation with the clicked button as sender, so
            // the names record the order of clicks.
            Assert.Equal(new[] { "btnNext", "btnLast", "btnPre", "btnFirst", "btnGo" }, completed);

            pager.SetSmallSize();
            Button first = Ui.Part<Button>(pager, "btnFirst"), pre = Ui.Part<Button>(pager, "btnPre");
            // The compact layout makes the first button 24 pixels wide with no text and puts the
            // previous button one pixel to its right.
            Assert.Equal(24, first.Width);
            Assert.Equal("", first.Text);
            Assert.Equal(first.Right + 1, pre.Left);
        }
    }

    /// <summary>
    /// For 25 records page 1 disables First and Pre ("00111"), page 3 disables Next and Last
    /// ("11001"), a single page or no records disables all five, and the page box is read-only at
    /// one page or fewer.
    /// </summary>
    [Theory]
    [InlineData(25, 1, 3, "00111")]
    [InlineData(25, 2, 3, "11111")]
    [InlineData(25, 3, 3, "11001")]
    [InlineData(20, 2, 2, "11001")]
    [InlineData(10, 1, 1, "00000")]
    [InlineData(0, 1, 0, "00000")]
    public void PagerCountsPagesAndEnablesButtonsByPosition(int records, int page, int pages, string enabled)
    {
        SmallPageNavigator pager = new SmallPageNavigator { BindingSrc = new BindingSource() };
        pager.GetPagerDataExternal = Pages(Table(records));
        using (Ui.Show(pager))
        {
            pager.GetData(page);
            Assert.Equal(pages, pager.PagesCount);
            Assert.Equal(enabled, Enabled(pager));
            Assert.Equal(pages <= 1, Ui.Part<BetterTextBox>(pager, "txtPageNum").ReadOnly);
        }
    }

    [Fact]
    public void PagerWithoutCallbackLocksNavigation()
    {
        SmallPageNavigator pager = new SmallPageNavigator { BindingSrc = new BindingSource() };
        using (Ui.Show(pager))
        {
            // Without GetPagerDataExternal, GetData leaves every navigation button disabled and
            // the page box read-only.
            pager.GetData();
            Assert.Equal("00000", Enabled(pager));
            Assert.True(Ui.Part<BetterTextBox>(pager, "txtPageNum").ReadOnly);
        }
    }
}
