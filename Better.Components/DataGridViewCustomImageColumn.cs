using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net;

namespace Better.Components
{
    /// <summary>
    /// DataGridView显示图片的列
    /// </summary>
    public class DataGridViewCustomImageColumn : DataGridViewColumn
    {
        /// <summary>
        /// DataGridViewCustomImageColumn构造函数
        /// </summary>
        public DataGridViewCustomImageColumn()
            : base(new DataGridViewCustomImageCell())
        {
        }
    }

    /// <summary>
    /// DataGridView显示图片的单元格
    /// </summary>
    public class DataGridViewCustomImageCell : DataGridViewCell
    {
        /// <summary>
        /// DataGridViewCustomImageCell构造函数
        /// </summary>
        public DataGridViewCustomImageCell()
            : base()
        {

        }

        /// <summary>
        /// 格式化值为图片地址文本，表格绘制单元格前需要此类型
        /// </summary>
        public override Type FormattedValueType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// 绘制函数
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,int rowIndex,DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Null values paint nothing, not even the background or border.
            if (value == null)
                return;

            string url = value.ToString();

            // The image is fetched again on every paint and disposed once drawn; a slow address
            // blocks the UI thread each time the cell repaints.
            Image bitmap = GetRemoteImage(url);

            if (bitmap != null)
            {
                graphics.DrawImage(bitmap, cellBounds);
                bitmap.Dispose();
            }
            else
            {
                // A failed or empty address falls back to a plain background and border.
                using (SolidBrush cellbackground = new SolidBrush(cellStyle.BackColor))
                {
                    graphics.FillRectangle(cellbackground, cellBounds);
                }

                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }
        }

        /// <summary>
        /// 根据传入的URL获取远程图片
        /// </summary>
        /// <param name="sImgUrl">远程站点图片的完整URL</param>
        /// <returns>返回远程站点的图片 </returns>
        public static Image GetRemoteImage(string sImgUrl)
        {
            Image image = null;

            if (!string.IsNullOrEmpty(sImgUrl))
            {
                try
                {
                    // Any failure in the request or in decoding the image returns null instead of
                    // throwing.
                    WebRequest webRequest = WebRequest.Create(sImgUrl);
                    WebResponse webResponse = webRequest.GetResponse();
                    using (Stream stream = webResponse.GetResponseStream())
                    {
                        image = Image.FromStream(stream);
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return image;
        }
    }

}
