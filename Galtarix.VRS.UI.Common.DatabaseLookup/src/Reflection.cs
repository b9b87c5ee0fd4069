/*
 * Reads or writes a property named by a string on any object through late binding with
 * InvokeMember, and lists the public properties of a type argument. Names are only checked at run
 * time, and a null target throws when GetType is called on it.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Galtarix.VRS.UI.Common.DatabaseLookup
{
    public sealed class Reflection
    {
        public static object GetProperty(object target, string propertyName)
        {
            var type = target.GetType();
            if (type != null)
            {
                // A public instance property is looked up by name; a missing name makes
                // InvokeMember throw rather than return null.
                return type.InvokeMember(propertyName, BindingFlags.GetProperty, null, target, null);
            }
            return null;
        }

        public static void SetProperty(object target, string propertyName, object[] values)
        {
            var type = target.GetType();
            if (type != null)
            {
                // For a plain property, values holds just the new value; for an indexer, the index
                // arguments come first and the value comes last.
                type.InvokeMember(propertyName, BindingFlags.SetProperty, null, target, values);
            }
        }

        public static List<PropertyInfo> GetProperties<T>()
        {
            // Only public properties are returned, and their order isn't guaranteed.
            var properties = typeof(T).GetProperties();
            return new List<PropertyInfo>(properties);
        }
    }
}
