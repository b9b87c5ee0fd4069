using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Windows.Forms;
using System.Timers;
using Galtarix.Eclipse.EclipseStorage.ClientSvc;
using Galtarix.Eclipse.EclipseStorage.JobSvc;
using Galtarix.Eclipse.EclipseStorage.BatchSvc;
using Galtarix.Eclipse.EclipseStorage.ImageSvc;
using Galtarix.Eclipse.EclipseStorage.ConnectorSvc;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.EclipseStorage.ProfileSvc;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    /// <summary>
    /// Client side of the server link: owns one proxy per server service, raises events for
    /// recovery, incompatibility, status and batch callbacks, and doubles as the callback target of
    /// the client service.
    /// </summary>
    public class Connection : IClientServiceCallback, IDisposable
    {
        #region - events -

        /// <summary>
        /// Connection successfuly recovered.
        /// </summary>
        public event EventHandler<ConnectionRecoveredArgs> ConnectionRecovered;

        /// <summary>
        /// Raises the ConnectionRecovered event.
        /// </summary>
        /// <param name="args"></param>
        private void OnConnectionRecovered(ConnectionRecoveredArgs args)
        {
            // A throwing subscriber is logged here so that it cannot break the reconnect loop that
            // raised the event.
            try
            {
                if( this.ConnectionRecovered != null )
                {
                    this.ConnectionRecovered( this, args );
                }
            }
            catch( Exception ex )
            {
                LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
            }
        }

        /// <summary>
        /// Raised when a reconnect attempt is refused because the server reports it is not
        /// compatible; the reconnect loop stops for good in that case.
        /// </summary>
        public event EventHandler<ConnectionIncompatibleArgs> ConnectionIncompatible;

        /// <summary>
        /// Uses the ConnectionIncompatible event to signal that the user needs to do something
        /// </summary>
        /// <param name="args">Event information: the error message from Server and the connection ID</param>
        private void OnConnectionIncompatible(ConnectionIncompatibleArgs args)
        {
            try
            {
                if( this.ConnectionIncompatible != null )
                {
                    this.ConnectionIncompatible( this, args );
                }
            }
            catch( Exception ex )
            {
                LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
            }
        }

        /// <summary>
        /// Indicates the Connection Status has been changed, so that changes in the UI could be possible.
        /// </summary>
        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// Raises the StatusChanged event with a new status message.
        /// </summary>
        /// <param name="statusMessage">Status Message</param>
        private void OnStatusChanged( string statusMessage )
        {
            // Unlike the other raisers, a throwing subscriber is not caught here and reaches
            // whoever set Status.
            if ( StatusChanged != null )
            {
                StatusChanged( this, new StatusChangedEventArgs( statusMessage ) );
            }
        }

        #endregion

        public bool CallBackEnabled { get; private set; }
        public string Status
        {
            get { return _status; }
            set
            {
                // Only real changes are announced, so setting the same message again raises no
                // event.
                if ( _status != value )
                {
                    _status = value;
                    OnStatusChanged( value );
                }
            }
        }


        public string ID { get; private set; }

        public string ServerID { get; private set; }

        #region - services -

        private ClientServiceClient _clientSvc;
        private InstanceContext _instanceContext;

        #region - svc uris and endpoints -
        // One port a service (Mono has no net.tcp port sharing), the ports of the server's host configuration.

        private const string c_ClientSvcUri = "net.tcp://{0}:8731/EvvoNorServer/Client";
        private const string c_ClientEndPointSvc = "NetTcpBinding_IClientService";

        private const string c_JobSvcUri = "net.tcp://{0}:8732/EvvoNorServer/Job";
        private const string c_JobEndPointSvc = "NetTcpBinding_IJobService";

        private const string c_BatchSvcUri = "net.tcp://{0}:8733/EvvoNorServer/Batch";
        private const string c_BatchEndPointSvc = "NetTcpBinding_IBatchService";

        private const string c_ImageSvcUri = "net.tcp://{0}:8734/EvvoNorServer/Image";
        private const string c_ImageEndPointSvc = "NetTcpBinding_IImageService";

        private const string c_ProfileSvcUri = "net.tcp://{0}:8735/EvvoNorServer/Profile";
        private const string c_ProfileEndPointSvc = "NetTcpBinding_IProfileService";

        private const string c_ConnectorSvcUri = "net.tcp://{0}:8736/EvvoNorServer/Connector";
        private const string c_ConnectorEndPointSvc = "NetTcpBinding_IConnectorService";

        #endregion - svc uris and endpoints -

        #endregion

        private readonly System.Timers.Timer _timerPing;
        private Client _client;
        private string _status;
        private ConnectionState _state;

        public ConnectionState State
        {
            get { return _state; }
            // The ping timer runs only while Connected, so every state change also starts or stops
            // the keep-alive.
            internal set
            {
                _state = value;
                _timerPing.Enabled = (_state == ConnectionState.Connected);
            }
        }

        public JobServiceClient JobService
        {
            get
            {
                // A caller blocks here while another thread reconnects, rather than getting a
                // proxy that is being replaced.
                WaitWhileReconnecting();
                if ( _jobService == null )
                {
                    // A null proxy while Faulted or None is reported as unavailable and the state
                    // is pinned to Faulted; in any other state the null is returned as is.
                    if ( State == ConnectionState.Faulted || State == ConnectionState.None )
                    {
                        State = ConnectionState.Faulted;
                        throw ExceptionFactory.CreateException( ConnectionExceptionEnum.SERVICE_NOT_AVAILABLE );
                    }
                }
                return _jobService;
            }
            private set { _jobService = value; }
        }

        public BatchServiceClient BatchService
        {
            get
            {
                WaitWhileReconnecting();
                if ( _batchService == null )
                {
                    if ( State == ConnectionState.Faulted || State == ConnectionState.None )
                    {
                        State = ConnectionState.Faulted;
                        throw ExceptionFactory.CreateException( ConnectionExceptionEnum.SERVICE_NOT_AVAILABLE );
                    }
                }
                return _batchService;
            }
            private set { _batchService = value; }
        }

        public ImageServiceClient ImageService
        {
            get
            {
                WaitWhileReconnecting();
                if ( _imageService == null )
                {
                    if ( State == ConnectionState.Faulted || State == ConnectionState.None )
                    {
                        State = ConnectionState.Faulted;
                        throw ExceptionFactory.CreateException( ConnectionExceptionEnum.SERVICE_NOT_AVAILABLE );
                    }
                }
                return _imageService;
            }
            private set { _imageService = value; }
        }

        public ProfileServiceClient ProfileService
        {
            get
            {
                WaitWhileReconnecting();
                if ( _profileService == null )
                {
                    if ( State == ConnectionState.Faulted || State == ConnectionState.None )
                    {
                        State = ConnectionState.Faulted;
                        throw ExceptionFactory.CreateException( ConnectionExceptionEnum.SERVICE_NOT_AVAILABLE );
                    }
                }
                return _profileService;
            }
            private set { _profileService = value; }
        }

        public ConnectorServiceClient ConnectorService
        {
            get
            {
                WaitWhileReconnecting();
                if ( _connectorService == null )
                {
                    if ( State == ConnectionState.Faulted || State == ConnectionState.None )
                    {
                        State = ConnectionState.Faulted;
                        throw ExceptionFactory.CreateException( ConnectionExceptionEnum.SERVICE_NOT_AVAILABLE );
                    }
                }
                return _connectorService;
            }
            private set { _connectorService = value; }
        }

        #region - Services -

        private JobServiceClient _jobService;
        private BatchServiceClient _batchService;
        private ImageServiceClient _imageService;
        private ProfileServiceClient _profileService;
        private ConnectorServiceClient _connectorService;

        #endregion

        #region - Locking -

        /// <summary>
        /// Exposed for callers to synchronize on; no member shown here takes this lock itself.
        /// </summary>
        public readonly object LockObject = new object();
        
        #endregion

        //  the reconnect manager to be used for auto reconnect
        private ConnectionAutoResolveManager manager = new ConnectionAutoResolveManager();

        //locking object for reconnect
        private Object m_oLockReconnect = new Object();

        //the interval between two reconnect attempts in milliseconds
        public static readonly int ReconnectRetryInterval = 10 * 1000;

        /// <summary>
        /// The ping interval is in milliseconds, as System.Timers.Timer expects; the timer stays
        /// off until the state becomes Connected.
        /// </summary>
        public Connection( string serverID, double autoPingInterval )
        {
            this.CallBackEnabled = false;
            this._timerPing = new System.Timers.Timer( autoPingInterval );
            this._timerPing.Elapsed += this.TimerPingElapsed;

            this.ServerID = serverID;
            this.State = ConnectionState.None;
        }

        #region - callback events -

        /// <summary>
        /// Event for BatchCreated callback
        /// OnBatchCreated will actually fire this event.
        /// </summary>
        public event EventHandler<BatchCallBackArgs> BatchCreated;

        /// <summary>
        /// Event for BatchUpdated callback
        /// OnBatchUpdated will actually fire this event.
        /// </summary>
        public event EventHandler<BatchCallBackArgs> BatchUpdated;

        /// <summary>
        /// Event for BatchRenamed callback
        /// OnBatchRenamed will actually fire this event.
        /// </summary>
        public event EventHandler<BatchRenamedCallBackArgs> BatchRenamed;

        /// <summary>
        /// Event for BatchDeleted callback
        /// OnBatchDeleted will actually fire this event.
        /// </summary>
        public event EventHandler<BatchCallBackArgs> BatchDeleted;

        /// <summary>
        /// OnBatchCreated is the callback when the server actually fires a
        /// callback for changed data. 
        /// This method will propagate the event to the client where it is handled by 
        /// his own callback handler.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event information to use; updated data that has been passed.</param>
        public void OnBatchCreated( object sender, BatchCallBackArgs e )
        {
            if ( BatchCreated != null )
            {
                try
                {
                    BatchCreated( this, e );
                }
                catch ( Exception ex )
                {
                    LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
                }
            }
        }

        /// <summary>
        /// OnBatchUpdated is the callback when the server actually fires a
        /// callback for changed data. 
        /// This method will propagate the event to the client where it is handled by 
        /// his own callback handler.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event information to use; updated data that has been passed.</param>
        public void OnBatchUpdated( object sender, BatchCallBackArgs e )
        {
            if ( BatchUpdated != null )
            {
                try
                {
                    BatchUpdated( this, e );
                }
                catch ( Exception ex )
                {
                    LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
                }
            }
        }

        /// <summary>
        /// OnBatchDeleted is the callback when the server actually fires a
        /// callback for changed data. 
        /// This method will propagate the event to the client where it is handled by 
        /// his own callback handler.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event information to use; updated data that has been passed.</param>
        public void OnBatchDeleted( object sender, BatchCallBackArgs e )
        {
            if ( BatchDeleted != null )
            {
                try
                {
                    BatchDeleted( this, e );
                }
                catch ( Exception ex )
                {
                    LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
                }
            }
        }

        /// <summary>
        /// OnBatchRenamed is the callback when the server actually fires a
        /// callback for changed data. 
        /// This method will propagate the event to the client where it is handled by 
        /// his own callback handler.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event information to use; updated data that has been passed.</param>
        public void OnBatchRenamed( object sender, BatchRenamedCallBackArgs e )
        {
            if ( BatchRenamed != null )
            {
                try
                {
                    BatchRenamed( this, e );
                }
                catch ( Exception ex )
                {
                    LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
                }
            }
        }

        #endregion

        /// <summary>
        /// Reuses the open client proxy or builds all six proxies anew, hooks their Faulted events,
        /// then logs on; the ID comes from the server.
        /// </summary>
        public void Connect( Client client )
        {
            //the client is needed at later stages, so save it here globally.
            this._client = client;

            // Only the client proxy is checked, so the other five proxies are rebuilt only
            // together with it.
            if ( this._clientSvc == null || ( this._clientSvc != null && this._clientSvc.State != CommunicationState.Opened ) )
            {
                this.CreateServices();
            }

            //register the handler to signal that the service is not available any more
            this._clientSvc.InnerChannel.Faulted -= this.ServiceFaulted;
            // Detaching first keeps a second Connect on the same proxies from hooking
            // ServiceFaulted twice, which would start two reconnects per fault.
            this._jobService.InnerChannel.Faulted -= this.ServiceFaulted;
            this._batchService.InnerChannel.Faulted -= this.ServiceFaulted;
            this._imageService.InnerChannel.Faulted -= this.ServiceFaulted;
            this._profileService.InnerChannel.Faulted -= this.ServiceFaulted;
            this._connectorService.InnerChannel.Faulted -= this.ServiceFaulted;

            this._clientSvc.InnerChannel.Faulted += this.ServiceFaulted;
            this._jobService.InnerChannel.Faulted += this.ServiceFaulted;
            this._batchService.InnerChannel.Faulted += this.ServiceFaulted;
            this._imageService.InnerChannel.Faulted += this.ServiceFaulted;
            this._profileService.InnerChannel.Faulted += this.ServiceFaulted;
            this._connectorService.InnerChannel.Faulted += this.ServiceFaulted;

            //try to connect the client
            this.ID = this._clientSvc.Connect( client );

            //set the connection state accordingly
            this.State = ConnectionState.Connected;

            //set the status message
            this.Status = String.Empty;
        }

        public void Disconnect()
        {
            // Each teardown step runs only from Connected; any exception stops the rest, but the
            // state still ends as Disconnected.
            if ( this.State == ConnectionState.Connected )
            {
                //unregister this handler
                try
                {
                    // Handlers come off first so that closing the channels does not itself trigger
                    // an automatic reconnect.
                    this._clientSvc.InnerChannel.Faulted -= this.ServiceFaulted;
                    this.JobService.InnerChannel.Faulted -= this.ServiceFaulted;
                    this.BatchService.InnerChannel.Faulted -= this.ServiceFaulted;
                    this.ImageService.InnerChannel.Faulted -= this.ServiceFaulted;
                    this.ProfileService.InnerChannel.Faulted -= this.ServiceFaulted;
                    this.ConnectorService.InnerChannel.Faulted -= this.ServiceFaulted;

                    this._clientSvc.Disconnect();
                    // Aborted, not closed: Mono's duplex channel waits out its close timeout (a minute)
                    // for a session end the server does not send; the server has ended the session above.
                    this._clientSvc.Abort();
                    this._clientSvc = null;
                    this.JobService.Close();
                    this.JobService = null;
                    this.BatchService.Close();
                    this.BatchService = null;
                    this.ImageService.Close();
                    this.ImageService = null;
                    this.ProfileService.Close();
                    this.ProfileService = null;
                    this.ConnectorService.Close();
                    this.ConnectorService = null;
                }
                catch
                {
                    //properly something pretty bad happened here. But we couldn't react properly anyway.
                }
                finally
                {
                    //close the connection
                    this.State = ConnectionState.Disconnected;
                }
            }
        }

        /// <summary>
        /// The flag is set before the call so that a reconnect, even one forced by this call
        /// failing, registers the callbacks again.
        /// </summary>
        public void RegisterCallBacks()
        {
            this.CallBackEnabled = true;

            ActionContext _ac = new ActionContext( this._clientSvc.RegisterCallbacks );

            ActionExecutor.Execute( _ac );
        }

        public void UnregisterCallBacks()
        {
            if ( this._clientSvc != null && this.State == ConnectionState.Connected )
            {
                this._clientSvc.UnregisterCallbacks();
            }
        }

        //hook for cancelling reconnect
        public bool ReconnectCancel { get; set; }

        //whether Reconnect is in progress
        bool m_bReConnecting = false;

        /// <summary>
        /// Blocks the calling thread until the link is back, the user cancels, ReconnectCancel is
        /// set, or the server reports it is incompatible, retrying every ReconnectRetryInterval ms.
        /// </summary>
        internal void Reconnect( bool bRecreateServices )
        {
            // The lock only guards the check and the setting of the flag; the long retry loop runs
            // outside it so that waiting threads can pump messages.
            lock( this.m_oLockReconnect )
            {
                // Proxies seen before waiting; if another thread replaced them meanwhile and is
                // connected again, this fault has already been handled.
                ClientServiceClient oldClientSvc = this._clientSvc;

                //wait, in case we are already reconnecting in another thread
                WaitWhileReconnecting();

                if( bRecreateServices && !( this._clientSvc != oldClientSvc && this.State == ConnectionState.Connected ) )
                {
                    //recreate the services in use
                    ResetServices();
                    // Faulted makes the service getters throw instead of handing out the null
                    // proxies left by ResetServices.
                    State = ConnectionState.Faulted;
                }
                
                //locked from here on, so that no other thread can interfere
                this.m_bReConnecting = true;
            }

            try
            {
                // A second caller that waited out an earlier reconnect finds Connected and returns
                // without showing the dialog again.
                if ( this.State != ConnectionState.Connected )
                {
                    // Reset auto resolve manager
                    this.manager.AutoResolveCancelled = false;

                    //show the reconnect manager window
                    this.manager.ShowAutoResolveDialog();

                    //every 10 seconds try to connect again until the connection is
                    //established or the user cancelled the reconnect.
                    while ( !manager.AutoResolveCancelled && !this.ReconnectCancel )
                    {
                        try
                        {
                            //try to reconnect to the server
                            Status = Properties.Resources.Message_Reconnecting;
                            // None lets a failure inside CreateServices keep its own state, since
                            // there the state is moved to Faulted only from Connected.
                            State = ConnectionState.None;
                            Connect( this._client );

                            //Reregister the callbacks as well
                            if ( this.CallBackEnabled )
                            {
                                this.RegisterCallBacks();
                            }

                            //close the dialog
                            this.manager.CloseAutoResolveDialog();

                            //leave Reconnect as such
                            this.m_bReConnecting = false;

                            //announce  the success
                            ConnectionRecoveredArgs args = new ConnectionRecoveredArgs( this.ID );
                            // Handlers get the new proxies directly because any proxy held from
                            // before the fault has been replaced.
                            args.BatchClient = this._batchService;
                            args.JobClient = this._jobService;

                            OnConnectionRecovered( args );

                            //done with it
                            return;
                        }
                        catch ( EclipseCommonException ex )
                        {
                            LogManager.GetInstance().Log( this, ex, LogLevel2.Debug );

                            //get the connection exception
                            if ( EnumHelper.IsConnectionExceptionErrorCode( ex.ErrorCode ) )
                            {
                                // Other error codes leave State as it is, and the loop still
                                // retries.
                                Status = Properties.Resources.Message_ConnectionLost;
                                //state faulted, since we do not know whether a reinstanciation of the services has happened
                                State = ConnectionState.Faulted;
                            }

                            //let user interact with window
                            Application.DoEvents();
                            //wait a bit
                            System.Threading.Thread.Sleep( ReconnectRetryInterval );
                        }
                        catch ( Exception ex )
                        {
                            //Handle ClientSvc incompatibility
                            if ( ex is FaultException )
                            {
                                EclipseCommonException eclEx = ExceptionFactory.CreateException( (FaultException)ex );

                                // An incompatible server is final: the dialog closes and the loop
                                // ends without retrying.
                                if ( ( eclEx != null ) && ( eclEx.ErrorCode == (int)ConnectionExceptionEnum.EXPRESSSERVER_NOT_COMPATIBLE ) )
                                {
                                    this.manager.CloseAutoResolveDialog();
                                    OnConnectionIncompatible( new ConnectionIncompatibleArgs( ID, eclEx.Message ) );
                                    return;
                                }
                            }

                            LogManager.GetInstance().Log( this, ex, LogLevel2.Debug );

                            //let user interact with window
                            Application.DoEvents();
                            //wait a bit
                            System.Threading.Thread.Sleep( ReconnectRetryInterval );
                        }
                    }
                }
            }
            finally
            {
                //do not leave this in a locked state, even in case of problems
                //make sure that other threads are activated again.
                this.m_bReConnecting = false;
            }
        }

        /// <summary>
        /// Hooked to every proxy channel; several channels faulting together each call Reconnect,
        /// and the later calls wait and then find the state already Connected.
        /// </summary>
        private void ServiceFaulted( object sender, EventArgs e )
        {
            try
            {
                // True discards all proxies, since after one fault none of them is reused.
                Reconnect(true);
            }
            catch ( Exception ex )
            {
                LogManager.GetInstance().Log( this, ex, LogLevel2.Error );
            }
        }

        private void CreateServices()
        {
            //build up the uris to use
            try
            {
                string clientSvcUri = c_ClientSvcUri;
                clientSvcUri = string.Format( clientSvcUri, this.ServerID );
                string jobSvcUri = c_JobSvcUri;
                jobSvcUri = string.Format( jobSvcUri, this.ServerID );
                string batchSvcUri = c_BatchSvcUri;
                batchSvcUri = string.Format( batchSvcUri, this.ServerID );
                string imageSvcUri = c_ImageSvcUri;
                imageSvcUri = string.Format( imageSvcUri, this.ServerID );
                string profileSvcUri = c_ProfileSvcUri;
                profileSvcUri = string.Format( profileSvcUri, this.ServerID );
                string connectorSvcUri = c_ConnectorSvcUri;
                connectorSvcUri = string.Format( connectorSvcUri, this.ServerID );

                //create the needed contexts, clientSvc needs a callback context, the rest does not
                this._instanceContext = new InstanceContext( this );
                //create the svc instances
                this._clientSvc = new ClientServiceClient( this._instanceContext, ( c_ClientEndPointSvc ), clientSvcUri );
                this._jobService = new JobServiceClient( ( c_JobEndPointSvc ), jobSvcUri );
                this._batchService = new BatchServiceClient( ( c_BatchEndPointSvc ), batchSvcUri );
                this._imageService = new ImageServiceClient( ( c_ImageEndPointSvc ), imageSvcUri );
                this._profileService = new ProfileServiceClient( ( c_ProfileEndPointSvc ), profileSvcUri );
                this._connectorService = new ConnectorServiceClient( ( c_ConnectorEndPointSvc ), connectorSvcUri );

                // Mono reads a fault's detail only as a fault type the operation declares (else as an
                // ExceptionDetail): declare the server's, the error's data as a dictionary.
                foreach ( ServiceEndpoint endpoint in new ServiceEndpoint[] { this._clientSvc.Endpoint, this._jobService.Endpoint, this._batchService.Endpoint,
                    this._imageService.Endpoint, this._profileService.Endpoint, this._connectorService.Endpoint } )
                    foreach ( OperationDescription operation in endpoint.Contract.Operations )
                        operation.Faults.Add( new FaultDescription( "http://www.w3.org/2005/08/addressing/soap/fault" ) { DetailType = typeof( System.Collections.IDictionary ) } );

                //"open" them
                this._clientSvc.Open();
                this._jobService.Open();
                this._batchService.Open();
                this._imageService.Open();
                this._profileService.Open();

                this._connectorService.Open();
            }
            catch ( Exception )
            {
                // A failure part way through drops all proxies, so no half-built set is ever used;
                // opened ones are aborted here.
                ResetServices();
                if ( this.State == ConnectionState.Connected )
                {
                    this.State = ConnectionState.Faulted;
                }
                throw;
            }
        }

        private void ResetServices()
        {
            AbortService( this._clientSvc );
            AbortService( this._jobService );
            AbortService( this._batchService );
            AbortService( this._imageService );
            AbortService( this._profileService );
            AbortService( this._connectorService );

            this._clientSvc = null;
            this._jobService = null;
            this._batchService = null;
            this._imageService = null;
            this._profileService = null;
            this._connectorService = null;
        }

        private void AbortService<T>( ClientBase<T> svc ) where T : class
        {
            if ( svc == null )
            {
                return;
            }
            try
            {
                svc.InnerChannel.Faulted -= this.ServiceFaulted;
                svc.Abort();
            }
            catch ( Exception ex )
            {
                LogManager.GetInstance().Log( this, ex, LogLevel2.Debug );
            }
        }

        #region - timer ping -

        /// <summary>
        /// Runs on a thread-pool thread while Connected.
        /// </summary>
        private void TimerPingElapsed( object sender, System.Timers.ElapsedEventArgs e )
        {
            this.Ping();
        }

        #endregion

        #region - Ping -

        private void Ping()
        {
            try
            {
                // Errors are swallowed on purpose; a dropped link surfaces through the channel
                // Faulted event rather than here.
                this._clientSvc.Ping();
            }
            catch ( System.Exception ex )
            {
                // Mono's net.tcp channel does not fault when the link drops: a failed ping stands for the Faulted event.
                if ( !( ex is FaultException ) && this.State == ConnectionState.Connected )
                {
                    ServiceFaulted( this, EventArgs.Empty );
                }
            }
        }

        #endregion

        /// <summary>
        /// Blocks and let Windows process until a somewhere somehow started connection retry is done
        /// </summary>
        public void WaitWhileReconnecting()
        {
            // Pumps messages every 250 ms while waiting, so a UI-thread caller keeps painting;
            // handlers run during DoEvents can re-enter this class.
            while ( m_bReConnecting )
            {
                System.Threading.Thread.Sleep( 250 );
                //to not block as harsly, just like Refresh does
                System.Windows.Forms.Application.DoEvents();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if ( this.State == ConnectionState.Connected )
            {
                this.Disconnect();
            }
        }
        #endregion
    }
}
