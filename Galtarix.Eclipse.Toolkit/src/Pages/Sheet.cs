/*
 * Holds the front and back pages of one sheet and keeps each page's back-link, sheet number and
 * side in step with the sheet. Assigning Front or Back detaches the previous page and stamps the
 * new one, and changing Number restamps both pages. Pages builds a fresh array of whichever sides
 * are set, which the pass-through check and the release and delete methods iterate. Each instance
 * takes a serial number from a locked static counter, and serialization writes the number, pages,
 * cancel flag and both DSO fields.
 */
using Galtarix.Eclipse.Toolkit.Pages;
using System;

namespace Galtarix.Eclipse.Toolkit.Pages
{
  public class Sheet : ISerialize
  {
    /// <summary>
    /// Shared by all sheets and incremented only under m_Lock, so concurrent constructors do not
    /// receive the same value. The serial number is not written by Serialize.
    /// </summary>
    static ulong m_NextSerialNumber = 0;
    static object m_Lock = new System.Object();


    public DSO _original_DSO;
    private double m_CPUTime;
    private double m_ElapsedTime;

    public DSO _DSO;
    private Page m_Front;
    private Page m_Back;
    private int m_Number;
    private ulong m_SerialNumber;
    private bool m_ProcessingCancelled;

    public Sheet()
    {
      lock (m_Lock)
      {
        // Post-increment: the first sheet created gets 0, the next 1, and so on. Every other
        // constructor chains here through this().
        m_SerialNumber = m_NextSerialNumber++;
      }
    }

    /// <summary>
    /// Deletes both pages' data when the sheet is finalized. Each call has its own empty catch, so
    /// a failure on the front still lets the back be deleted, and no exception escapes the
    /// finalizer.
    /// </summary>
    ~Sheet()
    {
      try
      {
        if (m_Front != null)
        {
          m_Front.DeleteData();
        }
      }
      catch
      {
      }

      try
      {
        if (m_Back != null)
        {
          m_Back.DeleteData();
        }
      }
      catch
      {
      }
    }

    public Sheet(Page front)
      : this()
    {
      Front = front;
    }

    public Sheet(Page front, Page back)
      : this()
    {
      Front = front;
      Back = back;
    }

    public Sheet(ImageData front, ImageData back)
      : this()
    {
      if (front != null)
      {
        // Each non-null image is wrapped as a master page; a null image leaves that side null.
        Front = new Page(new Image(front), Page.ImageType.Master);
      }

      if (back != null)
      {
        Back = new Page(new Image(back), Page.ImageType.Master);
      }
    }

    public Page Front
    {
      get { return m_Front; }
      set
      {
        // Clearing the old page's back-link before replacing it means a page moved off this sheet
        // no longer points here.
        if (m_Front != null)
        {
          m_Front.OfSheet = null;
        }
        m_Front = value;
        if (m_Front != null)
        {
          m_Front.OfSheet = this;
          // Reads the Number property, so a page assigned before Number is set gets 0 and is
          // corrected later by the Number setter.
          m_Front.SheetNumber = Number;
          m_Front.TypeOf = Page.Type.Front;
        }
      }
    }

    public Page Back
    {
      get { return m_Back; }
      set
      {
        if (m_Back != null)
        {
          m_Back.OfSheet = null;
        }
        m_Back = value;
        if (m_Back != null)
        {
          m_Back.OfSheet = this;
          m_Back.SheetNumber = Number;
          m_Back.TypeOf = Page.Type.Back;
        }
      }
    }

    public ulong SerialNumber
    {
      get { return m_SerialNumber; }
    }

    public int Number
    {
      get { return m_Number; }
      set
      {
        m_Number = value;
        if (Front != null)
        {
          Front.SheetNumber = m_Number;
        }
        if (Back != null)
        {
          Back.SheetNumber = m_Number;
        }
      }
    }

    /// <summary>
    /// Gets or sets a flag indicating whether processing should be skipped
    /// </summary>
    public bool ProcessingCancelled
    {
      get { return m_ProcessingCancelled; }
      set { m_ProcessingCancelled = value; }
    }

    /// <summary>
    /// Returns a new array on each call with only the sides that are set, front first. For example,
    /// a sheet with only a back gives one element, and an empty sheet gives an empty array.
    /// </summary>
    public Page[] Pages
    {
      get
      {
        if (Front != null)
        {
          if (Back != null)
          {
            return new Page[] { Front, Back };
          }
          return new Page[] { Front };
        }
        if (Back != null)
        {
          return new Page[] { Back };
        }
        return new Page[] { };
      }
    }

    public bool IsPassThrough
    {
      get
      {
        // True as soon as any present page is pass-through; an empty sheet gives false.
        foreach (Page ThisPg in Pages)
          if (ThisPg.IsPassThrough)
            return true;

        return false;
      }
    }

    public Page this[Page.Type page]
    {
      get
      {
        switch (page)
        {
          case Page.Type.Front:
            return Front;
          case Page.Type.Back:
            return Back;
          default:
            // Only Front and Back are accepted; any other Page.Type value throws, here and in the
            // setter.
            throw new UnexpectedValueException(this, page);
        }
      }
      set
      {
        switch (page)
        {
          case Page.Type.Front:
            Front = value;
            break;
          case Page.Type.Back:
            Back = value;
            break;
          default:
            throw new UnexpectedValueException(this, page);
        }
      }
    }

    public double CPUTime
    {
      get
      {
        return m_CPUTime;
      }
      set
      {
        m_CPUTime = value;
      }
    }

    public double ElapsedTime
    {
      get
      {
        return m_ElapsedTime;
      }
      set
      {
        m_ElapsedTime = value;
      }
    }
    public void ReleaseData()
    {
      // Iterates Pages, so a missing side is skipped and an empty sheet does nothing.
      foreach (Page ThisPage in Pages)
      {
        ThisPage.ReleaseData();
      }
    }

    public void DeleteData()
    {
      foreach (Page ThisPage in Pages)
      {
        ThisPage.DeleteData();
      }
    }

    #region ISerialize

    public int ClassVersion
    {
      get { return 2; }
    }

    public void Serialize(Serializer serializer)
    {
      serializer.Write("Number", m_Number);
      serializer.Write("Front", m_Front);
      serializer.Write("Back", m_Back);
      serializer.Write("ProcessingCancelled", m_ProcessingCancelled);
      serializer.Write("original_DSO", _original_DSO);
      serializer.Write("DSO", _DSO);
    }

    /// <summary>
    /// Version 1 data carries only the number and the pages; the flag and both DSO fields keep
    /// their defaults. A page that was not serialized stays null.
    /// </summary>
    public void Deserialize(Deserializer deserializer, int classVersion)
    {
      m_Number = deserializer.Read<int>("Number");
      m_Front = deserializer.Read<Page>("Front");
      if (m_Front != null)
      {
        // Fields are set directly rather than through the Front and Back setters, so the page's
        // TypeOf is not reassigned here.
        m_Front.OfSheet = this;
        m_Front.SheetNumber = m_Number;
      }
      m_Back = deserializer.Read<Page>("Back");
      if (m_Back != null)
      {
        m_Back.OfSheet = this;
        m_Back.SheetNumber = m_Number;
      }
      if (classVersion >= 2)
      {
        m_ProcessingCancelled = deserializer.Read<bool>("ProcessingCancelled");
        _original_DSO = deserializer.Read<DSO>("original_DSO");
        _DSO = deserializer.Read<DSO>("DSO");
      }
    }

    #endregion //ISerialize

  } //class Sheet
} //namespace Galtarix.Eclipse.Toolkit.Pages
