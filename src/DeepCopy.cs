/*
 * Copies an object by turning it into JSON and reading that back as a new T.
 */
using System.Windows.Forms;

namespace Common
{
    public static class DeepCopy
    {
        public static T Copy<T>(T S) where T : new()
        {
            Logger.LogEvent();
            T result = new T();
            // The copy holds only what the JSON round trip carries.
            result = JsonV6.i.ToObject<T>(S.ToJSON());
            return (T)result;
        }
    }
}
