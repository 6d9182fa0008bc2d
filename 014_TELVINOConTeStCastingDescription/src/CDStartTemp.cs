/*
 * Holds the starting temperature for a casting description as one of four modes with up to three
 * paired positions and temperatures, and writes it into report rows. The mode decides which pairs
 * matter: Constant and GroundModel read only t1, Linear reads p1/t1 and p2/t2, and BiLinear reads
 * all three. The copy constructor and GetClone both go through SetTo, so a field added to SetTo is
 * carried by every copy path.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("93DCB459-FCF2-4B53-9D19-5A8E2F63B7BA", Scope.dataLocaleDMP)]
    public class CDStartTemp
    {
        /// <summary>
        /// Selects how many point and temperature pairs GetRepDescr lists: one value for Constant
        /// and GroundModel, two positions for Linear, three for BiLinear.
        /// </summary>
        [CanonicalTarget("CD4E652D-9E10-4B36-B432-0B47B1A1C35A", Scope.dataLocaleDMP)]
        public enum StartTempType { Constant, Linear, BiLinear, GroundModel }
        private StartTempType tempType;
        /// <summary>
        /// Positions and temperatures are paired by index: p1 goes with t1, p2 with t2, p3 with t3.
        /// </summary>
        private TELVINO.ConTeSt.FloatGeometry2D.GPoint p1;
        private double t1;
        private TELVINO.ConTeSt.FloatGeometry2D.GPoint p2;
        private double t2;
        private TELVINO.ConTeSt.FloatGeometry2D.GPoint p3;
        private double t3;

        public StartTempType TempType { get => tempType; set => tempType = value; }
        public TELVINO.ConTeSt.FloatGeometry2D.GPoint P1 { get => p1; set => p1 = value; }
        public double T1 { get => t1; set => t1 = value; }
        public TELVINO.ConTeSt.FloatGeometry2D.GPoint P2 { get => p2; set => p2 = value; }
        public double T2 { get => t2; set => t2 = value; }
        public TELVINO.ConTeSt.FloatGeometry2D.GPoint P3 { get => p3; set => p3 = value; }
        public double T3 { get => t3; set => t3 = value; }

        /// <summary>
        /// Sets no fields, so tempType is Constant, the first enum value, and the temperatures are
        /// 0 until deserialization assigns them.
        /// </summary>
        protected CDStartTemp(CanonicalTargetAttribute ct) //Deserialization constructor.
        {
        }

        public CDStartTemp()
        {
            // Defaults put 15 in every temperature slot and three points that are not on one line,
            // (0,0), (1,0) and (0,1), so switching to Linear or BiLinear starts from distinct
            // positions.
            tempType = StartTempType.Constant;
            t1 = t2 = t3 = 15d;
            p1 = new GPoint(0, 0);
            p2 = new GPoint(1, 0);
            p3 = new GPoint(0, 1);
        }

        public CDStartTemp(CDStartTemp s)
        {
            SetTo(s);
        }
        /// <summary>
        /// Overwrites every field from s, rebuilding each point with the GPoint copy constructor
        /// instead of assigning it; s must not be null.
        /// </summary>
        public void SetTo(CDStartTemp s)
        {
            tempType = s.tempType;
            t1 = s.t1;
            t2 = s.t2;
            t3 = s.t3;
            p1 = new GPoint(s.p1);
            p2 = new GPoint(s.p2);
            p3 = new GPoint(s.p3);
        }
        public CDStartTemp GetClone()
        {
            return new CDStartTemp(this);
        }
        /// <summary>
        /// Appends rows to listrows: the mode heading or single value at indent curtab, and for
        /// Linear and BiLinear one row per used position at curtab + 1. Temperatures are formatted
        /// with units through VariableHandler.StartTemp.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            switch (tempType)
            {
                case StartTempType.Constant:
                    listrows.Add(MIReportTextRow.GetTextParagraph((String.Format(Xlator.XI("08fb8255-f639-4195-981f-81338a8c68b9", "Starttemperatur : {0}"), VariableHandler.StartTemp.FormatWithUnit(t1))), curtab));
                    break;
                case StartTempType.Linear:
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("4dbdbe04-22b8-4f0b-adaf-5117d782b4b7", "Starttemperatur linjär:"), curtab));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("f86b43b1-bc63-4b79-9f67-d0eb5b73497c", "Position {0} : {1}"), p1.ToString(), VariableHandler.StartTemp.FormatWithUnit(t1)), curtab + 1));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("03ffe364-23de-4be0-86df-82fcbe010b84", "Position {0} : {1}"), p2.ToString(), VariableHandler.StartTemp.FormatWithUnit(t2)), curtab + 1));
                    break;
                case StartTempType.BiLinear:
                    listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("874c46c8-148e-4651-968a-ef545519a3e2", "Starttemperatur bilinjär:"), curtab));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("e1510b70-1060-4599-95dc-9032cc203296", "Position {0} : {1}"), p1.ToString(), VariableHandler.StartTemp.FormatWithUnit(t1)), curtab + 1));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("b1afea51-a160-47b0-bace-b7fe9f76cecc", "Position {0} : {1}"), p2.ToString(), VariableHandler.StartTemp.FormatWithUnit(t2)), curtab + 1));
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("33558670-4e36-46dd-9699-792f92b1b50e", "Position {0} : {1}"), p3.ToString(), VariableHandler.StartTemp.FormatWithUnit(t3)), curtab + 1));
                    break;
                // GroundModel reports only t1; no positions are listed.
                case StartTempType.GroundModel:
                    listrows.Add(MIReportTextRow.GetTextParagraph((String.Format(Xlator.XI("5bf5e13d-6b88-4d75-a514-630c6a0fb0e0", "Markmodell, yttemperatur : {0}"), VariableHandler.StartTemp.FormatWithUnit(t1))), curtab));
                    break;
            }
        }
    }
}
