using System;

namespace TELVINO.ConTeSt.Materials
{
    /// <summary>
    /// Marks a member whose place among the stored members is kept for compatibility with older
    /// files; the serializer keys members by name, so the mark changes nothing when reading.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false)]
    public class KeepOrderAttribute : Attribute
    {
        public int Order { get; private set; }

        public KeepOrderAttribute(int order)
        {
            Order = order;
        }
    }
}
