/*
 * Chains the added components in order. The first is wired to the sequence's own input if it has
 * one, and each later one to the previous component's output. Null components are skipped.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class Sequence: Component
{
  public void Add(params Component[] components)
  {
    foreach (Component component in components)
    {
      if (component == null)
        continue;
      
      AddSequenceComponent(component);
    }
  }

  protected void AddSequenceComponent(Component component)
  {
    IInput iInput = component as IInput;

    if (LastComponent == null)
    {
      if (this is IInput && iInput != null)
        (this as IInput).Input.Connect(iInput.Input);
    }
    else
    {
      if (iInput != null)
        (LastComponent as IOutput).Output.Connect(iInput.Input);
    }

    // Each new component's output is pointed at the sequence output. Chaining the next component
    // after it replaces that delegate, so only the final component ends up feeding the sequence
    // output.
    if (this is IOutput)
      (component as IOutput).Output.Connect((this as IOutput).Output);

    base.Add(component);
  }

  protected override void Remove(Component component)
  {
    throw new NotImplementedException(this);
  }
}
}
