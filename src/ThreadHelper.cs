/*
 * Runs a caller-supplied delegate on a new dedicated thread. There are overloads for zero to eight
 * arguments, and each captures its arguments in a closure that hands them to the delegate when the
 * thread runs. Every call returns as soon as the thread starts. It never waits for the work,
 * returns its result or catches its exceptions, so completion handling has to live inside the
 * delegate.
 */
using System;
using System.Runtime.CompilerServices;

namespace Common
{
    public class ThreadHelper
    {
        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so the JIT never merges it into the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod(Action workMethod)
        {
            // The new thread keeps the default IsBackground of false, so running work keeps the
            // process alive after the main form closes. An exception the work throws is not caught
            // here and ends the process.
            new System.Threading.Thread(()=> { workMethod(); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1>(Action<T1> workMethod, T1 arg1)
        {
            // arg1 is captured when ExecuteMethod is called. For a reference type only the
            // reference is copied, so later changes the caller makes to that object are visible to
            // the work method.
            new System.Threading.Thread(() => { workMethod(arg1); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1,T2>(Action<T1,T2> workMethod, T1 arg1,T2 arg2)
        {
            new System.Threading.Thread(() => { workMethod(arg1,arg2); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1, T2, T3>(Action<T1, T2, T3> workMethod, T1 arg1, T2 arg2, T3 arg3)
        {
            new System.Threading.Thread(() => { workMethod(arg1, arg2, arg3); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1, T2, T3, T4>(Action<T1, T2, T3, T4> workMethod, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            new System.Threading.Thread(() => { workMethod(arg1, arg2, arg3, arg4); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1,T2,T3,T4,T5>(Action<T1,T2,T3,T4,T5> workMethod, T1 arg1, T2 arg2,T3 arg3,T4 arg4,T5 arg5)
        {
            new System.Threading.Thread(() => { workMethod(arg1, arg2,arg3,arg4,arg5); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1,T2,T3,T4,T5,T6>(Action<T1,T2,T3,T4,T5,T6> workMethod, T1 arg1, T2 arg2,T3 arg3,T4 arg4,T5 arg5,T6 arg6)
        {
            new System.Threading.Thread(() => { workMethod(arg1, arg2,arg3,arg4,arg5,arg6); }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1,T2,T3,T4,T5,T6,T7>(Action<T1,T2,T3,T4,T5,T6,T7> workMethod, T1 arg1, T2 arg2,T3 arg3,T4 arg4,T5 arg5,T6 arg6,T7 arg7)
        {
            new System.Threading.Thread(() => { workMethod(arg1, arg2,arg3,arg4,arg5,arg6,arg7); }).Start();
        }

        /// <summary>
        /// Eight arguments is the widest overload. Work that needs more must bundle them into one
        /// object or use the parameterless form with a lambda.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteMethod<T1,T2,T3,T4,T5,T6,T7,T8>(Action<T1,T2,T3,T4,T5,T6,T7,T8> workMethod, T1 arg1, T2 arg2,T3 arg3,T4 arg4,T5 arg5,T6 arg6,T7 arg7,T8 arg8)
        {
            new System.Threading.Thread(() => { workMethod(arg1, arg2,arg3,arg4,arg5,arg6,arg7,arg8); }).Start();
        }
    }
}
