/*
 * Extends List<T> so that each mutating call made through this type raises CollectionChanged after
 * the base operation finishes. The members are hidden with new rather than overridden, so the
 * event fires only through an ObservableList<T> reference; calls through List<T> or IList<T> run
 * the base code without it. The event carries EventArgs.Empty, so handlers must re-read the list
 * to see what changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.Tools
{
  /// <summary> this class adds Events for "System.Collections.Generic.List" </summary>
  /// <typeparam name="T"></typeparam>
  public class ObservableList<T> : List<T>
  {
    public ObservableList()
    {
      // The field defaults to false, so every constructor must switch it on or a new list would
      // stay silent.
      this.m_bEnableRaiseEvents = true;
    }
    
    public ObservableList( int capacity ) : base( capacity )
    {
      this.m_bEnableRaiseEvents = true;
    }
    public ObservableList( List<T> col ) : base( col )
    {
      this.m_bEnableRaiseEvents = true;
    }
    
    /// <summary>
    /// While false, mutations still happen but no event is raised, and turning it back on does not
    /// replay the skipped notifications.
    /// </summary>
    private bool m_bEnableRaiseEvents;

    public bool EnableRaiseEvents
    {
      get { return m_bEnableRaiseEvents; }
      set { m_bEnableRaiseEvents = value; }
    }

    /// <summary> The event created when collection changed because add, insert or remove </summary>
    public event EventHandler CollectionChanged;
    
    private void OnCollectionChanged()
    {
      // Handlers run synchronously on the caller's thread, after the base call has returned; if
      // the base call throws, no event is raised.
      if (CollectionChanged != null && EnableRaiseEvents)
        CollectionChanged( this, EventArgs.Empty );
    }
    public new T this[int index]
    {
      get
      {
        return base[index];
      }
      set
      {
        base[index] = value;
        OnCollectionChanged();
      }
    }

    public new void Add( T item )
    {
      base.Add( item );
      OnCollectionChanged();
    }
    public new void AddRange( IEnumerable<T> collection )
    {
      base.AddRange( collection );
      OnCollectionChanged();
    }
    public new void Clear()
    {
      base.Clear();
      OnCollectionChanged();
    }
    public new void Insert( int index, T item )
    {
      base.Insert( index, item );
      OnCollectionChanged();
    }
    public new void InsertRange( int index, IEnumerable<T> collection )
    {
      base.InsertRange( index, collection );
      OnCollectionChanged();
    }
    public new bool Remove( T item )
    {
      // The event is raised even when the item was absent and b is false.
      bool b = base.Remove( item );
      OnCollectionChanged();
      return b;
    }
    public new int RemoveAll( Predicate<T> match )
    {
      // Also raised when count is 0 and nothing matched.
      int count = base.RemoveAll( match );
      OnCollectionChanged();
      return count;
    }
    public new void RemoveAt( int index )
    {
      base.RemoveAt( index );
      OnCollectionChanged();
    }
    public new void RemoveRange( int index, int count )
    {
      base.RemoveRange( index, count );
      OnCollectionChanged();
    }
    public new void Reverse()
    {
      base.Reverse();
      OnCollectionChanged();
    }
    public new void Reverse( int index, int count )
    {
      base.Reverse( index, count );
      OnCollectionChanged();
    }
    public new void Sort()
    {
      base.Sort();
      OnCollectionChanged();
    }
    public new void Sort( Comparison<T> comparison )
    {
      base.Sort( comparison );
      OnCollectionChanged();
    }
    public new void Sort( IComparer<T> comparer )
    {
      base.Sort( comparer );
      OnCollectionChanged();
    }
    public new void Sort( int index, int count, IComparer<T> comparer )
    {
      base.Sort( index, count, comparer );
      OnCollectionChanged();
    }
  }

}
