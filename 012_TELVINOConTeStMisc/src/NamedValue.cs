/*
 * Pairs a name with a value of any type, and ToString shows only the name. Two instances are equal
 * when their names match exactly (ordinal, case-sensitive) and their values are equal by
 * object.Equals. Null names or null values therefore compare equal to each other.
 */
using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.XlateBase;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    [CanonicalTarget("9C2D25B8-4ABD-453B-BE71-71E3EE261301")]
    public class NamedValue<T>
    {
        public string Name { get; set; }
        public T Value { get; set; }

        protected NamedValue(CanonicalTargetAttribute cta)
        { }

        public NamedValue()
        {
            Name = "";
        }

        public NamedValue(string name, T v)
        {
            Name = name;
            Value = v;
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            if (obj is NamedValue<T>)
            {
                NamedValue<T> o = (NamedValue<T>)obj;
                if (!string.Equals(this.Name, o.Name)) return false;
                if (!object.Equals(this.Value, o.Value)) return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // The hash comes from Name and Value, matching Equals.
            unchecked
            {
                // The result is Name's hash times 31 plus Value's hash, and unchecked lets
                // overflow wrap instead of throwing.
                int h = Name == null ? 0 : Name.GetHashCode();
                h = h * 31 + (Value == null ? 0 : Value.GetHashCode());
                return h;
            }
        }
    }
}
