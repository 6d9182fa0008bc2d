/*
 * Holds the database of conventional formwork layers, an MAbsDatabase of MAbsInsLayer entries
 * tagged with MDBTypeEnum.ConventionalFormwork. The parameterless constructor only sets that type
 * on the base, and DefInit then fills Objects with 24 fixed MInsLayer2013 entries, each wrapped in
 * a SecCapsule. The protected CanonicalTargetAttribute constructor is handed straight to the base,
 * and Clone builds its copy through the copy constructor.
 */
using System.Xml.Serialization;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Databas för konventionell formendel
    /// </summary>
    [CanonicalTarget("0A3EC4C0-DCDE-4FEC-BA5C-EF48081BA7F6", Scope.CommunicationExchange)]	/* UNIQUEID: 890F91A1-C1CA-4CF6-A3A1-A4FA40314FD4 */
	public class MConvFormworkDB : MAbsDatabase<MAbsInsLayer>
    {
        #region Konstruktorer

        /// <summary>
        /// Läs-konstruktor
        /// </summary>
        /// <param name="ct"></param>
		protected MConvFormworkDB(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Konstruktör
        /// </summary>
        public MConvFormworkDB()
            : base(MDBTypeEnum.ConventionalFormwork)
        {
        }

        /// <summary>
        /// Kopieringskonstruktör
        /// </summary>
        public MConvFormworkDB(MConvFormworkDB db)
            : base(db)
        {
        }

        #endregion Konstruktorer

        #region AbsDatabase abstrakta metoder

        /// <summary>
        /// Kloner sin databas
        /// </summary>
        public override object Clone()
        {
            // Builds the copy through the copy constructor, which passes the source to the base
            // copy constructor; this class has no fields of its own, so nothing more is copied
            // here.
            return new MConvFormworkDB(this);
        }

		/// <summary>
		/// Definitiv inititering
		/// </summary>
        public void DefInit()	/* UNIQUEID: 3b93dde2-60cc-4cbb-a13d-40e617dd85e0 */
		{
            // Appends to Objects without clearing it first, so calling DefInit twice adds all 24
            // entries again. Each entry gets a Swedish display name, an empty second string and a
            // numeric value, and the order of these calls is the order in the list. The three
            // steel entries run 49.8, 2.8, 1.1 from uninsulated to well insulated.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Stål 3mm, oisolerat", "", 49.8)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Stål 3mm, isolerat", "", 2.8)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Stål 3mm, väl isolarat", "", 1.1)));
            // Six plywood entries, uninsulated, from 12 to 19 mm; the value falls as thickness
            // rises, 9.46 at 12 mm down to 6.42 at 19 mm.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 12mm, oisolerat", "", 9.46)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 14mm, oisolerat", "", 8.33)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 15mm, oisolerat", "", 7.87)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 17mm, oisolerat", "", 7.07)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 18mm, oisolerat", "", 6.73)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 19mm, oisolerat", "", 6.42)));
            // The same six thicknesses, insulated, with values between 2.26 and 2.03.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 12mm, isolerat", "", 2.26)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 14mm, isolerat", "", 2.19)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 15mm, isolerat", "", 2.15)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 17mm, isolerat", "", 2.09)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 18mm, isolerat", "", 2.06)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 19mm, isolerat", "", 2.03)));
            // The same six thicknesses with 30 mm of unbroken cellular plastic added, with values
            // between 1.58 and 1.47.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 12mm + obruten cellplast 30mm", "", 1.58)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 14mm + obruten cellplast 30mm", "", 1.55)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 15mm + obruten cellplast 30mm", "", 1.53)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 17mm + obruten cellplast 30mm", "", 1.5)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 18mm + obruten cellplast 30mm", "", 1.48)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Plywood 19mm + obruten cellplast 30mm", "", 1.47)));
            // Three 25 mm timber entries, uninsulated, insulated and well insulated, with values
            // 5, 1.9 and 0.9.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Trä 25mm, oisolerat", "", 5)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Trä 25mm, isolerat", "", 1.9)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Trä 25mm, väl isolerat", "", 0.9)));
        }

        #endregion AbsDatabase abstrakta metoder

    }
}
