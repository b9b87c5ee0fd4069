/*
 * Wraps an inner exception with a formatted resource message when serialization or reading fails.
 */
using System;

namespace Galtarix.Eclipse.Toolkit
{
  internal class SerializationException : ToolkitException
  {
    public SerializationException( object sourceObject, Exception exception, string messageResource, params object[] args )
      : base( sourceObject, exception, messageResource, args )
    {
    }
  }
}
