/*
 * Converts registered .NET objects into a tree of canonical entities, and rebuilds real objects
 * from such a tree, using type registrations made on this instance. Registration fills two
 * mirrored maps, type to key and key to type, and keeps reflection info for object types. The
 * canonicalizing side walks each object through a factory and turns each base class into a nested
 * canonical object. The realizing side maps keys back to types, creates instances and fills them.
 * A per-call map of already realized entities makes shared or cyclic entities come back as one
 * instance, and type descriptors are built on demand and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TELVINO.ConTeSt.Serialization {

  using ReferenceDictionary = Dictionary<ICanonicalEntity, object>;

  internal class Canonicalizer {

    /// <summary>
    /// Reflection info (scope and attributed flag) per registered object or enum type. Alias-only
    /// types never appear here, which is how IsCanonicalizableObjectType tells them apart from
    /// object types.
    /// </summary>
    private Dictionary<Type, ReflectInfo> canonicalizableObjectTypesInfo =
      new Dictionary<Type, ReflectInfo>();

    /// <summary>
    /// Type-to-key half of the registration maps. Both register methods write it and
    /// realizableObjectTypes together, so each map is the inverse of the other.
    /// </summary>
    private Dictionary<Type, TypeKey> canonicalizableObjectTypeKeys =
      new Dictionary<Type, TypeKey>();

    /// <summary>
    /// Key-to-type half, read by InferType to resolve GUID and alias keys when rebuilding.
    /// </summary>
    private Dictionary<TypeKey, Type> realizableObjectTypes =
      new Dictionary<TypeKey, Type>();

    /// <summary>
    /// Exact types written as plain values. Arrays of these, except string arrays, are matched
    /// separately in IsCanonicalizableValueType.
    /// </summary>
    private HashSet<Type> canonicalizableValueTypes = new HashSet<Type>();

    /// <summary>
    /// Keyed by the full type passed in, so each closed generic type gets its own descriptor.
    /// Entries are never removed for the life of the instance.
    /// </summary>
    private Dictionary<Type, TypeDescriptor> typeDescriptorCache =
      new Dictionary<Type, TypeDescriptor>();

    /// <summary>
    /// Copied into a local before it is handed to the factory by ref, so any change the factory
    /// makes to it is not read back.
    /// </summary>
    private const bool treatArraysOfValueTypeAsValueType = true;

    /// <summary>
    /// Seeds the plain value types and alias keys for the standard generic collections.
    /// Nullable&lt;&gt; is instead registered as an object type with Scope.NONE and not attributed,
    /// which also puts it in the reflection-info map.
    /// </summary>
    public Canonicalizer() {
      canonicalizableValueTypes.Add(typeof(bool));
      canonicalizableValueTypes.Add(typeof(byte));
      canonicalizableValueTypes.Add(typeof(sbyte));
      canonicalizableValueTypes.Add(typeof(char));
      canonicalizableValueTypes.Add(typeof(decimal));
      canonicalizableValueTypes.Add(typeof(double));
      canonicalizableValueTypes.Add(typeof(float));
      canonicalizableValueTypes.Add(typeof(int));
      canonicalizableValueTypes.Add(typeof(uint));
      canonicalizableValueTypes.Add(typeof(long));
      canonicalizableValueTypes.Add(typeof(ulong));
      canonicalizableValueTypes.Add(typeof(short));
      canonicalizableValueTypes.Add(typeof(ushort));
      canonicalizableValueTypes.Add(typeof(string));
      canonicalizableValueTypes.Add(typeof(DateTime));
      RegisterAliasTypeKey(typeof(List<>),
        new AliasTypeKey("List`1"));
      RegisterAliasTypeKey(typeof(Dictionary<,>),
        new AliasTypeKey("Dictionary`2"));
      RegisterAliasTypeKey(typeof(SortedDictionary<,>),
        new AliasTypeKey("SortedDictionary`2"));
      RegisterAliasTypeKey(typeof(SortedList<,>),
        new AliasTypeKey("SortedList`2"));
      RegisterCanonicalizableObjectType(typeof(Nullable<>),
        new AliasTypeKey("Nullable`1"), Scope.NONE, false);
    }

    /// <summary>
    /// Writes only the two key maps and no reflection info, so the type never counts as an object
    /// type. Repeating the same type and key does nothing, and a clash throws.
    /// </summary>
    public void RegisterAliasTypeKey(Type type, AliasTypeKey typeKey) {
      if (CheckDuplicateTypeRegistration(type, typeKey, null, null)) {
        return;
      }
      canonicalizableObjectTypeKeys[type] = typeKey;
      realizableObjectTypes[typeKey] = type;
    }

    public void RegisterCanonicalizableObjectType(Type type,
                                                  TypeKey typeKey,
                                                  Scope scope,
                                                  bool attributed) {
      // Enums always get Scope.ENUM, and this happens before the duplicate check. Repeat
      // registrations of an enum therefore compare equal whatever scope the caller gave.
      if (typeof(Enum).IsAssignableFrom(type)) {
        scope = Scope.ENUM;
      }
      if (CheckDuplicateTypeRegistration(type, typeKey, scope, attributed)) {
        return;
      }
      canonicalizableObjectTypesInfo[type] = new ReflectInfo(scope, attributed);
      canonicalizableObjectTypeKeys[type] = typeKey;
      realizableObjectTypes[typeKey] = type;
    }

    /// <summary>
    /// Returns false for a new type and key, and true for an exact repeat, after which the caller
    /// does nothing. It throws on any conflict, and alias calls pass null scope and attributed.
    /// Example: registering List&lt;&gt; by alias twice returns true. Registering it afterwards as
    /// an object type with the same key throws at the last branch, because no reflection info
    /// exists yet but scope is non-null.
    /// </summary>
    private bool CheckDuplicateTypeRegistration(
                                    Type type, TypeKey typeKey,
                                    Scope? scope, bool? attributed) {
      if (!canonicalizableObjectTypeKeys.ContainsKey(type) &&
          !realizableObjectTypes.ContainsKey(typeKey)) {
        return false;
      }
      // The same type is already mapped to a different key.
      if (canonicalizableObjectTypeKeys.ContainsKey(type) &&
          !(canonicalizableObjectTypeKeys[type]).Equals(typeKey)) {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Dubbel registrering av typen {type.FullName} " +
          $"med olika typidentifierare: " +
          $"{canonicalizableObjectTypeKeys[type]} och {typeKey.ToString()}");
      }
      // The same key is already mapped to a different type.
      if (realizableObjectTypes.ContainsKey(typeKey) &&
          !realizableObjectTypes[typeKey].Equals(type)) {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Dubbel registrering av typerna {realizableObjectTypes[typeKey].FullName} " +
          $"och {type.FullName} med samma typidentifierare: {typeKey.ToString()}");
      }
      // A repeat registration as an object type must match the stored scope and attributed flag
      // exactly. An alias repeat, which passes nulls, of a type already registered as an object
      // type also throws here.
      if (canonicalizableObjectTypesInfo.ContainsKey(type)) {
        if (scope == null ||
            attributed == null ||
            !(canonicalizableObjectTypesInfo[type].scope).Equals(scope) ||
            !(canonicalizableObjectTypesInfo[type].attributed).Equals(attributed)) {
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
            $"Dubbel registrering av typen {type.FullName} " +
            $"med olika scope eller attributed parametrar");
        }
      }
      else if (scope != null || attributed != null) {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Dubbel registrering av typen {type.FullName} " +
          $"med olika scope eller attributed parametrar");
      }
      return true;
    }

    /// <summary>
    /// Public entry for canonicalizing; the root must be a registered non-enum object type. A new
    /// factory is made for each call, and the root starts at inheritance depth 0.
    /// </summary>
    public CanonicalObject ToCanonicalObject(object realObject) {
      Type type = realObject.GetType();
      if (!IsCanonicalizableObjectType(type)) {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Försök att konvertera oregistrerad objekttyp {type.FullName} " +
          $"till kanonisk form.");
      }
      IReferencePreservingCanonicalFactory factory = new CanonicalFactory();
      return (CanonicalObject)ToCanonicalObject(realObject, type, 0, factory);
    }

    /// <summary>
    /// An ArgumentException from anywhere in rebuilding is rethrown as RecoverableException.
    /// Examples are MakeGenericType with the wrong argument count or Array.CreateInstance with a
    /// negative length. Other exceptions pass through unchanged.
    /// </summary>
    public object ToRealObject(CanonicalObject canonicalObject) {
      try {
        // A fresh map is made for each call, so realized identities are shared only within one
        // tree.
        return ToRealObject(canonicalObject, new ReferenceDictionary(new ReferenceEqualityComparer()));
      }
      catch (ArgumentException e) {
        throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(
          TELVINO.ConTeSt.MiscNoSer.Xlator.XI("406e6ab9-7d49-4a76-8857-f2bff28b692a",
          "Fel vid återskapande av data."), e);
      }
    }

    /// <summary>
    /// Dispatches on the type passed in, which is not always realObject's runtime type, because
    /// callers pass a base type at depth &gt; 0. Tests run in the order value, enum, object,
    /// collection, so a registered object type that also implements IList is canonicalized as an
    /// object.
    /// </summary>
    private ICanonicalEntity ToCanonicalEntity(object realObject, Type type,
                                               int inheritanceDepth,
                                               IReferencePreservingCanonicalFactory factory) {
      // Null values arrive with a null type, so this check must come before any use of type.
      if (realObject == null) {
        return null;
      }
      if (IsCanonicalizableValueType(type)) {
        if (type.IsArray) {
          bool dummy = treatArraysOfValueTypeAsValueType;
          return factory.NewCanonicalValueArray((Array)realObject, ref dummy);
        }
        else {
          return factory.NewCanonicalValue(realObject);
        }
      }
      else if (IsCanonicalizableEnumType(type)) {
        // Enums are stored as their type key plus the value widened to long. For example, an enum
        // member whose underlying value is 3 becomes 3L.
        return factory.NewCanonicalEnum(InferTypeKey(type), ((IConvertible)realObject).ToInt64(null));
      }
      else if (IsCanonicalizableObjectType(type)) {
        return ToCanonicalObject(realObject, type, inheritanceDepth, factory);
      }
      else if (IsCanonicalizableCollectionType(type)) {
        return ToCanonicalCollection(realObject, type, inheritanceDepth, factory);
      }
      throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
        $"Försök att konvertera object av typen {type.FullName} till " +
        $"kanonisk form trots att den inte är varken ett kanoniserbart " +
        $"värde, enum, objekt eller collection typ.");
    }

    private ICanonicalEntity ToCanonicalCollection(object realObject, Type type,
                                                   int inheritanceDepth,
                                                   IReferencePreservingCanonicalFactory factory) {
      ICanonicalEntity thisCC;
      List<ICanonicalEntity> thisList;
      // The flag starts true only for a standalone collection; a collection reached as a base-type
      // part (depth > 0) starts false. If the flag is still true after the factory call, the
      // entity is returned with no children added.
      bool reference = inheritanceDepth == 0;
      if (realObject is Array) {
        CanonicalArray canonicalArray = factory.NewCanonicalArray(
                               InferTypeKey(type.GetElementType()),
                               (Array)realObject, ref reference);
        if (reference) {
          return canonicalArray;
        }
        // Lengths for each rank are stored for rebuilding. For example, a string[2,3] is not a
        // value array, so it comes here and gets dimension {2,3}.
        int arrayRank = type.GetArrayRank();
        canonicalArray.dimension = new int[arrayRank];
        for (int i = 0; i < arrayRank; i++) {
          canonicalArray.dimension[i] = ((Array)realObject).GetLength(i);
        }
        thisCC = canonicalArray;
        thisList = canonicalArray;
      }
      else {
        CanonicalCollection cc = factory.NewCanonicalCollection(
                                         InferTypeKey(type),
                                         realObject, ref reference);
        if (reference) {
          return cc;
        }
        thisCC = cc;
        thisList = cc;
      }
      // Enumerating a multi-dimensional array visits the last index fastest. This is the same
      // order in which the rebuild loop in ToRealObject writes elements back.
      foreach (object childRealObject in ((IEnumerable)realObject)) {
        Type childType = childRealObject == null
                       ? null
                       : childRealObject.GetType();
        // Dictionary entries, generic or not, become CanonicalPair nodes whose key and value are
        // converted separately. Key and Value are read through reflection because the pair's type
        // arguments are not known here.
        if (childType != null &&
            ((childRealObject is DictionaryEntry) ||
             (childType.IsGenericType &&
              childType.GetGenericTypeDefinition() ==
                              typeof(KeyValuePair<,>)))) {
          object childKey = childType.GetProperty("Key").GetValue(childRealObject);
          object childValue = childType.GetProperty("Value").GetValue(childRealObject);
          ICanonicalEntity childCanonicalKey = ToCanonicalEntity(
                                                 childKey,
                                                 childKey != null ? childKey.GetType() : null,
                                                 0, factory);
          ICanonicalEntity childCanonicalValue = ToCanonicalEntity(
                                                 childValue,
                                                 childValue != null ? childValue.GetType() : null,
                                                 0, factory);
          thisList.Add(new CanonicalPair(childCanonicalKey,
                                         childCanonicalValue));
          continue;
        }
        // A null element is kept as a null entry in the list.
        thisList.Add(ToCanonicalEntity(childRealObject, childType, 0, factory));
      }
      return thisCC;
    }

    private CanonicalObject ToCanonicalObject(object realObject, Type type,
                                              int inheritanceDepth,
                                              IReferencePreservingCanonicalFactory factory) {
      bool reference = (inheritanceDepth == 0);
      CanonicalObject co = factory.NewCanonicalObject(InferTypeKey(type), realObject, ref reference);
      if (reference) {
        return co;
      }
      // The hook runs only at the outermost level, and only when the factory returned a node to be
      // filled. So it fires once per filled object, not once per base-type level.
      if (inheritanceDepth == 0 && realObject is IPreCanonicalize) {
        ((IPreCanonicalize)realObject).PreCanonicalizeAction();
      }
      // Fetched before walking the base type, so an unregistered type throws here.
      TypeDescriptor typeDescriptor = GetTypeDescriptor(type);
      // Each base class other than Object or ValueType is canonicalized from the same object at
      // depth + 1 into baseTypeObject. For example, C : B : A yields C's node holding B's, which
      // holds A's. A base type that is neither registered nor a collection makes ToCanonicalEntity
      // throw.
      if (type.BaseType != typeof(Object) && type.BaseType != typeof(ValueType)) {
        co.baseTypeObject = ToCanonicalEntity(realObject, type.BaseType,
                                              inheritanceDepth + 1, factory);
      }
      // Members are converted at depth 0, using each value's runtime type rather than the declared
      // type. Null members are left out of the node, so rebuilding skips them and they keep
      // whatever value the created instance has.
      foreach (KeyValuePair<string, IDataMemberDescriptor> keyValuePair in typeDescriptor.dataMembers) {
        object o = keyValuePair.Value.GetValueFrom(realObject);
        if (o != null) {
          co[keyValuePair.Key] = ToCanonicalEntity(o, o.GetType(), 0,
                                    factory);
        }
      }
      return co;
    }

    /// <summary>
    /// Rebuilds one node. realizedObjects is shared across the whole tree being rebuilt.
    /// </summary>
    private object ToRealObject(ICanonicalEntity canonicalEntity,
                                ReferenceDictionary realizedObjects) {
      if (canonicalEntity == null) {
        return null;
      }
      // Plain values are returned as stored, as long as their runtime type is in the value-type
      // set. A boxed int passes; any type outside the set throws.
      if (canonicalEntity is CanonicalValue) {
        object valueObject = ((CanonicalValue)canonicalEntity).value;
        if (valueObject == null) {
          return null;
        }
        if (IsCanonicalizableValueType(valueObject.GetType())) {
          return valueObject;
        }
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Försök att återskapa icke kanoniserbart värde " +
          $"av typen {valueObject.GetType().FullName}.");
      }
      // A value array passes only if its type qualifies as a value array, such as int[] or int[,],
      // but not string[].
      if (canonicalEntity is CanonicalValueArray) {
        Array valueArray = ((CanonicalValueArray)canonicalEntity).value;
        if (valueArray == null) {
          return null;
        }
        if (IsCanonicalizableValueType(valueArray.GetType())) {
          return valueArray;
        }
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Försök att återskapa icke kanoniserbar värdearray " +
          $"av typen {valueArray.GetType().FullName}.");
      }
      // Enums are rebuilt directly from the stored long and are not entered in realizedObjects.
      if (canonicalEntity is CanonicalEnum) {
        CanonicalEnum canonicalEnum = (CanonicalEnum)canonicalEntity;
        TypeKey enumKey = canonicalEnum.typeKey;
        TypeDescriptor enumDescriptor = GetTypeDescriptor(enumKey);
        if (!IsCanonicalizableEnumType(enumDescriptor.type)) {
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
            $"{enumDescriptor.type.FullName} är inte en enumererbar typ.");
        }
        return Enum.ToObject(enumDescriptor.type, canonicalEnum.value);
      }
      if (canonicalEntity is CanonicalObject) {
        CanonicalObject canonicalObject = (CanonicalObject)canonicalEntity;
        TypeKey objectTypeKey = canonicalObject.typeKey;
        // An instance is created before the lookup; if the node was already realized, that
        // instance is dropped and the earlier one is returned. Otherwise the new instance is
        // recorded before filling, so a cycle back to this node receives this same instance, which
        // is not yet fully filled.
        object o = GetTypeDescriptor(objectTypeKey).CreateInstance();
        if (SubstituteAlreadyConvertedObject(canonicalEntity, ref o,
                                             realizedObjects)) {
          return o;
        }
        FillRealObject(o, canonicalObject, realizedObjects);
        // Runs after this node's members and all its base-type parts are filled. It is not run
        // again when the instance is reused through substitution.
        if (o is IPostRealize) {
          ((IPostRealize)o).PostRealizeAction();
        }
        return o;
      }
      if (canonicalEntity is CanonicalArray) {
        CanonicalArray canonicalArray = (CanonicalArray)canonicalEntity;
        Type elementType = InferType(canonicalArray.elementTypeKey);
        // The rank comes from the stored dimensions; an empty dimension list throws.
        int arrayRank = canonicalArray.dimension.Length;
        Array newArray;
        if (arrayRank > 1) {
          newArray = Array.CreateInstance(elementType, canonicalArray.dimension);
        }
        else if (arrayRank == 1) {
          newArray = Array.CreateInstance(elementType, canonicalArray.dimension[0]);
        }
        else {
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
            $"Försök att återskapa 0-dimensionell array.");
        }
        if (SubstituteAlreadyConvertedObject(canonicalEntity, ref newArray,
                                             realizedObjects)) {
          return newArray;
        }
        // indices counts like an odometer, last index first. For dimensions {2,3} it visits
        // (0,0),(0,1),(0,2),(1,0),(1,1),(1,2), then wraps to (0,0) after the last element.
        int[] indices = new int[arrayRank];
        for (int i = 0; i < canonicalArray.Count; i++) {
          newArray.SetValue(ToRealObject(canonicalArray[i],
                            realizedObjects), indices);
          for (int j = arrayRank - 1; j >= 0; j--) {
            indices[j]++;
            if (indices[j] != canonicalArray.dimension[j]) {
              break;
            }
            indices[j] = 0;
          }
        }
        return newArray;
      }
      if (canonicalEntity is CanonicalCollection) {
        CanonicalCollection canonicalCollection = (CanonicalCollection)canonicalEntity;
        TypeKey collectionTypeKey = canonicalCollection.collectionTypeKey;
        // Uses the same create-then-substitute order as objects. Collections have no post-realize
        // hook.
        object o = GetTypeDescriptor(collectionTypeKey).CreateInstance();
        if (SubstituteAlreadyConvertedObject(canonicalEntity, ref o,
                                             realizedObjects)) {
          return o;
        }
        FillRealCollection(o, canonicalCollection, realizedObjects);
        return o;
      }
      throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
        $"Okänd {typeof(ICanonicalEntity).Name} subtyp: " +
        $"{canonicalEntity.GetType().FullName}.");
    }

    /// <summary>
    /// Chooses how to add elements from the interfaces of the created instance: generic
    /// IDictionary&lt;,&gt; first, then ICollection&lt;&gt;, then non-generic IDictionary, then
    /// IList. The order matters because a Dictionary&lt;K,V&gt; also implements
    /// ICollection&lt;KeyValuePair&lt;K,V&gt;&gt;. Checking the dictionary interface first sends
    /// pairs through Add(key, value).
    /// </summary>
    private void FillRealCollection(object realCollection,
                                    CanonicalCollection canonicalCollection,
                                    ReferenceDictionary realizedObjects) {
      Type interfaceType = typeof(IDictionary<,>);
      Type collectionInterfaceType = typeof(ICollection<>);
      Type realType = realCollection.GetType();
      // FindInterface is given the open interface by ref. The generic arguments and the Add method
      // are then read from whatever it leaves in that variable.
      if (realType.FindInterface(ref interfaceType)) {
        Type[] parameters = interfaceType.GetGenericArguments();
        MethodInfo addMethod = interfaceType.GetMethod("Add", parameters);
        FillRealDictionary(realCollection, addMethod,
                           canonicalCollection, realizedObjects);
      }
      else if (realType.FindInterface(ref collectionInterfaceType)) {
        MethodInfo addMethod = collectionInterfaceType.GetMethod(
                  "Add", collectionInterfaceType.GetGenericArguments());
        FillRealCollection(realCollection, addMethod,
                           canonicalCollection, realizedObjects);
      }
      else if (realCollection is IDictionary) {
        MethodInfo addMethod = typeof(IDictionary).GetMethod(
                       "Add", new Type[] { typeof(object), typeof(object)});
        FillRealDictionary(realCollection, addMethod,
                           canonicalCollection, realizedObjects);
      }
      else if (realCollection is IList) {
        MethodInfo addMethod = typeof(IList).GetMethod(
                                       "Add", new Type[] { typeof(object) });
        FillRealCollection(realCollection, addMethod,
                           canonicalCollection, realizedObjects);
      }
      else {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Kan inte fylla i collection av typen {realType.FullName}.");
      }
    }

    /// <summary>
    /// Fills one inheritance level. Members of this level's type key that are present in the node
    /// are set, and absent ones are left untouched. The base-type part, whether an object or a
    /// collection, is then applied to the same instance.
    /// </summary>
    private void FillRealObject(object realObject,
                                CanonicalObject canonicalObject,
                                ReferenceDictionary realizedObjects) {
      TypeKey typeKey = canonicalObject.typeKey;
      foreach (KeyValuePair<string, IDataMemberDescriptor> pair in GetTypeDescriptor(typeKey).dataMembers) {
        if (canonicalObject.ContainsKey(pair.Key)) {
          pair.Value.SetValueIn(realObject,
            ToRealObject(canonicalObject[pair.Key], realizedObjects));
        }
      }
      if (canonicalObject.baseTypeObject is CanonicalObject) {
        FillRealObject(realObject, (CanonicalObject)canonicalObject.baseTypeObject,
                       realizedObjects);
      }
      else if (canonicalObject.baseTypeObject is CanonicalCollection) {
        FillRealCollection(realObject, (CanonicalCollection)canonicalObject.baseTypeObject,
                           realizedObjects);
      }
      else if (canonicalObject.baseTypeObject != null) {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Kan inte återskapa objekt vars basklassdata representeras av " +
          $"{canonicalObject.baseTypeObject.GetType().Name}. " +
          $"Måste vara {typeof(CanonicalObject).Name} eller " +
          $"{typeof(CanonicalCollection).Name}.");
      }
    }

    /// <summary>
    /// Every child must be a CanonicalPair; the key is realized before the value, then Add is
    /// invoked. A duplicate key makes Add throw, and because Add is called through Invoke the error
    /// arrives wrapped in TargetInvocationException. The public ToRealObject does not convert that
    /// exception.
    /// </summary>
    private void FillRealDictionary(object realCollection,
                                    MethodInfo addMethod,
                                    CanonicalCollection canonicalCollection,
                                    ReferenceDictionary realizedObjects) {
      foreach (ICanonicalEntity childCanonicalEntity in canonicalCollection) {
        if (!(childCanonicalEntity is CanonicalPair)) {
          if (childCanonicalEntity == null) {
            throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
              $"Kan inte fylla i dictionary med null-element.");
          }
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
            $"Kan inte fylla i dictionary från " +
            $"{childCanonicalEntity.GetType().FullName}. " +
            $"Måste vara {typeof(CanonicalPair).Name}.");
        }
        CanonicalPair childCanonicalPair = (CanonicalPair)childCanonicalEntity;
        object childKey = ToRealObject(childCanonicalPair.Key, realizedObjects);
        object childValue = ToRealObject(childCanonicalPair.Value, realizedObjects);
        addMethod.Invoke(realCollection, new object[] { childKey, childValue });
      }
    }

    /// <summary>
    /// Pairs are refused here. Null children are realized as null and passed to Add.
    /// </summary>
    private void FillRealCollection(object realCollection,
                                    MethodInfo addMethod,
                                    CanonicalCollection canonicalCollection,
                                    ReferenceDictionary realizedObjects) {
      foreach (ICanonicalEntity childCanonicalEntity in canonicalCollection) {
        if (childCanonicalEntity is CanonicalPair) {
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
                $"Kan inte fylla i collection från " +
                $"{typeof(CanonicalPair).Name}.");
        }
        object childReal = ToRealObject(childCanonicalEntity, realizedObjects);
        addMethod.Invoke(realCollection, new object[] { childReal });
      }
    }

    /// <summary>
    /// Generic so that the same lookup serves both object and Array variables. If original was seen
    /// before, it replaces template with the earlier result and returns true. Otherwise it records
    /// template for original and returns false, so callers register an instance before they fill
    /// it.
    /// </summary>
    private bool SubstituteAlreadyConvertedObject<T>(
                                      ICanonicalEntity original,
                                      ref T template,
                                      ReferenceDictionary convertedEntities) {
      if (convertedEntities.ContainsKey(original)) {
        object existing = convertedEntities[original];
        template = (T)existing;
        return true;
      }
      convertedEntities.Add(original, template);
      return false;
    }

    /// <summary>
    /// Builds a key for a type: the registered key (through Virgin) if the generating type has one,
    /// otherwise a CLR-name key from FullName, which generic types may not use. Type arguments are
    /// inferred recursively and attached with WithParameters. For example, string has no registered
    /// key and is not generic, so it becomes a CLR-name key of System.String.
    /// </summary>
    private TypeKey InferTypeKey(Type type) {
      Type[] typeParameters = type.GenericTypeArguments;
      Type generatingType = type.Virgin();
      // Accepted types are value, enum, registered object and collection types, plus object itself
      // and interfaces. Anything else throws.
      if (!IsCanonicalizableValueType(generatingType) &&
          !IsCanonicalizableEnumType(generatingType) &&
          !IsCanonicalizableObjectType(generatingType) &&
          !IsCanonicalizableCollectionType(generatingType) &&
          !(generatingType == typeof(object)) &&
          !generatingType.IsInterface) {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Kan inte härleda typidentifierare för typen {generatingType.FullName} " +
          $"som varken är en kanoniserbar objekt eller collection typ, ett interface " +
          $"eller typen Object.");
      }
      TypeKey key;
      if (canonicalizableObjectTypeKeys.ContainsKey(generatingType)) {
        key = canonicalizableObjectTypeKeys[generatingType].Virgin();
      }
      else {
        if (type.IsGenericType) {
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
            $"Kan inte på ett säkert sätt härleda typidentifierare för " +
            $"den generiska typen {type.FullName}. " +
            $"Måste minst tillhandahålla alias!");
        }
        key = new CLRNameTypeKey(generatingType.FullName);
      }
      if (typeParameters.Length > 0) {
        TypeKey[] parameters = new TypeKey[typeParameters.Length];
        for (int i = 0; i < typeParameters.Length; i++) {
          parameters[i] = InferTypeKey(typeParameters[i]);
        }
        key = key.WithParameters(parameters);
      }
      return key;
    }

    /// <summary>
    /// Reverse of InferTypeKey: GUID and alias keys resolve through the registration map, and
    /// CLR-name keys go through Type.GetType. With a bare full name, Type.GetType finds only types
    /// in the calling assembly or the core library, so other types raise the recoverable error.
    /// </summary>
    private Type InferType(TypeKey typeKey) {
      Type type;
      TypeKey generatingKey = typeKey.Virgin();
      if (typeKey is GuidTypeKey) {
        if (realizableObjectTypes.ContainsKey(generatingKey)) {
          type = realizableObjectTypes[generatingKey];
        }
        else {
          throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(
            string.Format(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("7863bd51-7638-4fc7-9973-ebd051e2a567",
              "Okänd typidentifierare: {0}."), generatingKey.ToString()));
        }
      }
      else if (typeKey is AliasTypeKey) {
        if (realizableObjectTypes.ContainsKey(generatingKey)) {
          type = realizableObjectTypes[generatingKey];
        }
        else {
          throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(
            string.Format(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("e4fc6b3c-33ef-48fd-b711-aa2fd3fd1227",
              "Okänd typidentifierare: {0}."), generatingKey.ToString()));
        }
      }
      else if (typeKey is CLRNameTypeKey) {
        type = Type.GetType(((CLRNameTypeKey)generatingKey).Key);
        if (type == null) {
          throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(
            string.Format(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("53e9141d-fd2c-4348-aa33-9119e05fbae4",
              "Okänd typidentifierare: {0}."), generatingKey.ToString()));
        }
      }
      else {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Okänd {typeof(TypeKey).Name} subtyp: " +
          $"{typeKey.GetType().FullName}.");
      }
      // A registered generic type must be an open definition. Its arguments come from
      // TypeParameterKeys, resolved recursively, and MakeGenericType then closes it. A key without
      // parameter keys throws the recoverable error.
      if (type.IsGenericType) {
        if (!type.ContainsGenericParameters) {
          throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
            $"Typen {type.FullName} är generisk, men innehåller inga typparametrar.");
        }
        if (typeKey.TypeParameterKeys == null) {
          throw new TELVINO.ConTeSt.MiscNoSer.RecoverableException(
            string.Format(TELVINO.ConTeSt.MiscNoSer.Xlator.XI("906c9fc2-b5ef-4fa9-876a-593873572dc4",
            "Typidentifieraren {0} innehåller ej tillräcklig information " +
            "för att återskapa object av typen {1}."), typeKey.ToString(), type.Name));
        }
        List<Type> typeParameters = new List<Type>();
        foreach (TypeKey paramKey in typeKey.TypeParameterKeys) {
          typeParameters.Add(InferType(paramKey));
        }
        type = type.MakeGenericType(typeParameters.ToArray());
      }
      return type;
    }

    /// <summary>
    /// Cached per full type. Reflection info comes from the generating type's registration, and an
    /// unregistered collection gets Scope.COLLECTION with attributed false.
    /// </summary>
    private TypeDescriptor GetTypeDescriptor(Type type) {
      if (typeDescriptorCache.ContainsKey(type)) {
        return typeDescriptorCache[type];
      }
      ReflectInfo reflectInfo;
      Type generatingType = type.Virgin();
      if (canonicalizableObjectTypesInfo.ContainsKey(generatingType)) {
        reflectInfo = canonicalizableObjectTypesInfo[generatingType];
      }
      else if (IsCanonicalizableCollectionType(type)) {
        reflectInfo = new ReflectInfo(Scope.COLLECTION, false);
      }
      else {
        throw new TELVINO.ConTeSt.MiscNoSer.UnrecoverableException(
          $"Kan inte skapa {typeof(TypeDescriptor).Name} " +
          $"för typen {type.FullName} då den varken är " +
          $"en kanoniserbar objekt eller collection typ.");
      }
      TypeDescriptor newDescriptor = new TypeDescriptor(type, reflectInfo);
      typeDescriptorCache[type] = newDescriptor;
      return newDescriptor;
    }

    /// <summary>
    /// Resolves the key to a type first, so an unknown key raises InferType's error.
    /// </summary>
    private TypeDescriptor GetTypeDescriptor(TypeKey typeKey) {
      return GetTypeDescriptor(InferType(typeKey));
    }

    /// <summary>
    /// Matches exact members of the set, or arrays whose element type is in the set, except string.
    /// Only the element type is checked, so multi-dimensional arrays like int[,] also count, while
    /// a jagged int[][] does not.
    /// </summary>
    private bool IsCanonicalizableValueType(Type type) {
      if (canonicalizableValueTypes.Contains(type)) {
        return true;
      }
      if (!typeof(string).Equals(type.GetElementType()) &&
          type.IsArray &&
          canonicalizableValueTypes.Contains(type.GetElementType())) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Enums are excluded even when registered; IsCanonicalizableEnumType answers for them.
    /// </summary>
    private bool IsCanonicalizableObjectType(Type type) {
      return !typeof(Enum).IsAssignableFrom(type) &&
          canonicalizableObjectTypesInfo
                .ContainsKey(type.Virgin());
    }

    private bool IsCanonicalizableEnumType(Type type) {
      return typeof(Enum).IsAssignableFrom(type) &&
          canonicalizableObjectTypesInfo
                .ContainsKey(type.Virgin());
    }

    /// <summary>
    /// True for a non-generic IList or IDictionary on the type itself, or a generic
    /// ICollection&lt;&gt; on the generating type. Arrays count through IList.
    /// </summary>
    private bool IsCanonicalizableCollectionType(Type type) {
      if ((type.GetInterfaces()).Contains(typeof(IList))) {
        return true;
      }
      if ((type.GetInterfaces()).Contains(typeof(IDictionary))) {
        return true;
      }
      Type genType = type.Virgin();
      if ((genType.GetInterfaces()).Any(i => i.IsGenericType &&
            i.GetGenericTypeDefinition() == typeof(ICollection<>))) {
        return true;
      }
      return false;
    }
  }
}
