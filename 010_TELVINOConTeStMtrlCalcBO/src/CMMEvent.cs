/*
 * Defines the notification passed between CMM event handlers. Each CMMEvent carries one EventType,
 * and that value is fixed when the event is constructed because the setter is private. The nested
 * enum lists the kinds of change that can be signalled, so callers refer to them as
 * CMMEvent.EventType.
 */
using System;

namespace TELVINO.ConTeSt.MtrlCalcBO
{
    public class CMMEvent
    {
        public EventType Type { get; private set; }

        public CMMEvent(EventType type)
        {
            Type = type;
        }

        /// <summary>
        /// Every member has an explicit number, so reordering or inserting names does not change
        /// the number of an existing name.
        /// </summary>
        public enum EventType
        {
            MixCreated = 0,
            StructureChanged = 1,
            MatFccChanged = 2,
            MFImportChanged = 3,
            MFPrelFccAdapChanged = 4,
            MFPointSelChanged = 5,
            MFMatAdapChanged = 6,
            MFRefFccAdapChanged = 7,
            HeatChanged = 8,
            HImportChanged = 9,
            HCutOffChanged = 10,
            HHeatAdapChanged = 11,
            RedFccChanged = 12,
            CreepChanged = 13,
            CImportChanged = 14,
            CPreparedStatusChanged = 15,
            CEModulusAdaptChanged = 16,
            CAxxAdaptChanged = 17,
            CAFuncAdaptChanged = 18,
            CRelaxAdaptChanged = 19,
            FreeMovementChanged = 20,
            FMImportChanged = 21,
            FMAdaptChanged = 22,
            StressChanged = 23,
            SImportChanged = 24,
            SPreparedStatusChanged = 25,
            SAdaptChanged = 26,
            CimpChanged = 27,
            CimpSettingChanged = 28,
            WaterbathChanged = 29,
            FccPointChanged = 30,
            MCompChanged = 31,
            MCompChemChanged = 32,
            MProportChanged = 33,
            ElProgramsChanged = 34,
            ElProgramChanged = 35,
            ElProgramValuesChanged = 36
        }

    }
}
