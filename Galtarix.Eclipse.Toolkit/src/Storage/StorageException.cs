/*
 * A storage-layer exception that passes its source object, inner exception, message resource and
 * format arguments unchanged to ToolkitException.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Storage
{
   internal class StorageException : ToolkitException
   {
      public StorageException(object sourceObject, Exception exception, string messageResource, params object[] args)
         : base(sourceObject, exception, messageResource, args)
      {
      }
   }
}
