using System.Xml.Serialization;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Databas för täckning
    /// </summary>
    [CanonicalTarget("521E0FF8-8065-4AF9-92FC-0AA1C720B8B4", Scope.CommunicationExchange)]	/* UNIQUEID: 215F9FF0-87BB-44F8-A164-9869812765EE */
	public class MCoveringDB : MAbsDatabase<MAbsInsLayer>
    {
        #region Konstruktorer

        /// <summary>
        /// Läs-konstruktor
        /// </summary>
        /// <param name="ct"></param>
		protected MCoveringDB(CanonicalTargetAttribute ct) : base(ct) { }

        /// <summary>
        /// Konstruktör
        /// </summary>
        public MCoveringDB()
            : base(MDBTypeEnum.Covering)
        {
        }

        /// <summary>
        /// Kopieringskonstruktör
        /// </summary>
        /// <param name="db">db</param>
        public MCoveringDB(MCoveringDB db)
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
            return new MCoveringDB(this);
        }

		/// <summary>
		/// Definitiv inititering
		/// </summary>
        public void DefInit()	/* UNIQUEID: db82c67b-5833-4087-9b95-6965e0899118 */
		{
            // "Ingen", meaning no covering, is stored as a layer with the very high value 1000
            // instead of being left out. This way every choice, including no covering at all, maps
            // to one entry.
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Ingen", "", 1000)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Presenning", "", 30)));
            Objects.Add(new SecCapsule<MAbsInsLayer>(new MInsLayer2013("Högvärdig täckning", "", 3.3)));
        }

        #endregion AbsDatabase abstrakta metoder

    }
}
