/*
 * Compares two objects by the current value of one named property, for sorting in either
 * direction. The descriptor supplies only the name, and the values are read by reflection on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Common
{
    /// <summary>
    /// 自定义排序类
    /// </summary>
    public class ObjectPropertyCompare<T> : IComparer<T>
    {
        private PropertyDescriptor property;
        private ListSortDirection direction;

        /// <summary>
        /// 构造函数初始值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectPropertyCompare(PropertyDescriptor property, ListSortDirection direction)
        {
            this.property = property;
            this.direction = direction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(T x, T y)
        {
            try
            {
                // The property is looked up on each object's runtime type, so a null item or a
                // type without the property throws, and the catch reports the pair as equal.
                var xValue = x.GetType().GetProperty(property.Name).GetValue(x, null);
                var yValue = y.GetType().GetProperty(property.Name).GetValue(y, null);
                var result = Comparer<object>.Default.Compare(xValue, yValue);
                // Descending order negates the result, so -1 becomes 1.
                return (direction == ListSortDirection.Ascending) ? result : -result;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
