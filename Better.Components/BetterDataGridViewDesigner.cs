using System.Windows.Forms.Design;

namespace Better.Components
{
    /// <summary>
    /// BetterDataGridView 的设计器，仅供窗体设计器使用
    /// </summary>
    public class BetterDataGridViewDesigner : ControlDesigner
    {
    }
}
