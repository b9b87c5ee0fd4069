using System;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
   /// <summary>
   /// Extends the <see cref="ControllerGroup"/> class to manage those controllers
   /// that act as part of the group it manages. 
   /// </summary>
   public abstract class ControllerGroupManager : ControllerGroup
   {
      /// <summary>
      /// Enabled, Capable and Licensed are captured only for a manager without an Owner. For an
      /// owned manager they stay false and are not restored.
      /// </summary>
      public class GroupManagerState : ControllerState, IEquatable<GroupManagerState>
      {
         public ControllerState BaseState;

         public bool Enabled;
         public bool Capable;
         public bool Licensed;

         /// <summary>
         /// Determines whether or not the specified state instance is equal to 
         /// the current state instance.
         /// </summary>
         public override bool Equals( object obj )
         {
            return Equals( obj as GroupManagerState );
         }

         public bool Equals( GroupManagerState state )
         {
            if ( state == null )
               return false;

            // BaseState takes part in equality but is not written by Serialize, so it will be null
            // after Deserialize.
            return object.Equals( BaseState, state.BaseState ) &&
                   Enabled.Equals( state.Enabled ) &&
                   Capable.Equals( state.Capable ) &&
                   Licensed.Equals( state.Licensed );
         }

         /// <summary>
         /// Serves as a hash function for a particular type. 
         /// </summary>
         public override int GetHashCode()
         {
            return base.GetHashCode();
         }

         public override void Serialize( Serializer serializer )
         {
            base.Serialize( serializer );

            serializer.Write( "Enabled", Enabled );
            serializer.Write( "Capable", Capable );
            serializer.Write( "Licensed", Licensed );
         }

         public override void Deserialize( Deserializer deserializer, int classVersion )
         {
            base.Deserialize( deserializer, classVersion );

            Enabled = deserializer.Read<bool>( "Enabled" );
            Capable = deserializer.Read<bool>( "Capable" );
            Licensed = deserializer.Read<bool>( "Licensed" );
         }
      };

      protected bool m_GroupChange;

      public override bool Capable
      {
         get
         {
            return base.Capable;
         }

         set
         {
            // The flag is set before the base setter runs, so EndAction sees it and pushes the
            // group change to every descendant.
            m_GroupChange = true;
            base.Capable = value;
         }
      }

      public override bool Licensed
      {
         get
         {
            return base.Licensed;
         }

         set
         {
            m_GroupChange = true;
            base.Licensed = value;
         }
      }

      public override bool Enabled
      {
         get
         {
            return base.Enabled;
         }

         set
         {
            m_GroupChange = true;
            base.Enabled = value;
         }
      }

      public override string IncapableMessage
      {
         get
         {
            return base.IncapableMessage;
         }

         set
         {
            m_GroupChange = true;
            base.IncapableMessage = value;
         }
      }

      public override string UnlicensedMessage
      {
         get
         {
            return base.UnlicensedMessage;
         }

         set
         {
            m_GroupChange = true;
            base.UnlicensedMessage = value;
         }
      }

      public override string DisabledMessage
      {
         get
         {
            return base.DisabledMessage;
         }

         set
         {
            m_GroupChange = true;
            base.DisabledMessage = value;
         }
      }

      public override void Initialize()
      {
         // The checks keep Initialize from running twice or re-entering while it is already
         // running.
         if ( !m_Initialized && !m_Initializing )
         {
            // Members are initialized inside one action, before the manager's own base
            // initialization.
            DoInAction( () =>
            {
               foreach ( Controller controller in m_ControllerList )
               {
                  controller.Initialize();
               }
            } );

            base.Initialize();
         }
      }

      /// <summary>
      /// Performs the actions as a single change event.
      /// </summary>
      /// <param name="actions">Actions to perform.</param>
      public void Transaction( ControllerAction actions )
      {
         InvokeAction( () =>
         {
            actions();
            return Controllers.Changes.None;
         } );
      }

      /// <summary>
      /// Performs a single set of actions for changes made by any member of
      /// the group. This method is called for all member controllers after
      /// their respective individual OnMemberChange method is called.
      /// </summary>
      protected virtual void CommonMemberAction( object sender, ChangedEventArgs e )
      {
      }

      /// <summary>
      /// Marks changes to be propagated if any within any member controllers.
      /// </summary>
      protected override void EndAction( Changes changes )
      {
         changes.CheckExternal();

         // The flag is cleared before the descendants are marked, so one group change is pushed
         // only once per action.
         if ( m_GroupChange )
         {
            m_GroupChange = false;
            changes.Group = true;

            // Every descendant gets the group change in both PendingChanges and Changes, so each
            // of them will both propagate it and raise it.
            ForEachController( ( Controller controller ) =>
            {
               controller.PendingChanges |= changes;
               controller.Changes |= changes;
               return false;
            }, true );
         }

         base.EndAction( changes );
      }

      /// <summary>
      /// Updates this object and all group members with changes. This method
      /// is called after changes of any other member controllers. MemberChange
      /// is only called on members of the group or this controller, and not 
      /// its descendents.
      /// </summary>
      public virtual void MemberChanged( Controller controller, Changes changes )
      {
         Changes memberChange = new Changes( ChangeFlags.Member );
         // Only a Member flag is recorded here and passed to the Owner; the member's own changes
         // are not passed on.
         m_PendingChanges |= memberChange;
         m_Changes |= memberChange;

         if ( Owner != null )
            Owner.MemberChanged( this, memberChange );
      }

      /// <summary>
      /// Propagates changes the group member controllers as well as those
      /// affecting this controller's external state.
      /// </summary>
      public override void PropagateChanges()
      {
         DoInAction( () =>
         {
            bool anyChanges;

            // Propagating one member can leave new pending changes on others, so the loop repeats
            // until a full pass finds none. If members keep marking each other, it never ends.
            do
            {
               anyChanges = false;

               foreach ( Controller controller in m_ControllerList )
               {
                  if ( controller.PendingChanges.Any )
                  {
                     controller.PropagateChanges();
                     anyChanges = true;
                  }
               }
            } while ( anyChanges );
         } );

         // The manager propagates its own changes only after all members have settled.
         if ( m_PendingChanges.Any )
            base.PropagateChanges();
      }

      public override void RaiseChanged()
      {
         // Members raise their events before the manager raises its own.
         foreach ( Controller controller in m_ControllerList )
         {
            if ( controller.Changes.Any )
               controller.RaiseChanged();
         }

         if ( Changes.Any )
            base.RaiseChanged();
      }

      protected void AddController( Controller controller, EventHandler<ChangedEventArgs> handler )
      {
         /// Setting a change handler will cause the group manager
         /// to be the owner listener for the controller. To
         /// observe the change, it must also be registered as a listener.
         AddController( controller );
         // The Owner link lets a member report to this manager through MemberChanged.
         controller.Owner = this;

         controller.ChangePropagated
            += ( sender, e ) =>
            {
               if ( handler != null )
                  handler( sender, e );

               // CommonMemberAction runs after the given handler, and it runs even when the
               // handler is null.
               CommonMemberAction( sender, e );
            };
      }

      protected void AddController( Controller controller, string defaultName, EventHandler<ChangedEventArgs> handler )
      {
         AddController( controller, handler );
         controller.DefaultName = defaultName;
      }

      public override ControllerState State
      {
         get
         {
            GroupManagerState groupManagerState = new GroupManagerState();
            groupManagerState.BaseState = base.State;

            // Only a top-level manager stores these flags; an owned one gets them from its Owner's
            // group changes.
            if ( Owner == null )
            {
               groupManagerState.Enabled = Enabled;
               groupManagerState.Capable = Capable;
               groupManagerState.Licensed = Licensed;
            }

            return groupManagerState;
         }

         set
         {
            // The restore runs as one transaction, so base state and flags cause a single change
            // event.
            Transaction( () =>
            {
               GroupManagerState groupManagerState = (GroupManagerState)value;
               BaseState = groupManagerState.BaseState;

               if ( Owner == null )
               {
                  Enabled = groupManagerState.Enabled;
                  Capable = groupManagerState.Capable;
                  Licensed = groupManagerState.Licensed;
               }
            } );
         }
      }

      /// <summary>
      /// This property is for internal use only.
      /// </summary>
      private ControllerState BaseState
      {
         get { return base.State; }
         set { base.State = value; }
      }
   }
}
