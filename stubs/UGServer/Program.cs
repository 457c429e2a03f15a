// 替身：代替无法获得的UG服务器。在 127.0.0.1 上监听，读取客户端POST的请求（ClientRequest的JSON）：
// GetServerAppVersion 应答 IsSuccess=true，Data.Version 为命令行所给客户端程序文件的程序集版本；
// 其他请求或文件无法读取时应答 IsSuccess=false。
// 用法：UGServer.exe <客户端程序文件> [端口，默认5180]
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UGServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string clientFile = args[0];
            string port = args.Length > 1 ? args[1] : "5180";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("UG server stand-in listening on http://127.0.0.1:" + port + "/");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                byte[] reply = Encoding.UTF8.GetBytes(Answer(body, clientFile));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// 按请求名称生成应答的JSON
        /// </summary>
        static string Answer(string body, string clientFile)
        {
            try
            {
                if ((string)JObject.Parse(body)["Name"] == "GetServerAppVersion")
                {
                    string version = AssemblyName.GetAssemblyName(clientFile).Version.ToString();
                    return JsonConvert.SerializeObject(new { IsSuccess = true, Data = new { Version = version } });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return JsonConvert.SerializeObject(new { IsSuccess = false });
        }
    }
}
