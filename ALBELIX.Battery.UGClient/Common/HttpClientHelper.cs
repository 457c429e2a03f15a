/*
 * Posts a JSON body to a URL with WebClient and turns the reply text into an object of the
 * requested type through JSONHelper.FromJson. A network failure (WebException) and malformed reply
 * JSON (JsonException) both end as null, so callers must read null as "no usable answer". Any
 * other exception type still propagates.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace ALBELIX.Common
{
    /// <summary>
    /// HTTP请求帮助类
    /// </summary>
    public static class HttpClientHelper
    {
        /// <summary>
        /// 以POST方式发送JSON，并把应答转为对象；无可用应答时返回null
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="json">请求的JSON</param>
        /// <param name="headers">附加的请求头，可为null</param>
        public static T PostResponse<T>(string url, string json, Dictionary<string, string> headers) where T : class
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // Extra headers are set after Content-Type, so a caller-supplied Content-Type
                    // replaces the JSON default.
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> header in headers)
                            client.Headers[header.Key] = header.Value;
                    }

                    // A reply body that is the JSON literal null also comes back as null.
                    return JSONHelper.FromJson<T>(client.UploadString(url, json));
                }
            }
            catch (WebException)
            {
                return null;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
