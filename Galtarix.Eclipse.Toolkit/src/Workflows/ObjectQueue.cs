namespace Galtarix.Eclipse.Toolkit.Workflows
{
  using System;
  using System.Collections.Generic;
  using System.Threading;

  /// <summary>
  /// Represents a thread-safe, object queue of fixed capacity.
  /// The ObjectQueue class connects the output of one component to the input of another
  /// in a thread-safe manner.  The ObjectQueue connector is to be used when parallel activities are not required
  /// and an source component is connected to a sink component.
  /// </summary>
  public class ObjectQueue : Component, IInput, ISupplier
  {
    // constructors
    /// <summary>Initializes an instance of the ObjectQueue class with a default capacity of one.</summary>
    /// <remarks>The default capacity of an object queue is one.</remarks>
    /// <seealso cref="ObjectQueue(int)" />
    public ObjectQueue()
      : this(1)
    {
    }

    /// <summary>Initializes an instance of the ObjectQueue class with the specified capacity.</summary>
    /// <param name="capacity">The maximum number of objects the queue can contain.</param>
    /// <remarks>The value of the capacity parameter must be positive indicating the number of objects the queue can contain.</remarks>
    /// <exception cref="InvalidQueueCapacityException">Thrown when the value of the capacity parameter is a non-positive integer.</exception>
    /// <seealso cref="ObjectQueue()" />
    public ObjectQueue(int capacity)
    {
      // Constructor-time connectors feed the queue only through the delegates assigned at the end
      // of this constructor.
      m_Input = new InputConnector(this);
      m_Supplier = new SourceConnector(this);
      if (capacity <= 0)
      {
        throw new InvalidQueueCapacityException(this, capacity);
      }

      m_Capacity = capacity;
      // The initial size given to Queue only presizes storage; the bound itself is enforced by the
      // wait loops in Enqueue.
      m_Queue = new Queue<object>(m_Capacity);

      // set the input and supplier delegates to corresponding methods
      Input.Delegate = new InputDelegate(Enqueue);
      Supplier.Delegate = new SourceDelegate(Dequeue);
    }

    // capacity
    /// <summary>Gets or sets the capacity of the queue.</summary>
    /// <value>The value of the capacity parameter must be positive indicating the number of objects the queue can contain.</value>
    /// <remarks>This property is typically not used, as it is recommended that queues be created with specific capacity.</remarks>
    /// <exception cref="InvalidQueueCapacityException">Thrown when the value of the property is a non-positive integer.</exception>
    /// <seealso cref="ObjectQueue()" />
    /// <seealso cref="ObjectQueue(Int32)" />
    /// <seealso cref="Count" />
    public int Capacity
    {
      get
      {
        lock (m_Lock)
        {
          return (m_Capacity);
        }
      }

      set
      {
        lock (m_Lock)
        {
          if (value <= 0)
          {
            throw new InvalidQueueCapacityException(this, value);
          }

          // Producers already waiting re-read the new capacity only after the next pulse from
          // Enqueue or Dequeue.
          m_Capacity = value;
        }
      }
    }

    // Count
    /// <summary>Gets the number of objects currently in the queue.</summary>
    /// <value>When the value of the property is zero the queue is empty.  A successful call to the Enqueue method will place an item on the queue making it non-empty.</value>
    /// <remarks>This property provides the number of objects currently in the queue.  This property provides a non-blocking means to determine the queue is holding too many or too few objects.</remarks>
    /// <seealso cref="ObjectQueue()" />
    /// <seealso cref="ObjectQueue(Int32)" />
    /// <seealso cref="Capacity" />
    public int Count
    {
      get
      {
        lock (m_Lock)
        {
          return (m_Queue.Count);
        }
      }
    }

    // enqueue
    /// <summary>Connects an output object to the thread-safe object queue.</summary>
    /// <param name="obj">A reference to the object.</param>
    /// <remarks>This method provides a means for an <see cref="OutputConnector" /> to connect an object to be queued within the object queue.</remarks>
    /// <seealso cref="ObjectQueue()" />
    /// <seealso cref="ObjectQueue(Int32)" />
    /// <seealso cref="Enqueue(Object)" />
    private void Enqueue(object obj)
    {
      // m_Lock guards m_Queue and m_Capacity and is also the monitor for every wait and pulse in
      // this class.
      lock (m_Lock)
      {
        // if the queue is at capacity, temporarily pause this thread
        while (m_Queue.Count >= m_Capacity)
        {
          // Wait releases m_Lock while blocked; the loop re-checks because PulseAll wakes every
          // waiter, not just one.
          System.Threading.Monitor.Wait(m_Lock);
        }

        m_Queue.Enqueue(obj);
        // Wakes consumers blocked on an empty queue; other producers wake too and return to
        // waiting while it is still full.
        Monitor.PulseAll(m_Lock);

        // if the queue is at capacity, temporarily pause this thread
        while (m_Queue.Count >= m_Capacity)
        {
          // The producer also blocks after adding until the count drops below capacity. With
          // capacity 1, Enqueue returns only after a consumer has taken the item, so the queue
          // acts as a hand-off rather than a buffer.
          System.Threading.Monitor.Wait(m_Lock);
        }
      }
    }

    // dequeue
    /// <summary>Connects an input object to the thread-safe object queue.</summary>
    /// <remarks>This method provides a means for an <see cref="InputConnector" /> to connect an object to be dequeued within the object queue.</remarks>
    /// <seealso cref="ObjectQueue()" />
    /// <seealso cref="ObjectQueue(Int32)" />
    /// <seealso cref="Dequeue()" />
    private object Dequeue()
    {
      lock (m_Lock)
      {
        // if the queue is empty, temporarily pause this thread
        while (m_Queue.Count <= 0)
        {
          System.Threading.Monitor.Wait(m_Lock);
        }

        // Pulsing before the removal is fine because woken threads cannot run until this method
        // releases m_Lock, by which time the count has dropped.
        Monitor.PulseAll(m_Lock);

        Object obj = m_Queue.Dequeue();
        if (obj == null)
        {
          // A null item marks end of stream; anything queued after it is discarded, and the null
          // is still returned to the caller.
          Clear();
        }

        return (obj);
      }
    }

    // clear
    /// <summary>Clears all objects out of the object queue.</summary>
    /// <remarks>This method provides a means for notifying the connectors an object queue is empty.  The connectors will detect an exception condition and terminate normally.</remarks>
    /// <seealso cref="ObjectQueue()" />
    /// <seealso cref="ObjectQueue(Int32)" />
    private void Clear()
    {
      // Only called from Dequeue with m_Lock held; the pulse issued there lets blocked producers
      // see the emptied queue once the lock is released.
      m_Queue.Clear();
    }

    // Input
    /// <summary>Gets an input connector of the object queue.</summary>
    /// <value>A reference to an <see cref="InputConnector" /> representing the input connector of an object queue.</value>
    /// <remarks>The delegate contained within the input connector is referenced to the <see cref="Enqueue(Object)" /> method.</remarks>
    /// <seealso cref="Supplier" />
    public InputConnector Input
    {
      get
      {
        return (m_Input);
      }
    }

    // Supplier
    /// <summary>Gets a source connector of the object queue.</summary>
    /// <value>A reference to an <see cref="SourceConnector" /> representing the input connector of an object queue.</value>
    /// <remarks>The delegate contained within the source connector is referenced to the <see cref="Dequeue()" /> method.</remarks>
    /// <seealso cref="Input" />
    public SourceConnector Supplier
    {
      get
      {
        return (m_Supplier);
      }
    }

    // data storage
    private Queue<object> m_Queue;
    private InputConnector m_Input;
    private SourceConnector m_Supplier;
    private int m_Capacity = 1;
  }
}
