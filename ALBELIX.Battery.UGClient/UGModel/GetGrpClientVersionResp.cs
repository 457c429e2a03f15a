namespace ALBELIX.Battery.UGModel.Resp
{
    /// <summary>
    /// 查询客户端版本的应答
    /// </summary>
    public class GetGrpClientVersionResp
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 应答数据
        /// </summary>
        public ClientVersion Data { get; set; }

        /// <summary>
        /// 客户端版本信息
        /// </summary>
        public class ClientVersion
        {
            /// <summary>
            /// 版本号
            /// </summary>
            public string Version { get; set; }
        }
    }
}
