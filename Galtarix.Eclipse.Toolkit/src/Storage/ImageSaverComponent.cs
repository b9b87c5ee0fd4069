/*
 * Passes each incoming sheet to its ImageSaver and then forwards it to Output. A null input marks
 * the end of the stream: it stops the workflow's timer, sets this component to Stopped, and is
 * still forwarded. Each start resets the namer's index to its value at construction, so a rerun
 * numbers its files from the same point.
 */
namespace Galtarix.Eclipse.Toolkit.Storage
{
public class ImageSaverComponent : Galtarix.Eclipse.Toolkit.Workflows.InputOutput
{
  private ImageSaver m_Saver;
  private uint m_StartIndex;

  public ImageSaverComponent(ImageSaver saver)
  {
    Name = "ImageSaverComponent";
    
    m_Saver = saver;
    m_StartIndex = m_Saver.Namer.Index; ;
    
    Input.Delegate = new Galtarix.Eclipse.Toolkit.Workflows.InputDelegate(SaveImage);
    Input.Name = "SaveImage";
  }

  void SaveImage(object obj)
  {
    if (obj != null)
      m_Saver.Save((Galtarix.Eclipse.Toolkit.Pages.Sheet)obj);

    else
    {
      Workflow.StopTimer();
      LocalState = Galtarix.Eclipse.Toolkit.Workflows.ActivityState.Stopped;
    }

    Output.Put(obj);
  }      

  protected override void OnStart()
  {
    m_Saver.Namer.Index = m_StartIndex;

    base.OnStart();
  }
}
}
