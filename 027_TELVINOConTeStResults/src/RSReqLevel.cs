/*
 * Represents a requirement level for one result value type, with a description and a numeric
 * level, and can be compared by value.
 */
using System;

using TELVINO.ConTeSt;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.CastingDescription;

namespace TELVINO.ConTeSt.Results
{
    [CanonicalTarget("61CFB439-8679-4656-99B3-ECEB91A0AF0A", Scope.Product)]
    public class RSReqLevel : IEquatable<RSReqLevel>
    {
        public RSResultValueTypeEnum ValueType { get; }
        public double ReqLevel { get; private set; }
        public string Descr { get; private set; }

        protected RSReqLevel(CanonicalTargetAttribute cta) { }
        public RSReqLevel(string descr, double level, RSResultValueTypeEnum valuetype)
        {
            ValueType = valuetype;
            // The stored text carries the translated prefix, so Equals compares the prefixed
            // descriptions.
            Descr = Xlator.X("Krav ") + descr;
            ReqLevel = level;
        }

        /// <summary>
        /// Equal only when the type, the exact level and the description all match.
        /// </summary>
        public bool Equals(RSReqLevel other)
        {
            if (ValueType != other.ValueType)
                return false;
            if (ReqLevel != other.ReqLevel)
                return false;
            if (Descr != other.Descr)
                return false;
            return true;
        }
    }
}
