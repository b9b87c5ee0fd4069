namespace Galtarix.Eclipse.Toolkit.Workflows
{
  /// <summary>
  /// Represents a failure caused by a lack of a SourceDelegate.
  /// The NoSourceDelegateException class is the exception that is thrown when an
  /// unconnected SourceConnector is encountered within the execution of a connector.
  /// Connectors require a delegate for proper function.  When no delegate is supplied
  /// this exception is thrown.  The component that receives data from the unconnected
  /// connector should be examined to ensure the design is valid.  If this component
  /// is intended for use without an output connection then the connector may be tied to
  /// the OnNothing() event.
  /// </summary>
  /// <remarks>Typical exceptions indicate coding mistakes or exceptional cases that should not occur.</remarks>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For an example of handling exceptions consult the Toolkit Sample.</remarks>
  /// <remarks>For more information about source connectors consult the <see cref="SourceConnector" /> class.</remarks>
  public class NoSourceDelegateException : ComponentException
  {
    // constructor
    /// <summary>Constructs an instance of the NoSourceDelegateException class.</summary>
    /// <param name="sourceComponent">A reference to the component that owns the connector that notifies this exception when no delegate is supplied.</param>
    public NoSourceDelegateException(
        Component sourceComponent)
      : base(sourceComponent, null, Galtarix.Eclipse.Toolkit.Workflows.Resources.NoSourceDelegateException)
    {
    }
  }
}
