/*
 * Keeps references (bath index, point index, used flag) to individual measurements in the water
 * baths of a MatFcc. When import data changes, it rescans all valid baths. By default it marks the
 * first point of each bath and every point of a bath with a target temperature below 22. It then
 * calls its invalidation and change callbacks and raises MFPointSelChanged. AMatFcc must be set
 * before events arrive; the mix-only constructor leaves it null until the MixCreated event.
 */
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using static TELVINO.ConTeSt.MtrlCalcBO.Notifies;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("05C1D2FD-60FA-4DCD-B882-EBBD86F3BCE2", Scope.Global)]
    public class MatFccPointSelection : ICMMEventHandler
    {
        #region Properties

        /// <summary>
        /// Optional callbacks, excluded from the canonical serialization; a null callback is
        /// skipped.
        /// </summary>
        [CanonicalExclude]
        public NotifyNoArgs NotifyInvalidated { get; set; }

        [CanonicalExclude]
        public NotifyNoArgs NotifyChanged { get; set; }

        private ConcreteMix AMix;
        private MatFcc AMatFcc;

        /// <summary>
        /// The indices refer to positions in AMatFcc.ListWaterBath and in each bath's Fcc list.
        /// They stay meaningful only while those lists keep the layout seen by the last ScanPoints.
        /// </summary>
        public List<PointRef> ListPoints { get; private set; }

        #endregion

        #region Constructors, Destructors

        protected MatFccPointSelection(CanonicalTargetAttribute ct) { }

        public MatFccPointSelection(ConcreteMix mix)
        {
            ListPoints = new List<PointRef>();
            AMix = mix;
        }

        public MatFccPointSelection(ConcreteMix mix, MatFcc matfcc, MatFccPointSelection ps)
        {
            ListPoints = new List<PointRef>();
            foreach (PointRef pr in ps.ListPoints)
                ListPoints.Add(new PointRef(pr));
            AMix = mix;
            AMatFcc = matfcc;
        }

        /// <summary>
        /// Discards all earlier Used choices. An invalid bath adds no points but still uses up its
        /// index i, so WBIndex matches the bath's position. Example: a bath at 20 with 4 points
        /// gets all 4 marked used; a bath at 40 gets only point 0 marked.
        /// </summary>
        public void ScanPoints()
        {
            ListPoints.Clear();
            for (int i = 0; i < AMatFcc.ListWaterBath.Count; i++)
            {
                WaterBath wb = AMatFcc.ListWaterBath[i];
                if (wb.Valid(null))
                {
                    bool forcemin = wb.TargetTemp < 22;
                    for (int j = 0; j < wb.Fcc.Count; j++)
                        ListPoints.Add(new PointRef(i, j, (j == 0) | forcemin));
                }
            }
        }

        /// <summary>
        /// Counts only the points whose Used flag is set.
        /// </summary>
        public int GetUsedCount()
        {
            int res = 0;
            foreach (PointRef pr in ListPoints)
                if (pr.Used)
                    res++;
            return res;
        }

        /// <summary>
        /// Calls the direct listener first, then raises MFPointSelChanged, which MatFcc turns into
        /// MatFccChanged.
        /// </summary>
        public void Changed()
        {
            if(NotifyChanged != null)
                NotifyChanged();
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.MFPointSelChanged), null);
        }
        #endregion
        #region Methods

        /// <summary>
        /// On MFImportChanged the steps run in order: rescan, invalidation callback, then Changed,
        /// which raises MFPointSelChanged and sends it to AMatFcc. The original event is forwarded
        /// to AMatFcc only when AMatFcc was not its sender.
        /// </summary>
        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch(e.Type)
            {
                case CMMEvent.EventType.MixCreated:
                    AMatFcc = AMix.AMatFcc;
                    break;
                case CMMEvent.EventType.MFImportChanged:
                    ScanPoints();
                    if(NotifyInvalidated != null)
                        NotifyInvalidated() ;
                    Changed();
                    break;
            }
            if (source != AMatFcc)
                AMatFcc.HandleCMMEvent(e, this);
        }

        /// <summary>
        /// An index pair into a MatFcc's baths plus the user's used flag; the copy constructor
        /// copies all three values.
        /// </summary>
        [CanonicalTarget("ABE78DE9-2180-4917-AF2A-4992C851463C", Scope.Global)]
        public class PointRef
        {
            public int WBIndex { get; private set; }
            public int PointIndex { get; private set; }
            public bool Used { get; set; }

            protected PointRef(CanonicalTargetAttribute ct) { }

            public PointRef()
            {
                WBIndex = 0;
                PointIndex = 0;
                Used = false;
            }

            public PointRef(PointRef pr)
            {
                WBIndex = pr.WBIndex;
                PointIndex = pr.PointIndex;
                Used = pr.Used;
            }

            public PointRef(int wbi, int pi, bool used)
            {
                WBIndex = wbi;
                PointIndex = pi;
                Used = used;
            }

            /// <summary>
            /// p must be the MatFcc whose lists were scanned, otherwise the indices can point at
            /// other data or lie out of range.
            /// </summary>
            public string GetString(MatFcc p)
            {
                return string.Format(MiscNoSer.Xlator.XI("754aef9e-057e-48fc-a5da-5bdeea917479", "{0}, Tid={1}, Fcc={2}"),
                                    p.ListWaterBath[WBIndex].Name, VariableHandler.TimeRelRound15min.FormatWithUnit(GetTime(p)),
                                    VariableHandler.Fcc.FormatWithUnit(GetFcc(p)));
            }

            /// <summary>
            /// X holds the point's time and Y its Fcc value; GetString formats them that way.
            /// </summary>
            public double GetTime(MatFcc p)
            {
                return p.ListWaterBath[WBIndex].Fcc[PointIndex].X;
            }

            public double GetFcc(MatFcc p)
            {
                return p.ListWaterBath[WBIndex].Fcc[PointIndex].Y;
            }
        }

        #endregion
    }
}
