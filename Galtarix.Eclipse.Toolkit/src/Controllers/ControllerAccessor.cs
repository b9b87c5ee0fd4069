/*
 * Builds a two-way map between the members of EnumType and the Controller objects that the static
 * EnumPropertyAccessor reads from the given controller group. It then saves, loads, writes and
 * reads per-id controller states through that map. Loading assigns every state inside one call to
 * the group's Transaction and raises a Value change for each controller. Reading takes the target
 * type from each live controller's current State, so the accessor must already be built over a
 * populated group.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
	/// <summary>
	/// Accessors for controllers by id.
	/// </summary>
	/// <typeparam name="ControllerGroup">ControllerGroupManager.</typeparam>
	/// <typeparam name="EnumType">Enumerated type of controller ids.</typeparam>
	public class ControllerAccessor<ControllerGroup,EnumType> where ControllerGroup : ControllerGroupManager
		where EnumType : struct
	{
		private ControllerGroup m_ControllerGroup;
		private Dictionary<EnumType,Controller> m_IdControllers = new Dictionary<EnumType,Controller>();
		private Dictionary<Controller,EnumType> m_ControllerIds = new Dictionary<Controller,EnumType>();

		/// <summary>
		/// Static, so it is shared by every accessor with the same ControllerGroup and EnumType
		/// pair; it decides which ids have a controller property.
		/// </summary>
		private static EnumPropertyAccessor<ControllerGroup,EnumType> m_PropertyAccessor = new EnumPropertyAccessor<ControllerGroup,EnumType>();

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="controllerGroup">Controller group containing the controllers.</param>
		public ControllerAccessor( ControllerGroup controllerGroup )
		{
			m_ControllerGroup = controllerGroup;
			// Ids that the property accessor lacks go into neither dictionary, so both indexers
			// throw KeyNotFoundException for them.
			foreach ( EnumType id in Enum.GetValues( typeof( EnumType ) ) )
			{
				if ( m_PropertyAccessor.Contains( id ) )
				{
					Controller controller = ( Controller )m_PropertyAccessor[id].Get( m_ControllerGroup );
					m_IdControllers[id] = controller;
					// If two ids return the same controller, the reverse map keeps the id that
					// comes last in Enum.GetValues order.
					m_ControllerIds[controller] = id;
				}
			}
		}

		public Controller this[EnumType id]
		{
			get
			{
				return m_IdControllers[id];
			}
		}

		public EnumType this[Controller controller]
		{
			get
			{
				return m_ControllerIds[controller];
			}
		}

		/// <summary>
		/// Duplicate ids in the list just overwrite the same key. An id with no controller throws
		/// from the indexer.
		/// </summary>
		public ControllerStates<EnumType> SaveControllerStates( List<EnumType> ids )
		{
			ControllerStates<EnumType> states = new ControllerStates<EnumType>();

			foreach ( EnumType id in ids )
			{
				states[id] = this[id].State;
			}

			return states;
		}

		public void LoadControllerStates( ControllerStates<EnumType> controllerStates )
		{
			m_ControllerGroup.Transaction( delegate
			{
				foreach ( EnumType id in controllerStates.Keys )
				{
					// The state is set before Change is raised, so handlers see the new state.
					this[id].State = controllerStates[id];
					this[id].Change( new Changes( ChangeFlags.Value ) );
				}
			} );
		}

		public void WriteControllerStates( TextSerializer serializer, string keyName, ControllerStates<EnumType> controllerStates )
		{
			serializer.Write( keyName, delegate ( Serializer s )
			{
				foreach ( EnumType id in controllerStates.Keys )
				{
					// Null states are left out, so a later ReadControllerStates yields no key for
					// those ids.
					if ( controllerStates[id] != null )
					{
						serializer.Write( id.ToString(), controllerStates[id] );
					}
				}
			} );
		}

		public ControllerStates<EnumType> ReadControllerStates( TextDeserializer deserializer, string keyName )
		{
			ControllerStates<EnumType> controllerStates = new ControllerStates<EnumType>();

			deserializer.Read( keyName, delegate ( Deserializer d )
			{
				deserializer.ReadChildren( delegate ( string kName, Deserializer.DeserializeObjectMethod deserializeObjectMethod )
				{
					// Child key names must match enum member names as written by id.ToString(); an
					// unknown name makes Enum.Parse throw.
					EnumType id = ( EnumType )Enum.Parse( typeof( EnumType ), kName );
					// The runtime type of the controller's current State picks the deserialized
					// type, so that State must not be null.
					controllerStates[id] = ( ControllerState )deserializeObjectMethod( this[id].State.GetType() );
				} );
			} );

			return controllerStates;
		}
	}
}
