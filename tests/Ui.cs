/*
 * Helpers that drive WinForms controls the way a user would: they host controls on a shown form,
 * feed them keyboard and mouse messages, and close any form that pops up while an action runs.
 * Every call that acts on a control ends with Application.DoEvents, so queued messages and
 * handlers have run before the test reads any state. Further helpers find a named child control,
 * render a control to a bitmap and count pixels, and retry setting a grid's current cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Mono's WinForms runs one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 测试辅助：在真实窗体上显示控件、发送键盘消息、关闭弹出的消息框、读取绘制结果
/// </summary>
static class Ui
{
    public static Form Show(params Control[] controls)
    {
        return Show(new Form(), controls);
    }

    public static Form Show(Form form, params Control[] controls)
    {
        form.Size = new Size(640, 480);
        int top = 0;
        foreach (Control control in controls)
        {
            control.Top = top;
            // Stacks controls top to bottom with a 4 pixel gap so none overlap.
            top += control.Height + 4;
            form.Controls.Add(control);
        }
        form.Show();
        // Pumping messages after Show lets handles be created and layout finish before the test
        // touches the controls.
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// 像消息循环一样把键盘消息交给控件（WM_KEYDOWN 0x100，WM_CHAR 0x102）
    /// </summary>
    public static void Key(Control control, int msg, int key)
    {
        Message m = Message.Create(control.Handle, msg, (IntPtr)key, IntPtr.Zero);
        // Like the message loop, the control gets the first chance to handle the key; the message
        // is sent on only when that step does not consume it.
        if (control.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
            control.WindowTarget.OnMessage(ref m);
        Application.DoEvents();
    }

    /// <summary>
    /// 鼠标左键在控件的某点按下并松开
    /// </summary>
    public static void Click(Control control, Point at)
    {
        // The coordinates are packed as y in the high 16 bits and x in the low 16 bits; the down
        // message's wParam of 1 marks the left button as held.
        IntPtr lParam = (IntPtr)(at.Y << 16 | at.X);
        Message down = Message.Create(control.Handle, 0x201, (IntPtr)1, lParam);
        Message up = Message.Create(control.Handle, 0x202, IntPtr.Zero, lParam);
        control.WindowTarget.OnMessage(ref down);
        control.WindowTarget.OnMessage(ref up);
        Application.DoEvents();
    }

    public static void Type(Control control, string text)
    {
        foreach (char c in text)
            Key(control, 0x102, c);
    }

    /// <summary>
    /// 运行 action，关闭其间打开的每个窗体（消息框、对话框），返回它们的标题
    /// </summary>
    public static List<string> CloseForms(Action action, Action<Form> onOpen = null)
    {
        List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        List<string> captions = new List<string>();
        // This timer ticks only while the action pumps messages, as a modal message box or
        // DoEvents does, so it can close the box and let the action return.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Only forms missing from the snapshot taken before the action are treated as new, and
            // each one is captioned and closed, or handed to onOpen instead.
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList())
            {
                captions.Add(f.Text);
                if (onOpen != null) onOpen(f);
                else f.Close();
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Dispose(); }
        return captions;
    }

    /// <summary>
    /// 按名称找出控件内的子控件
    /// </summary>
    public static T Part<T>(Control parent, string name) where T : Control
    {
        // Searches all nested children; Single throws unless exactly one control has the name.
        return (T)parent.Controls.Find(name, true).Single();
    }

    public static Bitmap Draw(Control control)
    {
        Bitmap bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
        return bitmap;
    }

    public static int Count(Bitmap bitmap, Rectangle area, Func<Color, bool> test)
    {
        int n = 0;
        // The area must lie inside the bitmap, or GetPixel throws.
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (test(bitmap.GetPixel(x, y))) n++;
        return n;
    }

    public static bool Dark(Color c)
    {
        // Counts a pixel as dark only when all three channels are below 80.
        return c.R < 80 && c.G < 80 && c.B < 80;
    }

    /// <summary>
    /// Mono 的表格第一次改变当前单元格时常不生效，故重设至生效
    /// </summary>
    public static void Go(DataGridView grid, int column, int row)
    {
        // Makes at most three attempts and stops as soon as the current cell matches the target.
        for (int i = 0; i < 3 && grid.CurrentCellAddress != new Point(column, row); i++)
        {
            grid.CurrentCell = grid[column, row];
            Application.DoEvents();
        }
    }
}
