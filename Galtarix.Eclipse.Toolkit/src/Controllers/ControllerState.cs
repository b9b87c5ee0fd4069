using System;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
   /// <summary>
   /// Captures the dynamic controller state of a controller. The state can be read from and written to
   /// the controller using the root class method.
   /// </summary>
   /// <remarks>
   /// Override this class to provide control state behavior. State includes visibility, enabled, availability,
   /// licensing and any other internal control state. Any control state that is affected by external state factors is not 
   /// part of this class.
   /// </remarks>
   public abstract class ControllerState : ISerialize, IEquatable<ControllerState>
   {
      public virtual int ClassVersion
      {
         get { return 1; }
      }

      public virtual void Serialize( Serializer serializer )
      {
      }

      public virtual void Deserialize( Deserializer deserializer, int classVersion )
      {
      }

      /// <summary>
      /// Always false, even when a state is compared with itself; subclasses supply real equality
      /// through their own overloads.
      /// </summary>
      public bool Equals( ControllerState other )
      {
         return false;
      }
   }
}
