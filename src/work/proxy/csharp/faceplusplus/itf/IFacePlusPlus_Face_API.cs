/*
 * Declares the WCF service contract for a face service proxy, under the given contract namespace
 * and name. The detect operation takes image and detection options, search takes a search string,
 * and login takes an account and password; each operation returns its result as a plain string.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace vs.com.galretro.cloud.faceplusplus.itf
{
    [ServiceContract(Namespace = "http://www.galretro.com/cloud/faceplusplus/face", Name = "IFacePlusPlus_Face_API")]
    public interface IFacePlusPlus_Face_API
    {
        /// <summary>
        /// 6.1.	Face - Face Detection
        /// </summary>
        [OperationContract]
        string detect(
            string image_file,
            string image_base64,
            string image_url,
            int return_landmark,
            string return_attributes,
            int calculate_all,
            string face_rectangle);

        /// <summary>
        /// 6.2.	Faceset - Face Search
        /// </summary>
        [OperationContract]
        string search(string sSearchWords);

        [OperationContract]
        string login(
            string sAccount,
            string sPassword);
    }
}
