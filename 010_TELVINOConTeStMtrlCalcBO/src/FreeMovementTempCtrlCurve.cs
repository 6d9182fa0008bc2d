using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Problem;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    [Serialization.CanonicalTarget("0D5B143A-C422-4369-BBAF-2173603D1552")]
    public class FreeMovementTempCtrlCurve : ICMMEventHandler
    {
        private FreeMovement FM;
        [Serialization.CanonicalExclude]
        private WallForMCMechControlCurve Wall;

        [Serialization.CanonicalExclude]
        public Notifies.NotifyNoArgs NotifyInvalidated { get; set; }

        public double Width { get; set; }
        public double TimeLengthd { get; set; }
        public double CastingTemp { get; set; }
        public double AirTemp { get; set; }
        public double HTC { get; set; }
        public LinearFuncOfDouble TempCtrlCurve { get; private set; }

        public bool IsValid { get { return TempCtrlCurve != null; } }

        public TELVINOProblem2D Problem { get { return Wall != null ? Wall.Problem : null; } }

        protected FreeMovementTempCtrlCurve(Serialization.CanonicalTargetAttribute ct)
        {
        }

        public FreeMovementTempCtrlCurve(FreeMovement fm)
        {
            FM = fm;
            Width = 0.7;
            TimeLengthd = 14.0;
            CastingTemp = 20.0;
            AirTemp = 20.0;
            HTC = 4.0;
        }

        public FreeMovementTempCtrlCurve(FreeMovementTempCtrlCurve s, FreeMovement fm)
        {
            FM = fm;
            Width = s.Width;
            TimeLengthd = s.TimeLengthd;
            CastingTemp = s.CastingTemp;
            AirTemp = s.AirTemp;
            HTC = s.HTC;
            if (s.TempCtrlCurve != null)
                TempCtrlCurve = new LinearFuncOfDouble(s.TempCtrlCurve, null);
        }

        
        public void ImportDataChanged()
        {
            FM.ImportDataChanged();
        }

        public void Changed()
        {
            HandleCMMEvent(new CMMEvent(CMMEvent.EventType.FMAdaptChanged), null);
        }

        public void Invalidate()
        {
            TempCtrlCurve = null;
            if (NotifyInvalidated != null) NotifyInvalidated();
            Changed();
        }

        public void HandleCMMEvent(CMMEvent e, ICMMEventHandler source)
        {
            switch (e.Type)
            {
                case CMMEvent.EventType.MatFccChanged:
                case CMMEvent.EventType.HeatChanged:
                case CMMEvent.EventType.RedFccChanged:
                    Invalidate();
                    if (NotifyInvalidated != null) NotifyInvalidated();
                    Changed();
                    break;
            }
            if (source != FM) FM.HandleCMMEvent(e, this);
        }

        public bool CanCompute(List<string> errorlist)
        {
            bool rest = true;
            MDTYoungConcrete2013 tmat = new MDTYoungConcrete2013();
            if (!FM.AMix.AMatFcc.AdMat.Valid(errorlist)) rest = false;
            if (!FM.AMix.AMatFcc.AdRefFcc.Valid(errorlist)) rest = false;
            if (!FM.AMix.AHeat.AdHeat.Valid(errorlist)) rest = false;
            if (!FM.AMix.AFccRed.AdFccRed.Valid(errorlist)) rest = false;
            return rest;
        }

        public bool PreCompute()
        {
            MDTYoungConcrete2013 tmdt = new MDTYoungConcrete2013();
            if (!FM.AMix.AMatFcc.AdMat.GetRes(tmdt) || !FM.AMix.AMatFcc.AdRefFcc.GetRes(tmdt) ||
                !FM.AMix.AHeat.AdHeat.GetRes(tmdt) || !FM.AMix.AFccRed.AdFccRed.GetRes(tmdt))
                return false;
            MYoungConcrete2013 mat = new MYoungConcrete2013();
            mat.ImportFrom(tmdt);
            Wall = new WallForMCMechControlCurve(Width, TimeLengthd, CastingTemp, AirTemp, HTC, mat);
            return true;
        }

        public bool PostCompute()
        {
            if (!Problem.Results.IsHeatValid) return false;
            TempCtrlCurve = Wall.GetCurve();
            return true;
        }
    }
}

