/*
 * Buffers input in an ObjectQueue holding the given number of objects, one by default. A
 * SourceReader pulls from the queue's Supplier and pushes each object on to Output.
 */
namespace Galtarix.Eclipse.Toolkit.Workflows
{
public class Pipe: InputOutput 
{
  private ObjectQueue m_ObjectQueue;
  private SourceReader m_SourceReader;

  public Pipe() : this(1)
  {
  }

  public Pipe(int capacity)
  {
    // With capacity 0, no queue or reader is created, so Put runs the downstream chain directly.
    if (capacity == 0)
    {
      Input.Connect(Output);
      return;
    }
    
    m_ObjectQueue = new ObjectQueue(capacity);
    m_SourceReader = new SourceReader();
    
    Add(m_ObjectQueue);
    Add(m_SourceReader);

    Input.Connect(m_ObjectQueue.Input);
    m_SourceReader.Consumer.Connect(m_ObjectQueue.Supplier);
    m_SourceReader.Output.Connect(Output);
  }
}
}
