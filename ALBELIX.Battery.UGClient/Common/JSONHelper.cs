/*
 * Thin wrappers over Newtonsoft's JsonConvert with default settings; FromJson throws on malformed
 * text, which PostResponse catches and turns into null.
 */
using Newtonsoft.Json;

namespace ALBELIX.Common
{
    /// <summary>
    /// JSON序列化帮助类
    /// </summary>
    public static class JSONHelper
    {
        /// <summary>
        /// 对象转为JSON字符串
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// JSON字符串转为对象
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
