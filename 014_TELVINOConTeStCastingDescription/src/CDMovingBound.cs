/*
 * Casting-description wrapper for a moving boundary from the geometry. It is built with its owning
 * casting block and exposes the geometry boundary both under its own type and as the abstract
 * boundary that the base class expects.
 */
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;


namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("C0791C28-9F9A-422F-B2AF-48DA3AC485D7", Scope.Xml)]
    public class CDMovingBound : CDAbsBound
    {
        SGMovingBound theBoundary;
        public SGMovingBound TheBoundary
        {
            get { return theBoundary; }
        }

        /// <summary>
        /// Returns the same object as TheBoundary, typed as the abstract boundary.
        /// </summary>
        public override SGAbsBound AbsBoundary
        {
            get { return theBoundary; }
        }

        protected CDMovingBound(CanonicalTargetAttribute ct) : base(ct) { }

        public CDMovingBound(SGMovingBound b, TELVINO.ConTeSt.CastingDescription.CDBlock cdb) : base(cdb) 
        {
            theBoundary = b;
        }

    }
}
