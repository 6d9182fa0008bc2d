/*
 * Describes the page to print on: a standard RPPage or a custom width and height, chosen by
 * UseCustom, plus four margins in centimetres. The properties read and write the fields with no
 * checks. The public constructor starts from RPPage.Default.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("A13BEC20-3395-465B-B52E-4B27C05AD078", Scope.Session)]
    public class RPTargetPageDescr
    {
        private RPPage thePage;
        private bool useCustom;
        private double customWidthCM;
        private double customHeightCM;
        private double margLeftCM;
        private double margTopCM;
        private double margRightCM;
        private double margBottomCM;

        public RPPage Page { get { return thePage; } set { thePage = value; } }
        public bool UseCustom { get { return useCustom; } set { useCustom = value; } }
        public double CustomWidthCM { get { return customWidthCM; } set { customWidthCM = value; } }
        public double CustomHeightCM { get { return customHeightCM; } set { customHeightCM = value; } }
        public double MargLeftCM { get { return margLeftCM; } set { margLeftCM = value; } }
        public double MargTopCM { get { return margTopCM; } set { margTopCM = value; } }
        public double MargRightCM { get { return margRightCM; } set { margRightCM = value; } }
        public double MargBottomCM { get { return margBottomCM; } set { margBottomCM = value; } }

        /// <summary>
        /// Leaves thePage null and every number 0.
        /// </summary>
        protected RPTargetPageDescr(CanonicalTargetAttribute ct) { }

        public RPTargetPageDescr()
        {
            thePage = RPPage.Default;
            margLeftCM = margRightCM = margTopCM = margBottomCM = 1.5;
            useCustom = false;
            // Seeds the custom size from the default page, so turning UseCustom on starts at 21.0
            // × 29.7.
            customHeightCM = thePage.HeightCM;
            customWidthCM = thePage.WidthCM;
        }
    }
}
