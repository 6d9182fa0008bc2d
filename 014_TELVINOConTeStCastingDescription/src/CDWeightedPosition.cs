/*
 * Pairs a position with a weight, which defaults to 1, and orders and equates instances by
 * position alone.
 */
using System;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.CastingDescription
{
    [CanonicalTarget("F99CE760-415E-46E0-96C5-FC280052D1AA", Scope.dataLocaleDMP)]
    public class CDWeightedPosition : IComparable<CDWeightedPosition>, IEquatable<CDWeightedPosition>
    {
        double thePosition;
        double theWeigth;

        public double Position { get => thePosition; set => thePosition = value; }
        public double Weight { get => theWeigth; set => theWeigth = value; }

        protected CDWeightedPosition(CanonicalTargetAttribute ct) //Deserialization constructor.
        {
        }
        public CDWeightedPosition(double pos=0,double weight=1)
        {
            this.thePosition = pos;
            this.theWeigth = weight;
        }
        public CDWeightedPosition(CDWeightedPosition wp)
        {
            this.thePosition = wp.Position;
            this.theWeigth = wp.Weight;
        }

        /// <summary>
        /// Compares both fields, unlike Equals, which looks only at position: (2, 1) and (2, 5) are
        /// Equals but not ValueEquals.
        /// </summary>
        public bool ValueEquals(CDWeightedPosition other)
        {
            return thePosition == other.thePosition && theWeigth == other.theWeigth;
        }
        public override bool Equals(object obj)
        {
            // Returns false for null or any other type before the cast.
            return obj is CDWeightedPosition && Equals((CDWeightedPosition)obj);
        }

        /// <summary>
        /// Hashes only the position, the same field that Equals and CompareTo use.
        /// </summary>
        public override int GetHashCode()
        {
            return thePosition.GetHashCode();
        }

        public int CompareTo(CDWeightedPosition other)
        {
            return thePosition.CompareTo(other.thePosition);
        }

        public bool Equals(CDWeightedPosition other)
        {
            return this.CompareTo(other) == 0;
        }
    }
}
