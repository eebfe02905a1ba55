// Stand-in for the Face++ cloud's detect API (POST /facepp/v3/detect, multipart/form-data), on loopback.
// It does no face detection: its "image" (image_url or image_base64) is text, one face a line, "left top width height".
// Start: mono stubs.exe PORT API_KEY API_SECRET
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;

public static class FacePlusPlusServer
{
    public static void Main(string[] args)
    {
        Start(args[0], args[1], args[2]);
        Console.WriteLine("Face++ stand-in: http://127.0.0.1:{0}/facepp/v3/detect", args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(string port, string key, string secret)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/facepp/v3/detect/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                int status;
                object reply = Detect(name => Regex.Match(form, "name=\"" + name + "\"\r\n\r\n(.*?)\r\n--", RegexOptions.Singleline).Groups[1].Value, key, secret, out status);
                byte[] bytes = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(reply));
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    private static object Detect(Func<string, string> field, string key, string secret, out int status)
    {
        int start = Environment.TickCount;
        status = 401;
        // A missing api_key or api_secret reads as an empty string here, so it gets 401
        // AUTHENTICATION_ERROR, where the real API answers 400 MISSING_ARGUMENTS.
        if (field("api_key") != key || field("api_secret") != secret) return new { error_message = "AUTHENTICATION_ERROR" };
        status = 400;
        string image = field("image_base64");
        object[] faces;
        try
        {
            faces = (image == "" ? new WebClient().DownloadString(field("image_url")) : Encoding.UTF8.GetString(Convert.FromBase64String(image))).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line =>
            {
                int[] box = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                return (object)new { face_token = Guid.NewGuid().ToString("N"), face_rectangle = new { width = box[2], top = box[1], left = box[0], height = box[3] } };
            }).ToArray();
        }
        catch (Exception)
        {
            // Bad base64 or a malformed box line also gives INVALID_IMAGE_URL here, where the real
            // API reports image_base64 trouble as IMAGE_ERROR_UNSUPPORTED_FORMAT.
            return new { error_message = "INVALID_IMAGE_URL" };
        }
        status = 200;
        return new { image_id = Guid.NewGuid().ToString("N"), request_id = Guid.NewGuid().ToString("N"), time_used = Environment.TickCount - start, faces };
    }
}
