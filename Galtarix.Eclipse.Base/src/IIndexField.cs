using System;

namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// A field definition is read-only here; its values for each document come from IDocument.
    /// </summary>
    public interface IIndexField
        // This interface represents all the properties of indexing field
    {
        Guid Id { get; }
        string Label { get; }
        string Default { get; }
        bool Sticky { get; }
        string Format { get; }
        int MinimumLength { get; }
        bool ReadOnly { get; }
        bool Required { get; }
    }
}
