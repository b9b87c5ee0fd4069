/*
 * Typed base for settings that holds the current and default values as TValue and mirrors the
 * current one in Setting's untyped ValueObject fields. Every write goes through InvokeAction with
 * SetValue, whether it comes from Value, ValueObject, State or DeserializeValue. SetValue checks
 * read-only status, stores the value and reports whether it changed. Subclasses override SetValue
 * to push a changed value to their owning manager after calling this one.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public class Setting<TValue> : Setting
  {
     public Setting() { }

    /// <summary>
    /// Records TValue as the value type and seeds the current and default values and their object
    /// mirrors with defaultValue.
    /// </summary>
    public Setting(TValue defaultValue) : this()
    {
      m_ValueType = typeof(TValue);
      m_DefaultValue = defaultValue;
      m_DefaultValueObject = defaultValue;
      m_Value = defaultValue;
      m_ValueObject = defaultValue;
    }
    #region override ControllerValueObject

    public override object ValueObject
    {
      get { return base.ValueObject; }
      // Casts to TValue, which throws for a value of another type.
      set {  this.Value = (TValue)value; }
    }

    #endregion 
    #region properties
    public virtual TValue Value
    {
      get { return m_Value; }
      set
      {
        this.InvokeAction(() =>
                          {
                            return this.SetValue(value);
                          });
      }
    }

    #endregion

    #region ServializeValue
    public override void SerializeValue(int index, Serializer serializer)
    {
      serializer.Write(GetNodeName(index), this.Value);
    }

    public override void DeserializeValue(int index, Deserializer deserializer)
    {
      this.Value = deserializer.Read<TValue>(GetNodeName(index));
    }
    #endregion
    
    #region CheckValue

    /// <summary>
    /// Throws ReadOnlyException when the setting is read-only unless IsInternal is true; otherwise
    /// accepts every value.
    /// </summary>
    protected virtual bool CheckValue(TValue value)
    {
      if (!this.IsInternal() && this.ReadOnly)
      {
        throw new ReadOnlyException(this);
      }
      return true;
    }

    #endregion

    #region SetValue

    /// <summary>
    /// Set returns true only when m_Value actually changed. The returned Changes reports just that,
    /// and m_ValueObject is refreshed either way.
    /// </summary>
    protected virtual Changes SetValue(TValue value)
    {
      this.CheckValue(value);

      Changes changes = Changes.None;
      if (this.Set(ref m_Value, value))
      {
        changes.ValueChanged = true;
        // As in Setting.SetValue, the old value is kept from the first change since the last
        // Changed event; m_ValueObject still holds it here.
        if (!this.m_Changes.ValueChanged)
          m_OldValueObject = m_ValueObject;
      }
      m_ValueObject = m_Value;
      return changes;
    }

    #endregion


    #region State

    public override ControllerState State
    {
      get
      {
        SettingState state = new SettingState();
        state.Value = this.Value;

        return state;
      }
      set
      {
         this.Value = ((SettingState)value).Value;
      }
    }

    /// <summary>
    /// Snapshot of a setting's value; two snapshots are equal when this snapshot's Value.Equals
    /// accepts the other's Value.
    /// </summary>
    public class SettingState : ControllerState, IEquatable<SettingState>
    {
      public override bool Equals(object obj)
      {
        return this.Equals(obj as SettingState);
      }
      public bool Equals(SettingState state)
      {
        if ((object)state == null)
          return false;

        return ((this.Value.Equals(state.Value)));
      }

      public override int GetHashCode()
      {
        return base.GetHashCode();
      }

      public override void Serialize(Serializer serializer)
      {
        base.Serialize(serializer);
        // Stored under the fixed node name SettingValue, after the base fields.
        serializer.Write("SettingValue", this.Value);
      }

      public override void Deserialize(Deserializer deserializer, int classVersion)
      {
        base.Deserialize(deserializer, classVersion);
        this.Value = deserializer.Read<TValue>("SettingValue");
      }
      public TValue Value;
    }
    #endregion

    protected TValue m_Value;
    protected TValue m_DefaultValue;

  }
}
