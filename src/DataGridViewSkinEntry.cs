/*
 * Holds one named color scheme for a DataGridView as plain settable properties, with no behavior
 * of its own. Colors are kept as strings, not Color values, and nothing here parses or validates
 * them, so any text is accepted.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Common
{
    public class DataGridViewSkinEntry
    {
        /// <summary>
        /// The empty constructor leaves every string null and HeaderBorderStyle at the enum's zero
        /// value until the properties are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridViewSkinEntry()
        {
        }

        /// <summary>
        /// Name labels the scheme; nothing here enforces that it is unique or non-empty.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The only typed setting; any value of the enum, including an undefined number cast to it,
        /// can be stored.
        /// </summary>
        public DataGridViewHeaderBorderStyle HeaderBorderStyle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;

        }

        public string HeaderForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string HeaderBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The settings ending in 1 and in 2 are separate back and fore color pairs; nothing here
        /// decides which rows use which pair.
        /// </summary>
        public string RowBackColor1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string RowForeColor1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string RowBackColor2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string RowForeColor2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Selection colors are held apart from both row pairs and also default to null.
        /// </summary>
        public string RowSelectionBackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string RowSelectionForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The grid line color is a plain string like the others, with no default value.
        /// </summary>
        public string GridLineColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
