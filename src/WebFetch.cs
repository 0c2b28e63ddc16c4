/*
 * Downloads text from a URL and splits it into fields. GetExternalIPInfo splits on semicolons and
 * turns any failure into a marker result, while GetLatAndLong splits on commas and lets exceptions
 * reach the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace TskMan
{
    class WebFetch
    {
        public static string[] GetExternalIPInfo(string ExternalIPUrl)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                byte[] byteData = new byte[8192];

                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(ExternalIPUrl);
                using HttpWebResponse Res = (HttpWebResponse)myReq.GetResponse();
                using Stream ReceiveStream = Res.GetResponseStream();

                int numBytesRead = 0;

                do
                {
                    // Read returns 0 only at end of stream, which ends the loop; each chunk is
                    // decoded as ASCII.
                    numBytesRead = ReceiveStream.Read(byteData, 0, byteData.Length);
                    if (numBytesRead != 0)
                    {
                        sb.Append(Encoding.ASCII.GetString(byteData, 0, numBytesRead));
                    }
                } while (numBytesRead > 0);
                // A trailing semicolon leaves an empty string as the last element.
                return sb.ToString().Split(';');
            }
            catch
            {
                // Any failure gives the two-element array "isDisconnected" and "".
                return "isDisconnected;".Split(';');
            }
        }

        public static string[] GetLatAndLong(string url)
        {
            string strResult;
            WebRequest myReq = WebRequest.Create(url);
            WebResponse wRes = myReq.GetResponse();
            using (StreamReader sr = new StreamReader(wRes.GetResponseStream()))
            {
                strResult = sr.ReadToEnd();
                sr.Close();
            }
            // For example, "12.3,45.6" gives "12.3" and "45.6".
            return strResult.ToString().Split(',');
        }
    }
}
