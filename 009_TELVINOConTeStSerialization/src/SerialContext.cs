using System;
using System.IO;
using System.Reflection;

namespace TELVINO.ConTeSt.Serialization
{
    // ======================================================================
    // SerialContext
    //
    // Detta är klassen som skapar Writer och Reader-objekt.
    // Ett kontext ska ha konstruerats innan någon annan aktivitet initieras.
    // När kontext finns är det möjligt att skapa en eller flera Writer, Reader och/eller CanonicalMigrator
    // 
    // ----------------------------------------------------------------------
    public class SerialContext
    {
        // ------------------
        // Interna datafält:
        // ------------------
        readonly Canonicalizer canonicalizer; // objekt av intern typ, "Canonicalizer"
        /// <summary>
        /// The serializer only creates the per-stream writer and reader; this context holds no
        /// stream of its own, so one context can serve many streams.
        /// </summary>
        readonly ICanonicalSerializer serializer; // gränssnitt mellan Canonicalizer och serialiseringsteknik.
        readonly CanonicalMigrator migrator; // används enbart vid läsning av data.
        /// <summary>
        /// Every writer is stamped with this version, and the migrator upgrades older data to it on
        /// read, so both must stay the same number.
        /// </summary>
        readonly int currentVersion; // aktuellt versionsnummer av canoniserad data 

        // ----------------------------------------------------------------------
        // public SerialContext:
        //
        // Nödvändigt för den som övar kontroll av objektgrafens data.
        // Argument "serializer" bestämmer vilket serialiseringsteknik som skall användas.
        // Argument "currentVersion" representerar den version av data som strukturerats av Canonicalizer.
        // Inga tidigare versioner finns tillgängliga för Canonicalizer.
        // Istället kommer CanonicalMigrator i arbete och transformerar data till canonisk version om så behövs.
        //
        // public SerialContext(serializer, currentVersion)
        //
        // Argument:
        //   serializer - En implementation av ICanonicalSerializer som kombinerar storing med serialisering.
        //                Gränssnittet bestämmer vad som krävs för att byta serialiseringsteknik.
        // returvärde:
        //   none
        //
        // ----------------------------------------------------------------------
        public SerialContext(ICanonicalSerializer serializer, int currentVersion)
        {
            // One canonicalizer is shared by every writer and reader made here, so types
            // registered after a writer or reader exists are seen by it as well.
            this.canonicalizer = new Canonicalizer();
            this.serializer = serializer;
            // The migrator gets the same version as the writers, so read data is carried forward
            // to exactly the version this context writes.
            this.migrator = new CanonicalMigrator(currentVersion);
            this.currentVersion = currentVersion;
       }


        // ----------------------------------------------------------------------
        // public void RegisterCanonicalizableObjectType(type, typeKey, scope = Scope.FIELDS):
        //
        // Nödvändigt metod för den som övar kontroll av datastrukturen vill exkludera
        // viss data som inte finns i metadata eller vill föra in data vars metadata finns i andra objekt.
        //
        // Argument:
        //    type  -  Den typ som skapas av Writer eller hanteras av Reader och ska canoniseras.
        //    typeKey - Nyckel för uppslag hos objektet i Canoniserade metadata dictionary.
        //
        // returvärde:
        //    none
        // ----------------------------------------------------------------------
        public void RegisterCanonicalizableObjectType(Type type, TypeKey typeKey, Scope scope = Scope.FIELDS)
        {
            // Passing false marks the type as not attributed, so on read it is built with its
            // parameterless constructor rather than the attribute constructor.
            canonicalizer.RegisterCanonicalizableObjectType(type, typeKey, scope, false);
        }

        // ----------------------------------------------------------------------
        // public void RegisterAttributedObjectType(type):
        //
        // Nödvändigt metod för den som övar kontroll av datastrukturen vill exkludera
        // viss data som inte finns i metadata eller vill föra in data i objekt vars metadata finns i andra objekt.
        // Använd Attribute för att beskriva detta.
        //
        // Argument:
        //    type  -  Den typ som skapas av Writer eller hanteras av Reader och ska canoniseras.
        //    
        // returvärde:
        //    none
        // ----------------------------------------------------------------------
        public void RegisterAttributedObjectType(Type type)
        {
            // A type without the attribute is skipped silently, with no error, so a missing
            // attribute only shows up later when that type is met.
            bool hasAttributedType = type.HasCanonicalTargetAttribute();
            if (hasAttributedType)
            {
                CanonicalTargetAttribute attrib = type.GetCanonicalTargetAttribute();
                // Passing true makes the reader build instances through the constructor that takes
                // a CanonicalTargetAttribute.
                canonicalizer.RegisterCanonicalizableObjectType(type, attrib.typeKey, attrib.scope, true);
            }
        }

        // ----------------------------------------------------------------------
        // public void RegisterAliasTypeKey(type, typeKey):
        //
        // Nödvändigt metod för den som övar kontroll av datastrukturen vill namnge nyckelalias.
        //
        // Argument:
        //    type  -  Den typ som skapas av Writer eller hanteras av Reader och ska canoniseras.
        //
        // returvärde:
        //    none
        // ----------------------------------------------------------------------
        public void RegisterAliasTypeKey(Type type, AliasTypeKey typeKey)
        {
            canonicalizer.RegisterAliasTypeKey(type, typeKey);
        }


        // ----------------------------------------------------------------------
        // public void RegisterAttributedClasses(assembly = null):
        //
        // Nödvändigt metod för den som övar kontroll av datastrukturen vill exkludera
        // viss data som inte finns i metadata eller vill föra in data i objekt vars metadata finns i andra objekt.
        //
        // Argument:
        //    assembly Id  -  Den assembly som avses registreras i Canonicalizer. Ej att förväxla med Serialize Assembly.
        //
        // returvärde:
        //    none
        //
        // ----------------------------------------------------------------------
        public void RegisterAttributedClasses(Assembly assembly = null)
        {
            // GetCallingAssembly names the assembly of the method that called this one; calling
            // through a helper in another assembly would scan that helper's assembly instead.
            if (assembly == null)
                assembly = Assembly.GetCallingAssembly();
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly cannot be
            // loaded, and then nothing further is registered.
            foreach (var type in assembly.GetTypes())
            {
                if (type.HasCanonicalTargetAttribute())
                {
                    var attrib = type.GetCanonicalTargetAttribute();
                    canonicalizer.RegisterCanonicalizableObjectType(type, attrib.typeKey, attrib.scope, true);
                }
            }
        }

        // ----------------------------------------------------------------------
        // public void RegisterMigrationProvider(migrationProvider):
        //
        // Needed by the party that maintains control of the data structure. Aggregates version-to-version
        // migration agents. Only needed by a Reader
        //
        // Argument:
        //    migrationProvider - the agent that handles upversioning.
        //
        // returvärde:
        //    none
        // ----------------------------------------------------------------------

        public void RegisterMigrationProvider(IMigrationProvider migrationProvider)
        {
            // Providers only take effect in readers, since writers always write the current
            // version.
            migrator.RegisterMigrationProvider(migrationProvider);
        }

        // ----------------------------------------------------------------------
        // public SerialWriter CreateWriter(outputStream):
        //
        // Möjliggör förslag av en Writer som kan ta emot data från ett objektträd.
        //
        // Argument:
        //    outputStream - The data stream to be serialized.
        //
        // returvärde:
        //    Hänvisning till skapat writer-objekt
        // ----------------------------------------------------------------------
        public SerialWriter CreateWriter(Stream outputStream)
        {
            // The writer is stamped with the current version, so saved data records which
            // migrations it needs when read.
            return new SerialWriter(canonicalizer, serializer.CreateWriter(outputStream, currentVersion));
        }

        // ----------------------------------------------------------------------
        // public SerialReader CreateReader(inputStream):
        //
        // Möjliggör förslag av en Reader som kan populera ett objektträd.
        //
        // Argument:
        //    inputStream - data från strömmen används för att konstruera objektträdet.
        //
        // returvärde:
        //    Hänvisning till skapat reader-objekt
        // ----------------------------------------------------------------------
        public SerialReader CreateReader(Stream inputStream)
        {
            // Each reader gets the shared migrator, so all providers registered before reading are
            // available to it.
            return new SerialReader(canonicalizer, migrator, serializer.CreateReader(inputStream));
        }
    }
}
