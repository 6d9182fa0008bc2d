using TELVINO.ConTeSt.MiscNoSer;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TELVINO.ConTeSt.Serialization
{
    // =============================================================================================
    // internal class FieldDescriptor
    //
    //  - implements IDataMemberDescriptor
    //    Att få äga sina egna metoder är inte nödvändigt men giltigt
    // 
    // =============================================================================================
    internal class FieldDescriptor : IDataMemberDescriptor
    {
        FieldInfo fieldInfo;
        public FieldDescriptor(FieldInfo fieldInfo)
        {
            this.fieldInfo = fieldInfo;
        }
        public object GetValueFrom(object obj)
        {
            return fieldInfo.GetValue(obj);
        }

        // ------------------------------------------------------
        // Kan misslyckas eftersom det är här import-type sker
        // ------------------------------------------------------
        public void SetValueIn(object obj, object value)
        {
            try
            {
                // FieldInfo.SetValue converts nothing beyond widening and unboxing, so a read
                // value of another type ends in ArgumentException.
                fieldInfo.SetValue(obj, value);
            }
            catch (FieldAccessException fieldAccessException)
            {
                // Access failures depend on the type itself, not the value, so retrying with other
                // data cannot succeed and the error is unrecoverable.
                throw new UnrecoverableException(
                    $"Otillåten åtkomst till {fieldInfo.DeclaringType.FullName}.{fieldInfo.Name}.", fieldAccessException);
            }
            catch (TargetException targetException)
            {
                throw new UnrecoverableException(
                    $"Kan inte sätta {fieldInfo.DeclaringType.FullName}.{fieldInfo.Name} av typen " +
                    $"{fieldInfo.FieldType} till null.", targetException);
            }
            catch (ArgumentException argumentException)
            {
                // A value of the wrong type is tied to this one field and value, so it is reported
                // as recoverable and the caller may go on with other members.
                throw new RecoverableException(
                    string.Format(Xlator.XI("46f188f6-ea3f-40f0-844d-d72b139064db",
                        "{0}.{1} av typen {2} kan inte sättas till värdet {3} av typen {4}."),
                    fieldInfo.DeclaringType.FullName, fieldInfo.Name, fieldInfo.FieldType,
                        value, (value == null) ? "Object" : value.GetType().FullName), argumentException);
            }
        }
    }

    // =============================================================================================
    // internal class PropertyDescriptor
    //  - implements IDataMemberDescriptor
    //    Att få äga sina egna metoder är inte nödvändigt men giltigt
    // 
    // =============================================================================================
    internal class PropertyDescriptor : IDataMemberDescriptor
    {
        PropertyInfo propertyInfo;
        public PropertyDescriptor(PropertyInfo fieldInfo)
        {
            // Unlike FieldDescriptor.SetValueIn, exceptions from the setter are passed on
            // unwrapped.
            propertyInfo = fieldInfo;
        }
        public object GetValueFrom(object obj)
        {
            return propertyInfo.GetValue(obj);
        }
        public void SetValueIn(object obj, object value)
        {
            propertyInfo.SetValue(obj, value);
        }

    }

    // =============================================================================================
    // internal sealed class TypeDescriptor
    //
    //  - Beskriver en typ i termer av dess medlemmar (attribut och element/värden).
    //  - TypeDescriptors är modulär men ej fullständigt optimerade för snabbhet.
    //  - TypeDescriptors kodar implementationsspecifika tekniker för metadatatolkning.
    //  - Den del av canonicalization som beskriver datameddlens natur måste formuleras i termer av C# Reflection, vilket
    //    är fallet i klassen nedan.
    // 
    // =============================================================================================
    internal sealed class TypeDescriptor
    {
        // Typ för vilken datamembter ska begreppsbeskrivas.
        internal Type type;

        // Namn för metadata-tillgång är typberoende
        internal bool attributed;

        // Tillgången till datamedlemmarna sker via gränsnitt varifrån konkreta implementationer insamlas.
        internal IDictionary<string, IDataMemberDescriptor> dataMembers;

        // =========================================================
        // internal TypeDescriptor(type, reflectInfo)
        //
        // Argumenten kan ha kommit från användarens utsagor eller genom anropad metod till attribut
        //
        // =========================================================
        public TypeDescriptor(Type type, ReflectInfo reflectInfo)
        {
            this.type = type;
            attributed = reflectInfo.attributed;

            // Informationen om omfång gäller hamsningen av datamedlemmarna:
            dataMembers = BuildDataMemberMap(type, reflectInfo.scope);
        }

        // =========================================================
        // private IDictionary<string, IDataMemberDescriptor> BuildDataMemberMap(type, scope)
        //
        // =========================================================
        private IDictionary<string, IDataMemberDescriptor> BuildDataMemberMap(Type type, Scope scope)
        {
            var dataMembers = new Dictionary<string, IDataMemberDescriptor>();

            // Fields and properties share one map keyed by member name, so a property with the
            // same name as a field replaces the field's entry.
            if (scope.HasFlag(Scope.FIELDS))
            {
                BuildFieldMap(dataMembers, type, scope.HasFlag(Scope.COMPILER_GENERATED_FIELDS));
            }

            if (scope.HasFlag(Scope.PROPERTIES))
            {
                BuildPropertyMap(dataMembers, type, scope.HasFlag(Scope.CUSTOM_PROPERTIES));
            }

            return dataMembers;
        }

        // =========================================================
        // Private void BuildFieldMap(dataMembers, type, includeCompilerGenerated)
        // 
        // Tillåter populering av "dataMembers"
        // ========================================================= 
        private void BuildFieldMap(Dictionary<string, IDataMemberDescriptor> dataMembers, Type type, bool includeCompilerGenerated)
        {
            // DeclaredOnly leaves out members declared in base classes, so inherited state is not
            // part of this type's members.
            foreach (FieldInfo field in type.GetFields(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.HasCanonicalExcludeAttribute()) continue;
                // Backing fields of auto-properties are compiler generated; leaving them out by
                // default stops them appearing twice when properties are also in scope.
                if (!includeCompilerGenerated && field.IsCompilerGenerated()) continue;
                dataMembers[field.Name] = new FieldDescriptor(field);
            }
        }

        // =========================================================
        // private void BuildPropertyMap(dataMembers, type, includeCustomProperties)
        // 
        // Tillåter populering av "dataMembers"
        // ========================================================= 

        private void BuildPropertyMap(Dictionary<string, IDataMemberDescriptor> dataMembers, Type type, bool includeCustomProperties)
        {
            foreach (PropertyInfo property in type.GetProperties(
                BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.HasCanonicalExcludeAttribute()) continue;
                // A member needs both accessors, because it must be read when writing and set when
                // reading.
                if (property.GetMethod == null || property.SetMethod == null) continue;
                // Without CUSTOM_PROPERTIES only auto-properties are kept, since a hand-written
                // accessor may run logic or hold no state of its own.
                if (!(includeCustomProperties ||
                    (property.GetMethod.IsCompilerGenerated() && property.SetMethod.IsCompilerGenerated()))) continue;

                dataMembers[property.Name] = new PropertyDescriptor(property);
            }
        }

        // =========================================================
        // public object CreateInstance()
        //
        // Denna metod används av Reader för att skapa uppsamlingsobjekt
        // Om typen är attribuerad ska denna ha en konstruktor med enbart
        // ett argument av typen CanonicalTargetAttribute.
        // Om typen ej är attribuerad måste denna ha en konstruktor utan
        // argument.
        //
        // Data som populerats med hjälp av gränssnitten i TypeDescriptor (DataMemberDescriptor sköter det)
        // ska med hjälp av gränssnitt överföras till det nyligen skapade objektet.
        //
        // =========================================================


        internal object CreateInstance()
        {
            if (attributed)
            {
                // DeclaredOnly and NonPublic let the constructor be private or protected, so
                // attributed types can keep it out of their public surface.
                var constructor = type.GetConstructor(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new Type[] { typeof(CanonicalTargetAttribute) }, null);
                if (constructor == null)
                {
                    throw new UnrecoverableException(
                        $"Typen {type.FullName} måste tillhandahålla en konstruktor med ett argument av typen {nameof(CanonicalTargetAttribute)}.");
                }

                // The single argument is null, so the constructor must not rely on the attribute
                // it is given.
                return constructor.Invoke(new object[1]); // Trivial parameter för CanonicalTargetAttribute
            }

            // With no binding flags only a public parameterless constructor is found, unlike the
            // attributed case that also accepts non-public ones.
            var constructorEmpty = type.GetConstructor(Type.EmptyTypes);
            if (constructorEmpty == null)
            {
                throw new UnrecoverableException($"typen {type.FullName} måste tillhandahålla en konstruktor utan argument.");
            }

            return constructorEmpty.Invoke(null);
        }
    }
}
