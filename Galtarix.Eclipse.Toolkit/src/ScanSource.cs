/*
 * Provides a base image source whose default members report that nothing is available: FindSources
 * and GetSheet return null, Reserve reports DriverNotInstalled, IsReserved and Unreserve return
 * false, and Start and Stop do nothing. Subclasses override these and fire the IImageSource events
 * through the protected raisers, which hand each event to ToolkitManager.RaiseEvent with this
 * source as sender.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
    #region ScannerSourceException

    /// <summary>
    /// Passes every argument unchanged to ToolkitException, adding no state of its own.
    /// </summary>
    public class ScannerSourceException : ToolkitException
    {
        public ScannerSourceException(Object sourceObject,Exception exception,String messageResource,params Object[] args) : base(sourceObject,exception,messageResource,args) {}
    }

    #endregion

    public abstract class ScanSource : IImageSource
    {
        public static List<String> FindSources()
        {
            return null;
        }

        /// <summary>
        /// Starts empty, not null, so Name has a value before a subclass assigns one.
        /// </summary>
        protected String name = String.Empty;
        public virtual String Name { get { return name; } }

        public virtual ScanStatus Reserve()
        {
            return ScanStatus.DriverNotInstalled;
        }

        public virtual bool IsReserved() { return false; }

        public virtual bool Unreserve() { return false; }

        public virtual void Start() {}

        public virtual void Stop() {}

        public virtual Sheet GetSheet()
        {
            return null;
        }

        #region IImageSource Members

        public event EventHandler<SheetAvailableEventArgs> SheetAvailable;

        public event EventHandler                          SheetRequested;

        public event EventHandler<StatusChangedEventArgs>  StatusChanged;

        /// <summary>
        /// Subclasses call these raisers, not the events, since C# events can only be invoked
        /// inside the declaring class.
        /// </summary>
        protected void RaiseSheetAvailableEvent( Sheet sheet )
        {
            ToolkitManager.RaiseEvent( SheetAvailable, this, new SheetAvailableEventArgs( sheet ) );
        }

        protected void RaiseSheetRequestedEvent()
        {
            // SheetRequested carries no data, so null is passed as the event arguments.
            ToolkitManager.RaiseEvent( SheetRequested, this, null );
        }

        protected void RaiseStatusChangedEvent( StatusChangedEventArgs.StatusChanged stat )
        {
            ToolkitManager.RaiseEvent( StatusChanged, this, new StatusChangedEventArgs( stat ) );
        }

        #endregion
    }
}
