/*
 * Converts a tree of canonical entities (objects, single values, value arrays, enums, arrays,
 * collections and key/value pairs) to XML and back, inside a root element that carries a version
 * number. The writer walks each tree depth-first. It puts each entity's kind and identity into
 * attributes on the element its caller opened, and its content into child elements or text. The
 * reader starts on the root from its constructor, and each ReadObject call consumes one Object
 * element by dispatching on which attribute is present. On both sides, an entity with an id is
 * written or read in full only once per tree; later occurrences become a referenceid attribute,
 * which the reader resolves through a dictionary filled as elements are reached. Primitive value
 * arrays travel as base64 of fixed-size binary elements, so the static SizeOf, GetBitConverterFrom
 * and GetBitConverterTo helpers must stay consistent with one another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Serialization
{
    /// <summary>
    /// Hands out the nested writer and reader; the two nested classes share the root element and
    /// version attribute names declared further down, which is what lets a reader open a writer's
    /// output.
    /// </summary>
    public class BasicXmlSerializer : ICanonicalSerializer
    {
        #region Nested type: BasicXmlWriter

        /// <summary>
        /// Owns one XmlWriter over the caller's stream from construction until Close. The root
        /// start tag is opened in the constructor and closed in Close, so every WriteObject call
        /// must come between them.
        /// </summary>
        private class BasicXmlWriter : ICanonicalWriter
        {
            #region Private vars

            /// <summary>
            /// Created once in the constructor; every write method appends to it in document order,
            /// so attributes must be written before any child element or text of the same element.
            /// </summary>
            private readonly XmlWriter writer;
            /// <summary>
            /// Set by Close so that later WriteObject calls fail instead of writing after the root
            /// has been ended.
            /// </summary>
            private bool closed;

            /// <summary>
            ///     If true, value arrays will be encoded using base64, and embedded in a text tag. This is
            ///     preferred since it is considerably more compact than element arrays.
            /// </summary>
            private const bool base64EncodeValueArrays = true;

            #endregion

            #region ICanonicalWriter implementation

            /// <summary>
            /// Leaves the root start tag open after writing the version attribute, so each later
            /// Object element becomes a child of the root; for version 3 the output starts as
            /// &lt;BasicXmlSerializedData version="3"&gt;.
            /// </summary>
            public BasicXmlWriter(Stream outputStream, int canonicalVersion)
            {
                XmlWriterSettings settings = new XmlWriterSettings {Indent = true};
                writer = XmlWriter.Create(outputStream, settings);
                writer.WriteStartElement(ROOT_ELEMENT_NAME);
                writer.WriteStartAttribute(VERSION_ATTRIBUTE_NAME);
                writer.WriteValue(canonicalVersion);
                writer.WriteEndAttribute();
            }

            /// <summary>
            /// Uses a fresh id set for each call, so back-references only span one tree; an entity
            /// shared between two WriteObject calls is written in full both times. The reader
            /// likewise starts a new id dictionary for each ReadObject, so the two sides agree.
            /// </summary>
            public void WriteObject(CanonicalObject canonicalObject)
            {
                if (closed)
                    throw new UnrecoverableException($"Otillåtet tillstånd: Kan inte sriva till en {nameof(ICanonicalWriter)} som är stängd.");

                // The root entity's attributes land on this Object element itself, because
                // WriteEntity writes into whatever element is currently open.
                writer.WriteStartElement("Object");
                HashSet<int> serializedIds = new HashSet<int>();
                WriteEntity(canonicalObject, serializedIds);
                writer.WriteEndElement();
            }

            #endregion

            #region Private methods

            /// <summary>
            /// Writes attributes and content into the element the caller has already opened; the
            /// caller writes both the start and the end tag. A null entity writes nothing, leaving
            /// an empty element that the reader turns back into null. Subtypes are tested in a
            /// fixed order, and an unknown subtype throws UnrecoverableException.
            /// </summary>
            public void WriteEntity(ICanonicalEntity canonicalEntity, HashSet<int> serializedIds)
            {
                if (canonicalEntity == null) return;

                // Must run before the type dispatch: an already-written entity gets only a
                // referenceid attribute. Because the id is recorded here, before the children are
                // written, a cycle back to an ancestor ends in a reference instead of recursing
                // forever.
                if (BackReference(serializedIds, canonicalEntity))
                    return;

                if (canonicalEntity is CanonicalObject)
                {
                    CanonicalObject canonicalObject = (CanonicalObject) canonicalEntity;
                    writer.WriteStartAttribute("objecttype");
                    // The type key is encoded as a single string by GetTypeKeyString, and
                    // ParseTypeKey reverses that on reading.
                    writer.WriteValue(GetTypeKeyString(canonicalObject.typeKey));
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("id");
                    writer.WriteValue(canonicalObject.Id);
                    writer.WriteEndAttribute();
                    // Base is written before Data because the reader looks for a Base child first
                    // and then a Data child.
                    if (canonicalObject.baseTypeObject != null)
                    {
                        writer.WriteStartElement("Base");
                        WriteEntity(canonicalObject.baseTypeObject, serializedIds);
                        writer.WriteEndElement();
                    }

                    writer.WriteStartElement("Data");
                    // Each member becomes a child element named after its key, so keys must be
                    // legal XML element names or the XmlWriter will refuse them.
                    foreach (KeyValuePair<string, ICanonicalEntity> kvp in canonicalObject)
                    {
                        writer.WriteStartElement(kvp.Key);
                        WriteEntity(kvp.Value, serializedIds);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }
                else if (canonicalEntity is CanonicalValue)
                {
                    CanonicalValue canonicalValue = (CanonicalValue) canonicalEntity;
                    writer.WriteStartAttribute("valuetype");
                    // Only the short type name is written, for example Int32; the reader prefixes
                    // "System.", so only types from the System namespace can be read back.
                    writer.WriteValue(canonicalValue.value.GetType().Name);
                    writer.WriteEndAttribute();
                    writer.WriteValue(canonicalValue.value);
                }
                else if (canonicalEntity is CanonicalValueArray)
                {
                    CanonicalValueArray canonicalValueArray = (CanonicalValueArray) canonicalEntity;
                    writer.WriteStartAttribute("valuearraytype");
                    // The element type and the length of every dimension go into one attribute; an
                    // int[3,4] gives "Int32[3,4]".
                    Type valueType = canonicalValueArray.value.GetType();
                    int rank = valueType.GetArrayRank();
                    int[] dimensions = new int[rank];
                    for (int i = 0; i < rank; i++)
                    {
                        dimensions[i] = canonicalValueArray.value.GetLength(i);
                    }

                    writer.WriteValue($"{valueType.GetElementType().Name}[{GetDimensionString(dimensions)}]");
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("id");
                    writer.WriteValue(canonicalValueArray.Id);
                    writer.WriteEndAttribute();

                    // The flag is a constant true, so every value array goes out as base64 with
                    // format="base64"; the reader still accepts the plain element-content form
                    // when the attribute is missing.
                    if (base64EncodeValueArrays)
                    {
                        writer.WriteStartAttribute("format");
                        writer.WriteValue("base64");
                        writer.WriteEndAttribute();
                        // The byte count is Length times SizeOf of the element type, and the
                        // reader checks it against the dimensions before decoding.
                        byte[] bytes = BasicXmlSerializer.ToByteArray(canonicalValueArray.value);
                        writer.WriteBase64(bytes, 0, bytes.Length);
                    }
                }
                else if (canonicalEntity is CanonicalEnum)
                {
                    CanonicalEnum canonicalEnum = (CanonicalEnum) canonicalEntity;
                    writer.WriteStartAttribute("enumtype");
                    writer.WriteValue(GetTypeKeyString(canonicalEnum.typeKey));
                    writer.WriteEndAttribute();
                    // The enum value is written as text; the reader reads it back as a long.
                    writer.WriteValue(canonicalEnum.value);
                }
                else if (canonicalEntity is CanonicalArray)
                {
                    CanonicalArray canonicalArray = (CanonicalArray) canonicalEntity;
                    writer.WriteStartAttribute("arraytype");
                    writer.WriteValue(GetTypeKeyString(canonicalArray.elementTypeKey));
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("dimensions");
                    // A comma-separated list of lengths, for example "2,5"; it is read back by
                    // ParseArrayDimensions.
                    writer.WriteValue(GetDimensionString(canonicalArray.dimension));
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("id");
                    writer.WriteValue(canonicalArray.Id);
                    writer.WriteEndAttribute();

                    // Each element gets its own Element wrapper so that a null element still
                    // occupies a position as an empty Element.
                    foreach (ICanonicalEntity nfe in canonicalArray)
                    {
                        writer.WriteStartElement("Element");
                        WriteEntity(nfe, serializedIds);
                        writer.WriteEndElement();
                    }
                }
                else if (canonicalEntity is CanonicalCollection)
                {
                    CanonicalCollection canonicalCollection = (CanonicalCollection) canonicalEntity;
                    writer.WriteStartAttribute("collectiontype");
                    writer.WriteValue(GetTypeKeyString(canonicalCollection.collectionTypeKey));
                    writer.WriteEndAttribute();
                    writer.WriteStartAttribute("id");
                    writer.WriteValue(canonicalCollection.Id);
                    writer.WriteEndAttribute();

                    // Same layout as arrays but without a dimensions attribute; the reader stops
                    // at the first child that is not an Element.
                    foreach (ICanonicalEntity nfe in canonicalCollection)
                    {
                        writer.WriteStartElement("Element");
                        WriteEntity(nfe, serializedIds);
                        writer.WriteEndElement();
                    }
                }
                else if (canonicalEntity is CanonicalPair)
                {
                    CanonicalPair canonicalPair = (CanonicalPair) canonicalEntity;
                    // Unlike other kinds, a pair adds a nested Pair element inside the caller's
                    // element, with Key and Value children; the reader finds it with
                    // ReadToDescendant and closes both levels afterwards.
                    writer.WriteStartElement("Pair");
                    writer.WriteStartElement("Key");
                    WriteEntity(canonicalPair.Key, serializedIds);
                    writer.WriteEndElement();
                    writer.WriteStartElement("Value");
                    WriteEntity(canonicalPair.Value, serializedIds);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                else throw new UnrecoverableException($"Okänd {nameof(ICanonicalEntity)} subtyp: {canonicalEntity.GetType().FullName}.");
            }

            /// <summary>
            /// An id of -1 means the entity has no identity and is always written in full. The
            /// first time an id is seen it is recorded and false is returned so the caller writes
            /// the content. Any later time writes referenceid instead; an array with id 7 used
            /// twice appears once in full and once as referenceid="7".
            /// </summary>
            private bool BackReference(HashSet<int> serializedIds, ICanonicalEntity canonicalEntity)
            {
                int id = canonicalEntity.Id;
                if (id == -1)
                    return false;

                if (serializedIds.Contains(id))
                {
                    writer.WriteStartAttribute("referenceid");
                    writer.WriteValue(id);
                    writer.WriteEndAttribute();
                    return true;
                }

                serializedIds.Add(id);
                return false;
            }

            /// <summary>
            /// Joins the lengths with commas: {3,4} gives "3,4", {5} gives "5" and an empty array
            /// gives "".
            /// </summary>
            private static string GetDimensionString(int[] dimensions)
            {
                string dim = "";
                bool first = true;
                foreach (int d in dimensions)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        dim += ",";
                    }

                    dim += d.ToString();
                }

                return dim;
            }

            /// <summary>
            /// Builds "prefix:key" with prefix guid, clr or alias. A guid key may add
            /// "(friendlyName)", which the reader drops. Type parameters follow in braces,
            /// separated by ';' and encoded recursively, for example
            /// clr:Dictionary{clr:String;clr:List{clr:Int32}}.
            /// </summary>
            private string GetTypeKeyString(TypeKey typeKey)
            {
                string typeKeyString;
                if (typeKey is GuidTypeKey)
                {
                    GuidTypeKey gtk = (GuidTypeKey) typeKey;
                    typeKeyString = "guid:" + gtk.Key;
                    if (gtk.friendlyName != null)
                    {
                        typeKeyString += "(" + gtk.friendlyName + ")";
                    }
                }
                else if (typeKey is CLRNameTypeKey)
                {
                    typeKeyString = "clr:" + ((CLRNameTypeKey) typeKey).Key;
                }
                else if (typeKey is AliasTypeKey)
                {
                    typeKeyString = "alias:" + ((AliasTypeKey) typeKey).Key;
                }
                else
                {
                    // The null check comes only after the subtype tests, because an is-test on
                    // null is false and would otherwise fall through to the unknown-subtype
                    // message.
                    if (typeKey == null) throw new UnrecoverableException($"Typidentifierare får inte vara null.");
                    throw new UnrecoverableException($"Okänd {nameof(TypeKey)} subtyp: {typeKey.GetType().FullName}.");
                }

                // A null parameter list writes no braces at all; ParseTypeKey reads braces by
                // tracking nesting depth, so nested lists stay unambiguous.
                if (typeKey.TypeParameterKeys != null)
                {
                    typeKeyString += "{";
                    bool first = true;
                    foreach (TypeKey typeParameter in typeKey.TypeParameterKeys)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            typeKeyString += ";";
                        }

                        typeKeyString += GetTypeKeyString(typeParameter);
                    }

                    typeKeyString += "}";
                }

                return typeKeyString;
            }

            /// <summary>
            /// Closes the root element and then the XmlWriter, which flushes buffered output.
            /// CloseOutput is not set in the settings, so the caller's stream is left open for the
            /// caller to dispose.
            /// </summary>
            public void Close()
            {
                closed = true;
                writer.WriteEndElement(); //Klarmarkera Root
                writer.Close();
            }

            #endregion
        }

        #endregion

        #region Nested type: BasicXmlReader

        /// <summary>
        ///     A simple XML based reader of CanonicalObject trees. It only reads the whole tree, without
        ///     performing any transformations or compatibility checks.
        /// </summary>
        private class BasicXmlReader : ICanonicalReader
        {
            #region Private vars

            /// <summary>
            /// Every catch block reports this reader's current line and column, so the messages
            /// point near the place in the XML where reading failed.
            /// </summary>
            private readonly XmlTextReader reader;
            /// <summary>
            /// The message templates take line as {0} and column as {1}; the missing-attribute
            /// template instead takes the attribute name as {0}, followed by line and column.
            /// </summary>
            private readonly string XML_ERROR_STRING = Xlator.XI("a84475b2-0d3f-4eea-8660-29885123d07b", "Fel vid läsning av XML-data i närheten av rad {0}, kolumn {1}.");
            private readonly string INVALID_OPERATION_ERROR_STRING = "Ogiltig operation.";
            private readonly string MISSING_ATTRIBUTE_ERROR_STRING = Xlator.XI("a045c9ec-17b5-4498-a611-0e6d417bea2d", "\"{0}\" attribut saknas i närheten av rad {1}, kolumn {2}");
            private readonly string INVALID_CAST_ERROR_STRING = Xlator.XI("f60f8200-6805-4a84-81cc-efa380524034", "Fel vid konvertering av värde i XML-data i närheten av rad {0}, kolumn {1}.");
            private readonly string FORMAT_ERROR_STRING = Xlator.XI("703ba45a-2c02-4375-b623-93ded26b4048", "Fel vid läsning av värde i XML-data i närheten av rad {0}, kolumn {1}.");
            private readonly string ARGUMENT_ERROR_STRING = "Ogiltigt argument i närheten av rad {0}, kolumn {1}.";
            /// <summary>
            /// canonicalVersion is fixed by the constructor; maxObjectId is overwritten by each
            /// successful ReadObject and stays 0 until the first one.
            /// </summary>
            private int canonicalVersion, maxObjectId;

            #endregion

            /// <summary>
            /// Positions the reader on the first node after the root start tag, so ReadObject can
            /// start straight away. DTDs are prohibited, so a document with one fails with an
            /// XmlException. IsStartElement skips the XML declaration and whitespace before testing
            /// the element name.
            /// </summary>
            public BasicXmlReader(Stream inputStream)
            {
                try
                {
                    reader = new XmlTextReader(inputStream);
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    // The first Read may stop on the XML declaration; IsStartElement's move to
                    // content carries the reader on to the root.
                    reader.Read();
                    if (!reader.IsStartElement(ROOT_ELEMENT_NAME))
                        throw new RecoverableException(Xlator.XI("278cb108-40b2-4ee9-88c3-e2bf307d98d2", "Giltig start-tagg saknas."));
                    if (!reader.MoveToAttribute(VERSION_ATTRIBUTE_NAME))
                        throw new RecoverableException(Xlator.XI("15feb504-5c71-4431-abfc-e404d67192d7", "Versionsinformation saknas."));
                    // The version attribute must parse as an integer; a FormatException here is
                    // turned into a RecoverableException with the position.
                    canonicalVersion = reader.ReadContentAsInt();
                    // Returns from the attribute to the root element so that the following Read
                    // descends into its children instead of moving between attributes.
                    reader.MoveToElement();
                    //Flytta till första underordnade noden
                    reader.Read();
                }
                catch (XmlException e)
                {
                    // XML, cast, format and argument errors become RecoverableException with the
                    // position, while InvalidOperationException becomes UnrecoverableException;
                    // ReadObject uses the same mapping.
                    throw new RecoverableException(String.Format(XML_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
                catch (InvalidOperationException e)
                {
                    throw new UnrecoverableException(INVALID_OPERATION_ERROR_STRING, e);
                }
                catch (InvalidCastException e)
                {
                    throw new RecoverableException(String.Format(INVALID_CAST_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
                catch (FormatException e)
                {
                    throw new RecoverableException(String.Format(FORMAT_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
                catch (ArgumentException e)
                {
                    throw new RecoverableException(String.Format(ARGUMENT_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
            }

            #region ICanonicalReader implementation

            public int GetVersion()
            {
                return canonicalVersion;
            }

            /// <summary>
            /// Largest id seen in the most recent tree, or -1 if that tree had no ids; callers can
            /// use it to continue numbering new entities.
            /// </summary>
            public int GetMaxId()
            {
                return maxObjectId;
            }

            /// <summary>
            /// Returns null once the current node is not an Object start tag, for example at the
            /// root's end tag, so callers can loop until null. Each successful call consumes
            /// exactly one Object element and leaves the reader on whatever follows it.
            /// </summary>
            public CanonicalObject ReadObject()
            {
                try
                {
                    if (!reader.IsStartElement("Object")) return null;
                    // This dictionary is filled as elements are reached, so referenceid only
                    // resolves to entities that appear earlier in the same tree; this matches the
                    // per-call id set on the writer side.
                    Dictionary<int, ICanonicalEntity> deserializedIds = new Dictionary<int, ICanonicalEntity>();
                    ICanonicalEntity co = ReadEntity(deserializedIds);

                    // For ids {1, 4, 2} the loop yields 4; with no ids the result stays -1.
                    maxObjectId = -1;
                    foreach (int id in deserializedIds.Keys)
                    {
                        if (id > maxObjectId) maxObjectId = id;
                    }

                    // If the Object element holds another kind of entity, the cast throws
                    // InvalidCastException, which is reported as a RecoverableException.
                    return (CanonicalObject) co;
                }
                catch (XmlException e)
                {
                    throw new RecoverableException(String.Format(XML_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
                catch (InvalidOperationException e)
                {
                    throw new UnrecoverableException(INVALID_OPERATION_ERROR_STRING, e);
                }
                catch (InvalidCastException e)
                {
                    throw new RecoverableException(String.Format(INVALID_CAST_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
                catch (FormatException e)
                {
                    throw new RecoverableException(String.Format(FORMAT_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
                catch (ArgumentException e)
                {
                    throw new RecoverableException(String.Format(ARGUMENT_ERROR_STRING, reader.LineNumber, reader.LinePosition), e);
                }
            }

            #endregion

            /// <summary>
            /// Expects the reader on the start tag whose attributes the writer filled. The first
            /// attribute found, in the order referenceid, valuetype, valuearraytype, enumtype,
            /// objecttype, arraytype, collectiontype, decides the kind. Each branch consumes the
            /// whole element, end tag included, leaving the reader on the next sibling for the
            /// caller's loop.
            /// </summary>
            private ICanonicalEntity ReadEntity(Dictionary<int, ICanonicalEntity> deserializedIds)
            {
                // MoveToAttribute leaves the position unchanged when the attribute is absent, so
                // each failed test below still starts from the element.
                if (reader.MoveToAttribute("referenceid"))
                {
                    int refid = reader.ReadContentAsInt();
                    // The indexer requires the id to have been registered already, that is, read
                    // earlier in this tree.
                    object referenced = deserializedIds[refid];
                    // Skip from an attribute skips the whole owning element, since a reference
                    // element has no content to read.
                    reader.Skip();
                    return (ICanonicalEntity) referenced;
                }

                if (reader.MoveToAttribute("valuetype"))
                {
                    string valueTypeName = reader.ReadContentAsString();
                    // Rebuilds the full name from the short name, so Int32 becomes System.Int32. A
                    // name that does not resolve gives null, and ReadElementContentAs then throws
                    // an ArgumentException that is reported as recoverable.
                    Type valueType = Type.GetType("System." + valueTypeName);
                    reader.MoveToElement();
                    // Reads the text as the given type and moves past the end tag.
                    object value = reader.ReadElementContentAs(valueType, null);
                    return new CanonicalValue(value);
                }

                if (reader.MoveToAttribute("valuearraytype"))
                {
                    // Splitting on both brackets with empty parts removed turns "Int32[3,4]" into
                    // "Int32" and "3,4"; any other shape gives a different number of parts and
                    // reaches the error below.
                    string[] valueArrayTypeParts = reader.ReadContentAsString().Split("[]".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (valueArrayTypeParts.Length == 2)
                    {
                        string valueTypeName = valueArrayTypeParts[0];
                        Type valueType = Type.GetType("System." + valueTypeName);

                        //Hämta id
                        if (!reader.MoveToAttribute("id"))
                            throw new RecoverableException(String.Format(MISSING_ATTRIBUTE_ERROR_STRING, "id", reader.LineNumber, reader.LinePosition));
                        int id = reader.ReadContentAsInt();

                        //Beräkna dimensioner
                        string dimensionsString = valueArrayTypeParts[1];
                        // "3,4" gives [3,4]; a part that is not an integer throws FormatException,
                        // which is reported with the position.
                        int[] dimensions = ParseArrayDimensions(dimensionsString);
                        int elementRank = dimensions.Length;
                        if (elementRank < 0)
                            throw new RecoverableException(String.Format(Xlator.XI("fc7b758d-8ffd-4856-bfaa-13ee2696f86c", "Försök att återskapa 0-dimensionell array i närheten av rad {0}, kolumn {1}."), reader.LineNumber, reader.LinePosition));

                        //Läs base64?
                        bool base64 = false;
                        // The format attribute is optional; only the exact value base64 selects
                        // binary decoding, and anything else is read as typed element content.
                        if (reader.MoveToAttribute("format"))
                        {
                            string format = reader.ReadContentAsString();
                            if ("base64".Equals(format))
                                base64 = true;
                        }

                        // Returns to the element before its content is read, since the base64 and
                        // typed-content reads both start from the element node.
                        reader.MoveToElement();

                        CanonicalValueArray cva;
                        if (base64)
                        {
                            // A decoder that turns the bytes at a given offset into one boxed
                            // element.
                            Func<byte[], int, object> getval = BasicXmlSerializer.GetBitConverterTo(valueType);
                            // The 64 KiB scratch buffer only sets the chunk size;
                            // ReadBase64Content concatenates every chunk, so any length of content
                            // is returned whole.
                            byte[] buf = ReadBase64Content(new byte[64 * 1024]);
                            // Checks the byte count against the dimensions before allocating; an
                            // Int32[3,4] needs exactly 3*4*4 = 48 bytes.
                            if (!MatchesDimensions(dimensions, BasicXmlSerializer.SizeOf(valueType), buf.LongLength))
                                throw new RecoverableException(String.Format(FORMAT_ERROR_STRING, reader.LineNumber, reader.LinePosition));
                            Array newValueArray = elementRank > 1 ? Array.CreateInstance(valueType, dimensions) : Array.CreateInstance(valueType, dimensions[0]);
                            // Ranks 1 and 2 of the fourteen supported element types go through
                            // typed helpers that store through T[] or T[,] indexers; the cast
                            // through object is needed to get from Array to the concrete array
                            // type.
                            if (elementRank == 1 && typeof(bool).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((bool[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(byte).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((byte[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(sbyte).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((sbyte[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(char).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((char[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(decimal).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((decimal[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(double).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((double[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(float).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((float[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(int).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((int[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(uint).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((uint[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(long).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((long[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(ulong).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((ulong[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(short).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((short[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(ushort).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((ushort[]) (object) newValueArray)));
                            else if (elementRank == 1 && typeof(DateTime).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To1dArray(valueType, getval, buf, ((DateTime[]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(bool).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((bool[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(byte).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((byte[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(sbyte).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((sbyte[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(char).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((char[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(decimal).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((decimal[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(double).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((double[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(float).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((float[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(int).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((int[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(uint).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((uint[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(long).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((long[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(ulong).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((ulong[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(short).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((short[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(ushort).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((ushort[,]) (object) newValueArray)));
                            else if (elementRank == 2 && typeof(DateTime).Equals(valueType))
                                cva = new CanonicalValueArray(id, ReadBase64To2dArray(valueType, dimensions, getval, buf, ((DateTime[,]) (object) newValueArray)));
                            else
                            {
                                // Covers ranks above two. The index vector advances like an
                                // odometer with the last index fastest, which is the order the
                                // writer's foreach produces. For dimensions [2,2,2] the fill order
                                // is 000, 001, 010, 011, 100 and so on.
                                int[] indices = new int[elementRank];
                                int valueSize = BasicXmlSerializer.SizeOf(valueType);
                                for (int n = 0; n < buf.Length; n += valueSize)
                                {
                                    newValueArray.SetValue(getval(buf, n), indices);
                                    for (int i = elementRank - 1; i >= 0; i--)
                                    {
                                        indices[i]++;
                                        // A wrap at one position carries into the next one to the
                                        // left; after the last element every index wraps to 0,
                                        // which is harmless because the loop ends there.
                                        if (indices[i] == dimensions[i]) indices[i] = 0;
                                        else break;
                                    }
                                }

                                cva = new CanonicalValueArray(id, newValueArray);
                            }
                        }
                        else
                        {
                            // Without base64, the content is read as a one-dimensional array of
                            // the element type; a rank-1 result is used as is, without comparing
                            // its length to the declared dimension.
                            Array readArray = (Array) reader.ReadElementContentAs(Array.CreateInstance(valueType, 0).GetType(), null);
                            if (elementRank == 1) cva = new CanonicalValueArray(id, readArray);
                            else
                            {
                                // An element size of 1 turns the check into an element count, so a
                                // [2,3] array needs exactly 6 values.
                                if (!MatchesDimensions(dimensions, 1, readArray.LongLength))
                                    throw new RecoverableException(String.Format(FORMAT_ERROR_STRING, reader.LineNumber, reader.LinePosition));
                                // Reshapes the flat values in the same last-index-fastest order
                                // that the base64 path uses.
                                Array newarray = Array.CreateInstance(valueType, dimensions);
                                int[] indices = new int[elementRank];
                                for (int i = 0; i < readArray.GetLength(0); i++)
                                {
                                    newarray.SetValue(readArray.GetValue(i), indices);
                                    for (int j = elementRank - 1; j >= 0; j--)
                                    {
                                        indices[j]++;
                                        if (indices[j] == dimensions[j]) indices[j] = 0;
                                        else break;
                                    }
                                }

                                cva = new CanonicalValueArray(id, newarray);
                            }
                        }

                        // Registered only after the array is built; value arrays contain no child
                        // entities, so nothing inside can refer to it earlier.
                        deserializedIds[id] = cva;

                        return cva;
                    }

                    // Reached when the valuearraytype string did not split into exactly a type
                    // name and a dimension list.
                    throw new RecoverableException(String.Format(Xlator.XI("06ccd2e6-1a52-41fd-bfb7-ede1a00e422b", "Obegriplig värdearraytyp i närheten av rad {0}, kolumn {1}."), reader.LineNumber, reader.LinePosition));
                }

                if (reader.MoveToAttribute("enumtype"))
                {
                    TypeKey typeKey = ParseTypeKey(reader.ReadContentAsString());
                    reader.MoveToElement();
                    // ReadElementContentAs with typeof(long) returns a boxed long, so the unboxing
                    // cast matches.
                    long enumValue = (long) reader.ReadElementContentAs(typeof(long), null);
                    return new CanonicalEnum(typeKey, enumValue);
                }

                // The object is registered before its children are read, so a descendant's
                // referenceid can point back to it; this mirrors the writer recording ids before
                // it recurses.
                if (reader.MoveToAttribute("objecttype"))
                {
                    TypeKey typeKey = ParseTypeKey(reader.ReadContentAsString());
                    if (!reader.MoveToAttribute("id")) throw new RecoverableException(String.Format(MISSING_ATTRIBUTE_ERROR_STRING, "id", reader.LineNumber, reader.LinePosition));
                    int id = reader.ReadContentAsInt();
                    CanonicalObject cob = new CanonicalObject(id, typeKey);
                    deserializedIds[id] = cob;
                    reader.MoveToElement();
                    // An empty element means neither Base nor Data is present; Skip consumes it
                    // completely.
                    if (reader.IsEmptyElement)
                    {
                        reader.Skip();
                    }
                    else
                    {
                        // Moves to the first child; Base is optional and, when present, must come
                        // before Data.
                        reader.Read();
                        // The base object's attributes sit on the Base element itself, so
                        // ReadEntity can be called directly on it, and it consumes Base
                        // completely.
                        if (reader.IsStartElement("Base")) cob.baseTypeObject = ReadEntity(deserializedIds);
                        if (reader.IsStartElement("Data"))
                        {
                            if (reader.IsEmptyElement)
                            {
                                reader.Read();
                            }
                            else
                            {
                                reader.Read();
                                while (reader.IsStartElement())
                                {
                                    // The member name is the child's element name; ReadEntity
                                    // consumes that child, so the loop ends at Data's end tag.
                                    cob[reader.Name] = ReadEntity(deserializedIds);
                                }

                                // The first ReadEndElement closes Data, and the one after this
                                // block closes the object element.
                                reader.ReadEndElement();
                            }
                        }

                        reader.ReadEndElement();
                    }

                    return cob;
                }

                // Registered before its elements for the same back-reference reason as objects; a
                // missing id or dimensions attribute is an error.
                if (reader.MoveToAttribute("arraytype"))
                {
                    TypeKey typeKey = ParseTypeKey(reader.ReadContentAsString());
                    if (!reader.MoveToAttribute("id")) throw new RecoverableException(String.Format(MISSING_ATTRIBUTE_ERROR_STRING, "id", reader.LineNumber, reader.LinePosition));
                    int id = reader.ReadContentAsInt();
                    CanonicalArray canonicalArray = new CanonicalArray(id, typeKey);
                    deserializedIds[id] = canonicalArray;
                    if (!reader.MoveToAttribute("dimensions"))
                        throw new RecoverableException(String.Format(MISSING_ATTRIBUTE_ERROR_STRING, "dimensions", reader.LineNumber, reader.LinePosition));
                    canonicalArray.dimension = ParseArrayDimensions(reader.ReadContentAsString());
                    reader.MoveToElement();
                    if (reader.IsEmptyElement)
                    {
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();
                        // Stops at the first start tag that is not Element, or at the end tag,
                        // which ReadEndElement then consumes.
                        while (reader.IsStartElement("Element"))
                        {
                            canonicalArray.Add(ReadEntity(deserializedIds));
                        }

                        reader.ReadEndElement();
                    }

                    return canonicalArray;
                }

                // Same layout as arrays but without dimensions; elements keep document order.
                if (reader.MoveToAttribute("collectiontype"))
                {
                    TypeKey typeKey = ParseTypeKey(reader.ReadContentAsString());
                    if (!reader.MoveToAttribute("id")) throw new RecoverableException(String.Format(MISSING_ATTRIBUTE_ERROR_STRING, "id", reader.LineNumber, reader.LinePosition));
                    int id = reader.ReadContentAsInt();
                    CanonicalCollection collection = new CanonicalCollection(id, typeKey);
                    deserializedIds[id] = collection;
                    reader.MoveToElement();
                    if (reader.IsEmptyElement)
                    {
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();
                        while (reader.IsStartElement("Element"))
                        {
                            collection.Add(ReadEntity(deserializedIds));
                        }

                        reader.ReadEndElement();
                    }

                    return collection;
                }

                // Handles the wrapper element the caller opened for a pair; ReadToDescendant moves
                // into Pair and then into Key.
                if (reader.ReadToDescendant("Pair"))
                {
                    if (!reader.ReadToDescendant("Key"))
                        throw new RecoverableException(String.Format(Xlator.XI("288bc285-65c7-40d3-8fce-76bfca0d2785", "\"Key\" tagg saknas i närheten av rad {0}, kolumn {1}."), reader.LineNumber, reader.LinePosition));
                    // Key is consumed by ReadEntity, which leaves the reader on the Value element
                    // checked next.
                    ICanonicalEntity key = ReadEntity(deserializedIds);
                    if (!reader.IsStartElement("Value"))
                        throw new RecoverableException(String.Format(Xlator.XI("8ae08bd7-7e60-41db-b3fb-be5f0ed1706e", "\"Value\" tagg saknas i närheten av rad {0}, kolumn {1}."), reader.LineNumber, reader.LinePosition));
                    ICanonicalEntity value = ReadEntity(deserializedIds);
                    // The first ReadEndElement closes Pair and the second closes the caller's
                    // wrapper element.
                    reader.ReadEndElement();
                    reader.ReadEndElement();
                    return new CanonicalPair(key, value);
                }

                // A null entity was written as an empty element; it is consumed here and returned
                // as null.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return null;
                }

                return null;
            }

            /// <summary>
            /// Fills row by row: j counts columns up to dimensions[1] and then moves to the next
            /// row, matching ToByteArray2dHelper. For int [2,3], offsets 0, 4 and 8 go to row 0 and
            /// offsets 12, 16 and 20 go to row 1. MatchesDimensions has already guaranteed the
            /// length, and elementType is used only for its size.
            /// </summary>
            private T[,] ReadBase64To2dArray<T>(Type elementType, int[] dimensions, Func<byte[], int, object> fromBytes, byte[] buf, T[,] array)
            {
                int i = 0, j = 0;
                int maxj = dimensions[1];
                int valueSize = BasicXmlSerializer.SizeOf(elementType);
                for (int n = 0; n < buf.Length; n += valueSize)
                {
                    array[i, j++] = (T) fromBytes(buf, n);
                    if (j == maxj)
                    {
                        i++;
                        j = 0;
                    }
                }

                return array;
            }

            /// <summary>
            /// Decodes one element every SizeOf bytes; the buffer length was already checked to
            /// equal the array length times the element size.
            /// </summary>
            private T[] ReadBase64To1dArray<T>(Type elementType, Func<byte[], int, object> fromBytes, byte[] buf, T[] array)
            {
                int i = 0;
                int valueSize = BasicXmlSerializer.SizeOf(elementType);
                for (int n = 0; n < buf.Length; n += valueSize)
                {
                    array[i++] = (T) fromBytes(buf, n);
                }

                return array;
            }

            /// <summary>
            /// Collects every chunk returned by ReadBase64 until it returns 0, which marks the end
            /// of the element's base64 content.
            /// </summary>
            private byte[] ReadBase64Content(byte[] buf)
            {
                using (MemoryStream content = new MemoryStream())
                {
                    int nbytes;
                    while ((nbytes = reader.ReadBase64(buf, 0, buf.Length)) > 0)
                    {
                        content.Write(buf, 0, nbytes);
                    }

                    return content.ToArray();
                }
            }

            /// <summary>
            /// Multiplies the dimensions into a running product starting from the element size,
            /// rejecting negative lengths and stopping as soon as the product exceeds the actual
            /// length. For [3,4], size 4 and length 48 the product runs 4, 12, 48 and matches. A
            /// zero dimension matches only a length of 0.
            /// </summary>
            private static bool MatchesDimensions(int[] dimensions, int elementSize, long length)
            {
                long expected = elementSize;
                foreach (int d in dimensions)
                {
                    expected = d < 0 ? -1 : expected * d;
                    if (expected < 0 || expected > length) return false;
                }

                return expected == length;
            }

            /// <summary>
            /// Reverses GetTypeKeyString in three passes: the prefix up to ':', the key up to '{',
            /// then the parameter list split at ';' only at depth 0. Each parameter is parsed
            /// recursively. For clr:Dictionary{clr:String;clr:List{clr:Int32}} this gives prefix
            /// clr, key Dictionary and the parameters clr:String and clr:List{clr:Int32}. Without
            /// braces the parameter list is empty.
            /// </summary>
            private TypeKey ParseTypeKey(string typeKeyString)
            {
                StringBuilder typeKeyLanguageBuilder = new StringBuilder();
                StringBuilder typeKeyValueBuilder = new StringBuilder();
                StringBuilder typeParameterKeyBuilder = new StringBuilder();
                List<string> typeParameterKeyStrings = new List<string>();
                int i = -1;
                while (++i < typeKeyString.Length && typeKeyString[i] != ':')
                {
                    typeKeyLanguageBuilder.Append(typeKeyString[i]);
                }

                // Stops on the '{'; the next loop's pre-increment then steps past it, so the brace
                // itself is not copied.
                while (++i < typeKeyString.Length && typeKeyString[i] != '{')
                {
                    typeKeyValueBuilder.Append(typeKeyString[i]);
                }

                int depth = 0;
                bool done = false;
                // Inner braces and semicolons are copied into the current parameter text, so
                // nested lists reach the recursive call intact; the closing brace at depth 0 ends
                // the list.
                while (++i < typeKeyString.Length && !done)
                {
                    char c = typeKeyString[i];
                    switch (c)
                    {
                        case '{':
                            depth++;
                            typeParameterKeyBuilder.Append(c);
                            break;
                        case ';':
                            if (depth == 0)
                            {
                                typeParameterKeyStrings.Add(typeParameterKeyBuilder.ToString());
                                typeParameterKeyBuilder.Clear();
                            }
                            else
                            {
                                typeParameterKeyBuilder.Append(c);
                            }

                            break;
                        case '}':
                            if (depth == 0)
                            {
                                typeParameterKeyStrings.Add(typeParameterKeyBuilder.ToString());
                                done = true;
                            }
                            else
                            {
                                depth--;
                                typeParameterKeyBuilder.Append(c);
                            }

                            break;
                        default:
                            typeParameterKeyBuilder.Append(c);
                            break;
                    }
                }

                // Select is lazy, so parameter parsing and its errors happen only at the ToArray
                // calls below, after the empty-key check.
                IEnumerable<TypeKey> typeParameters = typeParameterKeyStrings.Select(s => ParseTypeKey(s));
                if (typeKeyValueBuilder.Length <= 0)
                    throw new RecoverableException(String.Format(Xlator.XI("a394a3ff-ca4b-4226-9b42-f381d847f5a3", "Felaktigt format på typinformation i närheten av rad {0}, kolumn {1}"), reader.LineNumber, reader.LinePosition));
                TypeKey typeKey;
                switch (typeKeyLanguageBuilder.ToString())
                {
                    case "guid":
                        // Drops any "(friendlyName)" suffix that the writer added, so the friendly
                        // name does not survive a round trip.
                        typeKey = new GuidTypeKey(typeKeyValueBuilder.ToString().Split('(')[0], typeParameters.ToArray());
                        break;
                    case "clr":
                        typeKey = new CLRNameTypeKey(typeKeyValueBuilder.ToString(), typeParameters.ToArray());
                        break;
                    case "alias":
                        typeKey = new AliasTypeKey(typeKeyValueBuilder.ToString(), typeParameters.ToArray());
                        break;
                    default:
                        throw new RecoverableException(String.Format(Xlator.XI("d26d1c8c-d449-4fe1-91c9-c2cff34ad25a", "Okänd typnyckeltyp i närheten av rad {0}, kolumn {1}"), reader.LineNumber, reader.LinePosition));
                }

                return typeKey;
            }

            /// <summary>
            /// "3,4" gives [3,4]; an empty or non-numeric part makes int.Parse throw
            /// FormatException.
            /// </summary>
            private int[] ParseArrayDimensions(string p)
            {
                return p.Split(',').Select(s => int.Parse(s)).ToArray();
            }
        }

        #endregion
        
        #region Public methods

        /// <summary>
        ///     Create a canonical writer, that can write a CanonicalObject tree to the specified output.
        /// </summary>
        /// <param name="outputStream"></param>
        /// <param name="canonicalVersion">
        ///     The canonical version. The semantics of this version differs between the different
        ///     serializers.
        /// </param>
        /// <returns></returns>
        public ICanonicalWriter CreateWriter(Stream outputStream, int canonicalVersion)
        {
            // Fails before any XML is written when the stream cannot be written to.
            if (!outputStream.CanWrite) throw new RecoverableException(Xlator.XI("68441790-007d-4be2-9615-540919b2ce98", "Filen är inte skrivbar."));
            return new BasicXmlWriter(outputStream, canonicalVersion);
        }

        /// <summary>
        ///     Create a canonical reader, that can read CanonicalObjects from the specified inputstream.
        /// </summary>
        /// <param name="inputStream"></param>
        /// <returns></returns>
        public ICanonicalReader CreateReader(Stream inputStream)
        {
            // Fails before the reader touches the stream when it cannot be read.
            if (!inputStream.CanRead) throw new RecoverableException(Xlator.XI("7144a5e8-840e-4087-9ed3-02551a082bbd", "Filen är inte läsbar."));
            return new BasicXmlReader(inputStream);
        }

        #endregion

        #region Private vars

        /// <summary>
        /// Shared by the writer and the reader; changing either name makes existing files
        /// unreadable.
        /// </summary>
        private const string ROOT_ELEMENT_NAME = "BasicXmlSerializedData";
        private const string VERSION_ATTRIBUTE_NAME = "version";

        #endregion

        #region Private methods

        /// <summary>
        /// Byte width of one binary element. It must equal the length of the arrays that
        /// GetBitConverterFrom returns and the stride that GetBitConverterTo reads: decimal is 16
        /// (four int blocks) and DateTime is 8 (its ToBinary long). Any other type throws
        /// UnrecoverableException.
        /// </summary>
        private static int SizeOf(Type valueType)
        {
            if (typeof(bool).Equals(valueType)) return sizeof(bool);
            if (typeof(byte).Equals(valueType)) return sizeof(byte);
            if (typeof(sbyte).Equals(valueType)) return sizeof(sbyte);
            if (typeof(char).Equals(valueType)) return sizeof(char);
            if (typeof(decimal).Equals(valueType)) return 16;
            if (typeof(double).Equals(valueType)) return sizeof(double);
            if (typeof(float).Equals(valueType)) return sizeof(float);
            if (typeof(int).Equals(valueType)) return sizeof(int);
            if (typeof(uint).Equals(valueType)) return sizeof(uint);
            if (typeof(long).Equals(valueType)) return sizeof(long);
            if (typeof(ulong).Equals(valueType)) return sizeof(ulong);
            if (typeof(short).Equals(valueType)) return sizeof(short);
            if (typeof(ushort).Equals(valueType)) return sizeof(ushort);
            if (typeof(DateTime).Equals(valueType)) return 8;
            throw new UnrecoverableException("Inte implementerat!");
        }

        /// <summary>
        /// Each decoder reads one element at the given offset. BitConverter uses the machine's own
        /// byte order, so writer and reader must agree on it for values to round-trip.
        /// </summary>
        private static Func<byte[], int, object> GetBitConverterTo(Type valueType)
        {
            if (typeof(bool).Equals(valueType)) return (b, i) => BitConverter.ToBoolean(b, i);
            if (typeof(byte).Equals(valueType)) return (b, i) => b[i];
            if (typeof(sbyte).Equals(valueType)) return (b, i) => (sbyte) b[i];
            if (typeof(char).Equals(valueType)) return (b, i) => BitConverter.ToChar(b, i);
            // Rebuilds the decimal from four consecutive ints in the order decimal.GetBits
            // produced them when writing.
            if (typeof(decimal).Equals(valueType)) return (b, i) =>
            {
                int[] blocks = new int[4];
                for (int n = 0; n < 4; n++)
                {
                    blocks[n] = BitConverter.ToInt32(b, i + n * 4);
                }

                return new decimal(blocks);
            };
            if (typeof(double).Equals(valueType)) return (b, i) => BitConverter.ToDouble(b, i);
            if (typeof(float).Equals(valueType)) return (b, i) => BitConverter.ToSingle(b, i);
            if (typeof(int).Equals(valueType)) return (b, i) => BitConverter.ToInt32(b, i);
            if (typeof(uint).Equals(valueType)) return (b, i) => BitConverter.ToUInt32(b, i);
            if (typeof(long).Equals(valueType)) return (b, i) => BitConverter.ToInt64(b, i);
            if (typeof(ulong).Equals(valueType)) return (b, i) => BitConverter.ToUInt64(b, i);
            if (typeof(short).Equals(valueType)) return (b, i) => BitConverter.ToInt16(b, i);
            if (typeof(ushort).Equals(valueType)) return (b, i) => BitConverter.ToUInt16(b, i);
            // FromBinary reverses ToBinary, which keeps the DateTime's Kind along with its ticks.
            if (typeof(DateTime).Equals(valueType)) return (b, i) => DateTime.FromBinary(BitConverter.ToInt64(b, i));
            throw new UnrecoverableException("Inte implementerat!");
        }

        /// <summary>
        /// Encoders that give the bytes of one boxed element; each result length must equal SizeOf
        /// for that type, because ToByteArray sizes its buffer from SizeOf.
        /// </summary>
        private static Func<object, byte[]> GetBitConverterFrom(Type valueType)
        {
            if (typeof(bool).Equals(valueType)) return v => BitConverter.GetBytes((bool) v);
            if (typeof(byte).Equals(valueType)) return v => new[] {(byte) v};
            // The unchecked cast keeps the bit pattern, so -1 becomes 255; the reader's (sbyte)
            // cast turns it back into -1.
            if (typeof(sbyte).Equals(valueType)) return v => new[] {unchecked((byte) (sbyte) v)};
            if (typeof(char).Equals(valueType)) return v => BitConverter.GetBytes((char) v);
            // Lays out the four ints from decimal.GetBits one after another, 4 bytes each, to fill
            // 16 bytes.
            if (typeof(decimal).Equals(valueType)) return v =>
            {
                int[] blocks = decimal.GetBits((decimal) v);
                byte[] bytes = new byte[16];
                int i = 0;
                foreach (int block in blocks)
                {
                    foreach (byte b in BitConverter.GetBytes(block))
                    {
                        bytes[i++] = b;
                    }
                }

                return bytes;
            };
            if (typeof(double).Equals(valueType)) return v => BitConverter.GetBytes((double) v);
            if (typeof(float).Equals(valueType)) return v => BitConverter.GetBytes((float) v);
            if (typeof(int).Equals(valueType)) return v => BitConverter.GetBytes((int) v);
            if (typeof(uint).Equals(valueType)) return v => BitConverter.GetBytes((uint) v);
            if (typeof(long).Equals(valueType)) return v => BitConverter.GetBytes((long) v);
            if (typeof(ulong).Equals(valueType)) return v => BitConverter.GetBytes((ulong) v);
            if (typeof(short).Equals(valueType)) return v => BitConverter.GetBytes((short) v);
            if (typeof(ushort).Equals(valueType)) return v => BitConverter.GetBytes((ushort) v);
            if (typeof(DateTime).Equals(valueType)) return v => BitConverter.GetBytes(((DateTime) v).ToBinary());
            throw new UnrecoverableException("Inte implementerat!");
        }

        /// <summary>
        /// A byte[] is returned as the same instance without conversion. Other arrays get a buffer
        /// of Length times SizeOf, so a double[10] becomes 80 bytes. Rank-2 arrays of the supported
        /// types go through the typed helper, and all other ranks go through the general one.
        /// </summary>
        private static byte[] ToByteArray(Array array)
        {
            Type arrayType = array.GetType();
            if (typeof(byte[]).Equals(arrayType)) return (byte[]) (object) array;

            Type elemType = arrayType.GetElementType();
            int elemSize = BasicXmlSerializer.SizeOf(elemType);
            byte[] byteArray = new byte[array.Length * elemSize];
            Func<object, byte[]> getBytes = BasicXmlSerializer.GetBitConverterFrom(elemType);

            if (typeof(bool).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (bool[,]) (object) array);
            else if (typeof(byte).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (byte[,]) (object) array);
            else if (typeof(sbyte).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (sbyte[,]) (object) array);
            else if (typeof(char).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (char[,]) (object) array);
            else if (typeof(decimal).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (decimal[,]) (object) array);
            else if (typeof(double).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (double[,]) (object) array);
            else if (typeof(float).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (float[,]) (object) array);
            else if (typeof(int).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (int[,]) (object) array);
            else if (typeof(uint).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (uint[,]) (object) array);
            else if (typeof(long).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (long[,]) (object) array);
            else if (typeof(ulong).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (ulong[,]) (object) array);
            else if (typeof(short).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (short[,]) (object) array);
            else if (typeof(ushort).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (ushort[,]) (object) array);
            else if (typeof(DateTime).Equals(elemType) && array.Rank == 2) ToByteArray2dHelper(byteArray, getBytes, (DateTime[,]) (object) array);
            else ToByteArrayNdHelper(byteArray, getBytes, array);

            return byteArray;
        }

        /// <summary>
        /// foreach over an Array visits elements with the last index fastest, the order the
        /// reader's odometer loop fills them; the index i ends at exactly byteArray.Length when the
        /// sizes agree.
        /// </summary>
        private static void ToByteArrayNdHelper(byte[] byteArray, Func<object, byte[]> getBytes, Array array)
        {
            int i = 0;
            foreach (object v in array)
            {
                foreach (byte b in getBytes(v)) byteArray[i++] = b;
            }
        }

        /// <summary>
        /// Row-major traversal, rows in the outer loop, matching ReadBase64To2dArray's fill order.
        /// </summary>
        private static void ToByteArray2dHelper<T>(byte[] byteArray, Func<object, byte[]> getBytes, T[,] array)
        {
            int i = 0;
            int maxj = array.GetLength(0);
            int maxk = array.GetLength(1);
            for (int j = 0; j < maxj; j++)
            {
                for (int k = 0; k < maxk; k++)
                {
                    foreach (byte b in getBytes(array[j, k])) byteArray[i++] = b;
                }
            }
        }

        #endregion
    }
}
