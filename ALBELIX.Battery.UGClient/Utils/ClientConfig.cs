using System.Configuration;

namespace ALBELIX.Battery.UGClient.Utils
{
    /// <summary>
    /// 客户端配置，读自App.config的appSettings
    /// </summary>
    public static class ClientConfig
    {
        /// <summary>
        /// UG服务器地址
        /// </summary>
        public static string UGUrl { get; set; } = ConfigurationManager.AppSettings["UGUrl"];
    }
}
