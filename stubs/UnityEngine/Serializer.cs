// Stand-in for the Unity engine: the copy of serialized fields that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        /// <summary>
        /// Copies what the engine serializes: public and [SerializeField] fields of a script, all
        /// state of the engine's own components. References into the copied hierarchy are remapped.
        /// </summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            if (from is Animation animation)
            {
                animation.CopyClipsTo((Animation)to);
                return;
            }
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!engineType && !IsSerialized(field)) continue;
                    field.SetValue(to, Copy(field.GetValue(from), map, engineType));
                }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral) return false;
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializable(field.FieldType);
        }

        static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsValueType) return type.Assembly == typeof(Object).Assembly || (type.Attributes & TypeAttributes.Serializable) != 0;
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            return type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type);
        }

        static object Copy(object value, Dictionary<Object, Object> map, bool shallow)
        {
            // A null field stays null here, whereas Unity's serializer turns a null field of a
            // serializable class into a new instance in the copy.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (shallow) return value is Array array ? array.Clone() : value;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return value;
            if (value is Array source)
            {
                var copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map, false), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Copy(item, map, false));
                return copy;
            }
            // The copy keeps the value's runtime type. Unity's plain serializer stores a field by
            // its declared type, so a derived instance comes back as the base class there.
            var instance = Activator.CreateInstance(type, true);
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(IsSerialized))
                field.SetValue(instance, Copy(field.GetValue(value), map, false));
            return instance;
        }
    }
}
