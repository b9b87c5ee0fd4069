/*
 * Workflow exceptions. The abstract WorkflowException and the concrete ComponentException both
 * pass the source object, inner exception, messageResource and format arguments unchanged to
 * ToolkitException.
 */
using System;

namespace Galtarix.Eclipse.Toolkit.Workflows
{
  public class ComponentException: WorkflowException
  {
    public ComponentException(
        object sourceObject, Exception exception,
        string messageResource, params object[] args): 
      base(sourceObject, exception, messageResource, args)
    {}
  }    

  public abstract class WorkflowException: ToolkitException
  {
    public WorkflowException(
        object sourceObject, Exception exception, 
        string messageResource, params object[] args): 
      base(sourceObject, exception, messageResource, args)
    {}
  }
}
