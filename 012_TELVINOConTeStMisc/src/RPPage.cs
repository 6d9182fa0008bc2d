/*
 * Describes one of a fixed set of paper sizes by type and by width and height in centimetres. The
 * constructors are protected, so the instances are created in the static constructor, which fills
 * ListTypes and sets Default to the A4 entry. Equality and hashing use only the page type, so a
 * page restored with just its type matches the list entry. ToString returns a translated name
 * through Xlator.XI.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("A9A5AF54-978B-45BD-8CAD-6A51E6EC3B7C", Scope.Session)]
    public class RPPage
    {
        private RPPageEnum pageType;
        private double widthCM;
        private double heightCM;

        public RPPageEnum PageType { get { return pageType; } }
        public double WidthCM { get { return widthCM; } }
        public double HeightCM { get { return heightCM; } }

        protected RPPage(CanonicalTargetAttribute ct) { }
        /// <summary>
        /// The first size is the width and the second the height. The R variants swap them, e.g. A4
        /// is 21.0 × 29.7 and A4R is 29.7 × 21.0.
        /// </summary>
        protected RPPage(RPPageEnum pt, double wcm, double hcm)
        {
            pageType = pt;
            widthCM = wcm;
            heightCM = hcm;
        }

        public override String ToString()
        {
            // Enum values without a case give an empty string.
            switch (pageType)
            {
                // Each call passes a lookup key and a fallback text to Xlator.XI.
                case RPPageEnum.A3: return Xlator.XI("06daf2df-57cf-4958-970d-bf73342e3b0c", "A3");
                case RPPageEnum.A3R: return Xlator.XI("b0bb4b52-b32f-4570-bb38-b9f9ce95a87f", "A3 Liggande");
                case RPPageEnum.A4: return Xlator.XI("02ccac71-162b-4d23-b50f-d0dce63fd6c0", "A4");
                case RPPageEnum.A4R: return Xlator.XI("d50c5065-146c-4cab-8caf-2387f7209009", "A4 Liggande");
                case RPPageEnum.A5: return Xlator.XI("31d6a7d5-f776-4e8d-8f9f-680df06ca03a", "A5");
                case RPPageEnum.A5R: return Xlator.XI("73e9a4af-69bd-4ebf-afba-7a10bc36bfed", "A5 Liggande");
                case RPPageEnum.Legal: return Xlator.XI("60a376d7-4ae8-4dfd-8816-6653f4d77796", "Legal");
                case RPPageEnum.Letter: return Xlator.XI("cbd83570-8773-4154-88b8-ab6ac17aa123", "Letter");
                case RPPageEnum.LetterR: return Xlator.XI("6b281761-1317-40a2-8502-2b8043bc7f2d", "Letter liggande");
                case RPPageEnum.Tabloid: return Xlator.XI("0a7bff01-7c34-4f0a-ade6-67cc13f9a897", "Tabloid");
                default: return "";
            }
        }

        /// <summary>
        /// Sizes are ignored. A page from the protected attribute constructor has width and height
        /// 0 and still equals the list entry of the same type. GetHashCode matches by hashing only
        /// pageType.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is RPPage)
                return this.pageType.Equals(((RPPage)obj).pageType);

            return false;
        }

        public override int GetHashCode()
        {
            return pageType.GetHashCode();
        }

        //+=============================================
        //| Static list. This list is not serialized, only
        //| the enum is. The PageType is simply assigned
        //| to an object in the list before serialization.
        //+=============================================

        [CanonicalExclude]
        public static List<RPPage> ListTypes { get; private set; }
        [CanonicalExclude]
        public static RPPage Default { get; private set; }

        static RPPage()
        {
            ListTypes = new List<RPPage>();

            ListTypes.Add(new RPPage(RPPageEnum.A3, 29.7 , 42.0));
            ListTypes.Add(new RPPage(RPPageEnum.A3R, 42.0 , 29.7));
            // Default is created first and then added, so it is the same object as ListTypes[2],
            // the third entry.
            Default = new RPPage(RPPageEnum.A4 , 21.0 , 29.7);
            ListTypes.Add(Default);
            ListTypes.Add(new RPPage(RPPageEnum.A4R, 29.7 , 21.0));
            ListTypes.Add(new RPPage(RPPageEnum.A5 , 14.8 , 21.0));
            ListTypes.Add(new RPPage(RPPageEnum.A5R, 21.0 , 14.8));
            ListTypes.Add(new RPPage(RPPageEnum.Legal, 21.6 , 35.6));
            ListTypes.Add(new RPPage(RPPageEnum.Letter, 21.6 , 27.9));
            ListTypes.Add(new RPPage(RPPageEnum.LetterR, 27.9 , 21.6));
            ListTypes.Add(new RPPage(RPPageEnum.Tabloid, 27.9 , 43.2));
        }
    }
}
