/*
 * Tests that the text box, date range, year-month range and year range input controls behave as
 * their users expect, using the Ui helpers to show them on a real form, type and click into them,
 * and count the message boxes raised while validating. Each test builds one control and drives it
 * through valid and invalid input, reading back both the visible child controls and the values the
 * control reports.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Better.Components;
using DevComponents.DotNetBar.Controls;
using Xunit;

public class InputTests
{
    /// <summary>
    /// A form implementing IManageForm, so the date range has a host whose
    /// IsDateTimePickerRefreshed it can set when it refuses a date.
    /// </summary>
    class ManageForm : Form, IManageForm
    {
        public bool IsDateTimePickerRefreshed { get; set; }
    }

    static void Tick(Control range)
    {
        CheckBoxX check = Ui.Part<CheckBoxX>(range, "ckbTitle");
        // Clicks five pixels in from the left edge at half height, which toggles the title check
        // box; the tests then see the range's inputs become enabled or disabled.
        Ui.Click(check, new System.Drawing.Point(5, check.Height / 2));
    }

    /// <summary>
    /// 验证窗体上的控件，返回其间弹出的消息框数；有消息框即验证被取消
    /// </summary>
    static int Validate(Control control)
    {
        bool valid = true;
        // Message boxes raised during ValidateChildren are closed by the timer in CloseForms, so
        // validation does not block the test.
        int boxes = Ui.CloseForms(() => valid = control.FindForm().ValidateChildren()).Count;
        // A refused value must both show a message box and make ValidateChildren return false;
        // this checks that the two agree.
        Assert.Equal(boxes == 0, valid);
        return boxes;
    }

    /// <summary>
    /// 把焦点移到控件上，返回其间弹出的消息框数
    /// </summary>
    static int Leave(Control to)
    {
        // DoEvents lets the focus change run the Leave and Validating handlers of the control that
        // loses focus, and any message box they show is counted.
        return Ui.CloseForms(() => { to.Focus(); Application.DoEvents(); }).Count;
    }

    [Fact]
    public void NumericBoxFollowsFieldTypeAndShowsThousands()
    {
        BetterTextBox box = new BetterTextBox { FiledType = InputType.Double, DecimalLength = 2 };
        TextBox next = new TextBox();
        // Expects a numeric box to be right-aligned and to start at "0.0" before it is shown.
        Assert.Equal(HorizontalAlignment.Right, box.TextAlign);
        Assert.Equal("0.0", box.Text);
        using (Ui.Show(box, next))
        {
            box.Focus();
            box.SelectAll();
            Ui.Type(box, "-1234.5");
            Assert.Equal(0, Validate(box));
            // Casting to TextBox reads a different value from box.Text, so the box hides Text with
            // its own property: the display gets thousand separators and two decimals, while
            // box.Text stays plain.
            Assert.Equal("-1,234.50", ((TextBox)box).Text);
            Assert.Equal("-1234.50", box.Text);
            next.Focus();
            // Moving focus away and back makes the box show the plain number again while it is
            // being edited.
            box.Focus();
            Application.DoEvents();
            Assert.Equal("-1234.50", ((TextBox)box).Text);

            // Changing the field type resets the text to "0", and the typed minus sign is dropped
            // for a positive integer.
            box.FiledType = InputType.PositiveInt;
            Assert.Equal("0", box.Text);
            box.SelectAll();
            Ui.Type(box, "-7");
            Assert.Equal("7", box.Text);

            box.FiledType = InputType.Normal;
            box.SelectAll();
            Ui.Type(box, "-ab");
            // Normal mode accepts any text without a message box.
            Assert.Equal(0, Validate(box));
            Assert.Equal("-ab", box.Text);
        }
    }

    /// <summary>
    /// Expects integers in 1..10 and doubles in 0.5..2.5: "10" passes, "11" and "2.6" are above the
    /// maximum, "1.5" is not an integer, blank text fails for NegativeInt, "2" fails for
    /// NegativeDouble, and empty text fails when NullChecked is set.
    /// </summary>
    [Theory]
    [InlineData(InputType.Integer, false, "10", 0)]
    [InlineData(InputType.Integer, false, "11", 1)]
    [InlineData(InputType.Double, false, "2.6", 1)]
    [InlineData(InputType.Integer, false, "1.5", 1)]
    [InlineData(InputType.NegativeInt, false, "  ", 1)]
    [InlineData(InputType.NegativeDouble, false, "2", 1)]
    [InlineData(InputType.Normal, true, "", 1)]
    public void NumericBoxChecksRangeNumberAndEmpty(InputType type, bool nullChecked, string text, int boxes)
    {
        BetterTextBox box = new BetterTextBox
        {
            FiledType = type, NullChecked = nullChecked, NeedNumValid = true,
            IntMinValue = 1, IntMaxValue = 10, DoubleMinValue = 0.5, DoubleMaxValue = 2.5
        };
        TextBox next = new TextBox();
        using (Ui.Show(box, next))
        {
            // Text is set directly rather than typed, so only validation decides the outcome.
            box.Text = text;
            Assert.Equal(boxes, Validate(box));
        }
    }

    [Fact]
    public void DateRangeGivesDatesWhenCheckedAndRefusesEndBeforeStart()
    {
        InputDateRange range = new InputDateRange();
        ManageForm form = new ManageForm();
        using (Ui.Show(form, range))
        {
            DateTimePickerX beg = Ui.Part<DateTimePickerX>(range, "dtiBegDt");
            DateTimePickerX end = Ui.Part<DateTimePickerX>(range, "dtiEndDt");
            // Until the title box is ticked both pickers are disabled, the end picker shows
            // nothing and BegDate is DateTime.MinValue.
            Assert.False(beg.Enabled || end.Enabled);
            Assert.Equal("", end.Text.Trim());
            Assert.Equal(DateTime.MinValue, range.BegDate);

            Tick(range);
            Assert.True(beg.Enabled && end.Enabled);
            beg.Value = new DateTime(2024, 3, 5, 10, 0, 0);
            // In the default date mode BegDate drops the time of day, and EndDate stays MinValue
            // until an end date is picked.
            Assert.Equal(new DateTime(2024, 3, 5), range.BegDate);
            Assert.Equal(DateTime.MinValue, range.EndDate);

            end.Value = new DateTime(2024, 3, 7, 8, 0, 0);
            Assert.Equal("2024-03-07", end.Text);
            // In date mode EndDate is the picked day at 23:59; after switching to LongDateTime it
            // keeps the exact picked time, 08:00:00.
            Assert.Equal(new DateTime(2024, 3, 7, 23, 59, 0), range.EndDate);
            range.InputType = DateTimeInputType.LongDateTime;
            Assert.Equal("2024-03-07 08:00:00", end.Text);
            Assert.Equal(new DateTime(2024, 3, 7, 8, 0, 0), range.EndDate);

            end.Value = new DateTime(2024, 3, 1);
            // An end of March 1 before a start of March 5 raises one message box and sets the host
            // form's refresh flag; an end equal to the start is accepted.
            Assert.Equal(1, Validate(end));
            Assert.True(form.IsDateTimePickerRefreshed);
            end.Value = new DateTime(2024, 3, 5, 10, 0, 0);
            Assert.Equal(0, Validate(end));

            Tick(range);
            // Unticking the title box resets EndDate to MinValue.
            Assert.Equal(DateTime.MinValue, range.EndDate);
        }
    }

    [Fact]
    public void YearMonthRangeListsMonthsAndGivesExclusiveEnd()
    {
        SelectYearMonthRange range = new SelectYearMonthRange();
        range.InitItems(new DateTime(2023, 11, 20));
        using (Ui.Show(range))
        {
            ComboBox beg = Ui.Part<ComboBox>(range, "cmbYmBeg");
            ComboBox end = Ui.Part<ComboBox>(range, "cmbYmEnd");
            DateTime now = DateTime.Now;
            // Counts the months from November 2023 to the current month inclusive; for January
            // 2024 that is 1*12 + 1 - 11 + 1 = 3.
            int months = (now.Year - 2023) * 12 + now.Month - 11 + 1;
            // The list holds one extra item because index 0 is the placeholder entry, so the
            // current month sits at index months.
            Assert.Equal(months + 1, end.Items.Count);
            Assert.Equal(new object[] { "请选择", "2023年11月", "2023年12月", "2024年1月" }, beg.Items.Cast<object>().Take(4));
            Assert.Equal(string.Format("{0}年{1}月", now.Year, now.Month), end.Items[months]);
            Assert.False(beg.Enabled || end.Enabled);
            Assert.False(range.InputBegYm);

            Tick(range);
            Assert.True(beg.Enabled && end.Enabled);
            beg.SelectedIndex = 1;
            end.SelectedIndex = 2;
            Assert.True(range.InputBegYm && range.InputEndYm);
            // Choosing 2023-11 to 2023-12 reports an end of 2024-01, the month after the chosen
            // end.
            Assert.Equal(new[] { 2023, 11, 2024, 1 }, new[] { range.BegYear, range.BegMonth, range.EndYear, range.EndMonth });
            Assert.Equal(0, Validate(end));

            beg.Focus();
            // Focus is on the start box, so the later Leave(end) makes it lose focus; a start of
            // 2024-01 after the end 2023-12 is refused both by ValidateChildren and on leaving the
            // start box.
            beg.SelectedIndex = 3;
            Assert.Equal(1, Validate(end));
            Assert.Equal(1, Leave(end));
            // Restores a valid start before the title box is unticked.
            beg.SelectedIndex = 1;

            Tick(range);
            Assert.False(range.InputBegYm || range.InputEndYm);
        }
    }

    [Fact]
    public void YearRangeTakesDigitsOnlyAndRefusesEndBeforeStart()
    {
        SelectYearRange range = new SelectYearRange();
        using (Ui.Show(range))
        {
            TextBox beg = Ui.Part<TextBox>(range, "txtBegY");
            TextBox end = Ui.Part<TextBox>(range, "txtEndY");
            Assert.False(beg.Enabled || end.Enabled);

            Tick(range);
            beg.Focus();
            // Letters and the minus sign are dropped, so "20a2-4" becomes 2024.
            Ui.Type(beg, "20a2-4");
            Assert.Equal(2024, range.BegYear);
            Assert.Null(range.EndYear);

            end.Text = "2020";
            Assert.Equal(1, Validate(end));
            // A value too large for an int is refused and leaves EndYear null.
            end.Text = "99999999999";
            Assert.Equal(1, Validate(end));
            Assert.Null(range.EndYear);
            end.Text = "2024";
            Assert.Equal(0, Validate(end));
            Assert.Equal(2024, range.EndYear);
            beg.Text = "2030";
            // Focus is still on the start box, so moving it to the end box validates the start
            // year 2030 against the end year 2024 and shows one message box.
            Assert.Equal(1, Leave(end));
            beg.Text = "2024";

            // Unchecking the box directly, without a click, still clears BegYear and disables the
            // end box.
            Ui.Part<CheckBoxX>(range, "ckbTitle").Checked = false;
            Assert.Null(range.BegYear);
            Assert.False(end.Enabled);
        }
    }
}
