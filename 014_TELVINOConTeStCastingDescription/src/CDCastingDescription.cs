/*
 * Pairs a geometry and a time setup with casting descriptions for its parts. Each geometry block,
 * hole sequence, cable sequence and measurement channel gets a CD wrapper. That wrapper is stored
 * in a list and also in a dictionary keyed by the geometry object, and add and delete keep the two
 * in step. The class also owns named handling lists, with the CanName methods checking name
 * uniqueness, plus a PLS restraint. SyncWithGeo rebuilds the blocks to match Geo.Blocks.
 * CheckForComputation gathers validation messages from the parts. The report methods append rows
 * in a fixed chapter order. SimType is fixed at construction and sets the moisture and PLS flags
 * passed to new blocks, as well as which report sections appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;



namespace TELVINO.ConTeSt.CastingDescription
{
    #region CDCastingDescription
    [CanonicalTargetAttribute("11114938-397C-4F02-9B7B-8D1B31F2760B", Scope.All)]
    public class CDCastingDescription
    {
        /// <summary>
        /// The order of this list sets the order of block checks and report rows; blockMapping
        /// holds the same objects keyed by their source SGBlock.
        /// </summary>
        private List<CDBlock> theBlocks;
        private List<CDHoleSeq> theHoleSeqs;
        private List<CDCableSeq> theCableSeqs;

        /// <summary>
        /// Lookups through these dictionaries are what make DelBlock, DelHoleSeq, DelCableSeq,
        /// DelChannel and UpdateChannel throw KeyNotFoundException for an object that was never
        /// added.
        /// </summary>
        private Dictionary<SGBlock, CDBlock> blockMapping;
        private Dictionary<SGHoleSeq, CDHoleSeq> holeSeqMapping;
        private Dictionary<SGCableSeq, CDCableSeq> cableSeqsMapping;
        private Dictionary<SGMeasurementChannel, CDMeasurementChannel> channelMapping;


        public SGGeometry Geo { get; private set; }
        public SGTime Time { get; private set; }
        public CDSimTypeEnum SimType { get; private set; }

        public bool IsMoist
        {
            get
            {
                return this.SimType == CDSimTypeEnum.TempMoist;
            }
        }

        public bool IsPLS
        {
            get
            {
                return this.SimType == CDSimTypeEnum.TempPLS;
            }
        }


        public List<CDMeasurementChannel> MeasurementChannels { get; private set; }
        public List<CDMeasurementPointRH> MeasurementPointsRH { get; private set; }

        /// <summary>
        /// These properties return the live dictionaries typed as read-only, so callers see later
        /// additions and removals but have no add or remove through this interface.
        /// </summary>
        public IReadOnlyDictionary<SGBlock, CDBlock> BlockMapping
        {
            get
            {
                return this.blockMapping;
            }
        }

        public IReadOnlyDictionary<SGHoleSeq, CDHoleSeq> HoleSeqMapping
        {
            get
            {
                return this.holeSeqMapping;
            }
        }

        public IReadOnlyDictionary<SGCableSeq, CDCableSeq> CableSeqMapping
        {
            get
            {
                return this.cableSeqsMapping;
            }
        }

        public IReadOnlyDictionary<SGMeasurementChannel, CDMeasurementChannel> ChannelMapping
        {
            get
            {
                return this.channelMapping;
            }
        }


        public List<CDAbsBlockHandling> ListBlockHandling { get; private set; }
        public List<CDWeather> ListWeather { get; private set; }
        public List<CDAbsBoundHandling> ListBoundHandling { get; private set; }
        public List<CDCableHandling> ListCableHandling { get; private set; }
        public List<CDHoleHandling> ListHoleHandling { get; private set; }
        public List<CDAbsMEBoundHandling> ListMEBoundHandling { get; private set; }

        public CDRestraintPLS RestraintPLS { get; private set; }




        /// <summary>
        /// Leaves every collection null and Geo, Time and SimType at defaults; only the public
        /// constructor creates the lists.
        /// </summary>
        protected CDCastingDescription(CanonicalTargetAttribute ct) : base()
        {
        }


        /// <summary>
        /// All collections start empty; no blocks are created from geo here, since they arrive
        /// through AddBlock or SyncWithGeo.
        /// </summary>
        public CDCastingDescription(SGGeometry geo, SGTime time, CDSimTypeEnum simtype)
        {
            this.Geo = geo;
            this.Time = time;
            this.SimType = simtype;

            this.theBlocks = new List<CDBlock>();

            this.theHoleSeqs = new List<CDHoleSeq>();
            this.theCableSeqs = new List<CDCableSeq>();

            this.MeasurementChannels = new List<CDMeasurementChannel>();
            this.MeasurementPointsRH = new List<CDMeasurementPointRH>();

            this.blockMapping = new Dictionary<SGBlock, CDBlock>();

            this.holeSeqMapping = new Dictionary<SGHoleSeq, CDHoleSeq>();
            this.cableSeqsMapping = new Dictionary<SGCableSeq, CDCableSeq>();

            this.channelMapping = new Dictionary<SGMeasurementChannel, CDMeasurementChannel>();

            this.ListBlockHandling = new List<CDAbsBlockHandling>();
            this.ListWeather = new List<CDWeather>();
            this.ListBoundHandling = new List<CDAbsBoundHandling>();
            this.ListCableHandling = new List<CDCableHandling>();
            this.ListHoleHandling = new List<CDHoleHandling>();
            this.ListMEBoundHandling = new List<CDAbsMEBoundHandling>();

            this.RestraintPLS = new CDRestraintPLS();
        }



        /// <summary>
        /// The wrapper gets IsMoist and IsPLS from SimType. Adding the same SGBlock twice puts two
        /// CDBlocks in theBlocks, while the mapping keeps only the second.
        /// </summary>
        public void AddBlock(SGBlock b)
        {
            CDBlock cdb = new CDBlock(b, this.IsMoist, this.IsPLS);

            this.theBlocks.Add(cdb);
            this.blockMapping[b] = cdb;
        }

        /// <summary>
        /// Removes the wrapper from both the list and the mapping; the indexer lookup throws if b
        /// was never added.
        /// </summary>
        public void DelBlock(SGBlock b)
        {
            CDBlock cdb = this.blockMapping[b];

            this.theBlocks.Remove(cdb);
            this.blockMapping.Remove(b);
        }




        public void AddHoleSeq(SGHoleSeq s)
        {
            CDHoleSeq cds = new CDHoleSeq(s);

            this.theHoleSeqs.Add(cds);
            this.holeSeqMapping[s] = cds;
        }

        public void DelHoleSeq(SGHoleSeq s)
        {
            CDHoleSeq cds = this.holeSeqMapping[s];

            this.theHoleSeqs.Remove(cds);
            this.holeSeqMapping.Remove(s);

            // Detaching happens after the wrapper has left both collections, so nothing here still
            // reaches it.
            cds.DetachHandling();
        }



        public void AddCableSeq(SGCableSeq s)
        {
            CDCableSeq cds = new CDCableSeq(s);

            this.theCableSeqs.Add(cds);
            this.cableSeqsMapping[s] = cds;
        }

        public void DelCableSeq(SGCableSeq s)
        {
            CDCableSeq cds = this.cableSeqsMapping[s];

            this.theCableSeqs.Remove(cds);
            this.cableSeqsMapping.Remove(s);

            cds.DetachHandling();
        }


        /// <summary>
        /// Returns true when no existing block handling has a GivenName equal to name, using
        /// ordinal, case-sensitive string equality; an empty list always allows the name. The five
        /// methods below follow the same rule for their own lists only, so one name may repeat
        /// across different lists.
        /// </summary>
        public bool CanNameBlockHandling(string name)
        {
            return this.ListBlockHandling.Any(x => x.Name.GivenName.Equals(name)) == false;
        }

        public bool CanNameBoundHandling(string name)
        {
            return this.ListBoundHandling.Any(x => x.Name.GivenName.Equals(name)) == false;
        }

        public bool CanNameCableHandling(string name)
        {
            return this.ListCableHandling.Any(x => x.Name.GivenName.Equals(name)) == false;
        }

        public bool CanNameHoleHandling(string name)
        {
            return this.ListHoleHandling.Any(x => x.Name.GivenName.Equals(name)) == false;
        }

        public bool CanNameWeather(string name)
        {
            return this.ListWeather.Any(x => x.Name.GivenName.Equals(name)) == false;
        }

        public bool CanNameMEBoundHandling(string name)
        {
            return this.ListMEBoundHandling.Any(x => x.Name.GivenName.Equals(name)) == false;
        }


        /// <summary>
        /// Asks each block's filling to re-check its filling time, in list order.
        /// </summary>
        public void RecalcFilling()
        {
            this.theBlocks.ForEach(x =>
            {
                x.Filling.CheckFillingTime();
            });
        }


        public void CheckBoundVisibility(bool isfree)
        {
            // isfree is passed through together with this description, so each block can look at
            // the whole casting while deciding bound visibility.
            this.theBlocks.ForEach(x => { x.CheckBoundVisibility(this, isfree); });
        }

        /// <summary>
        /// Concatenates each block's copyable bounds in block order; excluding notthisone is left
        /// to each block.
        /// </summary>
        public List<CDBlockBound> GetCopyableBlockBounds(CDBlockBound notthisone)
        {
            List<CDBlockBound> sum = new List<CDBlockBound>();
            this.theBlocks.ForEach(x => { sum.AddRange(x.GetCopyableBlockBounds(notthisone)); });
            return sum;
        }


        /// <summary>
        /// Messages are appended in a fixed order: blocks, bound handlings, block handlings, cable
        /// handlings, hole handlings, channels, RH points, then weather. ListMEBoundHandling is not
        /// visited here.
        /// </summary>
        public void CheckForComputation(List<string> errors)
        {
            this.theBlocks.ForEach(delegate(CDBlock x) { x.CheckForComputation(errors); });

            this.ListBoundHandling.ForEach(delegate(CDAbsBoundHandling x) { x.CheckForComputation(errors); });
            this.ListBlockHandling.ForEach(delegate(CDAbsBlockHandling x) { x.CheckForComputation(errors); });
            this.ListCableHandling.ForEach(delegate(CDCableHandling x) { x.CheckForComputation(errors); });
            this.ListHoleHandling.ForEach(delegate(CDHoleHandling x) { x.CheckForComputation(errors); });

            this.MeasurementChannels.ForEach(delegate(CDMeasurementChannel x) { x.CheckForComputation(errors); });
            this.MeasurementPointsRH.ForEach(delegate(CDMeasurementPointRH x) { x.CheckForComputation(errors); });

            this.ListWeather.ForEach(delegate(CDWeather x) { x.CheckForComputation(errors); });

        }


        public void AddChannel(SGMeasurementChannel ch)
        {
            // The new channel is synced against this description before it becomes visible in
            // MeasurementChannels or the mapping.
            CDMeasurementChannel cdch = new CDMeasurementChannel(ch);
            cdch.SyncWithGeo(this);
            this.MeasurementChannels.Add(cdch);
            this.channelMapping[ch] = cdch;
        }

        public void DelChannel(SGMeasurementChannel ch)
        {
            CDMeasurementChannel cdch = this.channelMapping[ch];

            this.MeasurementChannels.Remove(cdch);
            this.channelMapping.Remove(ch);
        }

        /// <summary>
        /// Re-syncs and then updates one registered channel; UpdateChannels does the same for every
        /// channel in list order.
        /// </summary>
        public void UpdateChannel(SGMeasurementChannel ch)
        {
            CDMeasurementChannel cdch = this.ChannelMapping[ch];

            cdch.SyncWithGeo(this);
            cdch.Update(this);
        }

        public void UpdateChannels()
        {
            foreach (CDMeasurementChannel cdch in this.MeasurementChannels)
            {
                cdch.SyncWithGeo(this);
                cdch.Update(this);
            }
        }

        /// <summary>
        /// Returns the earliest FirstDateTime among channels whose Channel.IsUsed is true. The
        /// first used channel seeds the minimum, so a start later than now still counts; for
        /// example, starts at t1 then t2 with t2 &lt; t1 give t1 first and then t2. If no channel
        /// is used, the current time is returned.
        /// </summary>
        public DateTime GetFirstChannelDateTime()
        {
            bool isana = false;
            DateTime absmin = DateTime.Now;

            foreach (CDMeasurementChannel cdch in this.MeasurementChannels)
            {
                if (cdch.Channel.IsUsed)
                {
                    DateTime start = cdch.FirstDateTime;
                    if (isana)
                    {
                        if (start < absmin)
                        {
                            absmin = start;
                        }
                    }
                    else
                    {
                        isana = true;
                        absmin = start;
                    }
                }
            }


            return absmin;
        }

        /// <summary>
        /// Rebuilds the blocks in Geo.Blocks order. Matched wrappers are re-synced and reused,
        /// unmatched geometry blocks get new wrappers, and wrappers whose SGBlock is gone are
        /// detached. Bound visibility is then rechecked against the new set.
        /// </summary>
        public void SyncWithGeo(bool isfree)
        {
            CDBlock cdb;
            List<CDBlock> lstnew = new List<CDBlock>();



            foreach (SGBlock sgb in this.Geo.Blocks)
            {
                if (this.blockMapping.ContainsKey(sgb))
                {
                    cdb = this.blockMapping[sgb];

                    cdb.SyncWithGeo();
                    lstnew.Add(cdb);
                    // Taking each reused wrapper out of the old list means that after the loop,
                    // theBlocks holds only wrappers with no geometry block left, and only those
                    // are detached.
                    this.theBlocks.Remove(cdb);
                }
                else
                {
                    // New wrappers enter the mapping only when it is rebuilt below, not here.
                    cdb = new CDBlock(sgb, this.IsMoist, this.IsPLS);
                    lstnew.Add(cdb);
                }
            }

            this.theBlocks.ForEach(x => { x.Detach(); });

            this.theBlocks = lstnew;
            this.blockMapping.Clear();
            // The mapping is rebuilt from each wrapper's Block, so the keys are the SGBlock
            // objects the wrappers hold.
            this.theBlocks.ForEach(x => { this.blockMapping[x.Block] = x; });

            // Runs last because each block's visibility check receives this description, which
            // must already hold the rebuilt block list.
            this.CheckBoundVisibility(isfree);
        }


        /// <summary>
        /// True when at least one channel is still referenced through its RefManager; false for an
        /// empty channel list.
        /// </summary>
        public bool ChannelsUsedInSim()
        {
            return this.MeasurementChannels.Any(x => x.RefManager.Unreferenced == false);
        }




        #region Report
        /// <summary>
        /// Unused channels are skipped entirely; each used one gets a subchapter titled by its
        /// ToString and then its own rows at tab 0, with allnum passed through.
        /// </summary>
        public void GetRepDescrMeasurements(List<MIReportTextRow> listrows, bool allnum)
        {
            foreach (CDMeasurementChannel cdch in this.MeasurementChannels)
            {
                if (cdch.Channel.IsUsed)
                {
                    listrows.Add(MIReportTextRow.GetSubChapter(cdch.ToString()));
                    cdch.GetRepDescr(listrows, 0, allnum);
                }
            }
        }

        /// <summary>
        /// Chapter order is blocks, cable series, hole series, block types, bound types, cable
        /// handling, hole handling, moisture bound types, weather, then the PLS sections. Series
        /// chapters appear only when the list is non-empty. Block type, bound type and weather
        /// headings are always written, even if no entry is referenced.
        /// </summary>
        public void GetRepDescrMain(List<MIReportTextRow> listrows)
        {
            foreach (CDBlock cdb in this.theBlocks)
            {
                cdb.GetRepDescr(listrows, 0);
            }


            if (this.theCableSeqs.Count > 0)
            {
                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("61ef3309-c30a-45e9-9456-e565ec37fee5", "Värmekabelserier")));
                foreach (CDCableSeq cds in this.theCableSeqs)
                {
                    cds.GetRepDescr(listrows, 0);
                }
            }


            if (this.theHoleSeqs.Count > 0)
            {
                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("b8049572-2448-4cd3-b3ed-1cc6c4a96910", "Rörserier")));
                foreach (CDHoleSeq cds in this.theHoleSeqs)
                {
                    cds.GetRepDescr(listrows, 0);
                }
            }



            listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("074f459a-1754-47b2-a253-7bc60f26221a", "Blocktyper")));

            foreach (CDAbsBlockHandling ch in this.ListBlockHandling)
            {
                if (ch.RefManager.Unreferenced == false)
                {
                    listrows.Add(MIReportTextRow.GetSubSubChapter(ch.Name.Name));
                    ch.GetRepDescr(listrows, 0);
                }
            }


            listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("4e3153ea-8244-4861-9e10-2f91f384ed2e", "Randtyper")));

            foreach (CDAbsBoundHandling ch in this.ListBoundHandling)
            {
                if (ch.RefManager.Unreferenced == false)
                {
                    listrows.Add(MIReportTextRow.GetSubSubChapter(ch.Name.Name));
                    ch.GetRepDescr(listrows, 0);
                }
            }



            // The cable handling heading is added only when at least one entry is referenced, so
            // an all-unreferenced list leaves no empty chapter; hole handling below works the same
            // way.
            if (this.ListCableHandling.Any(x => x.RefManager.Unreferenced == false))
            {
                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("3a880014-eebb-42e1-90f9-b35d8ba33c11", "Kabelhantering")));

                foreach (CDCableHandling ch in this.ListCableHandling)
                {
                    if (ch.RefManager.Unreferenced == false)
                    {
                        listrows.Add(MIReportTextRow.GetSubSubChapter(ch.Name.Name));
                        ch.GetRepDescr(listrows, 0);
                    }
                }
            }




            if (this.ListHoleHandling.Any(x => x.RefManager.Unreferenced == false))
            {
                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("6a497beb-a2a3-4ea9-834e-39c11c35ac87", "Rörhantering")));

                foreach (CDHoleHandling ch in this.ListHoleHandling)
                {
                    if (ch.RefManager.Unreferenced == false)
                    {
                        listrows.Add(MIReportTextRow.GetSubSubChapter(ch.Name.Name));
                        ch.GetRepDescr(listrows, 0);
                    }
                }
            }

            // This heading depends on the list being non-empty rather than on any entry being
            // referenced, so it can appear with no entries under it.
            if ((this.IsMoist == true) && (this.ListMEBoundHandling.Count > 0))
            {
                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.X("Kompletterande randtyper som ersätter blockkontakt i fuktberäkning")));

                foreach (CDAbsMEBoundHandling ch in this.ListMEBoundHandling)
                {
                    if (ch.RefManager.Unreferenced == false)
                    {
                        listrows.Add(MIReportTextRow.GetSubSubChapter(ch.Name.Name));
                        ch.GetRepDescr(listrows, 0);
                    }
                }
            }




            listrows.Add(MIReportTextRow.GetSubChapter(Xlator.XI("f12239fe-0567-43a8-ae70-459c559e3305", "Väderlekar")));

            foreach (CDWeather ch in this.ListWeather)
            {
                if (ch.RefManager.Unreferenced == false)
                {
                    listrows.Add(MIReportTextRow.GetSubSubChapter(ch.Name.Name));
                    ch.GetRepDescr(listrows, 0);
                }
            }



            // In PLS mode the outer restraint is written first, followed by the inner load of
            // every block that has IsStress set and a non-null Stress.
            if (this.IsPLS)
            {
                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.X("Yttre tvång")));
                this.RestraintPLS.GetRepDescr(listrows, 0);



                listrows.Add(MIReportTextRow.GetSubChapter(Xlator.X("Inre lastfaktor")));
                foreach (CDBlock b in this.theBlocks)
                {
                    if (b.IsStress && (b.Stress != null))
                    {
                        listrows.Add(MIReportTextRow.GetSubSubChapter(b.ToString()));
                        b.Stress.InnerLoad.GetRepDescr(listrows, 0);
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
