/*
 * Shows a modal error box titled 系统错误 with a single OK button; the call blocks until the user
 * closes it.
 */
using System.Windows.Forms;

namespace ALBELIX.Battery.UGClient.Utils
{
    /// <summary>
    /// 操作提示信息
    /// </summary>
    public static class OperMsg
    {
        /// <summary>
        /// 显示系统错误信息
        /// </summary>
        public static void ShowSystemErrorMsg(string msg)
        {
            MessageBox.Show(msg, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
