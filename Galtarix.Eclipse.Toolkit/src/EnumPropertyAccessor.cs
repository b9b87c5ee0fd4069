/*
 * Maps each member of an enum to a PropertyAccessor for the property of T that has the same name
 * as the member. The finished map is kept in a static dictionary keyed by the type pair, so every
 * later instance for the same T and EnumType shares it instead of rebuilding it. Members without a
 * matching property are left out, so callers test with Contains before indexing.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
    public class EnumPropertyAccessor<T, EnumType> where EnumType : struct
    {
        private Dictionary<EnumType, PropertyAccessor> m_Accessors;

        public EnumPropertyAccessor()
        {
            TypeEnumKey key = new TypeEnumKey(typeof(T), typeof(EnumType));
            if (TypeAccessorDictionary.ContainsKey(key))
            {
                m_Accessors = TypeAccessorDictionary[key];
            }
            else
            {
                m_Accessors = new Dictionary<EnumType, PropertyAccessor>();

                foreach (EnumType item in Enum.GetValues(typeof(EnumType)))
                {
                    try
                    {
                        // The member's name picks the property; for example, a member Width binds
                        // to T's property Width. A PropertyAccessorException drops only that
                        // member.
                        m_Accessors[item] = new PropertyAccessor(typeof(T), item.ToString());
                    }
                    catch(PropertyAccessorException)
                    {
                        /* skip members without a matching property */
                    }
                }
                TypeAccessorDictionary[key] = m_Accessors;
            }
        }

        public PropertyAccessor this[EnumType id]
        {
            // Throws KeyNotFoundException for a member that was skipped when the map was built.
            get { return m_Accessors[id]; }
        }

        public bool Contains(EnumType id)
        {
            return m_Accessors.ContainsKey(id);
        }

        private struct TypeEnumKey
        {
            public Type T;
            public Type EnumType;

            public TypeEnumKey(Type t, Type enumType)
            {
                T = t;
                EnumType = enumType;
            }
        }
        private static Dictionary<TypeEnumKey,Dictionary<EnumType, PropertyAccessor>> TypeAccessorDictionary = new Dictionary<TypeEnumKey, Dictionary<EnumType, PropertyAccessor>>();
    }
}
