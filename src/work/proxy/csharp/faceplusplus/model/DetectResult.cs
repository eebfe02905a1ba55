/*
 * Data classes that the JSON reply of the detection call is deserialized into. A DetectResult
 * holds the reply's ids, time_used and a list of faces, and each face has a token and a rectangle
 * given by top, left, width and height.
 */
using System.Collections.Generic;

namespace vs.com.galretro.cloud.faceplusplus.model
{
    public class FaceRectangle
    {
        public int width { get; set; }
        public int top { get; set; }
        public int left { get; set; }
        public int height { get; set; }
    }

    public class Face
    {
        public FaceRectangle face_rectangle { get; set; }
        public string face_token { get; set; }
    }

    public class DetectResult
    {
        public string image_id { get; set; }
        public string request_id { get; set; }
        public int time_used { get; set; }

        public List<Face> faces { get; set; }
    }
}
