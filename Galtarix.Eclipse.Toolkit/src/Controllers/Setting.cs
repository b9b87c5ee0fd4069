/*
 * Provides the untyped base for value settings. Assigning ValueObject runs SetValue inside
 * InvokeAction, so a change goes through EndAction and propagation like any controller action.
 * SetValue checks the value for read-only and type, stores it, and remembers the value from before
 * the first change.
 */
using System;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public abstract class Setting : Controller
  {
    protected Type m_ValueType;
    protected object m_DefaultValueObject;
    protected object m_ValueObject;
    protected object m_OldValueObject;
    protected bool m_ReadOnly;
    protected string m_DefaultValueDisabledMessage;
    protected string m_DefaultValueIncapableMessage;
    public abstract void SerializeValue(int index, Serializer serializer);
    public abstract void DeserializeValue(int index, Deserializer deserializer);
    public virtual Type ValueType
    {
      get
      {
        return this.m_ValueType;
      }
    }
    public bool ReadOnly
    {
      get
      {
        return this.m_ReadOnly;
      }
      set
      {
        this.InternalSetAction<bool>(ref this.m_ReadOnly, value, ChangeFlags.Other);
      }
    }
    public virtual object ValueObject
    {
      get
      {
        return this.m_ValueObject;
      }
      set
      {
        this.InvokeAction((Controller.ChangeAction) (() => this.SetValue(value)));
      }
    }
    public virtual object OldValueObject
    {
      get
      {
        return this.m_OldValueObject;
      }
      set
      {
        this.InvokeAction((Controller.ChangeAction) (() => this.SetValue(value)));
      }
    }
    public string DefaultValueDisabledMessage
    {
      get
      {
        return this.m_DefaultValueDisabledMessage;
      }
      set
      {
        this.m_DefaultValueDisabledMessage = value;
      }
    }
    public string DefaultValueIncapableMessage
    {
      get
      {
        return this.m_DefaultValueIncapableMessage;
      }
      set
      {
        this.m_DefaultValueIncapableMessage = value;
      }
    }
    public virtual bool ValueChanged
    {
      get
      {
        return this.Changes.ValueChanged;
      }
    }
    /// <summary>Our default value object.</summary>
    public object DefaultValueObject
    {
      get
      {
        return this.m_DefaultValueObject;
      }
      set
      {
        this.InternalSetAction<object>(ref this.m_DefaultValueObject, value, ChangeFlags.Other);
      }
    }
    public string ReadOnlyMessage
    {
      get
      {
        return Resources.ReadOnlyMessageException;
      }
    }
    protected virtual Changes SetValue(object value)
    {
      // Throws ReadOnlyException or InvalidCastException before anything is stored.
      this.CheckValue(value);
      object old = this.m_ValueObject;
      Changes changes = Changes.None;
      if (Set<object>(ref this.m_ValueObject, value))
      {
        changes.ValueChanged = true;
        // Keeps the value from before the first change since the last RaiseChanged, e.g. 1 then 2
        // then 3 leaves the old value at 1.
        if (!this.m_Changes.ValueChanged)
          this.m_OldValueObject = old;
      }
      return changes;
    }
    protected virtual bool CheckValue(object value)
    {
      if (this.ReadOnly)
        throw new ReadOnlyException((Controller) this);
      return this.CheckType(value);
    }
    public bool CheckType(object value)
    {
      // IsInstanceOfType is false for null, so a null value throws InvalidCastException.
      if (ValueType.IsInstanceOfType(value))
        return true;
      throw new InvalidCastException(string.Format(Resources.WrongValueTypeException, ValueType.FullName));
    }
  }
}
