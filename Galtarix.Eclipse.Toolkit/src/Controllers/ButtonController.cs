namespace Galtarix.Eclipse.Toolkit.Controllers
{
   /// <summary>
   /// This class is used to manage a button control.
   /// </summary>
   public class ButtonController : Controller
   {
      public bool Pushed
      {
         get { return Changes.Pushed; }
      }

      public void Push()
      {
         InvokeAction( () =>
         {
            // Pushed is true only while the Pushed flag is still in Changes, so it is false again
            // after the changes are cleared.
            return new Changes( ChangeFlags.Pushed );
         } );
      }

   }
}
