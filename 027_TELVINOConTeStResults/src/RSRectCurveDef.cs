/*
 * Defines a curve that reduces values over a rectangular region to a minimum, maximum or average.
 * The constructor stores a GRect built from the given rectangle. The name pairs a localized prefix
 * for the chosen reduction with the rectangle's text form. Clone rebuilds the definition from the
 * stored rectangle and the same reduction.
 */
using System;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("83EAD24E-DFA1-4843-BA4E-2AD7DE185C77", Scope.NormalStruct)]
    public class RSRectCurveDef : RSAbsMinMaxAveCurveDef
    {
        #region Fields

        private GRect theRect;

        #endregion

        #region Constructors

        public GRect Rect
        {
            get { return theRect; }
            set { theRect = value; }
        }

        /// <summary>
        /// Used for serialization.
        /// </summary>
        protected RSRectCurveDef(CanonicalTargetAttribute ct)
            :base(ct)
        {           
        }

        public RSRectCurveDef(GAbsRect rect, RSMinMaxAveEnum mma)
            :base(mma)
        {          
            // The argument may be any GAbsRect; it is turned into a GRect here, which is the type
            // Rect exposes.
            theRect = new GRect(rect);
        }

        #endregion

        #region Properties

        public override string Name
        {
            get 
            {
                string header = "";
                // If ValueType is outside the three cases, the header stays empty and the name is
                // just the rectangle text.
                switch(ValueType)
                {
                    case RSMinMaxAveEnum.Min: header = Xlator.XI("5f3af255-1c74-4d4c-b62e-9fd758bc2da5", "Min för rektangel "); break;
                    case RSMinMaxAveEnum.Max: header = Xlator.XI("f25c69d3-6379-41fc-a42f-325f25b22577", "Max för rektangel "); break;
                    case RSMinMaxAveEnum.Ave: header = Xlator.XI("2a0811a7-308e-42d2-b89f-439d822cae96", "Medel för rektangel "); break;
                }

                return header + theRect.ToString();
                
            }
        }
        #endregion

        #region IsValidFor

        public override bool IsValid(RSResults res, RSResultValueTypeEnum restype, RSSourceCompTypeEnum sctype)
        {
            // A rectangle curve is accepted for every results set, value type and source type
            // without consulting the results.
            return true;
        }

        #endregion

        #region Clone

        public override RSAbsCurveDef Clone()
        {
            return new RSRectCurveDef(theRect, ValueType);
        }

        #endregion
    }
}
