/*
 * Holds the settings for writing a video file: a frame resolution, a start and a stop time and a
 * playing speed. The offered resolutions sit in a static list that the static constructor fills
 * once, and the public constructor takes its default resolution from that list. VideoResDef
 * instances compare by their "WxH" name, so a resolution built elsewhere with the same size
 * matches a list entry. The copy constructor copies each setting.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("D51F480D-5486-43EE-8093-3E337BEA1024", Scope.Session)]
    public class AviFileSizeAndTime
    {
        /// <summary>
        /// Immutable after construction, because every property has a private setter, so instances
        /// can be shared between settings objects.
        /// </summary>
        public class VideoResDef
        {
            //+=============================================
            //| This class is used for the avi settings
            //| dialog. It does not need to be stored.
            //+=============================================

            public string Name { get; private set; }
            public int Width { get; private set; }
            public int Height { get; private set; }

            //+=============================================
            //| Constructor
            //+=============================================
            public VideoResDef(int w, int h)
            {
                // Width and height go into the name as plain integers, e.g. 1280 and 720 give
                // "1280x720".
                Name = string.Format("{0:D}x{1:D}", w, h);
                Width = w;
                Height = h;
            }

            //+=============================================
            //| Public overrides
            //+=============================================
            public override int GetHashCode()
            {
                return Name.GetHashCode();
            }

            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Compares only Name, which is built from width and height, so new VideoResDef(800,
            /// 600) equals the list entry of that size. This matches GetHashCode, which also hashes
            /// Name.
            /// </summary>
            public override bool Equals(Object obj)
            {
                if (obj is VideoResDef)
                {
                    VideoResDef x = (VideoResDef)obj;
                    return Name.Equals(x.Name);
                }
                else
                    return false;
            }
        }

        //+=============================================
        //| This list is static because it will not be 
        //| written, just like the list of available 
        //| animation speeds.
        //+=============================================
        public static List<VideoResDef> VideoResList { get; private set; }
        /// <summary>
        /// Runs once, before the first use of the type, so VideoResList is filled before any
        /// constructor reads VideoResList[0].
        /// </summary>
        static AviFileSizeAndTime()
        {
            VideoResList = new List<VideoResDef>();

            // These six sizes have a 4:3 ratio, e.g. 640/480.
            VideoResList.Add(new VideoResDef(640, 480));
            VideoResList.Add(new VideoResDef(800, 600));
            VideoResList.Add(new VideoResDef(1024, 768));
            VideoResList.Add(new VideoResDef(1280, 960));
            VideoResList.Add(new VideoResDef(1400, 1050));
            VideoResList.Add(new VideoResDef(1600, 1200));

            // These four sizes have a 16:9 ratio, e.g. 1024/576.
            VideoResList.Add(new VideoResDef(1024, 576));
            VideoResList.Add(new VideoResDef(1280, 720));
            VideoResList.Add(new VideoResDef(1600, 900));
            VideoResList.Add(new VideoResDef(1920, 1080));

        }

        public VideoResDef VideoRes { get; set; }

        public double StartTime { get; set; }
        public double StopTime { get; set; }
        public AnimationSpeed PlayingSpeed { get; set; }

        //+=============================================
        //| Constructors
        //+=============================================

        protected AviFileSizeAndTime(CanonicalTargetAttribute cta) { }
        public AviFileSizeAndTime()
        {
            VideoRes = VideoResList[0];
            StartTime = 0.0;
            // 28 × 24 gives StopTime 672.0.
            StopTime = 28.0 * 24.0; // Four weeks
            // Takes the second entry, so AnimationSpeed.SelectionList must hold at least two
            // entries or this throws.
            PlayingSpeed = AnimationSpeed.SelectionList[1];
        }

        /// <summary>
        /// VideoRes is copied by reference, so both objects share one immutable VideoResDef.
        /// </summary>
        public AviFileSizeAndTime(AviFileSizeAndTime x)
        {
            VideoRes = x.VideoRes;
            StartTime = x.StartTime;
            StopTime = x.StopTime;
            PlayingSpeed = x.PlayingSpeed;
        }
    }
}
