/*
 * A combo-box grid cell whose editor also accepts free text. The editing control is switched to a
 * typeable drop-down. Any new non-empty text is added to the cell's item list before the base
 * parse runs, so a typed value is already an item by the time the combo cell checks it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// 下拉可编辑的DataGridView单元格：可从列表中选择，也可直接输入
    /// </summary>
    public class DataGridViewComboEditBoxCell : DataGridViewComboBoxCell
    {
        /// <summary>
        /// 编辑时使用可输入的下拉框
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            ComboBox comboBox = DataGridView.EditingControl as ComboBox;
            if (comboBox != null)
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
                // Text is set after the style change, so the editor opens with the cell's current
                // text even when that text matches no item.
                comboBox.Text = initialFormattedValue as string;
            }
        }

        /// <summary>
        /// 输入的值（非空）不在列表中时加入列表，单元格保留该值
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // For example, typing Zed into a cell whose items are A and B adds Zed first, then
            // parses it. Empty text and duplicates are never added.
            if (!string.IsNullOrEmpty(formattedValue as string) && !Items.Contains(formattedValue))
                Items.Add(formattedValue);

            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
