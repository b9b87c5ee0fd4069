using System;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
	/// <summary>
	/// What has changed in the value.
	/// </summary>
	public struct Changes
	{
		public ChangeFlags Flags;
		public ChangeFlags ExternalFlags;
		public bool External;
		public bool Group;

		public Changes( ChangeFlags flags )
		{
			Flags = flags;
			ExternalFlags = ChangeFlags.None;
			External = false;
			Group = false;
		}

		/// <summary>
		/// For AllChanges constant.
		/// </summary>
		private static ChangeFlags AllChangeFlags
		{
			get
			{
				return ChangeFlags.Other | 
					ChangeFlags.Value | 
					ChangeFlags.Enabled | 
					ChangeFlags.Capable | 
					ChangeFlags.Message | 
					ChangeFlags.Pushed |
					ChangeFlags.Member |
					ChangeFlags.Focused;
			}
		}

		/// <summary>
		/// Returns true if any things changed. False otherwise.
		/// </summary>
		public bool Any
		{
			get
			{
				// Any looks only at Flags; external flags and the External and Group markers do
				// not count.
				return Flags != 0;
			}
		}

		/// <summary>
		/// Returns true if the controller value changed.
		/// </summary>
		public bool ValueChanged
		{
			get
			{
				return GetBit( ChangeFlags.Value );
			}
			set
			{
				SetBit( ChangeFlags.Value, value );
			}
		}

		/// <summary>
		/// Returns true if the controller enabled state changed.
		/// </summary>
		public bool EnabledChanged
		{
			get
			{
				return GetBit( ChangeFlags.Enabled );
			}
			set
			{
				SetBit( ChangeFlags.Enabled, value );
			}
		}

		/// <summary>
		/// Returns true if the controller capability changed.
		/// </summary>
		public bool CapableChanged
		{
			get
			{
				return GetBit( ChangeFlags.Capable );
			}
			set
			{
				SetBit( ChangeFlags.Capable, value );
			}
		}

		/// <summary>
		/// Returns true if the messages changed.
		/// </summary>
		public bool MessageChanged
		{
			get
			{
				return GetBit( ChangeFlags.Message );
			}
			set
			{
				SetBit( ChangeFlags.Message, value );
			}
		}

		/// <summary>
		/// Returns true if a button was pressed.
		/// </summary>
		public bool Pushed
		{
			get
			{
				return GetBit( ChangeFlags.Pushed );
			}
			set
			{
				SetBit( ChangeFlags.Pushed, value );
			}
		}

		/// <summary>
		/// Returns true if a group or other composite
		/// controller changed.
		/// </summary>
		public bool OtherChange
		{
			get
			{
				return GetBit( ChangeFlags.Other );
			}
			set
			{
				SetBit( ChangeFlags.Other, value );
			}
		}

		/// <summary>
		/// Returns true if a member of a composite controller changed.
		/// </summary>
		public bool MemberChange
		{
			get
			{
				return GetBit( ChangeFlags.Member );
			}
			set
			{
				SetBit( ChangeFlags.Member, value );
			}
		}

		/// <summary>
		/// Returns true if a focused control changes.
		/// </summary>
		public bool Focused
		{
			get
			{
				return GetBit( ChangeFlags.Focused );
			}
			set
			{
				SetBit( ChangeFlags.Focused, value );
			}
		}

		/// <summary>
		/// Check whether the action causing the change was external and remember that.
		/// </summary>
		public void CheckExternal()
		{
			// Pending external marking moves the current flags into ExternalFlags and clears
			// External, so call this after all flags for the change are set.
			if ( External )
			{
				ExternalFlags |= Flags;
				External = false;
			}
		}

		/// <summary>
		/// Check whether a flag indicates an external change.
		/// </summary>
		/// <param name="flag">The flag to check.</param>
		/// <returns>Whether the change was external.</returns>
		public bool IsExternal( ChangeFlags flag )
		{
			return ( ExternalFlags & flag ) != 0;
		}

		/// <summary>
		/// Gets whether the flag bit is on.
		/// </summary>
		private bool GetBit( ChangeFlags flag )
		{
			return ( Flags & flag ) != 0;
		}

		/// <summary>
		/// Set whether the flag bit is on.
		/// </summary>
		private void SetBit( ChangeFlags flag, bool value )
		{
			if ( value )
			{
				Flags |= flag;
			}
			else
			{
				// Clearing one bit leaves all other flags as they were.
				Flags &= ~flag;
			}
		}

		public static Changes operator |( Changes operand1, Changes operand2 )
		{
			// Both operators combine every field, not just Flags, starting from an all-clear
			// value.
			Changes result = None;

			result.Flags = operand1.Flags | operand2.Flags;
			result.ExternalFlags = operand1.ExternalFlags | operand2.ExternalFlags;
			result.External = operand1.External | operand2.External;
			result.Group = operand1.Group | operand2.Group;

			return result;
		}

		public static Changes operator &( Changes operand1, Changes operand2 )
		{
			Changes result = None;

			result.Flags = operand1.Flags & operand2.Flags;
			result.ExternalFlags = operand1.ExternalFlags & operand2.ExternalFlags;
			result.External = operand1.External & operand2.External;
			result.Group = operand1.Group & operand2.Group;

			return result;
		}

		/// <summary>
		/// Equality compares Flags alone, so two values that differ only in external flags or
		/// markers still compare equal; hash codes agree with this.
		/// </summary>
		public static bool operator ==( Changes operand1, Changes operand2 )
		{
			return operand1.Flags.Equals( operand2.Flags );
		}

		public static bool operator !=( Changes operand1, Changes operand2 )
		{
			return !operand1.Flags.Equals( operand2.Flags );
		}

		public override bool Equals( Object obj )
		{
			if ( obj is Changes )
			{
				return Flags.Equals( ( ( Changes )obj ).Flags );
			}
			// A non-Changes argument is compared with Flags directly, so a boxed ChangeFlags can
			// compare equal.
			return Flags.Equals( obj );
		}

		public override int GetHashCode()
		{
			return Flags.GetHashCode();
		}

		/// <summary>
		/// AllChanges is a static field that can be written, so any change to it is seen by every
		/// caller.
		/// </summary>
		public static Changes AllChanges = new Changes( AllChangeFlags );
		/// <summary>
		/// None is the default value: no flags and no external or group markers.
		/// </summary>
		public static Changes None = default( Changes );
	}
}
