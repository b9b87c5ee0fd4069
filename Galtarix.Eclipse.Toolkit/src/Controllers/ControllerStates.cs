using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
   /// <summary>
   /// Captures controller states in a dictionary with an enum for keys.
   /// </summary>
   /// <typeparam name="EnumType">Type of enum.</typeparam>
   public class ControllerStates<EnumType> : Dictionary<EnumType, ControllerState>, IEquatable<ControllerStates<EnumType>>
   {
      /// <summary>
      /// Determines whether or not the specified object is equal to 
      /// the current ControllerStates instance.
      /// </summary>
      public override bool Equals( object obj )
      {
         return Equals( obj as ControllerStates<EnumType> );
      }

      public bool Equals( ControllerStates<EnumType> states )
      {
         if ( states == null )
            return false;

         if ( this.Count != states.Count )
            return false;

         // With equal counts, finding every key of this in the other with an equal state is enough
         // to prove both dictionaries hold the same entries.
         foreach ( EnumType id in this.Keys )
         {
            if ( !states.ContainsKey( id ) || !object.Equals( this[id], states[id] ) )
               return false;
         }

         return true;
      }

      /// <summary>
      /// Serves as a hash function for a particular type. 
      /// </summary>
      public override int GetHashCode()
      {
         // The hash is reference-based, so equal instances usually hash differently.
         return base.GetHashCode();
      }

      /// <summary>
      /// Gets a ControllerStates instance that is a union of two ControllerStates instances.
      /// </summary>
      /// <param name="controllerStates1">The first ControllerStates instance.</param>
      /// <param name="controllerStates2">The second ControllerStates instance.</param>
      /// <returns>Another ControllerStates instance that is the union of the two input instances.</returns>
      public static ControllerStates<EnumType> operator +( ControllerStates<EnumType> controllerStates1,
                                                           ControllerStates<EnumType> controllerStates2 )
      {
         // On a duplicate key the right operand wins; for example, {A:x} + {A:y} gives {A:y}.
         // Neither operand is changed.
         ControllerStates<EnumType> controllerStates = new ControllerStates<EnumType>();

         foreach ( EnumType key in controllerStates1.Keys )
         {
            controllerStates[key] = controllerStates1[key];
         }

         foreach ( EnumType key in controllerStates2.Keys )
         {
            controllerStates[key] = controllerStates2[key];
         }

         return controllerStates;
      }

      /// <summary>
      /// Gets a ControllerStates instance that contains the ControllerState instances
      /// associated with a key from a list of keys.
      /// </summary>
      /// <param name="idList">List of EnumType keys.</param>
      /// <returns>A new ControllerStates instance that contains the ControllerState instances
      /// of this instance associated with each key from the input list.</returns>
      public ControllerStates<EnumType> this[List<EnumType> idList] 
      {
         get
         {
            ControllerStates<EnumType> controllerStates = new ControllerStates<EnumType>();

            foreach ( EnumType id in idList )
            {
               // Each id in the list must exist in this instance, or the indexer throws
               // KeyNotFoundException.
               controllerStates[id] = this[id];
            }

            return controllerStates;
         }
      }
   }
}
