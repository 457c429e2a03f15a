using System;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace Better.Components
{
    /// <summary>
    /// 取DataGridView分页数据的方法
    /// </summary>
    /// <param name="pageSize">行数</param>
    /// <param name="pageIndex">页码，从0开始</param>
    /// <param name="recordCount">输出记录数</param>
    /// <returns>返回DataTable</returns>
    public delegate object GetPagerData(int pageSize, int pageIndex, out int recordCount);

    /// <summary>
    /// DataGridViewRow右键菜单单项的响应
    /// </summary>
    public delegate void DGVContextMenuItemClick(object sender, EventArgs e);

    /// <summary>
    /// 操作员操作某业务后所需实现的刷新
    /// </summary>
    public interface IManageForm
    {
        bool IsDateTimePickerRefreshed { get; set; }
    }
}
