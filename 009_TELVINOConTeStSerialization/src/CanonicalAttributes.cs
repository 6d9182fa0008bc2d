namespace TELVINO.ConTeSt.Serialization
{
  using System;
  using TELVINO.ConTeSt.MiscNoSer;

  /// <summary>
  /// Attribute used for CanonicalMigrators. The constructor specifies which type this migrator
  /// can be used with. Note that several migrators can be specified for the same type.
  /// </summary>
  /// <seealso cref="System.Attribute" />
  [AttributeUsage(AttributeTargets.Class, Inherited=false)]
  public class CanonicalMigratorAttribute : Attribute
  {
    /// <summary>
    /// Key naming the stored type this migrator converts, whether it was given as an identifier
    /// string or taken from a type's target attribute.
    /// </summary>
    internal readonly TypeKey typeKey;
#pragma warning disable 1591
    public CanonicalMigratorAttribute(string guidString)
    {
      this.typeKey = new GuidTypeKey(guidString);
    }

    public CanonicalMigratorAttribute(Type type)
    {
      // Attribute constructors run when the attribute is read through reflection, so this
      // exception surfaces at that lookup rather than at compile time.
      if (!type.HasCanonicalTargetAttribute())
        throw new UnrecoverableException(string.Format("Kan inte läsa ut typinformation från typen {0} utan {1}.", type.FullName, typeof(CanonicalTargetAttribute).Name));
      var targetAtt = type.GetCanonicalTargetAttribute();
      // Reuses the target type's own key, so both constructor forms name the type the same way.
      this.typeKey = targetAtt.typeKey;
    }
#pragma warning restore 1591
  }

  /// <summary>
  /// Class for visiting canonical objects as they are accessed. See <see cref="Extensions.VisitObjects"/>.
  /// </summary>
  public class CanonicalVisitor
  {
    /// <summary>
    /// Either callback may be null, meaning no action at that point.
    /// </summary>
    internal readonly Action<CanonicalObject, ICanonicalFactory> beforeChildren;
    internal readonly Action<CanonicalObject, ICanonicalFactory> afterChildren;
    /// <summary>
    /// Creates a visitor object.
    /// </summary>
    /// <param name="actionBeforeChildren">Action executed when object has been read (and migrated, if applicable)
    /// but before any of its children are visited. The first parameter is the canonical object itself, the second is the canonical factory.
    /// Can be null if no actions are to be taken.</param>
    /// <param name="actionAfterChildren">Action executed when object has been read (and migrated, if applicable)
    /// and after its children have been visited. The first parameter is the canonical object itself, the second is the canonical factory.
    /// Can be null if no actions are to be taken.</param>
    public CanonicalVisitor(Action<CanonicalObject, ICanonicalFactory> actionBeforeChildren, Action<CanonicalObject, ICanonicalFactory> actionAfterChildren)
    {
      // Stored as given without a null check; null stays a valid value.
      this.beforeChildren = actionBeforeChildren;
      this.afterChildren = actionAfterChildren;
    }
  }
}
