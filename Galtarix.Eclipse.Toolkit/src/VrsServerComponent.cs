/*
 * Routes sheets through the Vrs servers as a three-stage sequence, built after the servers are
 * started. VrsSender submits each sheet and passes it on at once, a Pipe built with
 * VrsProcessorCount sits between, and VrsReceiver blocks until that sheet's response arrives
 * before passing it on. Null and pass-through sheets skip both Vrs calls but still flow through
 * every stage.
 */
using System;
using Galtarix.Eclipse.Toolkit.Workflows;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
   public class VrsServerComponent : InputOutputSequence
   {
      public VrsServerComponent(VRS vrs)
      {
         vrs.StartServers();
         Add(new VrsSender(vrs));
         Add(new Pipe(ToolkitManager.VrsProcessorCount));
         Add(new VrsReceiver(vrs));
      }

      private class VrsSender : InputOutput
      {
         public VrsSender(VRS vrs)
         {
            m_vrs = vrs;
            Input.Delegate = new InputDelegate(SendToVrs);
         }

         void SendToVrs(object obj)
         {
            Sheet sheet = (Sheet)obj;
            if ((sheet != null) && !sheet.IsPassThrough)
            {
               m_vrs.SendSheet(sheet);
            }
            // Forwarded without waiting for the result; VrsReceiver collects it later.
            Output.Put(sheet);
         }

         VRS m_vrs;
      }

      private class VrsReceiver : InputOutput
      {
         public VrsReceiver(VRS vrs)
         {
            m_vrs = vrs;
            Input.Delegate = new InputDelegate(ReceiveFromVrs);
         }

         void ReceiveFromVrs(object obj)
         {
            Sheet sheet = (Sheet)obj;
            if ((sheet != null) && !sheet.IsPassThrough)
            {
               m_vrs.ReceiveResponse(sheet);
               // Each page found blank lowers the current scanner's page count by one.
               foreach (Page page in sheet.Pages)
               {
                  if (page.IsBlank && ScannerSource.CurrentScanner != null)
                  {
                     ScannerSource.CurrentScanner.IncrementPageCount(-1);
                  }
               }
            }
            Output.Put(sheet);
         }

         VRS m_vrs;
      }

   }
}
