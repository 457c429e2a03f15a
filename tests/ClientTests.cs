/*
 * xUnit tests for the UG version lookup. Each test points ClientConfig.UGUrl at a loopback port,
 * calls AutoUpdaterBll.GetServerAppVersion, and checks both the returned string and the list that
 * Ui.CloseForms returns while the call runs. Two tests start UGServer.exe as a child process; the
 * third uses a port where nothing listens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ALBELIX.Battery.UGClient;
using ALBELIX.Battery.UGClient.Utils;
using Xunit;

public class ClientTests
{
    static int FreePort()
    {
        // Port 0 asks the operating system for an unused port. The listener is stopped at once so
        // the server, or nothing, can bind that port afterwards.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// 启动替身UG服务器，报告 file 的版本，运行 check 后停止
    /// </summary>
    static void WithServer(string file, Action check)
    {
        int port = FreePort();
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UGServer.exe");
        ProcessStartInfo start = new ProcessStartInfo(exe, "\"" + file + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process server = Process.Start(start))
        {
            try
            {
                // The server prints its listening line only after its listener has started, so
                // reading that line here keeps the test from sending requests too early.
                Assert.Contains("listening", server.StandardOutput.ReadLine());
                ClientConfig.UGUrl = "http://127.0.0.1:" + port + "/";
                check();
            }
            finally
            {
                // The server loop has no exit of its own, so Kill in the finally block stops it
                // even when an assertion fails.
                server.Kill();
            }
        }
    }

    [Fact]
    public void VersionCheckGetsVersionFromServer()
    {
        // The expected version is the test assembly's own, because the server reads the version of
        // the file passed to it.
        WithServer(typeof(ClientTests).Assembly.Location, () =>
            Assert.Equal("3.2.1.0", new AutoUpdaterBll().GetServerAppVersion()));
    }

    [Fact]
    public void FailedReplyGivesNullSilently()
    {
        // An unreadable file makes the server answer IsSuccess=false. That case is expected to
        // give null with no message box.
        WithServer("/nonexistent/client.exe", () =>
        {
            string version = "unset";
            List<string> boxes = Ui.CloseForms(() => version = new AutoUpdaterBll().GetServerAppVersion());
            Assert.Null(version);
            Assert.Empty(boxes);
        });
    }

    [Fact]
    public void NoServerShowsNetworkMessageAndGivesNull()
    {
        // Nothing listens on a fresh free port, so the POST fails. The test expects null and
        // exactly one 系统错误 box.
        ClientConfig.UGUrl = "http://127.0.0.1:" + FreePort() + "/";
        string version = "unset";
        List<string> boxes = Ui.CloseForms(() => version = new AutoUpdaterBll().GetServerAppVersion());
        Assert.Null(version);
        Assert.Equal(new[] { "系统错误" }, boxes);
    }
}
