namespace ALBELIX.Common
{
    /// <summary>
    /// 客户端发往服务器的请求
    /// </summary>
    public class ClientRequest
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">请求名称</param>
        public ClientRequest(string name)
        {
            Name = name;
        }

        /// <summary>
        /// 请求名称
        /// </summary>
        public string Name { get; set; }
    }
}
