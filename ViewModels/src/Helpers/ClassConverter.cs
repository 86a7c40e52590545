using System;
using System.Collections;

namespace Helpers
{
    public static class ClassConverter
    {
        /// <summary>Gives the value as T; a sequence becomes a new list of type T holding the very same items.</summary>
        public static T Cast<T>(object value)
        {
            if (value is T result || value is not IEnumerable items)
                return (T)value;
            var list = (IList)Activator.CreateInstance(typeof(T));
            foreach (var item in items)
                list.Add(item);
            return (T)list;
        }
    }
}
