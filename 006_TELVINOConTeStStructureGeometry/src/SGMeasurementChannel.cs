/*
 * A named measurement channel with a type and, for Structure channels only, a 2D position that can
 * be driven by two named size variables. HasPosition is true only for Structure, so
 * UpdatePosition, CheckMyBlock, IsValid, CheckValidity and the position row of the report skip the
 * other types. The containing block is cached by CheckMyBlock, so IsValid and CheckValidity
 * reflect the position as of the last CheckMyBlock call. CheckValidity and the report skip
 * channels not marked IsUsed.
 */
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.FloatGeometry2D;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("C73C69A0-56E7-434A-A3F9-C4B2949A6BA2", Scope.All)]
    public class SGMeasurementChannel
    {
        /// <summary>
        /// A measurement channel might not be connected to geometry. 
        /// It might be a channel intended for ambient temperatures, and maybe even in another class than the geometry.
        /// </summary>
        [CanonicalTarget("4ED6CB59-0D4F-43C7-86B7-410E486A76A0", Scope.All)]
        public enum TypeEnum { Structure, Air, Other, OnlyMeasurement };


        /// <summary>
        /// These name size-manager entries for X and Y. When either is null, UpdatePosition leaves
        /// the position unchanged.
        /// </summary>
        private string xPosName;
        private string yPosName;

        private NGName theName;

        private GPoint thePosition;

        /// <summary>
        /// Written only by CheckMyBlock. It is null when no block contains the position, and always
        /// null for non-Structure channels after that call.
        /// </summary>
        private SGBlock myBlock;

        private bool isUsed;
        private TypeEnum channelType;

        public string XPosName
        {
            get
            {
                return xPosName;
            }
            set {xPosName = value; }
        }

        public string YPosName
        {
            get
            {
                return yPosName;
            }
            set
            {
                yPosName = value;
            }
        }

        public NGName Name
        {
            get
            {
                return theName;
            }
        }

        public GPoint Position
        {
            get
            {
                return thePosition;
            }
            set
            {
                thePosition = value;
            }
        }

        public bool HasPosition
        {
            get
            {
                return channelType == TypeEnum.Structure;
            }
        }

        public SGBlock MyBlock
        {
            get
            {
                return myBlock;
            }
        }

        public bool IsUsed
        {
            get {
                return isUsed;
            }
            set
            {
                isUsed = value; 
            }
        }

        public TypeEnum ChannelType
        {
            get
            {
                return channelType;
            }
        }

        protected SGMeasurementChannel(CanonicalTargetAttribute cta)
        {}


        /// <summary>
        /// Non-Structure types get a (0,0) position that is never updated or checked. A Structure
        /// channel created here has no variable names, so its position changes only through the
        /// Position setter.
        /// </summary>
        public SGMeasurementChannel(TypeEnum tp, string numberedname)
        {
            theName = new NGName(numberedname);
            thePosition = new GPoint(0, 0);
            isUsed = false;
            channelType = tp;
        }


        /// <summary>
        /// Always creates a Structure channel at the given point, with no size variable names.
        /// </summary>
        public SGMeasurementChannel(GAbsPoint p, string numberedname)
        {
            theName = new NGName(numberedname);
            thePosition = new GPoint(p);
            isUsed = false;
            channelType = TypeEnum.Structure;
        }

        public SGMeasurementChannel(string xn, string yn, SGSizeManager sm, string numberedname)
        {
            theName = new NGName(numberedname);
            channelType = TypeEnum.Structure;
            xPosName = xn;
            yPosName = yn;
            // thePosition must exist before UpdatePosition runs, because UpdatePosition writes X
            // and Y into this object rather than replacing it.
            thePosition = new GPoint(0, 0);
            UpdatePosition(sm);
            isUsed = false; 
        }

        public void UpdatePosition(SGSizeManager sm)
        {
            if(sm == null)
            {
                return;
            }
            if(!HasPosition || XPosName == null || YPosName == null)
            {
                return;
            }
            // Writing into the existing point object means any caller already holding the GPoint
            // returned by Position sees the new coordinates.
            thePosition.X = sm[XPosName];
            thePosition.Y = sm[YPosName];
        }

        public void CheckMyBlock(SGGeometry geo)
        {
            if(!HasPosition)
            {
                myBlock = null;
                return;
            }
            // Takes the first block, in list order, whose Inside test accepts the position. If no
            // block accepts it, the result is null.
            myBlock = geo.Blocks.Find(x => x.Inside(Position));
        }

        public bool IsValid
        {
            get
            {
                if (!HasPosition)
                {
                    return true;
                }
                return myBlock != null;
            }
        }

        public bool CheckValidity(List<string> errors)
        {
            if (!HasPosition)
            {
                return true;
            }
            // Unused Structure channels always pass, even when no block contains them.
            if(!IsUsed)
            {
                return true;
            }
            if (myBlock == null)
            {
                errors.Add(string.Format(MiscNoSer.Xlator.XI("b50d5357-e032-4370-af07-ef278a564cb4", "Mätkanal {0} ligger utanför konstruktionen."), Name.Name, Position.ToString()));
                return false;
            }
            return true;
        }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // Unused channels contribute no report rows at all.
            if (!IsUsed)
            {
                return; 
            }
            if (HasPosition)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("a20e56b7-b97d-4ae0-9b17-5465db00fed7", "Position : {0}"), Position.ToString()), curtab));
            }
            // TypeEnum.OnlyMeasurement has no case, so ctp stays empty and no type row is written
            // for it.
            string ctp = "";
            switch(channelType)
            {
                case SGMeasurementChannel.TypeEnum.Structure:
                    ctp = Xlator.XI("259b6937-8a9a-410b-9139-d8794822db42", "Konstruktionstemperatur");
                    break;
                case SGMeasurementChannel.TypeEnum.Air:
                    ctp = Xlator.XI("16ddebb8-e5d4-4698-97cf-e1383ed27401", "Lufttemperatur");
                    break;
                case SGMeasurementChannel.TypeEnum.Other:
                    ctp = Xlator.XI("560893b6-97b2-45f7-a89b-0445295df3ba", "Annan temperatur");
                    break;
            }
            if(!string.IsNullOrWhiteSpace(ctp))
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("d1e5606d-41bf-4ff6-9acb-40b2f16cce79", "Typ : {0}"), ctp
), curtab));
            }
        }

        public override string ToString()
        {
            return Name.Name;
        }
    }

}
