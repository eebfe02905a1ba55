using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using vs.com.galretro.cloud.faceplusplus.itf;
using vs.com.galretro.cloud.faceplusplus.service;
using Xunit;

namespace vs.com.galretro.cloud.faceplusplus.tests
{
    public class FacePlusPlusFaceTests : IDisposable
    {
        private readonly HttpListener cloud = FacePlusPlusServer.Start("8732", "faceplusplus-key", "faceplusplus-secret");
        private readonly ServiceHost host = new ServiceHost(typeof(FacePlusPlus_FaceImpl));
        private readonly string image = Path.GetTempFileName();
        private readonly IFacePlusPlus_Face_API client;

        public FacePlusPlusFaceTests()
        {
            host.Open();
            client = new ChannelFactory<IFacePlusPlus_Face_API>(new BasicHttpBinding(), host.Description.Endpoints[0].Address).CreateChannel();
        }

        public void Dispose()
        {
            host.Close();
            cloud.Close();
            File.Delete(image);
        }

        private string detect(string faces)
        {
            File.WriteAllText(image, faces);
            return client.detect(null, null, new Uri(image).AbsoluteUri, 0, null, 0, null);
        }

        [Fact]
        public void detect_answers_the_number_of_faces()
        {
            Assert.Equal("2", detect("10 20 30 40\n50 60 70 80\n"));
            Assert.Equal("1", client.detect(null, Convert.ToBase64String(Encoding.UTF8.GetBytes("10 20 30 40\n")), null, 0, null, 0, null));
        }

        [Fact]
        public void detect_fails_when_the_cloud_refuses_or_cannot_be_reached()
        {
            Assert.Equal("ERROR: target URL execution is failed !", client.detect(null, null, null, 0, null, 0, null));
            cloud.Close();
            Assert.Equal("ERROR: target URL execution is failed !", detect("10 20 30 40\n"));
        }

        [Fact]
        public async Task detect_denies_a_second_call_while_one_runs()
        {
            // Mono's ServiceHost takes one call at a time, so the two calls go to the service class directly.
            File.WriteAllText(image, "10 20 30 40\n");
            Func<string> call = () => new FacePlusPlus_FaceImpl().detect(null, null, new Uri(image).AbsoluteUri, 0, null, 0, null);
            Task<string> first = Task.Run(call);
            // The pause gives the first call time to start, so the second one arrives while the
            // first still runs and must be denied.
            Thread.Sleep(500);
            Assert.Equal("ERROR: execution is invoking, request is denied.", call());
            Assert.Equal("1", await first);
        }

        [Fact]
        public void search_answers_three_urls_as_json()
        {
            var reply = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(client.search("monkey"));
            Assert.Equal(3, ((object[])reply["urls"]).Length);
        }

        [Fact]
        public void login_answers_the_admin()
        {
            Assert.Equal("1:admin", client.login("admin", "password"));
        }
    }
}
