namespace Galtarix.Eclipse.Toolkit.Workflows
{
  /// <summary>
  /// Represents a failure caused by a lack of a ProcessDelegate.
  /// The NoProcessDelegateException class is the exception that is thrown when an
  /// unconnected ProcessConnector is encountered within the execution of a connector.
  /// Connectors require a delegate for proper function.  When no delegate is supplied
  /// this exception is thrown.  The component's overridden OnProcess method should be
  /// examined to ensure the ProcessDelegate is being assigned correctly.  There are a few
  /// mistakes a developer can make that result in lack of a ProcessDelegate:<br/><br/>
  /// 1. When defining process methods a call to a base process must not be used.<br/>
  /// 2. The parameter the ProcessDelegate must exactly match that of the prototypeMethod.<br/>
  /// 3. The parameter the ProcessDelegate receives the prototypeMethod must be marked as &lt;out&gt;.
  /// </summary>
  /// <remarks>Typical exceptions indicate coding mistakes or exceptional cases that should not occur.</remarks>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For an example of handling exceptions consult the Toolkit Sample.</remarks>
  /// <remarks>For more information about connectors consult the <see cref="ProcessConnector" /> class.</remarks>
  public class NoProcessDelegateException : ComponentException
  {
    // constructor
    /// <summary>Constructs an instance of the NoProcessDelegateException class.</summary>
    /// <param name="sourceComponent">A reference to the component that owns the connector that notifies this exception when no delegate is supplied.</param>
    public NoProcessDelegateException(
        Component sourceComponent)
      : base(sourceComponent, null, Galtarix.Eclipse.Toolkit.Workflows.Resources.NoProcessDelegateException)
    {
    }
  }
}
