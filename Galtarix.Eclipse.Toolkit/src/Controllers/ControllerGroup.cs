using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
   /// <summary>
   /// Manages a group of controllers.
   /// </summary>
   public abstract class ControllerGroup : Controller
   {
      /// <summary>
      /// Captures the group state used for saving and restoring external state.
      /// </summary>
      public class GroupState : ControllerState, IEquatable<GroupState>
      {
         /// <summary>
         /// Member states are kept in the same order as ControllerList, one per direct member, so
         /// the State setter can match them by index.
         /// </summary>
         public List<ControllerState> MemberStates = new List<ControllerState>();

         /// <summary>
         /// Determines whether or not the specified state instance is equal to 
         /// the current state instance.
         /// </summary>
         public override bool Equals( object obj )
         {
            return Equals( obj as GroupState );
         }

         public bool Equals( GroupState state )
         {
            if ( state == null )
               return false;

            // Equality is positional: both lists must have the same length and each pair at the
            // same index must compare equal.
            if ( MemberStates.Count != state.MemberStates.Count )
               return false;

            for ( int i = 0; i < MemberStates.Count; i++ )
            {
               // object.Equals is used so that two null member states count as equal, while a
               // single null never equals a non-null state.
               if ( !object.Equals( MemberStates[i], state.MemberStates[i] ) )
                  return false;
            }

            return true;
         }

         /// <summary>
         /// Serves as a hash function for a particular type. 
         /// </summary>
         public override int GetHashCode()
         {
            // The base hash is reference-based, so two equal states usually hash differently;
            // these states are not suited as keys in a hashed collection.
            return base.GetHashCode();
         }

         public override void Serialize( Serializer serializer )
         {
            base.Serialize( serializer );
            serializer.WriteList( "MemberStates", MemberStates );
         }

         public override void Deserialize( Deserializer deserializer, int classVersion )
         {
            base.Deserialize( deserializer, classVersion );
            // The deserialized list replaces the list created by the field initializer rather than
            // being merged into it.
            MemberStates = deserializer.ReadList<ControllerState>( "MemberStates" );
         }
      }

      /// <summary>
      /// Gets a list of Controllers directly managed by this controller group.
      /// </summary>
      public List<Controller> ControllerList
      {
         get { return m_ControllerList; }
      }

      /// <summary>
      /// Gets a value that indicates whether all controllers are enabled.
      /// </summary>
      public bool AllEnabled
      {
         get
         {
            // These All properties look only at direct members. With an empty group each of them
            // returns true, and AllEnabled and AllDisabled are then both true.
            return TrueForAllControllers( ( Controller controller ) =>
            {
               return controller.Enabled;
            }, false );
         }
      }

      /// <summary>
      /// Gets a value that indicates whether all controllers are disabled.
      /// </summary>
      public bool AllDisabled
      {
         get
         {
            return TrueForAllControllers( ( Controller controller ) =>
            {
               return !controller.Enabled;
            }, false );
         }
      }

      /// <summary>
      /// Gets a value that indicates whether all controllers are licensed.
      /// </summary>
      public bool AllLicensed
      {
         get
         {
            return TrueForAllControllers( ( Controller controller ) =>
            {
               return controller.Licensed;
            }, false );
         }
      }

      /// <summary>
      /// Gets a value that indicates whether all controllers are unlicensed.
      /// </summary>
      public bool AllUnlicensed
      {
         get
         {
            return TrueForAllControllers( (Controller controller) =>
            {
               return !controller.Licensed;
            }, false );
         }
      }

      /// <summary>
      /// Gets a value that indicates whether all controllers are capable.
      /// </summary>
      public bool AllCapable
      {
         get
         {
            return TrueForAllControllers( ( Controller controller ) =>
            {
               return controller.Capable;
            }, false );
         }
      }

      /// <summary>
      /// Gets a value that indicates whether all controllers are incapable.
      /// </summary>
      public bool AllIncapable
      {
         get
         {
            return TrueForAllControllers( ( Controller controller ) =>
            {
               return !controller.Capable; 
            }, false );
         }
      }

      /// <summary>
      /// Adds a controller to the this controller group.
      /// </summary>
      /// <param name="controller">The controller to be added.</param>
      public void AddController( Controller controller )
      {
         // The same controller may be added more than once; it will then be visited once per
         // entry.
         m_ControllerList.Add( controller );
      }

      /// <summary>
      /// Adds a controller to the this controller group.
      /// </summary>
      /// <param name="controller">The controller to be added.</param>
      /// <param name="defaultName">The default name of the controller.</param>
      public void AddController( Controller controller, string defaultName )
      {
         m_ControllerList.Add( controller );
         controller.DefaultName = defaultName;
      }

      /// <summary>
      /// Searches the controller or its descendents recursively for the next controller that is 
      /// associated with the control.
      /// </summary>
      /// <param name="control">The control to search for.</param>
      /// <param name="recursively">Indicates whether or not the search should include descendents of the controller.</param>
      /// <returns>A list of controllers found.</returns>
      public List<Controller> FindControllers( object control, bool recursively )
      {
         List<Controller> controllers = new List<Controller>();

         ForEachController( ( Controller controller ) =>
         {
            // With recursively set, every matching controller at any depth is collected, in
            // depth-first order.
            if ( controller.ControlList.Contains( control ) )
               controllers.Add( controller );

            // Returning false keeps the walk going so that every match is collected.
            return false;
         }, recursively );

         return controllers;
      }

      /// <summary>
      /// Searches the controller or its descendents recursively for the first controller that is 
      /// associated with the control.
      /// </summary>
      /// <param name="control">The control to search for.</param>
      /// <param name="recursively">Indicates whether or not the search should include descendents of the controller.</param>
      /// <returns>The controller found.</returns>
      public Controller FindController( object control, bool recursively )
      {
         Controller foundController = null;

         ForEachController( ( Controller controller ) =>
         {
            if ( controller.ControlList.Contains( control ) )
            {
               foundController = controller;
               // Returning true stops the walk at the first match in depth-first order. If nothing
               // matches, null is returned.
               return true;
            }

            return false;
         }, recursively );

         return foundController;
      }

      /// <summary>
      /// Determines if the predicate returns true for all controllers.
      /// </summary>
      /// <param name="predicate">The predicate that needs to be true for this to return true. 
      /// If predicate returns false, this returns false and stops.
      /// </param>
      /// <param name="recursively">Indicates whether or not the check should include descendents of the controller.</param>
      /// <returns>Returns true if predicate always returned true.</returns>
      public bool TrueForAllControllers( Predicate<Controller> predicate, bool recursively )
      {
         // "All" is built as "none fails": the walk stops at the first controller for which the
         // predicate is false. An empty group gives true.
         return !ForEachController( ( Controller controller ) =>
         {
            return !predicate( controller );
         }, recursively );
      }

      /// <summary>
      /// Determines whether the predicate returns true for any controllers.
      /// </summary>
      /// <param name="predicate">The predicate that needs to be true for this to return true.
      /// If predicate returns true, this returns true and stops.</param>
      /// <param name="recursively">Indicates whether or not the check should include descendents of the controller.</param>
      public bool TrueForAnyController( Predicate<Controller> predicate, bool recursively )
      {
         return ForEachController( ( Controller controller ) =>
         {
            return predicate( controller );
         }, recursively );
      }

      /// <summary>
      /// Determines whether the predicate returns true for all controls.
      /// </summary>
      /// <param name="predicate">The predicate that needs to be true for this to return true. 
      /// If predicate returns false, this returns false and stops.
      /// </param>
      /// <param name="recursively">Indicates whether or not the check should include descendents of the controller.</param>
      /// <returns>Returns true if predicate always returned true.</returns>
      public bool TrueForAllControls( Predicate<object> predicate, bool recursively )
      {
         // The walk stops at the first control for which the predicate is false; a group without
         // controls gives true.
         return !ForEachControl( ( object control ) =>
         {
            return !predicate( control );
         }, recursively );
      }

      /// <summary>
      /// Clears all changes in the entire group of controllers.
      /// </summary>
      public void ClearChanges()
      {
         // Changes are cleared in every descendant first, and then in the group itself.
         ForEachController( ( Controller controller ) =>
         {
            controller.PendingChanges = Controllers.Changes.None;
            controller.Changes = Controllers.Changes.None;
            return false;
         }, true );

         PendingChanges = Controllers.Changes.None;
         Changes = Controllers.Changes.None;
      }

      /// <summary>
      /// Calls the supplied control action for each control associated 
      /// with this controller or its descendents.
      /// </summary>
      /// <param name="action">Control action to be invoked.</param>
      /// <param name="recursively">Indicates if the search should include the descendent controllers.</param>
      /// <returns>True if action stopped the control iteration; Otherwise, false is returned.</returns>
      public bool ForEachControl( ControlStopAction action, bool recursively )
      {
         return ForEachController( ( Controller controller ) =>
         {
            return controller.ForEachControl( action );
         }, recursively );
      }

      /// <summary>
      /// Calls the supplied controller action for each of this controller or 
      /// its descendent controllers.
      /// </summary>
      /// <param name="action">Controller action to be invoked.</param>
      /// <param name="recursively">Indicates if the search should include the descendent controllers.</param>
      /// <returns>True if action stopped the controller iteration; Otherwise, false.</returns>
      public bool ForEachController( ControllerStopAction action, bool recursively )
      {
         foreach ( Controller controller in m_ControllerList )
         {
            // A member is visited before its own members (pre-order). A nested group is visited
            // itself even when recursively is false.
            if ( action( controller ) )
               return true;

            ControllerGroup group = controller as ControllerGroup;
            // A stop anywhere inside a nested group ends the whole walk, not just that branch.
            if ( recursively && group != null && group.ForEachController( action, true ) )
               return true;
         }

         return false;
      }

      public void SerializeSettingsInCategory( Serializer serializer, uint? category )
      {
         // Only matching Setting members advance the index, so indices are dense from 0 in list
         // order. DeserializeSettings depends on the list and categories being the same.
         int index = 0;
         serializer.Write( "Category", category );

         foreach ( Controller controller in m_ControllerList )
         {
            Setting setting = controller as Setting;
            if ( controller.IsInCategory( category ) && setting != null )
               setting.SerializeValue( index++, serializer );
         }
      }

      public void DeserializeSettings( Deserializer deserializer )
      {
         int index = 0;
         // The category written by SerializeSettingsInCategory selects the same members again, so
         // the indices line up.
         var category = deserializer.Read<uint?>( "Category" );

         // All values are loaded inside one action, so the changes they cause are handled together
         // rather than one per setting.
         InvokeAction( () =>
         {
            foreach ( var controller in m_ControllerList )
            {
               if ( controller.IsInCategory( category ) && controller is Setting )
               {
                  Setting setting = (Setting)controller;
                  setting.DeserializeValue( index++, deserializer );
               }
            }

            return Controllers.Changes.None;
         } );
      }

      /// <summary>
      /// Saves the settings for the controllers in the group.
      /// </summary>
      public SettingValues SaveSettings()
      {
         return SaveSettingsInCategory( null );
      }

      /// <summary>
      /// Saves the settings for the controllers in the group and in the given category.
      /// </summary>
      /// <param name="category">The category id to save, or null to save all.</param>
      public SettingValues SaveSettingsInCategory( uint? category )
      {
         // The array is sized by the same category filter as the loop below, so index never runs
         // past its end.
         SettingValues settingValues = new SettingValues( category, CountSettingsInCategory( category ) );
         int index = 0;

         foreach ( Controller controller in m_ControllerList )
         {
            Setting setting = controller as Setting;
            if ( controller.IsInCategory( category ) && setting != null )
               settingValues.Values[index++] = setting.ValueObject;
         }

         return settingValues;
      }

      /// <summary>
      /// Loads the settings for the controllers in the group.
      /// </summary>
      /// <param name="settingValues">The setting values to load.</param>
      public void LoadSettings( SettingValues settingValues  )
      {
         int index = 0;

         // Values are matched by position. This assumes the members and their categories are as
         // they were when SaveSettingsInCategory produced settingValues.
         InvokeAction( () =>
         {
            foreach ( var controller in m_ControllerList )
            {
               if ( controller.IsInCategory( settingValues.Category ) && controller is Setting )
               {
                  Setting setting = (Setting)controller;
                  setting.ValueObject = settingValues.Values[index++];
               }
            }

            return Controllers.Changes.None;
         } );
      }

      /// <summary>
      /// Counts the number of settings associated with all the controllers in the group and in the given category.
      /// </summary>
      /// <param name="category">The category Id, or null to count all.</param>
      /// <returns>The number of settings found.</returns>
      public int CountSettingsInCategory( uint? category )
      {
         int count = 0;

         foreach ( var controller in m_ControllerList )
         {
            if ( controller.IsInCategory( category ) && controller is Setting )
               count++;
         }

         return count;
      }

      protected List<Controller> m_ControllerList = new List<Controller>();

      public override ControllerState State
      {
         get
         {
            GroupState groupState = new GroupState();

            foreach ( var controller in ControllerList )
            {
               groupState.MemberStates.Add( controller.State );
            }

            return groupState;
         }

         set
         {
            // The value must be a GroupState with at least as many member states as there are
            // members, in the same order; otherwise the cast or the indexing throws.
            var states = ( (GroupState)value ).MemberStates;

            int index = 0;
            foreach ( var controller in ControllerList )
            {
               controller.State = states[index++];
            }
         }
      }
   }
}
