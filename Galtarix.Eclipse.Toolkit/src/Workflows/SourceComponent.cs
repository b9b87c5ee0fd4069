/*
 * Base for pull-style sources, which expose a SourceConnector whose delegate yields objects on
 * Get.
 */
namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class SourceComponent: Component, ISupplier
{
  private SourceConnector m_Supplier;

  public SourceComponent()
  {
    m_Supplier = new SourceConnector(this);
  }

  public SourceConnector Supplier { get { return m_Supplier; } }
}
}
