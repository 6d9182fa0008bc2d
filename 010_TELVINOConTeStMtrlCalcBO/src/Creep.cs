/*
 * Holds the creep test data of a mechanical mix: one CreepAge per age definition plus five
 * adaptation helpers. It is the event hub between these and the owning ConcreteMixMech.
 * HandleCMMEvent relays each event to the mix and to every child except the sender, and turns
 * relevant changes into a CreepChanged event. IsPreparedForAdapt records that PrepareForAdapt has
 * run and is cleared when maturity or imported data change. CanAdapt gathers into an error list
 * every reason adaptation cannot run.
 */
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;
using System;
using System.Collections.Generic;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [CanonicalTarget("83E92B22-6975-4F7E-97C1-03B879A9330A", Scope.Assembly | Scope.Public)]
    public class Creep : ICMMEventHandler
    {
        public ConcreteMixMech AMix { get; private set; }
        public double DeltaTime0d { get; set; }
        public double DeltaTime1d { get; set; }
        public List<CreepAge> ListAges { get; private set; }
        public bool IsPreparedForAdapt { get; private set; }
        public AdaptEmodulus AEmod { get; private set; }
        public AdaptAValues AValues { get; private set; }
        public AdaptAFunc AA1Func { get; private set; }
        public AdaptAFunc AA2Func { get; private set; }
        public AdaptRelax ARelax { get; private set; }

        protected Creep(CanonicalTargetAttribute cta)
        {
            DeltaTime1d = 0.5;
            AValues = new AdaptAValues(this);
            AA1Func = new AdaptAFunc(this, AdaptAFunc.UseAValueEnum.A1, 1.0, 65.0);
            AA2Func = new AdaptAFunc(this, AdaptAFunc.UseAValueEnum.A2, 5.0, 23.0);
            ARelax = new AdaptRelax(this);
        }

        public Creep(ConcreteMixMech mix, List<CreepAgeDef> listdefs)
        {
            AMix = mix;
            DeltaTime0d = 0.001;
            DeltaTime1d = 0.5;
            ListAges = new List<CreepAge>();
            // One CreepAge per definition, in the definitions' order, each with a back reference
            // to this Creep.
            listdefs.ForEach((x) => { ListAges.Add(new CreepAge(x, this)); }); ;
            IsPreparedForAdapt = false;
            AEmod = new AdaptEmodulus(this);
            AValues = new AdaptAValues(this);
            AA1Func = new AdaptAFunc(this, AdaptAFunc.UseAValueEnum.A1, 1.0, 65.0);
            AA2Func = new AdaptAFunc(this, AdaptAFunc.UseAValueEnum.A2, 5.0, 23.0);
            ARelax = new AdaptRelax(this);
        }

        /// <summary>
        /// Deep copy bound to the given mix: ages and helpers are copied with this as their new
        /// owner, and the prepared flag is carried over.
        /// </summary>
        public Creep(Creep c, ConcreteMixMech mix)
        {
            AMix = mix;
            DeltaTime0d = c.DeltaTime0d;
            DeltaTime1d = c.DeltaTime1d;
            ListAges = new List<CreepAge>();
            c.ListAges.ForEach((x) => { ListAges.Add(new CreepAge(x, this)); });
            IsPreparedForAdapt = c.IsPreparedForAdapt;
            AEmod = new AdaptEmodulus(this, c.AEmod);
            AValues = new AdaptAValues(this, c.AValues);
            AA1Func = new AdaptAFunc(this, c.AA1Func);
            AA2Func = new AdaptAFunc(this, c.AA2Func);
            ARelax = new AdaptRelax(this, c.ARelax);
        }

        /// <summary>
        /// Rebuilds the age list in listdef order. An existing age, with its samples and
        /// temperature data, is kept when IsADef says it matches a definition exactly; otherwise a
        /// fresh one is created, and ages whose definition is gone are dropped. For example, ages A
        /// and B with new definitions B and C give the existing B followed by a new C.
        /// </summary>
        public void SetNewAges(List<CreepAgeDef> listdef)
        {
            List<CreepAge> la = new List<CreepAge>();
            foreach (CreepAgeDef def in listdef)
            {
                CreepAge a = ListAges.Find((w) => { return w.IsADef(def); });
                if (a != null)
                {
                    la.Add(a);
                }
                else
                {
                    la.Add(new CreepAge(def, this));
                }
            }
            ListAges = la;
        }

        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            // Changes the prepared adaptation state depends on invalidate it; the other
            // adaptation-related events only announce CreepChanged. The nested call passes a null
            // source, so CreepChanged also reaches the mix and all children. CreepChanged is not
            // itself in this switch, so the recursion stops after one level.
            switch (e.Type)
            {
                case CMMEvent.EventType.MatFccChanged:
                case CMMEvent.EventType.CImportChanged:
                    IsPreparedForAdapt = false;
                    HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CreepChanged), null);
                    break;
                case CMMEvent.EventType.CimpSettingChanged:
                case CMMEvent.EventType.CimpChanged:
                case CMMEvent.EventType.CEModulusAdaptChanged:
                case CMMEvent.EventType.CAxxAdaptChanged:
                case CMMEvent.EventType.CAFuncAdaptChanged:
                case CMMEvent.EventType.CRelaxAdaptChanged:
                    HandleCMMEvent(new CMMEvent(CMMEvent.EventType.CreepChanged), null);
                    break;
            }
            if (source != AMix)
            {
                AMix.HandleCMMEvent(e, this);
            }
            // An age is skipped only if it is the sender, so an event from one age still reaches
            // the others.
            ListAges.ForEach((age) =>
            {
                if (source != age)
                {
                    age.HandleCMMEvent(e, this);
                }
            });
            if (source != AEmod)
            {
                AEmod.HandleCMMEvent(e, this);
            }
            if (source != AValues)
            {
                AValues.HandleCMMEvent(e, this);
            }
            if (source != AA1Func)
            {
                AA1Func.HandleCMMEvent(e, this);
            }
            if (source != AA2Func)
            {
                AA2Func.HandleCMMEvent(e, this);
            }
            if (source != ARelax)
            {
                ARelax.HandleCMMEvent(e, this);
            }
        }

        /// <summary>
        /// Every check runs even after a failure, so all messages are gathered in errorlist. The
        /// result is false if the mix's maturity settings or any age fail.
        /// </summary>
        public bool CanAdapt(List<string> errorlist)
        {
            bool res = true;
            if (!AMix.AMatFcc.AdMat.Valid(errorlist))
            {
                res = false;
            }
            ListAges.ForEach((x) =>
            {
                if (!x.CanAdapt(errorlist)) { res = false; }
            });
            return res;
        }

        /// <summary>
        /// Each age builds its StorageTempFunc here. The flag stays true until a MatFccChanged or
        /// CImportChanged event reaches HandleCMMEvent.
        /// </summary>
        public void PrepareForAdapt()
        {
            ListAges.ForEach((x) => { x.PrepareForAdapt(); });
            IsPreparedForAdapt = true;
        }
    }
}
