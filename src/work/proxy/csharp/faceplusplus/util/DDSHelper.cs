/*
 * Holds the static configuration and log objects shared across the service and offers typed
 * getters over the configuration's global parameter map. IDCIConfiguration must be assigned, as
 * FacePlusPlus_FaceImpl.initialize does, before any getter is read, and IDCILog before Log is
 * called.
 */
using Spring.Context;
using Spring.Context.Support;

using System.Collections.Generic;
using System.IO.Compression;

using vs.com.dalbero.easbg.easbu.dci.ped.itf;
using vs.com.dalbero.gdsbg.easbu.dci.ped.helper;
using vs.com.dalbero.pdss.mvc.util;

namespace vs.com.galretro.cloud.faceplusplus.util
{
    internal class DDSHelper
    {
        /// <summary>
        ///  DCI Shared Component
        /// </summary>
        public static vs.com.dalbero.easbg.easbu.dci.ped.itf.IDCIConfiguration IDCIConfiguration = null;
        public static IDCILog IDCILog = null;

        // Config - getter
        public static string CloudFacePlusPlusLoginAccount { get { return ((Dictionary<string, object>)IDCIConfiguration.GlobalParamMap)["dds.cloud.faceplusplus.key"].ToString(); } }
        /// <summary>
        /// Each getter reads the map on every access and casts GlobalParamMap to
        /// Dictionary&lt;string, object&gt;. A missing key throws KeyNotFoundException, and a null
        /// value throws when ToString is called.
        /// </summary>
        public static string CloudFacePlusPlusLoginPassword { get { return ((Dictionary<string, object>)IDCIConfiguration.GlobalParamMap)["dds.cloud.faceplusplus.password"].ToString(); } }
        public static string CloudFacePlusPlusServerCertificateFilepath { get { return ((Dictionary<string, object>)IDCIConfiguration.GlobalParamMap)["dds.cloud.faceplusplus.server_certificate_filepath"].ToString(); } }
        public static string CloudFacePlusPlusServerAddress { get { return ((Dictionary<string, object>)IDCIConfiguration.GlobalParamMap)["dds.cloud.faceplusplus.server_endpoint"].ToString(); } }
        /// <summary>
        /// IsDebug is true only when the value's text is exactly "1"; values such as "true" or
        /// "yes" give false.
        /// </summary>
        public static bool IsDebug { get { return ((Dictionary<string, object>)IDCIConfiguration.GlobalParamMap)["IsDebug"].ToString() == "1"; } }


        public static void Log(DCILogLevel LogLevel, string sMsg, object oValue = null)
        {
            // The level enum is passed to write as its integer value, together with the message
            // and the optional value.
            IDCILog.write((int)LogLevel, sMsg, oValue);
        }
    }
}
