/*
 * Draws a grid cell's value as a barcode image instead of text. The column holds the chosen format
 * and gives the grid a barcode cell as the template for its rows. On each paint, the cell reads
 * that format from its owning column and checks EAN-13 input with EANCodeIsValid. It then renders
 * a bitmap the size of the cell with the ZXing writer and draws it. A null value or a failed check
 * leaves the cell undrawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Better.Components
{
    /// <summary>
    /// 条形码列
    /// </summary>
    public class DataGridViewBarCodeColumn : DataGridViewColumn
    {
        /// <summary>
        /// Passing the cell to the base constructor makes it the column's cell template, so rows
        /// added under this column get barcode cells.
        /// </summary>
        public DataGridViewBarCodeColumn()
            : base(new DataGridViewBarCodeCell())
        {
        }
        /// <summary>
        /// 获取或设置条形码类型
        /// </summary>
        [Category("Behavior"), Description("条形码格式"), Browsable(true), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public BarCodeFormat CodeFormat { get; set; }
    }

    /// <summary>
    /// BarCode自定义列单元格
    /// </summary>
    public class DataGridViewBarCodeCell : DataGridViewCell
    {
        public DataGridViewBarCodeCell()
        {
        }

        /// <summary>
        /// 格式化值为条码文本，表格绘制单元格前需要此类型
        /// </summary>
        public override Type FormattedValueType
        {
            // Declaring string lets the grid produce a text formatted value for this cell; Paint
            // itself encodes value.ToString().
            get { return typeof(string); }
        }

        /// <summary>
        /// 重新绘制
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, System.Windows.Forms.DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            /*判断没有设置则返回空白*/
            if (value == null) return;


            DataGridViewBarCodeColumn barcodeCol = this.OwningColumn as DataGridViewBarCodeColumn;
            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
            // Only CODE_39 goes through unchecked; EAN_13 and every other format are drawn as
            // EAN-13 and must pass the check digit test first.
            if (barcodeCol.CodeFormat == BarCodeFormat.CODE_39)
            {
                writer.Format = ZXing.BarcodeFormat.CODE_39;
            }
            else if (barcodeCol.CodeFormat == BarCodeFormat.EAN_13)
            {
                writer.Format = ZXing.BarcodeFormat.EAN_13;
                if (!EANCodeIsValid(value.ToString()))//EAN码，需要进行格式验证，如果EAN码格式不正确,不绘制
                { return; }
            }
            else//默认
            {
                writer.Format = ZXing.BarcodeFormat.EAN_13;
                if(!EANCodeIsValid(value.ToString()))//EAN码，需要进行格式验证，如果EAN码格式不正确,不绘制
                { return; }
            }
            // The bitmap is made at the cell's own size, with a margin of 2, so DrawImage into
            // cellBounds does not rescale it.
            var encodeOptions = new ZXing.Common.EncodingOptions
            {
                Width = cellBounds.Width,
                Height = cellBounds.Height,
                Margin = 2
            };
            writer.Options = encodeOptions;

            // A new bitmap is generated on every paint and disposed once drawn.
            using (Bitmap bit = writer.Write(value.ToString()))
            {
                graphics.DrawImage(bit, cellBounds);
            }
        }

        /// <summary>
        /// EAN码规则验证
        /// </summary>
        /// <param name="code">要验证的字符串</param>
        /// <returns></returns>
        public bool EANCodeIsValid(string code)
        {
            //规则：长度为13，第13位为校验位。
            //计算规则：前12位中偶数位之和乘3，加上奇数位之和，用10减去结果除以10的余数，再对10取余。
            if (string.IsNullOrEmpty(code) || code.Length != 13) { return false; }//长度不正确

            int total = 0;
            int digit = 0;
            int checkDigit = 0;

            // Positions run 1-based from i = 12 down to 1, reading code[i-1]; even positions weigh
            // 3 and odd ones 1. Example "1234567890128": odd positions give 1+3+5+7+9+1 = 26 and
            // even ones 2+4+6+8+0+2 = 22, so total = 26 + 66 = 92.
            for (int i = code.Length - 1; i >= 1; i--)//从后往前取值累加
            {
                if (code[i - 1] < '0' || code[i - 1] > '9') { return false; }//非数字
                digit = Convert.ToInt32(code.Substring(i - 1, 1));
                if (i % 2 == 0)  total = total + digit * 3;
                else total = total + digit * 1;
            }

            // 92 % 10 = 2 and 10 - 2 = 8, which matches the last character 8; the outer % 10 turns
            // a total ending in 0 into check digit 0 rather than 10.
            checkDigit = (10 - total % 10) % 10;//计算
            return code.Substring(12, 1) == checkDigit.ToString();
        }
    }
}
