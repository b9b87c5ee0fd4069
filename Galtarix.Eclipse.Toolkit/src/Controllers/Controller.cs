/*
 * Provides the base for UI controllers, whose capability, licensing and enabled state combine with
 * the state of their owner. Every recorded change runs as an action: SetAction or InvokeAction
 * raises m_InActionCount, and EndAction merges the resulting Changes into the pending and reported
 * sets, tells the owner through MemberChanged, and lowers the count again. When the outermost
 * action in the owner chain finishes after initialization, the root controller runs
 * PropagateChanges and then RaiseChanged. That raises ChangePropagated and then Changed, which
 * reaches the attached controls. Internal setters call InternalCheck, which throws when an owned
 * controller is changed outside any action in its chain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
  public abstract class Controller
  {
    /// <summary>
    /// The Windows thread id is used only to add the calling thread to the InternalCheck error log.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "GetCurrentThreadId", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    private static extern int GetCurrentThreadId();
    protected ControllerGroupManager m_Owner;
    protected string m_DefaultName;
    protected string m_Name;
    protected uint m_Category;
    /// <summary>
    /// Filled by AddControl; the ControlList getter returns this same list, not a copy.
    /// </summary>
    protected List<object> m_ControlList = new List<object>();
    protected bool m_Capable = true;
    protected bool m_Licensed = true;
    protected bool m_Enabled = true;
    /// <summary>
    /// Accumulates changes until RaiseChanged reports and clears them.
    /// </summary>
    protected Changes m_Changes = Changes.None;
    /// <summary>
    /// Accumulates changes until PropagateChanges consumes them; EndAction ors each action's
    /// changes into both fields.
    /// </summary>
    protected Changes m_PendingChanges = Changes.None;
    protected bool m_Initialized;
    protected bool m_Initializing;
    protected ControllerState m_OldState;
    /// <summary>
    /// True only while RaiseEvent dispatches Changed, and the setters and InvokeAction return
    /// without effect during that time.
    /// </summary>
    protected bool m_RaisingEvent;
    /// <summary>
    /// Limits the InternalCheck message box to one showing per controller.
    /// </summary>
    protected bool m_ErrorShown;
    protected string m_Description = string.Empty;
    protected string m_ShortcutText = string.Empty;
    protected TooltipType m_TooltipType = TooltipType.Description | TooltipType.Shortcut;
    /// <summary>
    /// Nesting depth of open actions on this controller; SetAction and InvokeAction raise it, and
    /// EndAction or the finally block in DoInAction lowers it.
    /// </summary>
    protected int m_InActionCount;
    protected string m_IncapableMessage = Resources.NotSupportedByCurrentConfigMessage;
    protected string m_UnlicensedMessage = Resources.NotLicensedInCurrentConfigMessage;
    protected string m_DisabledMessage = Resources.DisabledUnderCurrentConditionsDisabledMessage;
    protected string m_DisabledExternallyMessage = Resources.DisabledUnderCurrentConditionsDisabledMessage;
    public event EventHandler<ChangedEventArgs> Changed;
    public event EventHandler<ChangedEventArgs> ChangePropagated;
    public ControllerGroupManager Owner
    {
      get
      {
        return this.m_Owner;
      }
      set
      {
        this.m_Owner = value;
      }
    }
    public uint Category
    {
      get
      {
        return this.m_Category;
      }
      set
      {
        this.m_Category = value;
      }
    }
    public virtual string DefaultName
    {
      get
      {
        return this.m_DefaultName;
      }
      set
      {
        // Only guarded by InternalCheck; no change is recorded for the default name.
        this.InternalCheck();
        this.m_DefaultName = value;
      }
    }
    public virtual string Name
    {
      get
      {
        // Name falls back to DefaultName until it is set, and setting it back to null restores
        // that fallback.
        if (this.m_Name != null)
          return this.m_Name;
        return this.m_DefaultName;
      }
      set
      {
        this.SetAction<string>(ref this.m_Name, value, ChangeFlags.Other);
      }
    }
    public virtual List<object> ControlList
    {
      get
      {
        return this.m_ControlList;
      }
    }
    public TooltipType TooltipType
    {
      get
      {
        return this.m_TooltipType;
      }
      set
      {
        this.SetAction<TooltipType>(ref this.m_TooltipType, value, ChangeFlags.Message);
      }
    }
    public virtual string Tooltip
    {
      get
      {
        // Builds the text from the parts selected in TooltipType, e.g. the default
        // Description|Shortcut with description "Zoom" and shortcut "Ctrl+Z" gives "Zoom
        // (Ctrl+Z)"; when disabled, "\n\n" and DisabledMessage are added.
        StringBuilder StringBuilder = new StringBuilder();
        if ((this.TooltipType & TooltipType.Name) != TooltipType.None)
          StringBuilder.Append(this.Name);
        if ((this.TooltipType & TooltipType.Description) != TooltipType.None)
        {
          if (StringBuilder.Length > 0)
            StringBuilder.Append(": ");
          StringBuilder.Append(this.m_Description);
        }
        if ((this.TooltipType & TooltipType.Shortcut) != TooltipType.None && this.m_ShortcutText != null && this.m_ShortcutText.Length > 0)
        {
          if (StringBuilder.Length > 0)
            StringBuilder.Append(' ');
          StringBuilder.Append('(');
          StringBuilder.Append(this.m_ShortcutText);
          StringBuilder.Append(')');
        }
        if (!this.Enabled)
        {
          if (StringBuilder.Length > 0)
            StringBuilder.Append("\n\n");
          StringBuilder.Append(this.DisabledMessage);
        }
        return StringBuilder.ToString();
      }
      set
      {
        // Assigning a tooltip stores it as the description; the composed text itself is never
        // stored.
        this.SetAction<string>(ref this.m_Description, value, ChangeFlags.Message);
      }
    }
    public string Description
    {
      get
      {
        return this.m_Description;
      }
      set
      {
        this.SetAction<string>(ref this.m_Description, value, ChangeFlags.Message);
      }
    }
    public string ShortcutText
    {
      get
      {
        return this.m_ShortcutText;
      }
      set
      {
        this.SetAction<string>(ref this.m_ShortcutText, value, ChangeFlags.Message);
      }
    }
    public virtual bool Capable
    {
      get
      {
        // An incapable owner makes this controller incapable whatever m_Capable holds.
        if (this.Owner != null)
        {
          if (!this.Owner.Capable)
            return false;
        }
        return this.m_Capable;
      }
      set
      {
        // The Enabled flag is raised as well because the Enabled getter depends on Capable.
        this.InternalSetAction<bool>(ref this.m_Capable, value, ChangeFlags.Enabled|ChangeFlags.Capable);
      }
    }
    public virtual string IncapableMessage
    {
      get
      {
        if (this.Capable)
          return string.Empty;
        // When the owner is the reason, its message is returned in place of this controller's own.
        if (this.Owner != null && !this.Owner.Capable)
          return this.Owner.IncapableMessage;
        return this.m_IncapableMessage;
      }
      set
      {
        this.InternalSetAction<string>(ref this.m_IncapableMessage, value, ChangeFlags.Message);
      }
    }
    public virtual bool Licensed
    {
      get
      {
        if (this.Owner != null)
        {
          if (!this.Owner.Licensed)
            return false;
        }
        return this.m_Licensed;
      }
      set
      {
        this.InternalSetAction<bool>(ref this.m_Licensed, value, ChangeFlags.Other);
      }
    }
    public virtual string UnlicensedMessage
    {
      get
      {
        if (this.Licensed)
          return string.Empty;
        if (this.Owner != null && !this.Owner.Licensed)
          return this.Owner.UnlicensedMessage;
        return this.m_UnlicensedMessage;
      }
      set
      {
        this.InternalSetAction<string>(ref this.m_UnlicensedMessage, value, ChangeFlags.Message);
      }
    }
    public virtual bool Enabled
    {
      get
      {
        if (this.Owner != null)
        {
          if (!this.Owner.Enabled)
            return false;
        }
        // Enabled needs all four conditions: an enabled owner, m_Enabled, Capable and Licensed.
        if (this.m_Enabled && this.Capable)
          return this.Licensed;
        return false;
      }
      set
      {
        this.InternalSetAction<bool>(ref this.m_Enabled, value, ChangeFlags.Enabled);
      }
    }
    public virtual string DisabledMessage
    {
      get
      {
        // The message follows a fixed priority: owner first, then incapable, then unlicensed, then
        // the plain disabled text; e.g. a controller that is capable, unlicensed and has m_Enabled
        // false returns UnlicensedMessage.
        if (this.Enabled)
          return string.Empty;
        if (this.Owner != null && !this.Owner.Enabled)
          return this.Owner.DisabledMessage;
        if (!this.Capable)
          return this.IncapableMessage;
        if (!this.Licensed)
          return this.UnlicensedMessage;
        return this.m_DisabledMessage;
      }
      set
      {
        this.InternalSetAction<string>(ref this.m_DisabledMessage, value, ChangeFlags.Message);
      }
    }
    public Changes Changes
    {
      get
      {
        return this.m_Changes;
      }
      set
      {
        this.InternalCheck();
        this.m_Changes = value;
      }
    }
    public Changes PendingChanges
    {
      get
      {
        // Even reading the pending changes requires an open action when the controller is owned.
        this.InternalCheck();
        return this.m_PendingChanges;
      }
      set
      {
        this.InternalCheck();
        this.m_PendingChanges = value;
      }
    }
    protected int InActionCount
    {
      get
      {
        return this.m_InActionCount;
      }
    }
    /// <summary>Our in an action directly or indirectly by owner.</summary>
    protected bool InAction
    {
      get
      {
        // A member counts as in action while any controller up its owner chain has an open action.
        if (this.m_InActionCount > 0)
          return true;
        if (this.Owner != null)
          return this.Owner.InAction;
        return false;
      }
    }
    /// <summary>Are we in an external action.</summary>
    protected bool ExternalAction
    {
      get
      {
        // True only at depth one with no owner in action; a nested action at depth two, or one
        // opened while the owner acts, is not external.
        if (this.m_InActionCount == 1)
        {
          if (this.Owner != null)
            return !this.Owner.InAction;
          return true;
        }
        return false;
      }
    }
    protected bool RaisingEvent
    {
      get
      {
        if (this.m_RaisingEvent)
          return true;
        if (this.Owner != null)
          return this.Owner.RaisingEvent;
        return false;
      }
    }
    public virtual void Initialize()
    {
      // Continues only when neither initialized nor initializing, so repeated or reentrant calls
      // return at once.
      if ((this.m_Initialized ? 0 : (!this.m_Initializing ? 1 : 0)) == 0)
        return;
      this.m_Initializing = true;
      // Marks every change except the value and a push so that attached controls pick up their whole state
      // the first time.
      this.InvokeAction((Controller.ChangeAction) (() => new Changes(Changes.AllChanges.Flags & ~(ChangeFlags.Value | ChangeFlags.Pushed))));
      // m_Initializing stays true through InvokeAction, so EndAction already propagates that first
      // change set.
      this.m_Initialized = true;
      this.m_Initializing = false;
    }
    public bool IsInCategory(uint? category)
    {
      // A null category matches everything; otherwise any shared bit matches, e.g. Category 6 with
      // query 4 is true, with query 8 or 0 false.
      if (!category.HasValue)
        return true;
      return (this.Category & category.Value) != 0U;
    }
    public void AddControl(object control)
    {
      this.m_ControlList.Add(control);
    }
    public virtual void AddControl(object control, EventHandler<ChangedEventArgs> changedHandler)
    {
      this.AddControl(control);
      // Use the changedHandler to handle the appropriate changes and its sub changes
      if (!(changedHandler != null))
        return;
      // Each call adds another subscription; the wrapper writes its own control into the shared
      // event args just before calling its handler.
      this.Changed += (EventHandler<ChangedEventArgs>) ((sender, changeEvent) =>
      {
        changeEvent.Control = control;
        changedHandler(sender, changeEvent);
      });
    }
    public virtual bool ForEachControl(ControlStopAction action)
    {
      // Stops at the first control for which the action returns true and reports true; false means
      // no control stopped it.
      foreach (object control in (List<object>) this.m_ControlList)
      {
        if (action(control))
          return true;
      }
      return false;
    }
    public virtual ControllerState State
    {
      get
      {
        // The base controller has no state: it returns null and ignores assignments.
        return (ControllerState) null;
      }
      set
      {}
    }
    public virtual void Change(Changes changes)
    {
      // Wrapping fixed changes in an action sends them through EndAction, so they propagate like
      // any setter's changes.
      this.InvokeAction((Controller.ChangeAction) (() => changes));
    }
    public void Focus()
    {
      this.Change(new Changes(ChangeFlags.Focused));
    }
    protected void InternalInvokeAction(Controller.ChangeAction action)
    {
      // Internal variants first run InternalCheck, which throws UnallowedActionException when an
      // owned controller has no open action in its chain.
      this.InternalCheck();
      this.InvokeAction(action);
    }
    protected void InternalSetAction<TValue>(ref TValue variable, TValue value, ChangeFlags changeFlags)
    {
      this.InternalCheck();
      this.SetAction<TValue>(ref variable, value, changeFlags);
    }
    protected void SetAction<TValue>(ref TValue variable, TValue value, ChangeFlags changeFlags)
    {
      // Assignments made while Changed handlers run are dropped without error.
      if (this.RaisingEvent)
        return;
      // There is no definition of external value. We always consider a change as
      // external when there is no controller in the owner chain that is in action.
      Changes changes = Changes.None;
      // External is computed before the counter is raised, so it reflects only actions that were
      // already open.
      changes.External = !this.InAction;
      ++this.m_InActionCount;
      // Flags are added only when the value really differs; EndAction still runs so the counter is
      // balanced.
      if (this.Set<TValue>(ref variable, value))
        changes.Flags |= changeFlags;
      this.EndAction(changes);
    }
    protected bool Set<T>(ref T target, T value)
    {
      // Null-safe comparison: null to null is no change, and a non-null target uses its Equals, so
      // assigning "a" over "a" returns false.
      if ((object) target == null && (object) value != null || (object) target != null && !target.Equals((object) value))
      {
        target = value;
        return true;
      }
      return false;
    }
    protected void SetListAction<TValue>(List<TValue> targetList, List<TValue> list, ChangeFlags changeFlags)
    {
      if (this.RaisingEvent)
        return;
      // There is no definition of external value. We always consider a change as
      // external when there is no controller in the owner chain that is in action.
      Changes changes = Changes.None;
      changes.External = !this.InAction;
      ++this.m_InActionCount;
      if (this.SetList<TValue>(targetList, list))
        changes.Flags |= changeFlags;
      this.EndAction(changes);
    }
    protected bool SetList<TValue>(List<TValue> targetList, List<TValue> list)
    {
      bool changed = false;
      // Compares element by element over the shared length, then resizes; e.g. target [1,2,3] with
      // list [1,5] replaces index 1, removes one item from index 2, gives [1,5] and returns true.
      int overlap = Math.Min(targetList.Count, list.Count);
      for (int index = 0; index < overlap; ++index)
      {
        TValue variable = targetList[index];
        if (this.Set<TValue>(ref variable, list[index]))
        {
          changed = true;
          targetList[index] = variable;
        }
      }
      if (targetList.Count < list.Count)
      {
        // overlap equals targetList.Count here, so this appends the tail of list beyond the overlap.
        targetList.AddRange(list.GetRange(overlap, list.Count - targetList.Count));
        changed = true;
      }
      else if (targetList.Count > list.Count)
      {
        int count = targetList.Count - list.Count;
        targetList.RemoveRange(overlap, count);
        changed = true;
      }
      return changed;
    }
    protected void DoInAction(Controller.ControllerAction action)
    {
      // Runs code with the counter raised so nested setters neither propagate nor count as
      // external; no changes are recorded, and the finally block restores the count if the action
      // throws.
      ++this.m_InActionCount;
      try
      {
        action();
      }
      finally
      {
        --this.m_InActionCount;
      }
    }
    protected virtual void InvokeAction(Controller.ChangeAction changeAction)
    {
      if (this.RaisingEvent)
        return;
      // There is no definition of external value. We always consider a change as
      // external when there is no controller in the owner chain that is in action.
      Changes changes = Changes.None;
      changes.External = !this.InAction;
      ++this.m_InActionCount;
      // The delegate's changes are combined with the External flag computed above.
      Changes a = changes | changeAction();
      this.EndAction(a);
    }
    protected virtual void EndAction(Changes changes)
    {
      changes.CheckExternal();
      this.m_PendingChanges |= changes;
      this.m_Changes |= changes;
      // The owner is told before the counter drops, so it still sees this member as in action.
      if (this.Owner != null)
        this.Owner.MemberChanged(this, changes);
      --this.m_InActionCount;
      // Before initialization, changes accumulate but are not propagated.
      if (!this.m_Initialized && !this.m_Initializing)
        return;
      // Propagation waits until nothing remains open in the owner chain, so nested actions
      // propagate once, at the end of the outermost one.
      if (!this.m_PendingChanges.Any || this.InAction)
        return;
      this.DoPropagation();
    }
    public void DoPropagation()
    {
      // Only the root of the owner chain propagates and raises Changed; members hand the request
      // upward.
      if (this.Owner == null)
      {
        this.PropagateChanges();
        this.RaiseChanged();
      }
      else
        this.Owner.DoPropagation();
    }
    public virtual void PropagateChanges()
    {
      Changes changes = this.m_PendingChanges;
      if (!changes.Any)
        return;
      // Cleared before the event is raised, so changes made by handlers accumulate afresh.
      this.m_PendingChanges = Changes.None;
      this.RaiseChangePropagated(changes);
    }
    protected void RaiseChangePropagated(Changes changes)
    {
      if (this.ChangePropagated == null)
        return;
      this.ChangePropagated((object) this, new ChangedEventArgs(this, changes, (object) Changes.None));
    }
    public virtual void RaiseChanged()
    {
      this.RaiseEvent<ChangedEventArgs>(this.Changed, (object) this, new ChangedEventArgs(this, this.m_Changes, (object) null));
      // Cleared only after all handlers ran, so each handler sees the full accumulated set.
      this.m_Changes = Changes.None;
    }
    protected void RaiseEvent<TEventArgs>(EventHandler<TEventArgs> evnt, object sender, TEventArgs e) where TEventArgs : EventArgs
    {
      if (evnt == null)
        return;
      // The flag is reset in finally so a throwing handler does not leave setters blocked.
      this.m_RaisingEvent = true;
      try
      {
        ToolkitManager.RaiseEvent<TEventArgs>(evnt, sender, e);
      }
      finally
      {
        this.m_RaisingEvent = false;
      }
    }
    protected void DisplayInternalCheckError(Controller owner)
    {
      if (owner == null)
      {
        ToolkitManager.LogAppend("InternalCheck error - Owner is null");
      }
      else
      {
        ToolkitManager.LogAppend(string.Format("InternalCheck error for controller {0}", (object) owner.Name));
        ToolkitManager.LogAppend(string.Format("     Owner = {0}", (object) (owner.Owner == null ? "Null" : owner.Owner.Name)));
        ToolkitManager.LogAppend(string.Format("     Enabled = {0}", (object) owner.Enabled));
        ToolkitManager.LogAppend(string.Format("     ExternalAction = {0}", (object) owner.ExternalAction));
        ToolkitManager.LogAppend(string.Format("     InAction = {0}", (object) owner.InAction));
        ToolkitManager.LogAppend(string.Format("     InActionCount = {0}", (object) owner.InActionCount));
        ToolkitManager.LogAppend(string.Format("     Licensed = {0}", (object) owner.Licensed));
        ToolkitManager.LogAppend(string.Format("     RaisingEvent = {0}", (object) owner.RaisingEvent));
        ToolkitManager.LogAppend(string.Format("     Thread = {0}", (object) Controller.GetCurrentThreadId()));
        // A positive count means this controller holds the open action; otherwise the cause lies
        // higher up, so the dump repeats for the owner until a null owner ends the chain.
        if (owner.InActionCount > 0)
          ToolkitManager.LogAppend(string.Format("InternalCheck error - InActionCount is {0}", (object) owner.InActionCount));
        else
        {
          ToolkitManager.LogAppend("InternalCheck error - InAction set");
          this.DisplayInternalCheckError(owner.Owner);
        }
      }
      // The message box is shown once for the controller that called this method, not once per
      // logged owner.
      if (!this.m_ErrorShown)
      {
        ToolkitMessageBox.Show("Exception in InternalCheck logged in Galtarix\\Galtarix Express 3.1\\Toolkit\\Log\\Toolkit.log", "Controller Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.m_ErrorShown = true;
      }
    }
    protected bool InternalCheck()
    {
      // Either returns true or throws; false is never returned.
      if (this.IsInternal())
        return true;
      this.DisplayInternalCheckError(this);
      throw new UnallowedActionException(this);
    }
    protected bool IsInternal()
    {
      // An unowned controller always passes; an owned one needs an open action in its chain.
      if (this.Owner != null)
        return this.InAction;
      return true;
    }
    protected string GetNodeName(int index)
    {
      // Builds node names such as "n3" for index 3.
      return "n" + index.ToString();
    }
    // used to pass to all c# controller actions
    public delegate Changes ChangeAction();
    /// <summary>
    /// Signature of the code that DoInAction runs inside a raised action count.
    /// </summary>
    public delegate void ControllerAction();
  }
}
