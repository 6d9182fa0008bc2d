/*
 * Holds the settings for an inner load factor in the stress description: a load kind, up to three
 * factors with positions, a length/height direction, width and height handling, a reduction part,
 * an optional switch to a constant after a set time, and a limit kind. The public constructor and
 * the SetTo... presets overwrite the fields with fixed defaults that differ mainly in load kind,
 * direction, auto width/height and limit kind. SetTo, the copy constructor and GetClone make a
 * deep copy by building new points, LH part, reduction and time objects. GetRepDescr turns the
 * current settings into indented report rows whose content depends on the load kind.
 */
using System.Collections.Generic;

using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [Serialization.CanonicalTarget("8FA915A1-3300-4099-8881-E9D13DDC4B1D", Serialization.Scope.AP4)]
    public class CDInnerLoad
    {
        #region Members and properties
        /* Members*/

        /// <summary>
        /// The <see cref="InnerLoadType"/>
        /// </summary>
        public InnerLoadTypeEnum InnerLoadType;

        /// <summary>
        /// The LHBased part.
        /// </summary>
        public CDInnerLoadLHBased LHBased;

        /// <summary>
        /// <see cref="LHBasedTypeEnum"/>
        /// </summary>
        public LHBasedTypeEnum LHBasedType;

        /// <summary>
        /// True if to switch from LHBased to constant
        /// </summary>
        public bool SwitchFromLHToConst;

        /// <summary>
        /// The time for a switch
        /// </summary>
        public RRTimeGO SwitchTime;

        /// <summary>
        /// True if to use breadth adjusted reduction
        /// </summary>
        public bool UseLoadReduction;

        /// <summary>
        /// The reductoin part of the inner load factor calculation.
        /// </summary>
        public CDInnerLoadReduction Reduction;

        /// <summary>
        /// Each Auto flag is paired with a manual value. The vertical and constant presets turn
        /// both flags on, and the two horizontal presets turn them off. Every preset that sets them
        /// uses manual defaults of 1.0 for width and 2.0 for height.
        /// </summary>
        public bool AutoWidth;
        public double ManualWidth;

        public bool AutoHeight;
        public double ManualHeight;

        /* Properties */

        /// <summary>
        /// Finite element position for factor 1
        /// </summary>
        public GPoint P1;

        /// <summary>
        /// Factor1 used for positions P1
        /// </summary>
        public double Factor1;

        /// <summary>
        /// Finite element position for factor 2
        /// </summary>
        public GPoint P2;

        /// <summary>
        /// Factor2 used for positions P2 .. P3
        /// </summary>
        public double Factor2;

        /// <summary>
        /// Finite element position for factor 3
        /// </summary>
        public GPoint P3;

        /// <summary>
        /// Factor3 used for positions P3 and greater
        /// </summary>
        public double Factor3;

        /// <summary>
        /// Length of casting block (used for LH-based calculations)
        /// </summary>
        public double Length; // Only relevant if Cast

        /// <summary>
        /// <see cref="InnerLoadLimitTypeEnum"/>
        /// </summary>
        public InnerLoadLimitTypeEnum LimitType;
        #endregion

        #region Constructors

        // Used for serialization
        protected CDInnerLoad(Serialization.CanonicalTargetAttribute ct)
        {
            // The serialization constructor sets only these fields. Any field the deserializer
            // does not fill keeps these values, while the remaining fields stay at CLR defaults:
            // null references, zero factors, false flags and the first enum member.
            this.LimitType = InnerLoadLimitTypeEnum.ConstOne;

            // This is the same switch time that the public constructor and every preset set.
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LHBasedType = LHBasedTypeEnum.Vertical;

            this.AutoWidth = true;
            this.ManualWidth = 1.0;

            this.AutoHeight = true;
            this.ManualHeight = 2.0;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CDInnerLoad()
        {
            // Starts as a constant load with all three factors at 1.0. UseLoadReduction is true
            // here, but every SetTo... preset sets it to false, so a new instance and one reset
            // with SetToConstOne differ in this flag.
            this.InnerLoadType = InnerLoadTypeEnum.Constant;
            this.Factor1 = this.Factor2 = this.Factor3 = 1.0;
            // The default positions are (0,0), (1,0) and (0,1). In the Linear and BiLinear cases
            // GetRepDescr prints them through GPoint's string form.
            this.P1 = new GPoint(0.0, 0.0);
            this.P2 = new GPoint(1.0, 0.0);
            this.P3 = new GPoint(0.0, 1.0);
            this.Length = 5;
            this.UseLoadReduction = true;

            this.AutoWidth = true;
            this.ManualWidth = 1.0;

            this.AutoHeight = true;
            this.ManualHeight = 2.0;

            // Fresh LH and reduction parts are created so that instances never share them.
            this.LHBased = new CDInnerLoadLHBased();

            this.LHBasedType = LHBasedTypeEnum.Vertical;

            this.Reduction = new CDInnerLoadReduction();
            this.SwitchFromLHToConst = false;
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LimitType = InnerLoadLimitTypeEnum.ConstOne;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="s">The instance to copy from</param>
        public CDInnerLoad(CDInnerLoad s)
        {
            // All copying goes through SetTo, so the copy constructor and SetTo always produce the
            // same deep copy.
            this.SetTo(s);
        }
        #endregion

        #region Methods

        /* Public methods */

        public void SetToConstOne()
        {
            // Unlike the other presets, this one leaves AutoWidth, ManualWidth, AutoHeight and
            // ManualHeight untouched, so they keep whatever values they had before.
            this.InnerLoadType = InnerLoadTypeEnum.Constant;
            this.Factor1 = this.Factor2 = this.Factor3 = 1.0;
            this.P1 = new GPoint(0.0, 0.0);
            this.P2 = new GPoint(1.0, 0.0);
            this.P3 = new GPoint(0.0, 1.0);
            this.Length = 5;
            this.UseLoadReduction = false;

            this.LHBased = new CDInnerLoadLHBased();

            this.LHBasedType = LHBasedTypeEnum.Vertical;

            this.Reduction = new CDInnerLoadReduction();
            this.SwitchFromLHToConst = false;
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LimitType = InnerLoadLimitTypeEnum.ConstOne;
        }
        public void SetToLHVertOrConstNonZero()
        {
            // Sets the length/height-based load in the vertical direction with automatic width and
            // height, and sets the limit kind to LHOrConstNonZero.
            this.InnerLoadType = InnerLoadTypeEnum.LHBased;
            this.Factor1 = this.Factor2 = this.Factor3 = 1.0;
            this.P1 = new GPoint(0.0, 0.0);
            this.P2 = new GPoint(1.0, 0.0);
            this.P3 = new GPoint(0.0, 1.0);
            this.Length = 5;
            this.UseLoadReduction = false;

            this.AutoWidth = true;
            this.ManualWidth = 1.0;

            this.AutoHeight = true;
            this.ManualHeight = 2.0;

            this.LHBased = new CDInnerLoadLHBased();

            this.LHBasedType = LHBasedTypeEnum.Vertical;

            this.Reduction = new CDInnerLoadReduction();
            this.SwitchFromLHToConst = false;
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LimitType = InnerLoadLimitTypeEnum.LHOrConstNonZero;
        }

        public void SetToLHHorzL2ROrConstNonZero()
        {
            this.InnerLoadType = InnerLoadTypeEnum.LHBased;
            this.Factor1 = this.Factor2 = this.Factor3 = 1.0;
            this.P1 = new GPoint(0.0, 0.0);
            this.P2 = new GPoint(1.0, 0.0);
            this.P3 = new GPoint(0.0, 1.0);
            this.Length = 5;
            this.UseLoadReduction = false;

            // The horizontal presets switch both Auto flags off, so width and height come from the
            // manual values 1.0 and 2.0.
            this.AutoWidth = false;
            this.ManualWidth = 1.0;
            this.AutoHeight = false;
            this.ManualHeight = 2.0;

            this.LHBased = new CDInnerLoadLHBased();

            // Left-to-right is the only setting that differs from SetToLHHortR2LOrConstNonZero.
            this.LHBasedType = LHBasedTypeEnum.HorizontalL2R;

            this.Reduction = new CDInnerLoadReduction();
            this.SwitchFromLHToConst = false;
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LimitType = InnerLoadLimitTypeEnum.LHOrConstNonZero;
        }

        public void SetToLHHortR2LOrConstNonZero()
        {
            this.InnerLoadType = InnerLoadTypeEnum.LHBased;
            this.Factor1 = this.Factor2 = this.Factor3 = 1.0;
            this.P1 = new GPoint(0.0, 0.0);
            this.P2 = new GPoint(1.0, 0.0);
            this.P3 = new GPoint(0.0, 1.0);
            this.Length = 5;
            this.UseLoadReduction = false;

            this.AutoWidth = false;
            this.ManualWidth = 1.0;

            this.AutoHeight = false;
            this.ManualHeight = 2.0;

            this.LHBased = new CDInnerLoadLHBased();

            // Right-to-left is the only setting that differs from SetToLHHorzL2ROrConstNonZero.
            this.LHBasedType = LHBasedTypeEnum.HorizontalR2L;

            this.Reduction = new CDInnerLoadReduction();
            this.SwitchFromLHToConst = false;
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LimitType = InnerLoadLimitTypeEnum.LHOrConstNonZero;
        }

        public void SetToConstNonZero()
        {
            // This is the same constant setup as SetToConstOne, except that it also resets width
            // and height to auto and uses the ConstNonZero limit kind.
            this.InnerLoadType = InnerLoadTypeEnum.Constant;
            this.Factor1 = this.Factor2 = this.Factor3 = 1.0;
            this.P1 = new GPoint(0.0, 0.0);
            this.P2 = new GPoint(1.0, 0.0);
            this.P3 = new GPoint(0.0, 1.0);
            this.Length = 5;
            this.UseLoadReduction = false;

            this.AutoWidth = true;
            this.ManualWidth = 1.0;

            this.AutoHeight = true;
            this.ManualHeight = 2.0;

            this.LHBased = new CDInnerLoadLHBased();

            this.LHBasedType = LHBasedTypeEnum.Vertical;

            this.Reduction = new CDInnerLoadReduction();
            this.SwitchFromLHToConst = false;
            this.SwitchTime = new RRTimeGO(0.0, 0.0, 7.0, 0.0);

            this.LimitType = InnerLoadLimitTypeEnum.ConstNonZero;
        }

        /// <summary>
        /// Value fields are copied directly. The points, LH part, reduction and switch time are
        /// rebuilt through their copy constructors, so later edits to either instance do not affect
        /// the other. A null s throws on the first field access.
        /// </summary>
        public void SetTo(CDInnerLoad s)
        {
            this.InnerLoadType = s.InnerLoadType;
            this.Factor1 = s.Factor1;
            this.Factor2 = s.Factor2;
            this.Factor3 = s.Factor3;
            this.P1 = new GPoint(s.P1);
            this.P2 = new GPoint(s.P2);
            this.P3 = new GPoint(s.P3);
            this.Length = s.Length;
            this.UseLoadReduction = s.UseLoadReduction;

            this.AutoWidth = s.AutoWidth;
            this.ManualWidth = s.ManualWidth;

            this.AutoHeight = s.AutoHeight;
            this.ManualHeight = s.ManualHeight;

            this.LHBased = new CDInnerLoadLHBased(s.LHBased);

            this.LHBasedType = s.LHBasedType;

            this.Reduction = new CDInnerLoadReduction(s.Reduction);

            this.SwitchFromLHToConst = s.SwitchFromLHToConst;
            this.SwitchTime = new RRTimeGO(s.SwitchTime);

            this.LimitType = s.LimitType;
        }

        /// <summary>
        /// Returns an independent deep copy built through the copy constructor and SetTo.
        /// </summary>
        public CDInnerLoad GetClone()
        {
            return new CDInnerLoad(this);
        }

        /// <summary>
        /// The heading row goes at curtab and the detail rows at curtab + 1. Constant prints only
        /// Factor1, Linear prints P1 and P2 with Factor1 and Factor2, and BiLinear prints all three
        /// positions with their factors. A value outside the four kinds adds no rows.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            switch (this.InnerLoadType)
            {
                case InnerLoadTypeEnum.Constant:
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Inre lastfaktor konstant : {0}"), VariableHandler.InnerLoadFactor.Format(this.Factor1)), curtab));
                    break;
                case InnerLoadTypeEnum.Linear:
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Inre lastfaktor linjär:"), curtab));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Position {0} : {1}"), this.P1, VariableHandler.InnerLoadFactor.Format(this.Factor1)), curtab + 1));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Position {0} : {1}"), this.P2, VariableHandler.InnerLoadFactor.Format(this.Factor2)), curtab + 1));
                    break;
                case InnerLoadTypeEnum.BiLinear:
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Inre lastfaktor bilinjär:"), curtab));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Position {0} : {1}"), this.P1, VariableHandler.InnerLoadFactor.Format(this.Factor1)), curtab + 1));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Position {0} : {1}"), this.P2, VariableHandler.InnerLoadFactor.Format(this.Factor2)), curtab + 1));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Position {0} : {1}"), this.P3, VariableHandler.InnerLoadFactor.Format(this.Factor3)), curtab + 1));
                    break;
                case InnerLoadTypeEnum.LHBased:
                    // The LH-based heading shows only Length; no factor is printed in this branch
                    // unless the switch to a constant is on.
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Inre lastfaktor baserad på längd/höjdförhållande för etapplängd {0}"), VariableHandler.StructureLength.FormatWithUnit(this.Length)), curtab));
                    // A direction outside the three listed values adds no direction row, but the
                    // reduction and switch rows still follow.
                    switch (this.LHBasedType)
                    {
                        case LHBasedTypeEnum.Vertical:
                            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Riktning: vertikal, från botten upp"), curtab + 1));
                            break;
                        case LHBasedTypeEnum.HorizontalL2R:
                            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Riktning: horisontell, från vänster till höger"), curtab + 1));
                            break;
                        case LHBasedTypeEnum.HorizontalR2L:
                            listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Riktning: horisontell, från höger till vänster"), curtab + 1));
                            break;
                    }

                    if (this.UseLoadReduction)
                    {
                        listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Använder breddbaserad reduktion"), curtab + 1));
                    }
                    else
                    {
                        listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.X("Använder inte breddbaserad reduktion"), curtab + 1));
                    }
                    // The switch row appears only in the LH-based case. The other load kinds never
                    // report SwitchFromLHToConst.
                    if (this.SwitchFromLHToConst)
                    {
                        string tpstr;

                        // Times above 24 hours are shown in days and anything up to 24 hours in
                        // hours. For example, 36 hours takes the days branch, while exactly 24.0
                        // hours is shown as 24.0 timmar.
                        if (this.SwitchTime.RelTotalHours > 24.0)
                        {
                            tpstr = string.Format(Xlator.X("{0:F1} dagar"), this.SwitchTime.RelTotalDays);
                        }
                        else
                        {
                            tpstr = string.Format(Xlator.X("{0:F1} timmar"), this.SwitchTime.RelTotalHours);
                        }
                        // The constant reached after the switch is reported as Factor1.
                        listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.X("Byter till konstant {0} efter {1}"), VariableHandler.InnerLoadFactor.Format(this.Factor1), tpstr), curtab + 1));
                    }
                    break;
            }
        }
        #endregion

        #region Enums

        /// <summary>
        /// GetRepDescr switches on these kinds. Only Linear and BiLinear use P2/Factor2 and
        /// P3/Factor3.
        /// </summary>
        [Serialization.CanonicalTarget("4890C4DB-DBA5-4C77-9C33-C036D7E0C36D", Serialization.Scope.AP4)]
        public enum InnerLoadTypeEnum
        {
            Constant,
            Linear,
            BiLinear,
            LHBased
        }

        [Serialization.CanonicalTarget("9D1B4229-77FE-4FCF-A4E2-C271A94EA11D", Serialization.Scope.AP4)]
        public enum LHBasedTypeEnum
        {
            Vertical,
            HorizontalL2R,
            HorizontalR2L
        }

        /// <summary>
        /// The presets choose the limit kind: ConstOne for the default and SetToConstOne,
        /// LHOrConstNonZero for the three LH presets, and ConstNonZero for SetToConstNonZero.
        /// </summary>
        [Serialization.CanonicalTarget("589B6DFC-D886-43A6-8FDE-3CFE4581D6C1", Serialization.Scope.AP4)]
        public enum InnerLoadLimitTypeEnum
        {
            ConstOne,
            LHOrConstNonZero,
            ConstNonZero
        }
        #endregion
    }
}
