/*
 * Implements the face service contract. detect first loads the shared configuration through
 * initialize. It then posts a multipart form with the configured key, secret and image fields to
 * the configured endpoint through WsUtil.CallRest, deserializes the JSON reply into DetectResult
 * and returns the face count as text. A static flag shared by every instance makes detect return
 * an error while another detect call holds it. search and login return fixed strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;

using Spring.Context;
using Spring.Context.Support;

using vs.com.dalbero.pdss.mvc.util;
using vs.com.dalbero.gdsbg.easbu.dci.ped.helper;
using System.Threading;

using vs.com.galretro.cloud.faceplusplus.itf;
using vs.com.galretro.cloud.faceplusplus.util;

using Spring.Objects;
using Spring.Objects.Factory;
using vs.com.galretro.cloud.faceplusplus.model;
using System.ServiceModel.Web;

namespace vs.com.galretro.cloud.faceplusplus.service
{
    public class FacePlusPlus_FaceImpl : IFacePlusPlus_Face_API
    {
        private static volatile bool s_IsRunning = false; // Size is 1 byte



        #region IFacePlusPlus_Face_API Members
        public string detect(
            string image_file,
            string image_base64,
            string image_url,
            int return_landmark,
            string return_attributes,
            int calculate_all,
            string face_rectangle
            )
        {
            Console.WriteLine("IFacePlusPlus_Face_API.detect(): called.");
            // Must run before any DDSHelper getter below, because each getter reads the
            // configuration object that initialize loads.
            initialize();

            // When the static flag shows another detect in progress, an error string is returned
            // at once instead of waiting.
            if (s_IsRunning) return "ERROR: execution is invoking, request is denied.";

            try
            {
                // The flag stays set through the one-second pause and the HTTP call, so a detect
                // arriving in that span gets the error above; the finally block clears it on every
                // exit, including exceptions.
                s_IsRunning = true;
                Thread.Sleep(1000); // one second

                RestModel rest = new RestModel()
                {
                    ContentType = "multipart/form-data; charset=UTF-8",
                    enc = Encoding.UTF8,
                    url = DDSHelper.CloudFacePlusPlusServerAddress,
                    method = Method.POST,
                    Fields = new Dictionary<string, string>()
                };
                rest.Fields.Add("api_key", DDSHelper.CloudFacePlusPlusLoginAccount);
                rest.Fields.Add("api_secret", DDSHelper.CloudFacePlusPlusLoginPassword);
                rest.Fields.Add("image_url", image_url);
                // image_base64 and face_rectangle are added to the form only when they are
                // non-null, unlike image_url.
                if (image_base64 != null) rest.Fields.Add("image_base64", image_base64);
                if (face_rectangle != null) rest.Fields.Add("face_rectangle", face_rectangle);

                string sReplyMessage = WsUtil.CallRest(rest);
                // The reply is compared with the marker #SYNC_ERROR#; on a match the endpoint is
                // written to the console and an error string is returned.
                if (sReplyMessage == "#SYNC_ERROR#")
                {
                    Console.WriteLine("IFacePlusPlus_Face_API.detect(): HTTP request is failed: URL = {0} (Quit!)", DDSHelper.CloudFacePlusPlusServerAddress);
                    return "ERROR: target URL execution is failed !";
                }
                DetectResult reply = JsonHelper.getInstance().Deserialize<DetectResult>(sReplyMessage);
                // A reply whose faces list is missing gives the same error text as a failed
                // request.
                if (reply.faces == null) return "ERROR: target URL execution is failed !";
                int iFaces = reply.faces.Count;
                Console.WriteLine("有 {0} 隻猴子", iFaces);
                // Only the number of faces is returned: a reply listing three faces gives "3", and
                // an empty list gives "0".
                return reply.faces.Count.ToString();
            }
            finally
            {
                s_IsRunning = false;
            }
        }
        #endregion

        public string search(string sSearchWords)
        {
            // Builds an anonymous object whose urls property holds three fixed image links; its
            // serialized JSON is returned whatever sSearchWords contains.
            object result = new
            {
                urls = new[] {
                      "https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1505730989513&di=092e4cc0dbd94b0db9050e2dd6ca8510&imgtype=0&src=http%3A%2F%2Fimage14-c.poco.cn%2Fmypoco%2Fmyphoto%2F20130408%2F02%2F173744145201304080233592369579213333_020_640.jpg%3F1026x1024_120",
                      "https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1505730990989&di=c08a3a87b5a8b076884f3a2ef7ad1199&imgtype=0&src=http%3A%2F%2Fdimg02.c-ctrip.com%2Fimages%2Ffd%2Ftg%2Fg1%2FM01%2FAA%2F10%2FCghzfVTnarGAGWvcAAEBoQVY9eI564_C_640_640.jpg",
                      "https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1505730991542&di=a8971b0822de73aedf7174e04915560f&imgtype=0&src=http%3A%2F%2Fimg.3835.com%2Fuploads%2F2016%2F04%2F2016-04-08_01-33-49.jpg"
                               }
            };

            return JsonHelper.getInstance().Serialize(result);
        }

        public string login(
           string sAccount,
           string sPassword
            )
        {
            return "1:admin";
        }

        #region private function
        private void initialize()
        {
            // The configuration is fetched from the Spring context registry only while the static
            // field is null. If the as cast yields null, the field stays null and the lookup runs
            // again on the next call.
            if (DDSHelper.IDCIConfiguration == null)
            {
                IApplicationContext ctx = ContextRegistry.GetContext();
                DDSHelper.IDCIConfiguration = ctx.GetObject("IDCIConfiguration") as vs.com.dalbero.easbg.easbu.dci.ped.itf.IDCIConfiguration;
            }
        }
        #endregion
    }
}
