/*
 * Event data that carries one integer value, set by the constructor and readable or replaceable
 * later through Value.
 */
using System;

namespace ProgressBars.Basic
{
    public class ValueChangedEventArgs : EventArgs
    {
        private int currentValue;
        public int Value
        {
            get { return currentValue; }
            set { currentValue = value; }
        }
        public ValueChangedEventArgs(int currentValue)
        {
            Value = currentValue;
        }


    }
}
