using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    /// <summary>
    /// Moving casting edge: the surface of the fresh concrete while a block is being filled. Its
    /// temperature is either the casting temperature plus TempDiff or, with UseAbs, the fixed
    /// temperature TempAbs. It can only be used on a moving boundary.
    /// </summary>
    [CanonicalTargetAttribute("38B4B607-A9A0-4ABD-BD5C-1B6ED2126E0E", Scope.All)]
    public class CDBdHMoving : CDAbsBoundHandling
    {
        public override bool CanYC { get { return false; } }
        public override bool CanNonYC { get { return false; } }
        public override bool CanMoving { get { return true; } }
        public override bool UsesFinStrength { get { return false; } }
        public override bool UsesBdClass { get { return false; } }

        public double TempDiff { get; set; }
        public bool UseAbs { get; set; }
        public double TempAbs { get; set; }

        protected CDBdHMoving(CanonicalTargetAttribute ct) : base(ct) { }

        public CDBdHMoving(string name) : base(name)
        {
            // Default is the casting temperature itself; the fixed temperature is kept in waiting
            // at the same default as the other handlings.
            TempDiff = 0;
            UseAbs = false;
            TempAbs = 15.0;
        }

        public override void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            if (UseAbs)
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Temperatur: {0}"), VariableHandler.T.FormatWithUnit(TempAbs)), curtab));
            else
                listrows.Add(MIReportTextRow.GetTextParagraph(String.Format(Xlator.X("Temperaturdifferens mot gjuttemperatur: {0}"), VariableHandler.TDiff.FormatWithUnit(TempDiff)), curtab));
        }
    }
}
