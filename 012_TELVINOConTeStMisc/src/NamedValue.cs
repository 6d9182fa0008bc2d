using System;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.XlateBase;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Misc
{
    /// <summary>
    /// Equality compares both Name and Value.
    /// </summary>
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
            // The hash comes from object identity, so two equal instances usually hash differently
            // and hash-based collections will not match them.
            return base.GetHashCode();
        }
    }
}
