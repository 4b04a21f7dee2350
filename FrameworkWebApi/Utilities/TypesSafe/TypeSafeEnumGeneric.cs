using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FrameworkWebApi.Utilities.TypesSafe
{
    /// <summary>
    /// A type-safe enumeration: its values are the public static fields of T, keyed by Id.
    /// </summary>
    public abstract class TypeSafeEnumGeneric<T> where T : TypeSafeEnumGeneric<T>
    {
        public string Id { get; protected set; }

        public static IEnumerable<T> GetAll() =>
            typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Where(f => f.FieldType == typeof(T)).Select(f => (T)f.GetValue(null));

        public static T FromId(string id) => GetAll().FirstOrDefault(x => x.Id == id);
    }
}
