using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Binds the types that saved extraction settings and templates are made of: this layer's and
    /// its drawing database's types, and the framework's values, collections and tables that they
    /// hold. A file that names any other type is refused, so reading a file never builds objects
    /// that settings don't contain.
    /// </summary>
    internal sealed class SettingsBinder : SerializationBinder
    {
        private static readonly Type[] s_frameworkTypes = new Type[] {
            typeof(string), typeof(DateTime), typeof(decimal), typeof(TimeSpan), typeof(Guid), typeof(DBNull), typeof(Version),
            typeof(Type), typeof(Hashtable), typeof(ArrayList), typeof(System.Data.DataTable),
            typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(EqualityComparer<>).Assembly.GetType("System.Collections.Generic.GenericEqualityComparer`1"),
            typeof(Type).Assembly.GetType("System.UnitySerializationHolder")
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (null == type || !IsSettingsType(type))
                throw new SerializationException("A data extraction file may not hold the type " + typeName);
            return type;
        }

        private static bool IsSettingsType(Type type)
        {
            if (type.IsArray)
                return IsSettingsType(type.GetElementType());
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsSettingsType(argument))
                        return false;
                }
                return IsSettingsType(type.GetGenericTypeDefinition());
            }
            return type.IsPrimitive || type.IsEnum || (null != type.Namespace && type.Namespace.StartsWith("EvnoTec.ZaldeLix"))
                || Array.IndexOf(s_frameworkTypes, type) >= 0;
        }
    }
}
