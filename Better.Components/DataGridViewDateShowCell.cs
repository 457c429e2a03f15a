/*
 * Declares DateTime as the value type, so edited text such as 2024-04-06 is parsed into a
 * DateTime.
 */
using System;
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// DataGridView显示日期的单元格
    /// </summary>
    public class DataGridViewDateShowCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// 单元格的值为日期类型，按列的格式显示
        /// </summary>
        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }
    }
}
