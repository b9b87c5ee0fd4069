namespace Galtarix.Eclipse.Toolkit.Workflows
{
  using System.Collections.Generic;

  /// <summary>
  /// Represents a failure caused by setting a queue capacity to a non-positive value.
  /// The InvalidQueueCapacityException class is the exception that is thrown when an
  /// attempt to set the queue capacity was made with a non-positive integer.
  /// </summary>
  /// <remarks>Typical exceptions indicate coding mistakes or exceptional cases that should not occur.</remarks>
  /// <remarks>For more information about component thread and activity management consult the <see cref="Component" /> class.</remarks>
  /// <remarks>For an example of handling exceptions consult the Toolkit Sample.</remarks>
  /// <remarks>For more information about connectors consult the <see cref="ObjectQueue" />, <see cref="PriorityQueue" /> and <see cref="TimedQueue" /> classes.</remarks>
  public class InvalidQueueCapacityException : ComponentException
  {
    // constructor
    /// <summary>Constructs an instance of the InvalidQueueCapacityException class.</summary>
    /// <param name="sourceComponent">A reference to the component that threw the exception.</param>
    /// <param name="capacity">The capacity attempted.</param>
    public InvalidQueueCapacityException(
        Component sourceComponent,
        int capacity)
      : base(sourceComponent, null, Galtarix.Eclipse.Toolkit.Workflows.Resources.QueueConnectorsNotPositiveException, capacity)
    {
    }
  }
}
