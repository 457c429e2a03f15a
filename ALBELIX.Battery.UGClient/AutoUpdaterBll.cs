/*
 * Asks the update server for its current client version by posting a JSON request, and returns
 * that version string, or null when the call fails.
 */
using System;
using System.Windows.Forms;
using ALBELIX.Common;
using ALBELIX.Battery.UGClient.Utils;

namespace ALBELIX.Battery.UGClient
{
    class AutoUpdaterBll
    {
        internal string GetServerAppVersion()
        {
            ClientRequest clientReq = new ClientRequest("GetServerAppVersion");
            string req = JSONHelper.ToJson(clientReq);

            UGModel.Resp.GetGrpClientVersionResp resp = HttpClientHelper.PostResponse<UGModel.Resp.GetGrpClientVersionResp>(ClientConfig.UGUrl, req, null);

            // A null response is treated as a network failure and reported to the user, while a
            // reply that is not a success returns null without any message.
            if (resp != null)
            {
                if (resp.IsSuccess)
                    return resp.Data.Version;
            }
            else
                OperMsg.ShowSystemErrorMsg("网络异常，请确保在网络正常的情况下再运行本系统");

            return null;
        }
    }
}
