/*
 * A column built on DataGridViewDateShowCell that cannot be sorted, centers its cells, and formats
 * values with "d", the current culture's short date pattern.
 */
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// DataGridView显示日期的列
    /// </summary>
    public class DataGridViewDateShowColumn : DataGridViewColumn
    {
        /// <summary>
        /// DataGridViewDateShowColumn构造函数
        /// </summary>
        public DataGridViewDateShowColumn()
            : base(new DataGridViewDateShowCell())
        {
            this.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.DefaultCellStyle.Format = "d"; // 短日期
        }
    }
}
