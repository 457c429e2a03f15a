using System.Drawing;

namespace Better.Components.Properties
{
    /// <summary>
    /// 程序集内嵌的图片资源（原图缺失，现为 16×16 空白占位图）
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// 首页按钮图标
        /// </summary>
        internal static Bitmap first16
        {
            get { return GetBitmap("first16"); }
        }

        /// <summary>
        /// 上一页按钮图标
        /// </summary>
        internal static Bitmap previous16
        {
            get { return GetBitmap("previous16"); }
        }

        /// <summary>
        /// 下一页按钮图标
        /// </summary>
        internal static Bitmap next16
        {
            get { return GetBitmap("next16"); }
        }

        /// <summary>
        /// 尾页按钮图标
        /// </summary>
        internal static Bitmap last16
        {
            get { return GetBitmap("last16"); }
        }

        /// <summary>
        /// 读取内嵌的 PNG 图片
        /// </summary>
        private static Bitmap GetBitmap(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Better.Components.Resources." + name + ".png"));
        }
    }
}
