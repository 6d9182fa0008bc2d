/*
 * Wraps one geometry measurement channel for a casting description. It holds the channel's
 * imported temperature readings plus two optional extra temperature points that the user can
 * switch on, and builds from them a temperature curve over hours since the casting start. Readings
 * are appended through AddImportedValues, which also moves the extra points relative to the first
 * reading while those points are switched off. SyncWithGeo links the channel to its casting block,
 * which IsYoungConcrete relies on for channel types other than OnlyMeasurement. Update rebuilds
 * ResultingTemp, which CheckForComputation reads afterwards, and GetRepDescr writes a report
 * section for used channels.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MtrlManager;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("CE2D1B4A-26C7-4685-9F61-C3A6FAFA318E", Scope.Xml)]
    public class CDMeasurementChannel
    {
        SGMeasurementChannel theChannel;
        CDBlock myBlock;
        public SGMeasurementChannel Channel
        {
            get { return theChannel; }
        }

        public CDBlock MyBlock
        {
            get { return myBlock; }
        }

        /// <summary>
        /// Material description used only by OnlyMeasurement channels; for those, whether it is set
        /// alone decides IsYoungConcrete.
        /// </summary>
        MMYCDescr onlyMeasMaterialDescr;
        public MMYCDescr OnlyMeasMaterialDescr
        {
            get { return onlyMeasMaterialDescr; }
            set { onlyMeasMaterialDescr = value; }
        }

        public bool IsYoungConcrete
        {
            get
            {
                // An OnlyMeasurement channel answers from its own material, while every other type
                // defers to the linked block; with no block linked (for example before
                // SyncWithGeo) the answer is false.
                switch (Channel.ChannelType)
                {
                    case SGMeasurementChannel.TypeEnum.OnlyMeasurement:
                        return onlyMeasMaterialDescr != null;
                    default:
                        if (myBlock == null) return false;
                        return myBlock.IsYoungConcrete;
                }
            }
        }

        bool useFirstExtra;
        public bool UseFirstExtra
        {
            get { return useFirstExtra; }
            set { useFirstExtra = value; }
        }

        FuncPointOfDateTime<double> firstExtraTemp;
        public FuncPointOfDateTime<double> FirstExtraTemp
        {
            get { return firstExtraTemp; }
        }

        bool useSecondExtra;
        public bool UseSecondExtra
        {
            get { return useSecondExtra; }
            set { useSecondExtra = value; }
        }

        FuncPointOfDateTime<double> secondExtraTemp;
        public FuncPointOfDateTime<double> SecondExtraTemp
        {
            get { return secondExtraTemp; }
        }

        ConstFuncOfDateTime<double> theImportedTemp;
        public ConstFuncOfDateTime<double> ImportedTemp
        {
            get { return theImportedTemp; }
        }


        /// <summary>
        /// Null while the channel is unused or before Update has run; each Update replaces it with
        /// a new curve rather than extending the old one.
        /// </summary>
        LinearFuncOfDouble theResultingTemp;
        public LinearFuncOfDouble ResultingTemp
        {
            get { return theResultingTemp; }
        }

        ReferenceManager<ICDMChannelUser> theRefManager;
        public ReferenceManager<ICDMChannelUser> RefManager
        {
            get { return theRefManager; }
        }

        /// <summary>
        /// Leaves every field at its default, so the channel, the extra points, the imported
        /// readings and the reference manager are all null here.
        /// </summary>
        protected CDMeasurementChannel(CanonicalTargetAttribute ct) { }

        public CDMeasurementChannel(SGMeasurementChannel channel)
        {
            theChannel = channel;
            theImportedTemp = new ConstFuncOfDateTime<double>(true);
            theRefManager = new ReferenceManager<ICDMChannelUser>();
            useFirstExtra = useSecondExtra = false;
            // Both extra points start switched off, at fixed times and with the same fixed value;
            // AddImportedValues later moves their times for as long as they stay off.
            firstExtraTemp = new FuncPointOfDateTime<double>(VariableHandler.RealTimePoint.ParseAndValidate("2014-01-01 00.00"), 15);
            secondExtraTemp = new FuncPointOfDateTime<double>(VariableHandler.RealTimePoint.ParseAndValidate("2014-01-01 01.00"), 15);
        }

        /// <summary>
        /// Resolves the geometry block of the channel to the matching casting block through the
        /// description's mapping; a channel without a geometry block gets no block, which makes
        /// IsYoungConcrete fall back to false.
        /// </summary>
        public void SyncWithGeo(CDCastingDescription descr)
        {
            if (Channel.MyBlock == null)
            {
                myBlock = null;
            }
            else
            {
                myBlock = descr.BlockMapping[Channel.MyBlock];
            }
        }

        /// <summary>
        /// Picks the earliest known time in priority order: the first extra point when it is
        /// switched on, else the first imported reading, else the current local time (which changes
        /// on every call).
        /// </summary>
        public DateTime FirstDateTime
        {
            get
            {
                if (UseFirstExtra) return firstExtraTemp.X;
                if (ImportedTemp.Data.Count > 0) return ImportedTemp.Data[0].X;
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Builds ResultingTemp from the imported readings, with times taken relative to the
        /// casting start time. The curve is null for an unused channel, so code that reads it must
        /// handle null.
        /// </summary>
        public void Update(CDCastingDescription descr)
        {
            if (!Channel.IsUsed)
            {
                theResultingTemp = null;
                return;
            }

            theResultingTemp = new LinearFuncOfDouble(
                ImportedTemp.GetRelativeTimeBasedInHours(descr.Time.StartTime), null);

            if (useFirstExtra)
            {
                // Extra points are added as changes at their offset in hours from the start; a
                // point at 06:00 with the start at 00:00 on the same day goes in at 6.0, and a
                // point before the start gives a negative offset.
                theResultingTemp.AddChange((firstExtraTemp.X - descr.Time.StartTime).TotalHours, firstExtraTemp.Y);
            }
            if (useSecondExtra)
            {
                theResultingTemp.AddChange((secondExtraTemp.X - descr.Time.StartTime).TotalHours, secondExtraTemp.Y);
            }
        }

        /// <summary>
        /// Inclusive interval test between the imported span and [from, to]. If the readings span
        /// 10:00–20:00 and the query is 20:00–22:00, it returns true because touching ends count;
        /// no readings means no overlap.
        /// </summary>
        public bool ImportedValuesOverlap(DateTime from, DateTime to)
        {
            if (ImportedTemp.Data.Count == 0) return false;
            DateTime ifrom = ImportedTemp.Data[0].X;
            DateTime ito = ImportedTemp.Data[ImportedTemp.Data.Count - 1].X;
            // The span's start is taken from the first extra point whenever that field exists,
            // even when UseFirstExtra is off.
            if (FirstExtraTemp != null) ifrom = FirstExtraTemp.X;
            return ifrom <= to && from <= ito;
        }

        /// <summary>
        /// Appends readings to any already imported; it does not clear them first. While nothing
        /// has been imported, the extra points keep their times.
        /// </summary>
        public void AddImportedValues(ConstFuncOfDateTime<double> values)
        {
            foreach (FuncPointOfDateTime<double> p in values.Data)
            {
                ImportedTemp.AddChange(p.X, p.Y);
            }
            // With no readings yet, the extra points keep their current times.
            if (ImportedTemp.Data.Count == 0) return;
            if (!useFirstExtra)
            {
                // A disabled first extra point sits one hour before the first reading: a first
                // reading at 08:00 puts it at 07:00.
                firstExtraTemp.X = ImportedTemp.Data[0].X - TimeSpan.FromHours(1);
            }
            if (!useSecondExtra)
            {
                // A disabled second point goes halfway between the first extra point and the first
                // reading. After the step above that is 07:30; if an enabled first point is at
                // 06:00, the second lands at 07:00.
                secondExtraTemp.X = firstExtraTemp.X + TimeSpan.FromHours((ImportedTemp.Data[0].X - firstExtraTemp.X).TotalHours / 2);
            }
        }

        public override string ToString()
        {
            return Channel.Name.Name;
        }

        /// <summary>
        /// Reports a used channel whose curve has no points. It reads ResultingTemp without a null
        /// check, so Update must have run on a used channel before this is called.
        /// </summary>
        public void CheckForComputation(List<string> errors)
        {
            if (!Channel.IsUsed) return;
            if (ResultingTemp.Data.Count == 0)
            {
                errors.Add(string.Format(Xlator.XI("39918b5a-20f8-45ba-885b-7620365d5c42", "Mätkanal {0} används men har inga mätdata"), Channel.Name.Name));
            }
        }

        /// <summary>
        /// Writes nothing for an unused channel. Otherwise it writes the channel's own description,
        /// the material for OnlyMeasurement channels, any enabled extra points, and then the
        /// imported readings.
        /// </summary>
        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab, bool allnum)
        {
            if (!Channel.IsUsed) return;

            Channel.GetRepDescr(listrows, curtab);
            if (Channel.ChannelType == SGMeasurementChannel.TypeEnum.OnlyMeasurement && onlyMeasMaterialDescr != null)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("64e0999c-922a-4e04-b295-4b91f5511ac8", "Material : {0}"), onlyMeasMaterialDescr.OrgObj.ToString()), curtab));
                onlyMeasMaterialDescr.GetRepDescr(listrows, curtab + 1);
            }
            if (useFirstExtra) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("79f7464d-587b-48e8-9bfd-72e83c09d7d6", "Extra tidpunkt : {0} {1}"),
                VariableHandler.RealTimePoint.Format(firstExtraTemp.X), VariableHandler.T.FormatWithUnit(firstExtraTemp.Y)), curtab));
            if (useSecondExtra) listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("6db216fc-a1e6-4485-b76e-89aa4784c2f5", "Extra tidpunkt : {0} {1}"),
                VariableHandler.RealTimePoint.Format(secondExtraTemp.X), VariableHandler.T.FormatWithUnit(secondExtraTemp.Y)), curtab));
            // With allnum set, every reading is listed one tab deeper. Without it only the count,
            // the first reading and the last reading are written.
            if (allnum)
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("5196053d-fd9c-4ea8-ade9-79ba8fe0746e", "Antal importerade tidpunkter : {0}"), theImportedTemp.Data.Count), curtab));
                foreach (FuncPointOfDateTime<double> p in theImportedTemp.Data)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format("{0} {1}", VariableHandler.RealTimePoint.Format(p.X), VariableHandler.T.FormatWithUnit(p.Y)), curtab + 1));
                }
            }
            else
            {
                listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("0cbbe0c3-6039-403e-84e1-f8ec891bdc2f", "Antal importerade tidpunkter : {0}"), theImportedTemp.Data.Count), curtab));
                if (theImportedTemp.Data.Count > 0)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("b6744f4e-6dc7-4a7e-a465-35ecfd6c6e52", "Första tidpunkten: {0} {1}"), VariableHandler.RealTimePoint.Format(theImportedTemp.Data[0].X), VariableHandler.T.FormatWithUnit(theImportedTemp.Data[0].Y)), curtab));
                }
                // The last reading is written only when there are at least two, so a single
                // reading is not printed twice.
                if (theImportedTemp.Data.Count > 1)
                {
                    listrows.Add(MIReportTextRow.GetTextParagraph(string.Format(Xlator.XI("1d0155d5-a5c0-450b-8abe-eb2d306b0e54", "Sista tidpunkten : {0} {1}"), VariableHandler.RealTimePoint.Format(theImportedTemp.Data[theImportedTemp.Data.Count - 1].X), VariableHandler.T.FormatWithUnit(theImportedTemp.Data[theImportedTemp.Data.Count - 1].Y)), curtab));
                }
            }
        }
    }
}
