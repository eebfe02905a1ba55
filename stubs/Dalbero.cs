// Stand-in for the maker's libraries (vs.com.dalbero.*): only the members that the service calls.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace vs.com.dalbero.easbg.easbu.dci.ped.itf
{
    public interface IDCIConfiguration
    {
        IDictionary<string, object> GlobalParamMap { get; }
    }

    public class DCIConfiguration : IDCIConfiguration
    {
        public IDictionary<string, object> GlobalParamMap { get; set; }
    }

    public interface IDCILog
    {
        void write(int iLevel, string sMsg, object oValue);
    }

    public enum DCILogLevel
    {
    }
}

namespace vs.com.dalbero.pdss.mvc.util
{
    public enum Method
    {
        POST
    }

    public class RestModel
    {
        public string ContentType { get; set; }
        public Encoding enc { get; set; }
        public string url { get; set; }
        public Method method { get; set; }
        public Dictionary<string, string> Fields { get; set; }
    }

    public static class WsUtil
    {
        public static string CallRest(RestModel rest)
        {
            string boundary = "----" + System.Guid.NewGuid().ToString("N");
            var body = new StringBuilder();
            foreach (var field in rest.Fields)
                body.AppendFormat("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, field.Key, field.Value);
            body.AppendFormat("--{0}--\r\n", boundary);
            byte[] bytes = rest.enc.GetBytes(body.ToString());
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(rest.url);
                request.Method = rest.method.ToString();
                request.ContentType = rest.ContentType + "; boundary=" + boundary;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
                using (WebResponse response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), rest.enc))
                    return reader.ReadToEnd();
            }
            catch (WebException)
            {
                return "#SYNC_ERROR#";
            }
        }
    }
}

namespace vs.com.dalbero.gdsbg.easbu.dci.ped.helper
{
    public class JsonHelper
    {
        private static readonly JsonHelper instance = new JsonHelper();

        public static JsonHelper getInstance()
        {
            return instance;
        }

        public string Serialize(object value)
        {
            return new JavaScriptSerializer().Serialize(value);
        }

        public T Deserialize<T>(string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }
    }
}
