/*
 * Exception that carries an integer Code, which only the class itself can set.
 */
using System;

namespace Common
{
    public class TipException : Exception
    {
        public int Code { get; private set; }

        public TipException(int code)
        {
            Code = code;
        }
    }
}
