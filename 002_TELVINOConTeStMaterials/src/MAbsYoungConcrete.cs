using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Abstraktklass för modeller av ung betong från olika versioner
    /// </summary>
    [CanonicalTarget("094A3069-00F7-4ABC-9D07-8501F7A383C2", Scope.CommunicationExchange)]	/* UNIQUEID: A4CAB1A8-43F1-426F-AE7F-3D81B916ECC0 */
	public abstract class MAbsYoungConcrete : MAbsMaterial
	{
        /// <summary>
        /// Recepttypsvariabel
        /// </summary>
        [CanonicalTarget("71C231D5-AA9D-4993-9725-677C29727BC6", Scope.CommunicationExchange)]
        public enum MConcreteRecipeTypeEnum
        {
            /// <summary>
            /// Eget recept
            /// </summary>
            Own,

            /// <summary>
            /// Generellt producentrecept
            /// </summary>
            General,

            /// <summary>
            /// Fullständigt provat
            /// </summary>
            FullyTested
        }

        /// <summary>
        /// Anger om modellen stöder värmeberäkningen
        /// </summary>
        public abstract bool SupportHeat { get; }

        /// <summary>
        /// Anger om modellen stöder mekaniken
        /// </summary>
        public abstract bool SupportMech { get; }

        /// <summary>
        /// Anger om modellen har extrafuktlogiken aktiv
        /// </summary>
        public abstract bool SupportHum { get; }

        /// <summary>
        /// Anger om modellen stöder cementhalt och Fcc28d som parametrar i easyedit
        /// </summary>
        public abstract bool SupportFcc28dCemContEasyEdit { get; }

        /// <summary>
        /// Recepttyp av modellen i klassen, kan inte ändras i xml
        /// </summary>
        [KeepOrder(0)]  //compatibility
        public MConcreteRecipeTypeEnum RecipeTypeWannaBe { get; set; }

        /// <summary>
        /// Recepttyp reflekterande eventuell ej signats-logik
        /// </summary>
        [XmlIgnore]
        public MConcreteRecipeTypeEnum RecipeType
        {
            get
            {
                // Unsigned recipes are always reported as Own, whatever RecipeTypeWannaBe holds,
                // so the serialized type only takes effect once the model is signed.
                if (IsSigned)
                    return RecipeTypeWannaBe;
                else
                    return MConcreteRecipeTypeEnum.Own;
            }
        }

        /// <summary>
        /// Recepttypsvariabelns strängvärde reflekterande eventuell ej signats-logik
        /// </summary>
        [XmlIgnore]
        public string RecipeTypeString
        {
            get
            {
                // The text follows RecipeType rather than RecipeTypeWannaBe, so an unsigned recipe
                // shows as "Eget" even if another type is stored.
                switch (RecipeType)
                {
                    case MConcreteRecipeTypeEnum.Own:
                        return Xlator.X("Eget");
                    case MConcreteRecipeTypeEnum.General:
                        return Xlator.X("Generellt");
                    case MConcreteRecipeTypeEnum.FullyTested:
                        return Xlator.X("Fullprovat");
                    // Values outside the three enum members, for example from a cast integer, fall
                    // back to the Own text rather than throwing.
                    default:
                        return Xlator.X("Eget");
                }
            }
        }

        /// <summary>
        /// Annoteringssträng, markerar modeller som stöder mekaniken
        /// </summary>
        public override string AnnotationString
        {
            get
            {
                // The " (s)" suffix marks models that support the mechanics; all other models get
                // an empty annotation.
                if (SupportMech)
                    return " (s)";
                else
                    return "";
            }
        }

        #region inre beskrivning
        /// <summary>
        /// Inre beskrivning
        /// </summary>
        [XmlIgnore]
        public abstract MBinderClass Binder { get; set; }

        /// <summary>
        /// Betongens hållfasthetsklass
        /// </summary>
        [XmlIgnore]
        public abstract MStrengthClass StrengthClass { get; set; }

        /// <summary>
        /// Betongens konsistensklass
        /// </summary>
        [XmlIgnore]
        public abstract MConsistenceClass ConClass { get; set; }

        /// <summary>
        /// Betongens exponeringsklass
        /// </summary>
        [XmlIgnore]
        public abstract MExpClassComb ExpClass { get; set; }

        /// <summary>
        /// Betongens största stenstorlek
        /// </summary>
        [XmlIgnore]
        public abstract int Dmax { get; set; }
        #endregion

        #region yttre beskrivning
        /// <summary>
        /// Vct
        /// </summary>
        [XmlIgnore]
        public abstract double Vct { get; set; }

        /// <summary>
        /// 28-dygns hållfasthet i tryck
        /// </summary>
        [XmlIgnore]
        public abstract double Fcc28d { get; set; }

        /// <summary>
        /// Cementhalt
        /// </summary>
        [XmlIgnore]
        public abstract double CemCont { get; set; }

        /// <summary>
        /// CO2-ekvivalenter för betongen
        /// </summary>
        [XmlIgnore]
        public abstract double CO2Equ { get; set; }

        /// <summary>
        /// True om <see cref="CO2Equ"/> har givits ett värde
        /// </summary>
        [XmlIgnore]
        public abstract bool HasCO2Equ { get; set; }
        #endregion

        /// <summary>
        /// Konstruktor för read
        /// </summary>
        /// <param name="ct"></param>
		protected MAbsYoungConcrete(CanonicalTargetAttribute ct) : base(ct) { }
        
        /// <summary>
        /// Konstruktör
        /// </summary>
        /// <param name="name">Namn</param>
        /// <param name="descr">Beskrivning</param>
        public MAbsYoungConcrete(string name = "", string descr = "")
            : base(name, descr)
        {
        }

        /// <summary>
        /// Innehållssättning
        /// </summary>
        /// <param name="m">m</param>
        public void SetTo(MAbsYoungConcrete m)
        {
            // Only RecipeTypeWannaBe is copied here; the abstract recipe properties (Binder, Vct,
            // Dmax and so on) are not copied by this method.
            base.SetTo(m);
            RecipeTypeWannaBe = m.RecipeTypeWannaBe;
        }

        /// <summary>
        /// Likhetsjämförelse
        /// </summary>
        /// <param name="obj">obj</param>
        /// <returns>Ja eller nej</returns>
        public override bool Equals(object obj)
        {
            if (obj is MAbsYoungConcrete)
            {
                MAbsYoungConcrete m = (MAbsYoungConcrete)obj;
                // Models with different support flags are never equal, even when their base data
                // matches; the hash code mixes in the same three flags, which keeps Equals and
                // GetHashCode consistent.
                if (SupportMech != m.SupportMech
                    ||SupportHum != m.SupportHum
                    || SupportHeat != m.SupportHeat)
                    return false;
                if (Dmax != m.Dmax)
                    return false;
                // object.Equals treats two null consistence classes as equal and a null and a
                // non-null one as unequal, without throwing.
                if (!object.Equals(ConClass, m.ConClass))
                    return false;
                // The base comparison runs last, after the cheaper checks on flags, Dmax and
                // consistence class have ruled out a match.
                if (!base.Equals(obj))
                    return false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Presentationsnamnet för displayering och equals. ProductName följt av variabler
        /// </summary>
        [XmlIgnore]
        public override string Name
        {
            get
            {
                // Optional parts are left out when they are null or zero, but vct is always
                // appended, so every name contains a vct_ekv entry even when Vct is 0.
                StringBuilder sb = new StringBuilder();
                sb.Append(ProductName);
                if (StrengthClass != null)
                {
                    sb.Append(", ");
                    sb.Append(StrengthClass.Name);
                }

                sb.Append(string.Format(Xlator.X(", vct_ekv={0}"), VariableHandler.Vct.Format(Vct)));

                if (Binder != null)
                {
                    sb.Append(", ");
                    sb.Append(Binder.ToString());
                }
                if (ConClass != null)
                {
                    sb.Append(", ");
                    sb.Append(ConClass.Name);
                }
                // A Dmax of zero or below is treated as unset and leaves the Dmax part out of the
                // name.
                if (Dmax > 0)
                {
                    sb.Append(string.Format(Xlator.X(", Dmax={0}"),
                        VariableHandler.Dmax.FormatWithUnit(Dmax)));
                }
                // The sign text is appended only for signed models, so a signed copy and an
                // unsigned copy of the same recipe get different names.
                if (IsSigned)
                {
                    sb.Append(" (");
                    sb.Append(SignString);
                    sb.Append(")");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Ska upps i tooltip för vyerna för ung betong i kontest, likt Description, men med uppräkning av variabler
        /// </summary>
        [XmlIgnore]
        public string ToolTipInfo
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Xlator.X("Recepttyp: ") + RecipeTypeString);
                // ExpClass is dereferenced without a null check, so the tooltip requires an
                // exposure class to be set.
                sb.Append("\r\n" + ExpClass.ToString());
                if (HasValidFrom)
                    sb.Append(string.Format("\r\n{0} {1}", VariableHandler.ValidFromDate.Name, VariableHandler.ValidFromDate.Format(ValidFrom)));
                if (HasValidTo)
                    sb.Append(string.Format("\r\n{0} {1}", VariableHandler.ValidToDate.Name, VariableHandler.ValidFromDate.Format(ValidTo)));
                if (HasCO2Equ)
                    sb.Append(string.Format("\r\n{0} {1}", VariableHandler.CO2Equ.Name, VariableHandler.CO2Equ.FormatWithUnit(CO2Equ)));
                if (IsHistorical)
                    sb.Append(Xlator.X("\r\nHistoriskt recept"));
                // The description is added last, after the listed variables, and an empty or null
                // description adds no blank line.
                if (!string.IsNullOrEmpty(Description))
                {
                    sb.Append("\r\n");
                    sb.Append(Description);
                }
                return sb.ToString();
            }
        }

		public override int GetHashCode()
		{
			// XOR of the three bools only changes the base hash when an odd number of flags is
			// true, so flag patterns with the same parity hash alike; equal objects still get
			// equal hashes.
			return base.GetHashCode() ^ SupportHum.GetHashCode() ^ SupportMech.GetHashCode() ^ SupportHeat.GetHashCode();
		}

    }
}
