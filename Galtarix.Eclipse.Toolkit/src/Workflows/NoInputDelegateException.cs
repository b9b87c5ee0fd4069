namespace Galtarix.Eclipse.Toolkit.Workflows
{
  /// <summary>
  /// Represents a failure caused by a lack of an InputDelegate.
  /// The NoInputDelegateException class is the exception that is thrown when an
  /// unconnected InputConnector is encountered within the execution of a connector.
  /// Connectors require a delegate for proper function.  When no delegate is supplied
  /// this exception is thrown.  The component that passes data to the unconnected
  /// connector should be examined to ensure the design is valid.  If this component
  /// is intended for use without an input connection then the connector may be tied to
  /// the OnNothing() event.
  /// </summary>
  /// <remarks>Typical exceptions indicate coding mistakes or exceptional cases that should not occur.</remarks>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For an example of handling exceptions consult the Toolkit Sample.</remarks>
  /// <remarks>For more information about input connectors consult the <see cref="InputConnector" /> class.</remarks>
  public class NoInputDelegateException : ComponentException
  {
    // constructor
    /// <summary>Constructs an instance of the NoInputDelegateException class.</summary>
    /// <param name="sourceComponent">A reference to the component that owns the connector that notifies this exception when no delegate is supplied.</param>
    public NoInputDelegateException(
        Component sourceComponent)
      : base(sourceComponent, null, Galtarix.Eclipse.Toolkit.Workflows.Resources.NoInputDelegateException)
    {
    }
  }
}
