/*
 * xUnit tests for the custom grid columns. Each test shows a grid with Ui.Show, then either counts
 * pixels of a Ui.Draw rendering inside cell rectangles or reads cell values after edits driven
 * through Ui.Go. The tests cover barcode drawing, the EAN-13 check digit, image loading from a
 * file URL, how the combo-edit column keeps typed entries, and the date column's display,
 * alignment, sort mode and parsing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Better.Components;
using Xunit;

public class ColumnTests
{
    static int DarkPixels(DataGridView grid, int column, int row)
    {
        // The count covers the cell's visible rectangle in a fresh rendering, so it reflects the
        // cell as currently painted.
        return Ui.Count(Ui.Draw(grid), grid.GetCellDisplayRectangle(column, row, false), Ui.Dark);
    }

    [Fact]
    public void BarCodeColumnDrawsBarsForValidCodesOnly()
    {
        BetterDataGridView grid = new BetterDataGridView { Width = 400 };
        // Rows 40 pixels high give the bars enough area to pass the threshold of 100 dark pixels.
        grid.RowTemplate.Height = 40;
        DataGridViewBarCodeColumn ean = new DataGridViewBarCodeColumn { Name = "Ean", Width = 150, CodeFormat = BarCodeFormat.EAN_13 };
        DataGridViewBarCodeColumn code39 = new DataGridViewBarCodeColumn { Name = "Code39", Width = 150, CodeFormat = BarCodeFormat.CODE_39 };
        grid.Columns.AddRange(ean, code39);
        // Row 0 holds a valid EAN-13 and a Code39 text; row 1 holds an EAN whose last digit is
        // wrong and a null Code39 value.
        grid.Rows.Add("1234567890128", "ABC123");
        grid.Rows.Add("1234567890123", null);
        using (Ui.Show(grid))
        {
            Assert.True(DarkPixels(grid, 0, 0) > 100);
            Assert.True(DarkPixels(grid, 1, 0) > 100);
            // An invalid EAN is expected to draw nothing dark at all, not a partial code.
            Assert.Equal(0, DarkPixels(grid, 0, 1));
        }
    }

    /// <summary>
    /// Check-digit trace for 1234567890128: the digits in odd places sum to 1+3+5+7+9+1=26, and
    /// those in even places give (2+4+6+8+0+2)*3=66. The total is 92, so the check digit is 10-2=8.
    /// For 5012345678900 the total is 30+60=90, giving 0. The remaining cases must fail: a wrong
    /// last digit, only 12 digits, a letter, and null.
    /// </summary>
    [Theory]
    [InlineData("1234567890128", true)]
    [InlineData("5012345678900", true)]
    [InlineData("1234567890123", false)]
    [InlineData("123456789012", false)]
    [InlineData("12345678901a8", false)]
    [InlineData(null, false)]
    public void EanCodeCheckDigit(string code, bool valid)
    {
        Assert.Equal(valid, new DataGridViewBarCodeCell().EANCodeIsValid(code));
    }

    [Fact]
    public void ImageColumnDrawsImageAtUrlOrPlainBackground()
    {
        // A GUID file name keeps runs apart; the finally block deletes the file.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        using (Bitmap red = new Bitmap(8, 8))
        {
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            red.Save(file, ImageFormat.Png);
        }
        BetterDataGridView grid = new BetterDataGridView { Width = 400 };
        grid.Columns.Add(new DataGridViewCustomImageColumn { Name = "Image" });
        grid.Rows.Add(new Uri(file).AbsoluteUri);
        grid.Rows.Add(new Uri(file + ".missing").AbsoluteUri);
        try
        {
            using (Ui.Show(grid))
            {
                Bitmap shown = Ui.Draw(grid);
                Func<Color, bool> isRed = c => c.R > 200 && c.G < 50 && c.B < 50;
                Rectangle found = grid.GetCellDisplayRectangle(0, 0, false);
                Rectangle missing = grid.GetCellDisplayRectangle(0, 1, false);
                // More than half of the found cell must be red. The missing cell must contain no
                // red and be mostly its inherited back colour, meaning it is drawn as a plain
                // background.
                Assert.True(Ui.Count(shown, found, isRed) > found.Width * found.Height / 2);
                Assert.Equal(0, Ui.Count(shown, missing, isRed));
                Color back = grid.Rows[1].Cells[0].InheritedStyle.BackColor;
                Assert.True(Ui.Count(shown, missing, c => c.ToArgb() == back.ToArgb()) > missing.Width * missing.Height / 2);
            }
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void ComboEditColumnKeepsPickedAndTypedValues()
    {
        BetterDataGridView grid = new BetterDataGridView { Width = 400 };
        grid.Columns.Add("Name", "Name");
        DataGridViewComboEditBoxColumn combo = new DataGridViewComboEditBoxColumn { Name = "Kind" };
        combo.Items.AddRange("A", "B");
        grid.Columns.Add(combo);
        grid.Rows.Add("x", null);
        grid.Rows.Add("y", null);
        grid.ReadOnly = false;
        using (Ui.Show(grid))
        {
            grid.Focus();
            // Ui.Go takes column then row, matching grid[column, row]. Since the grid is editable,
            // landing on the combo cell opens its editor, which the cast below relies on.
            Ui.Go(grid, 1, 0);
            ComboBox editor = (ComboBox)grid.EditingControl;
            Assert.Equal(ComboBoxStyle.DropDown, editor.DropDownStyle);
            // Picking index 1 selects B, and moving to another cell commits it.
            editor.SelectedIndex = 1;
            Ui.Go(grid, 1, 1);
            Assert.Equal("B", grid[1, 0].Value);

            // Zed is in no item list; committing it must keep it as both the value and the
            // formatted value and add it to that cell's items.
            grid.EditingControl.Text = "Zed";
            Ui.Go(grid, 0, 0);
            Assert.Equal("Zed", grid[1, 1].Value);
            Assert.Equal("Zed", grid[1, 1].FormattedValue);
            Assert.True(((DataGridViewComboBoxCell)grid[1, 1]).Items.Contains("Zed"));
        }
    }

    [Fact]
    public void DateColumnShowsShortDateCentredAndIsNotSortable()
    {
        BetterDataGridView grid = new BetterDataGridView { Width = 400 };
        DataGridViewDateShowColumn column = new DataGridViewDateShowColumn { Name = "Date" };
        grid.Columns.Add(column);
        // The time part is expected to vanish: the cell shows only the culture's short date,
        // centred.
        grid.Rows.Add(new DateTime(2024, 3, 5, 14, 30, 0));
        grid.Rows.Add();
        grid.ReadOnly = false;
        using (Ui.Show(grid))
        {
            Assert.Equal(new DateTime(2024, 3, 5).ToString("d"), grid[0, 0].FormattedValue);
            Assert.Equal(DataGridViewColumnSortMode.NotSortable, column.SortMode);
            Assert.Equal(DataGridViewContentAlignment.MiddleCenter, grid[0, 0].InheritedStyle.Alignment);

            grid.Focus();
            Ui.Go(grid, 0, 1);
            // The typed text is expected to parse into that date at midnight.
            grid.EditingControl.Text = "2024-04-06";
            Ui.Go(grid, 0, 0);
            Assert.Equal(new DateTime(2024, 4, 6), grid[0, 1].Value);
        }
    }
}
