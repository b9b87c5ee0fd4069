/*
 * Carries an exception back to the thread that called Invoke, keeping the original as the inner
 * exception.
 */
using System;

namespace Galtarix.Eclipse.Toolkit
{
    public class InvokeException : Exception
    {
        public InvokeException(Exception innerException) : 
            base("Exception propagated back to thread that called Invoke:", innerException)
        { }
    }
}
