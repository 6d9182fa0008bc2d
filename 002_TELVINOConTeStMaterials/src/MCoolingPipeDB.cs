using System.Xml.Serialization;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Databas med olika modeller av kylrör i betong
    /// </summary>
    [CanonicalTarget("42CEBBEF-DAC5-4BB3-ABE6-45BEC1F07B83", Scope.CommunicationExchange)]	/* UNIQUEID: EF77EC73-D623-409B-82B2-CC62776E3C9E */
	public class MCoolingPipeDB : MAbsDatabase<MAbsInsLayer>
    {
        #region Konstruktorer

        /// <summary>
        /// Läs-konstruktor
        /// </summary>
        /// <param name="ct"></param>
		protected MCoolingPipeDB(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Konstruktör
        /// </summary>
        public MCoolingPipeDB()
            : base(MDBTypeEnum.CoolingPipes)
        {
        }

        /// <summary>
        /// Kopieringskonstruktör
        /// </summary>
        /// <param name="db">db</param>
        public MCoolingPipeDB(MCoolingPipeDB db)
            : base(db)
        {
        }

        #endregion Konstruktorer

        #region AbsDatabase abstrakta metoder

        /// <summary>
        /// Clone kloner sin databas 
        /// </summary>
        /// <returns>se ovan</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the base copy logic decides how deep
            // the clone is.
            return new MCoolingPipeDB(this);
        }

		/// <summary>
		/// Definitiv inititering
		/// </summary>
        public void DefInit()	/* UNIQUEID: 2ca43e7b-f396-4c5b-876e-dabaa1455608 */
		{
            // The only default entry gets the value 1000, which is the same value that the
            // covering database gives to "Ingen", meaning no covering. DefInit does not check for
            // duplicates, so calling it twice adds the entry again.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Stålrör", "", 1000)));
        }

        #endregion AbsDatabase abstrakta metoder

    }
}
