/*
 * A combo box column whose cell template is DataGridViewComboEditBoxCell, so cells added to this
 * column are of that type.
 */
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// 下拉可编辑DataGridView列
    /// </summary>
    public class DataGridViewComboEditBoxColumn : DataGridViewComboBoxColumn
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DataGridViewComboEditBoxColumn()
            : base()
        {
            CellTemplate = new DataGridViewComboEditBoxCell();
        }
    }
}
