/*
 * Prints the client version the UG server reports; a null result prints a blank line.
 */
using System;

namespace ALBELIX.Battery.UGClient
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：向UG服务器查询客户端版本并输出
        /// </summary>
        [STAThread]
        static void Main()
        {
            Console.WriteLine(new AutoUpdaterBll().GetServerAppVersion());
        }
    }
}
