/*
 * Hosts the FacePlusPlus_FaceImpl WCF service in a console process and prints its first endpoint's
 * address, running until Enter is pressed.
 */
using System;
using System.ServiceModel;
using vs.com.galretro.cloud.faceplusplus.service;

namespace vs.com.galretro.cloud.faceplusplus
{
    public class Program
    {
        public static void Main()
        {
            using (ServiceHost host = new ServiceHost(typeof(FacePlusPlus_FaceImpl)))
            {
                host.Open();
                Console.WriteLine("FacePlusPlus_Face listens on {0}; Enter stops it.", host.Description.Endpoints[0].Address);
                // ReadLine blocks here, and once it returns, leaving the using block closes the
                // host.
                Console.ReadLine();
            }
        }
    }
}
