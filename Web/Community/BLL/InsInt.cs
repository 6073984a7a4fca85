// The insurance interfaces of the HIS (namespace AdminBLL.InsInt): each insurance type names the
// service that wraps its DLL (ServicePath); the service answers its DLL's information as "name:value|name:value".
using System;
using System.Net;
using System.Text;

namespace AdminBLL.InsInt
{
    public static class Insur_Base
    {
        /// <summary>The information of the insurance DLL behind a service, "" when the service does not answer.</summary>
        public static string Get_InsuranceDLL_Info(string servicePath)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    return client.DownloadString(servicePath).Trim();
                }
            }
            catch (WebException) { return ""; }
            catch (UriFormatException) { return ""; }
            catch (ArgumentException) { return ""; }
        }
    }
}
