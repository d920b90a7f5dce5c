/*
 * Parameters whose values SQLiteHelper.FormatParameters replaces: each public static field, named
 * like a parameter without its @, holds a Tuple whose Item3 is the value to use. None are defined.
 */
namespace Common
{
    public class SqlParameterDic
    {
        public class Tuple<T1, T2, T3>
        {
            public T1 Item1 { get; set; }
            public T2 Item2 { get; set; }
            public T3 Item3 { get; set; }
        }
    }
}
