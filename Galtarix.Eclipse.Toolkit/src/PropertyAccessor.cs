/*
 * Resolves one public instance property by name at construction, failing early if it is absent,
 * then reads and writes it on any target through the cached PropertyInfo.
 */
using System;
using System.Reflection;

namespace Galtarix.Eclipse.Toolkit
{
  /// <summary>
  /// Reads and writes one public instance property, found by name on a type.
  /// </summary>
  public class PropertyAccessor : IPropertyAccessor
  {
    private PropertyInfo m_Property;

    /// <exception cref="PropertyAccessorException">The type has no such property.</exception>
    public PropertyAccessor(Type type, string propertyName)
    {
      // GetProperty throws AmbiguousMatchException when more than one public instance property has
      // this name.
      m_Property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
      if (m_Property == null)
      {
        throw new PropertyAccessorException(string.Format("{0} has no property {1}.", type, propertyName));
      }
    }

    public object Get(object target)
    {
      return m_Property.GetValue(target, null);
    }

    public void Set(object target, object value)
    {
      m_Property.SetValue(target, value, null);
    }
  }
}
