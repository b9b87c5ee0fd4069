namespace Galtarix.Eclipse.Toolkit.Workflows
{
  using System;

  /// <summary>
  /// Represents a failure that occurred within the execution of an InputDelegate.
  /// The InputDelegateFailedException class is the exception that is thrown when an
  /// unhandled exception occurred within the execution of an InputDelegate.  This exception is
  /// a wrapper to the contained exception.  It includes the contained exception,
  /// in addition to the name of the component and the InputDelegate that caused the failure.<br/><br/>
  /// This exception is only thrown when a component does not handle its own exceptions using the
  /// OnException method.  The default behavior of component exceptions is to propagate upwards,
  /// resulting in the first exception term.  The root exception is burried a few levels within.<br/><br/>
  /// This exception does not expose the contained exception.  It is left up to the application
  /// to handle exceptions appropriately (for example, discard images, or trigger a scan
  /// down event, etc.).
  /// </summary>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For an example of handling exceptions consult the Toolkit Sample.</remarks>
  /// <remarks>For more information about combining connectors to build a translation system, consult the sample in the installation directory: Samples\Toolkit.</remarks>
  public class InputDelegateFailedException : ComponentException
  {
    // constructor
    /// <summary>Constructs an instance of the InputDelegateFailedException class.</summary>
    /// <param name="sourceComponent">A reference to the component that threw the exception.</param>
    /// <param name="exception">An instance of the exception that caused the failure.</param>
    /// <param name="input">A reference to the input delegate.</param>
    /// <remarks>This constructor is typically not used outside the context of wrapping an exception.  The toolkit wraps exceptions that occur in external methods with such an exception.</remarks>
    public InputDelegateFailedException(
        Component sourceComponent,
        System.Exception exception,
        System.Delegate input)
      : base(sourceComponent, exception, Galtarix.Eclipse.Toolkit.Workflows.Resources.ComponentInputDelegateFailedException, input.Method.Name, sourceComponent.Name)
    {
    }
  }
}
