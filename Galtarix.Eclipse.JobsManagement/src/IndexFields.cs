namespace Galtarix.Eclipse.JobsManagement
{
    using System.Collections;
    using System.Collections.Generic;
    using Galtarix.EclipseModule;

    /// <summary>Collection of IndexFields.</summary>
    public class IndexFields: System.MarshalByRefObject, Galtarix.EclipseModule.IndexFields, IEnumerable
    {
        /// <summary>
        /// Gets the count of index fields
        /// in the collection
        /// </summary>
        /// <example>
        /// <para>C#</para>
        /// <code>
        /// int count = IndexFields.Count;
        /// foreach(IndexField indexField in IndexFields)
        /// {
        /// // process(indexField);
        /// }
        /// </code>
        /// <para>VB</para>
        /// <code>
        /// count = IndexFields.Count
        /// For Each indexField In IndexFields
        /// ' process(indexField);
        /// Next
        /// </code>
        /// </example>
        public int Count
        {
            get
            {
                return m_IndexFields.Count;
            }
        }

        /// <summary>Gets an IndexField.</summary>
        /// <param name="vntIndexKey">
        /// Used to retrieve the collection item. It can be an object variable that points to a specific
        /// item in the collection, an integer, or a string (search based on the index
        /// field label).
        /// </param>
        /// <value>
        /// An IndexField that has been added to this collection.
        /// </value>
        /// <example>
        /// <para>C#</para>
        /// <code>
        /// IndexFields indexFields;
        ///
        /// indexField = indexFields[1];
        /// indexField = indexFields["Field 1"];
        ///
        /// // assume indexField has been retrieved
        /// indexField = indexFields[indexField];
        /// </code>
        /// <para>VB</para>
        /// <code>
        /// Dim indexFields As IndexFields
        ///
        /// Set indexField = indexFields(1)
        /// Set indexField = indexFields("Field 1")
        ///
        /// ' assume indexField has been retrieved
        /// Set indexField = indexFields(indexField)
        /// </code>
        /// </example>
        public Galtarix.EclipseModule.IndexField this[object vntIndexKey]
        {
            get
            {
                if(vntIndexKey is Galtarix.EclipseModule.IndexField)
                {
                    // Matching uses object.Equals on the stored field, so a different instance
                    // with the same label does not match unless its type overrides Equals.
                    return m_IndexFields.Find(field => object.Equals(field, vntIndexKey));
                }
                else if(vntIndexKey is int)
                {
                    // Integer keys are 1-based, so indexFields[1] reads the first element; 0 or a
                    // value above Count throws ArgumentOutOfRangeException from the list.
                    return m_IndexFields[((int) vntIndexKey) - 1];
                }
                else if(vntIndexKey is string)
                {
                    IndexField indexField = null;

                    foreach(IndexField field in m_IndexFields)
                    {
                        // Label comparison is ordinal and case-sensitive, and the first field with
                        // a matching label wins when labels repeat; a field with a null Label
                        // throws here.
                        if(field.Label.Equals(vntIndexKey.ToString()))
                        {
                            indexField = field;
                            break;
                        }
                    }

                    return indexField;
                }

                // Any other key type, including null, yields null instead of throwing.
                return null;
            }
        }

        /// <summary>Not supported by this collection.</summary>
        public Galtarix.EclipseModule.Page Add(object Item, object Key, object Before, object After)
        {
            // The collection only grows through Add(IndexField); this interface overload always
            // throws.
            throw new System.NotSupportedException();
        }

        /// <summary>Not supported by this collection.</summary>
        public void Remove(object vntIndexKey)
        {
            // Fields cannot be removed once added; this always throws.
            throw new System.NotSupportedException();
        }
    
        /// <summary>This method makes it possible to iterate with "for each" through the
        /// IndexFields IndexField collection.</summary>
        /// <example>
        /// <para>C#</para>
        /// <code>
        /// int count = IndexFields.Count;
        /// foreach(IndexField indexField in IndexFields)
        /// {
        /// // process(indexField);
        /// }
        /// </code>
        /// <para>VB</para>
        /// <code>
        /// count = IndexFields.Count
        /// For Each indexField In IndexFields
        /// ' process(indexField);
        /// Next
        /// </code>
        /// </example>
        public IEnumerator GetEnumerator()
        {
            return (IEnumerator) m_IndexFields.GetEnumerator();
        }

        /// <summary>Adds an index to the collection.</summary>
        /// <param name="indexField">The indexField to add.</param>
        /// <example>
        /// <para>C#</para>
        /// <code>
        /// IndexFields indexFields;
        /// IndexField indexField;
        ///
        /// indexFields.Add(indexField);
        /// </code>
        /// <para>VB</para>
        /// <code>
        /// Dim indexFields As IndexFields
        /// Dim indexField As IndexField
        ///
        /// Call indexFields.Add(indexField)
        /// </code>
        /// </example>
        public void Add(Galtarix.EclipseModule.IndexField indexField)
        {
            // Null and duplicate fields are accepted as is; a null entry makes the string lookup
            // throw when it reaches it.
            m_IndexFields.Add(indexField);
        }

        /// <summary>Gives the remoted object an infinite lifetime.</summary>
        /// <returns>null meaning infinite lifetime.</returns>
        public override object InitializeLifetimeService()
        {
            // Returning null keeps the remoted collection alive for as long as the host runs, so a
            // client holding a proxy never sees it expire.
            return null;
        }

        /// <summary>
        /// Keeps insertion order, which is the order seen by enumeration and by integer indexing.
        /// </summary>
        private List<Galtarix.EclipseModule.IndexField> m_IndexFields = new List<Galtarix.EclipseModule.IndexField>();
    }
}
