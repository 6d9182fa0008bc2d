/*
 * Holds named double values for a structure in one dictionary, read and written through the string
 * indexer. It holds adjustable sizes registered with AddSize and derived values that the
 * calculator delegates write during ReCalc. A set runs every individual validator, rolls back on
 * the first failure and otherwise recomputes all derived values. Collective validators are checked
 * separately by Validate or CheckValidity, and GetRepDescr turns the structure sizes into report
 * rows.
 */
using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.StructureGeometry
{
    [CanonicalTarget("E7754745-CD67-4AC7-9B60-2031CEE16D07", Scope.CT_Infrastructure)]
    public class SGSizeManager
    {
        [CanonicalTarget("A2E39D90-6241-4F2F-B056-4DB02FC873AB", Scope.CT_Infrastructure)]
        public class SizeDef
        {
            [CanonicalTarget("98B05661-2E22-4E82-BAF2-0743F61505C2", Scope.CT_Infrastructure)]
            public enum TypeEnum { StructureSize, MeasurementSize };
            public string Name, ID, Unit;
            public bool Horisontal;
            public string StartCalcName, StopCalcName;
            public int Layer;
            public bool Show;
            public bool IsInt;
            public TypeEnum SizeDefType;
            protected SizeDef(CanonicalTargetAttribute ct)
            {
            }
            public SizeDef(string id, string name, bool horz, string start,
                           string stop, int layer, TypeEnum sdt = TypeEnum.StructureSize,
                           bool show = true, bool isint = false)
            {
                ID = id;
                Name = name;
                Horisontal = horz;
                StartCalcName = start;
                StopCalcName = stop;
                Layer = layer;
                Show = show;
                SizeDefType = sdt;
                IsInt = isint;
            }
        }
        List<SGSizeManager.SizeDef> listSizeDefs;
        /// <summary>
        /// Holds registered sizes and calculator results alike. Only keys already present can be
        /// set through the indexer.
        /// </summary>
        Dictionary<string, double> theValues;
        [CanonicalExclude]
        protected Dictionary<string, Validator> individualValidators;
        [CanonicalExclude]
        protected Dictionary<string, Validator> collectiveValidators;
        [CanonicalExclude]
        protected Dictionary<string, Calculator> theCalculators;
        public delegate bool Validator(SGSizeManager sm);
        public delegate double Calculator(SGSizeManager sm);

        /// <summary>
        /// Returns the live list itself, so changes made through it affect this manager.
        /// </summary>
        public IList<SGSizeManager.SizeDef> ListSizeDefs
        {
            get
            {
                return listSizeDefs;
            }
        }
        /// <summary>
        /// Leaves listSizeDefs and theValues null. Any indexer access before they are supplied
        /// fails inside the getter and surfaces as an UnrecoverableException.
        /// </summary>
        protected SGSizeManager(CanonicalTargetAttribute ct)
        {
            individualValidators = new Dictionary<string, Validator>();
            collectiveValidators = new Dictionary<string, Validator>();
            theCalculators = new Dictionary<string, Calculator>();
        }
        public SGSizeManager()
        {
            listSizeDefs = new List<SGSizeManager.SizeDef>();
            theValues = new Dictionary<string, double>();
            individualValidators = new Dictionary<string, Validator>();
            collectiveValidators = new Dictionary<string, Validator>();
            theCalculators = new Dictionary<string, Calculator>();
        }
        protected void AddSize(string id, string name, double defvalue, bool horz, string start, string stop, int layer = 1, 
                                SGSizeManager.SizeDef.TypeEnum sdt = SGSizeManager.SizeDef.TypeEnum.StructureSize, bool show = true, bool isint = false)
        {
            // A repeated id appends a second SizeDef, and the later default overwrites the value.
            listSizeDefs.Add(new SGSizeManager.SizeDef(id, name, horz, start, stop, layer, sdt, show, isint));
            theValues[id] = defvalue;
        }
        public void ReCalc()
        {
            try
            {
                // Each calculator reads through the indexer, so it sees the values written earlier
                // in this same pass. A key not yet present throws, and any failure is rewrapped as
                // an UnrecoverableException.
                foreach (var e in theCalculators)
                    theValues[e.Key] = e.Value(this);
            }
            catch (Exception e)
            {
                throw new UnrecoverableException(Xlator.XI("3ce02853-3cfc-4c64-ae84-352f37249a35", "Kan inte kalkylera"), e);
            }
        }
        public void Validate()
        {
            // Stops at the first failing collective validator. Individual validators are not
            // consulted here.
            foreach (var e in collectiveValidators)
                if (!e.Value(this))
                    throw new RecoverableException(Xlator.XI("f49ebb85-5fa9-4507-ad9a-fb8c1094b73b", "Bryter villkor: ") + e.Key);
        }
		public bool CheckValidity(List<string> errmsg)
		{
			bool ret = true;
			// Unlike Validate, every failing validator adds a message and the loop continues. With
			// no collective validators the method returns true; errmsg must not be null.
			foreach (var e in collectiveValidators)
				if (!e.Value(this))
				{
					errmsg.Add(Xlator.XI("63c81d99-f971-484a-a094-871301439c4b", "Storleksdefinitioner bryter villkor: ") + e.Key);
					ret = false;
				}
			return ret;
		}
		public double this[string id]  // indexer declaration
        {
            get
            {
                try
                {
                    // A missing id raises a KeyNotFoundException, which is rewrapped with the id
                    // appended.
                    return theValues[id];
                }
                catch (Exception e)
                {
                    throw new UnrecoverableException(Xlator.XI("8a2612ef-691a-42b0-8953-beb2c88a3593", "Kan inte hitta ") + id, e);
                }
            }
            set
            {
                // Reading first makes an unknown id fail before anything is stored, so the setter
                // never adds keys.
                double oldval = this[id];
                try
                {
                    theValues[id] = value;
                }
                catch (Exception e)
                {
                    throw new UnrecoverableException(Xlator.XI("22cafa9d-d99a-45d5-b8b4-5cbc6ee09a03", "Kan inte sätta ") + id, e);
                }
                // All individual validators run against the whole state, not just id, so a value
                // that already breaks another check blocks every set. On failure only id is
                // restored and ReCalc is skipped.
                foreach (var e in individualValidators)
                    if (!e.Value(this))
                    {
                        theValues[id] = oldval;
                        throw new RecoverableException(Xlator.XI("4e6b7a21-3a92-4fa5-8d26-53e6f0b7547a", "Bryter villkor: ") + e.Key);
                    }
                // Recomputes every calculator, so a value set on a derived key such as x2 is
                // overwritten right here.
                ReCalc();
            }
        }
        public virtual void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
        {
            // Only StructureSize entries are reported, whatever their Show flag. For IsInt entries
            // the cast truncates, so 4.7 prints as 4.
            foreach (SGSizeManager.SizeDef l in listSizeDefs)
            {
                if (l.SizeDefType == SGSizeManager.SizeDef.TypeEnum.StructureSize)
                {
                    if (l.IsInt)
                        listrows.Add(MIReportTextRow.GetTextParagraph(l.Name + " : " + VariableHandler.GeneralInteger.Format((int)this[l.ID]), curtab));
                    else
                        listrows.Add(MIReportTextRow.GetTextParagraph(l.Name + " : " + VariableHandler.GeoPos.FormatWithUnit(this[l.ID]), curtab));
                }
            }
        }
    }
}
