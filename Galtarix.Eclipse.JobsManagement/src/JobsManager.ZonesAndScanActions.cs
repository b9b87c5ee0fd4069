using System.Linq;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.OCR;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Tools;
using Galtarix.EclipseModule;
using Galtarix.VRS.UI.Common.DatabaseLookup;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;
using CompleteUndoableAction = Galtarix.Eclipse.Tools.CompleteUndoableAction;
using Galtarix.VRS.UI.Common.IOCR;
using System.Drawing;
using Galtarix.Eclipse.Base;
using Storage = Galtarix.Eclipse.EclipseStorage.Storage;

namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager : IUndoableManager
    {
        public void SetCurrentIndexFieldZone( Rectangle zone, bool clip )
        {
            if( this.CurrentIndexField == null || CurrentJob == null || CurrentDocument == null || CurrentPage == null )
            {
                return;
            }

            if( !CanClassificationPage( CurrentPageNumber, true ) )
            {
                return;
            }

            // [Common OCR Technology]
            string strOCRResult = string.Empty;

            int iOCRConfidence = 100;

            bool needOCRByIOCR = true;

            if( CurrentPage.Page.VrsResults.BarcodeNumFound > 0 )
            {
                // A barcode found inside the zone wins over OCR, with its value taken at full
                // confidence (100).
                BarcodeDetected detected = DetectBarcodesWithZone( zone, CurrentPage.Page.VrsResults.BarcodesDetected );

                if( !String.IsNullOrEmpty( detected.Value ) )
                {
                    needOCRByIOCR = false;

                    strOCRResult = detected.Value;
                }
                else if( detected.BarcodeType != BarcodeTypeFlags.None )
                {
                    needOCRByIOCR = false;
                }
            }

            if(needOCRByIOCR)
            {
                ZonalOCRSettings setting = GetIndexFieldSettingsByMode( CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones );

                this.UpdateOCREngineSettings( setting, true );

                OCRResultValues Res = this.OcrCurrentIndexField( zone, clip );

                // Text and confidence both come from index 0. This relies on ConfidenceValues
                // lining up with TextValues, because only TextValues is length-checked.
                strOCRResult = (Res != null && Res.TextValues != null && Res.TextValues.Length > 0) ? Res.TextValues[0] : String.Empty;

                // When OCR returns nothing, the stored confidence is kept, but the empty text
                // makes the method return before anything is written.
                iOCRConfidence = (Res != null && Res.TextValues != null && Res.TextValues.Length > 0) ? Res.ConfidenceValues[0] : CurrentDocument.GetConfidenceValue( CurrentIndexField.Id );
            }
            // [Common OCR Technology]

            if( String.IsNullOrEmpty( strOCRResult ) )
            {
                return;
            }

            Guid zoneId = Guid.Empty;

            // A zone is only memorized in non-template mode. In template mode zoneId stays
            // Guid.Empty, so IsUserDefinedZone later treats the document zone as user-defined.
            if( !CurrentJob.Profile.OCRSettings.TemplateZones && CurrentJob.Profile.OCRSettings.MemorizeZones )
            {
                if( GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ) == null )
                {
                    SetIndexFieldZoneInfoByMode( CurrentIndexField.Id, new OCRZoneInfo( Guid.NewGuid(), zone, clip ), CurrentJob.Profile.OCRSettings.TemplateZones );
                }
                else
                {
                    // The zone info is updated in place and given a new ZoneId. Documents still
                    // holding the old id stop matching, and UpdateCurrentDocumentZones then leaves
                    // their zones alone.
                    GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).ZoneId = Guid.NewGuid();

                    GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Zone = zone;

                    GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Clip = clip;
                }

                // The languages are copied before the sample image is made and before zoneId is
                // read, so the document zone set below gets the current language list.
                ZonalOCRHelper.CopyLanguageList( CurrentJob.Profile.OCRSettings.Languages, GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Languages );

                CreateSampleImageForIndexFieldZone( CurrentIndexField );

                zoneId = GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).ZoneId;
            }

            // Set Index field value
            SetIndexValue(CurrentIndexField.Id, strOCRResult, iOCRConfidence, false);

            // This runs whenever zones are memorized, even in template mode. In that mode zoneId
            // is still Guid.Empty.
            if( CurrentJob.Profile.OCRSettings.MemorizeZones )
            {
                UpdateCurrentIndexValueZone( zoneId, zone, clip, true );
            }
        }

        /// <summary>
        /// This writes the drawn zone to the current document, using the memorized field's
        /// languages. GetIndexFieldZoneInfoByMode must not return null here, because its Languages
        /// is read directly.
        /// </summary>
        void UpdateCurrentIndexValueZone( Guid zoneId, Rectangle zone, bool clip, bool processed )
        {
            if( this.CurrentIndexField == null || CurrentJob == null || CurrentDocument == null )
            {
                return;
            }

            CurrentDocument.SetIndexAdjustedZone( CurrentIndexField.Id, zoneId, zone, clip, GetIndexFieldZoneInfoByMode( CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Languages );

            // Marking the zone processed is what makes IsIndexFieldZoneVisibleOnCurrentPage return
            // true for it.
            if( processed )
            {
                CurrentDocument.MarkZoneProcessed( CurrentIndexField.Id, true );
            }

            OnCurrentIndexFieldSettingsChanged( IndexFieldSettingChangedType.Zone );
        }

        // Remove All Index Field zones in current document AND from all of jobs pages
        public void RemoveAllIndexFieldZones()
        {
            if( CurrentJob == null || this.IndexFieldsList == null || this.IndexFieldsList.Length == 0 )
            {
                return;
            }

            for( int i = 0; i < this.IndexFieldsList.Length; i ++)
            {
                if( this.IndexFieldsList[i] != null )
                {
                    // [1.target image file should be deleted 2.isImageModified status]
                    OCRZoneInfo orgZoneInfo = GetIndexFieldZoneInfoByMode( this.IndexFieldsList[i].Id, CurrentJob.Profile.OCRSettings.TemplateZones );

                    if( orgZoneInfo != null && !String.IsNullOrEmpty( orgZoneInfo.Image ) && File.Exists( orgZoneInfo.Image ))
                    {
                        try
                        {
                            File.Delete( orgZoneInfo.Image );
                        }
                        catch{}
                    }

                    Guid zoneId = Guid.NewGuid();

                    if( orgZoneInfo != null )
                    {
                        zoneId = orgZoneInfo.ZoneId;
                    }

                    // The same emptied zone goes to both the mode-specific store and the job's
                    // index field, so neither holds on to the old rectangle.
                    SetIndexFieldZoneInfoByMode( this.IndexFieldsList[i].Id, new OCRZoneInfo( zoneId, Rectangle.Empty, false ), CurrentJob.Profile.OCRSettings.TemplateZones );

                    CurrentJob.GetIndexField( this.IndexFieldsList[i].Id).ZoneInfo = new OCRZoneInfo( zoneId, Rectangle.Empty, false );
                }
            }

            // Page 0 means every page, so all document zones are rechecked against the emptied
            // field zones.
            UpdateCurrentDocumentZones( 0 );
        }


        // Updates the zones in the current document
        public void UpdateCurrentDocumentZones( int onPage )
        {
            if( CurrentDocument == null )
            {
                return;
            }

            List< IndexField > zonesToBeOCRd = new List< IndexField >();

            Dictionary< int, List< Guid > > zonesToBeIocrd = new Dictionary< int, List< Guid > >();

            for( int i = 0; i < this.IndexFieldsList.Length; i ++)
            {
                // Update the specified zones
                if( this.IndexFieldsList[i] != null && (onPage <= 0 || this.IndexFieldsList[i].OnPage == onPage ) )
                {
                    IndexField ix = this.IndexFieldsList[i];

                    OCRZoneInfo zoneInfo = GetIndexFieldZoneInfoByMode( ix.Id, CurrentJob.Profile.OCRSettings.TemplateZones );

                    if( zoneInfo != null )
                    {
                        // A memorized zone with Guid.Empty is a user-defined one and is never
                        // overwritten from the field settings.
                        if( !zoneInfo.ZoneId.Equals( Guid.Empty ) )
                        {
                            // Update when needed...
                            bool needZoneUpdate = false;

                            OCRZoneInfo docZoneInfo = CurrentDocument.GetIndexValueZone( ix.Id );

                            // An empty or missing document zone is always refilled.
                            if( docZoneInfo == null || docZoneInfo.Zone.Equals( Rectangle.Empty) )
                            {
                                needZoneUpdate = true;
                            }
                            else if( docZoneInfo.ZoneId.Equals( zoneInfo.ZoneId ) )
                            {
                                if( zoneInfo.Zone.Equals( Rectangle.Empty ) )
                                    needZoneUpdate = true;
                                else
                                {
                                    DiskPage Pg = CurrentDocument.GetPage( this.IndexFieldsList[i].OnPage );

                                    if( Pg != null )
                                    {
                                        // If the ids match, the zone is re-adjusted only when the
                                        // page image differs from the one the zone was built on.
                                        needZoneUpdate = docZoneInfo.IsImageModified( Pg.OutputFileName );
                                    }
                                }
                            }

                            // [Common OCR Technology]
                            bool needOCR = false;

                            DiskPage curPg = CurrentDocument.GetPage( this.IndexFieldsList[i].OnPage );

                            if( docZoneInfo != null && curPg != null )
                            {
                                // RawImageFile changed, need OCR...
                                if(!docZoneInfo.CreationDateTime.Equals( curPg.CreationDateTime ))
                                {
                                    needOCR = true;
                                }
                            }

                            if ( ((CurrentDocument.IndexFields.Count > 0) && CurrentDocument.CheckIndexFieldRequiredOCR(ix.Id)) || needOCR )
                            {
                                needZoneUpdate = true;

                                // The processed flag is cleared so the zone stays hidden until OCR
                                // below finishes.
                                ix.IndexFieldInfo.ZoneInfo.Processed = false;

                                // Field ids are grouped by page so OcrIndexFields runs once per
                                // page.
                                if( zonesToBeIocrd.Count == 0 || !zonesToBeIocrd.ContainsKey( ix.OnPage ) )
                                {
                                    zonesToBeIocrd.Add( ix.OnPage, new List< Guid >(){ ix.Id } );
                                }
                                else
                                {
                                    zonesToBeIocrd[ix.OnPage].Add( ix.Id );
                                }
                            }
                            // [Common OCR Technology]

                            if( needZoneUpdate )
                            {
                                zonesToBeOCRd.Add( ix );
                            }
                        }
                    }
                }
            }

            if( zonesToBeOCRd.Count > 0 )
            {
                // Each page is turned into at most one black-and-white temp image, which all
                // fields on that page share. A missing page maps to an empty path.
                Dictionary< int, string > processedImagesDic = new Dictionary< int, string >();

                foreach( IndexField ix in zonesToBeOCRd)
                {
                    if( !processedImagesDic.ContainsKey( ix.OnPage ) )
                    {
                        DiskPage Pg = CurrentDocument.GetPage( ix.OnPage );

                        if( Pg != null )
                        {
                            processedImagesDic.Add( ix.OnPage, CreateImageForClassification( Pg, false ) );
                        }
                        else
                        {
                            processedImagesDic.Add( ix.OnPage, string.Empty );
                        }
                    }
                }

                foreach( IndexField ix in zonesToBeOCRd)
                {
                    OCRZoneInfo zoneInfo = GetIndexFieldZoneInfoByMode( ix.Id, CurrentJob.Profile.OCRSettings.TemplateZones );

                    string imageFile = processedImagesDic[ix.OnPage];
                    // Set Adjusted Zone
                    Rectangle zone = ZonalOCRHelper.AdjustZone( ix.IndexFieldInfo.OCRSetting, zoneInfo.Zone, imageFile, zoneInfo.Image );

                    bool adjZoneProcessed = false;

                    // The processed flag is read before SetIndexAdjustedZone, because that call
                    // may reset it.
                    OCRZoneInfo adjZoneInfo = CurrentDocument.GetIndexValueZone( ix.Id );

                    if( adjZoneInfo != null )
                    {
                        adjZoneProcessed = adjZoneInfo.Processed;
                    }
                    CurrentDocument.SetIndexAdjustedZone( ix.Id, zoneInfo.ZoneId, zone, zoneInfo.Clip, zoneInfo.Languages );
                    // Keep the "Processed" flag, if OCR failed, processed flag will be reset to false from OCR module...
                    if( adjZoneProcessed )
                    {
                        CurrentDocument.MarkZoneProcessed( ix.Id, true );
                    }
                }

                // These temp images are only for adjusting zones, so they are deleted here. A
                // failed delete is ignored.
                foreach( string s in processedImagesDic.Values)
                {
                    if( !String.IsNullOrEmpty( s ) && File.Exists( s ) )
                    {
                        try
                        {
                            File.Delete( s );
                        }
                        catch
                        {

                        }
                    }
                }
            }

            // [Common OCR Technology]
            if( zonesToBeIocrd.Count > 0 )
            {
                foreach( KeyValuePair<int, List<Guid>> kv in zonesToBeIocrd )
                {
                    // OCR runs after the zones are adjusted, so it reads the new rectangles. The
                    // require-OCR state is updated only after each page's OCR call.
                    this.OcrIndexFields( kv.Key, kv.Value.ToArray(), new List< string >() );

                    foreach( Guid gd in kv.Value )
                    {
                        CurrentDocument.UpdateIndexFieldRequireOCROnPage(gd);
                    }
                }
            }
            // [Common OCR Technology]

            RaiseCurrentDocumentZonesUpdated(onPage);
        }

        // Checks whether the zone for the specified index field id is visible
        public bool IsIndexFieldZoneVisibleOnCurrentPage( Guid id )
        {
            // A zone counts as visible only if it is on the current page, is not empty and is
            // already processed.
            if( CurrentJob == null || CurrentDocument == null || id.Equals( Guid.Empty ) || CurrentPageNumber <= 0 )
            {
                return false;
            }

            IndexField ix = CurrentJob.GetIndexField(id);
            if( ix == null || ix.OnPage != this.CurrentPageNumber)
            {
                return false;
            }

            OCRZoneInfo zoneInfo = CurrentDocument.GetIndexValueZone(ix.Id);
            if( zoneInfo == null || zoneInfo.Zone.Equals(Rectangle.Empty) )
            {
                return false;
            }

            if( !zoneInfo.Processed )
            {
                return false;
            }

            return true;
        }

        public void SetDefaultConfidentForIndexField( Guid id )
        {
            if( CurrentJob == null || CurrentDocument == null || CurrentDocument.DocumentInfo == null || CurrentDocument.DocumentInfo.IndexValues == null )
            {
                return;
            }

            if( !CurrentDocument.DocumentInfo.IndexValues.ContainsKey( id ) )
            {
                return;
            }

            // Confidence 100 is the same value a barcode result gets, so the field then passes any
            // threshold.
            CurrentDocument.DocumentInfo.IndexValues[ id ].Confidence = 100;
        }




        // Checks that a specified index field's confidence value passed the threshold on the current page.
        public bool IsPassedConfidenceOnCurrentPage( Guid id )
        {
            if( CurrentJob == null || CurrentDocument == null || id.Equals( Guid.Empty) || CurrentPageNumber <= 0 )
            {
                return false;
            }

            IndexField inField = CurrentJob.GetIndexField( id );

            if( inField == null || inField.OnPage != this.CurrentPageNumber )
            {
                return false;
            }

            // no valid OCR result
            if( CurrentDocument.DocumentInfo.IndexValues == null || CurrentDocument.DocumentInfo.IndexValues.Count == 0 )
            {
                return true;
            }

            bool findDocIndexValue = false;

            foreach (KeyValuePair<Guid, IndexValueData> kv in CurrentDocument.DocumentInfo.IndexValues)
            {
                if( kv.Key == id )
                {
                    findDocIndexValue = true;
                }
            }

            if( !findDocIndexValue)
            {
                return true;
            }

            // [Common OCR Technology]

            if( !IsUserDefinedZone( inField.Id ) )
            {
                return CurrentDocument.GetConfidenceValue( inField.Id ) >= inField.IndexFieldInfo.OCRSetting.IndexFieldConfidenceThreshold;
            }

            return( CurrentDocument.GetConfidenceValue( inField.Id ) >= GetIndexFieldSettingsByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).IndexFieldConfidenceThreshold );
        }

        // Check that a specified index field's zone is user-defined... (Whether zone is updated from memorized index field zone).
        public bool IsUserDefinedZone( Guid id )
        {
            if(  CurrentJob == null || id.Equals( Guid.Empty ) || CurrentDocument == null )
            {
                return false;
            }

            OCRZoneInfo zoneInfo = CurrentDocument.GetIndexValueZone(id);

            if( zoneInfo == null )
            {
                return false;
            }

            if(zoneInfo.ZoneId.Equals(Guid.Empty))
            {
                return true;
            }
            else
            {
                IndexField inField = CurrentJob.GetIndexField(id);

                if(inField == null || GetIndexFieldZoneInfoByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ) == null )
                {
                    return true;
                }
                else
                {
                    if( !GetIndexFieldZoneInfoByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).ZoneId.Equals( zoneInfo.ZoneId ) )
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        // Gets the current index field zone based on its id - Takes default setting into consideration
        public Rectangle GetImageViewerZone( Guid id )
        {
            Rectangle zone = Rectangle.Empty;

            if( CurrentJob == null || CurrentDocument == null )
            {
                return zone;
            }

            zone = CurrentDocument.GetIndexAdjustedZone( id );

            // A zone that comes from memory is shown as the memorized rectangle rather than the
            // adjusted one. The adjusted zone is kept only when it is empty or user-defined.
            if( !IsUserDefinedZone( id ) && !zone.Equals( Rectangle.Empty ))
            {
                IndexField inField = CurrentJob.GetIndexField(id);

                if(inField != null && GetIndexFieldZoneInfoByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ) != null && !GetIndexFieldZoneInfoByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Zone.Equals( Rectangle.Empty ) )
                {
                    zone = GetIndexFieldZoneInfoByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Zone;
                }
            }

            return zone;
        }


        // Checks whether the index field has a memorized zone
        public bool HasMemorizedZone( Guid id )
        {
            if( CurrentJob == null)
                return false;

            // Guid.Empty asks whether any field in the job has a memorized zone. This assumes
            // GetIndexFieldZoneInfoByMode never returns null here.
            if( id.Equals(Guid.Empty ) )
            {
                    foreach( IndexField ix in CurrentJob.IndexFields)
                    {
                        if( GetIndexFieldZoneInfoByMode( ix.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Zone != Rectangle.Empty )
                            return true;
                    }

                    return false;
            }
            else
            {
                IndexField inField = CurrentJob.GetIndexField(id);
                if( inField != null )
                {
                    return !GetIndexFieldZoneInfoByMode( inField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Zone.Equals( Rectangle.Empty );
                }
            }

            return false;
        }

        /// <summary>
        /// Create temp image file for classification
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        string CreateImageForClassification(DiskPage page, bool isSample)
        {
            if(page != null)
            {
                if( !File.Exists( page.OutputFileName ) )
                {
                    ((IDocument)page.OfDocument).GetPage( page.Number );
                }

                string sourceFile = Galtarix.VRS.UI.Common.Tools.Utilities.ToShortPathName( page.OutputFileName );

                string tempFilePath = isSample ? Paths.JobZonalSamplesPath(Storage.GetJob(StorageMode.Regular).GetJobPath(CurrentJob.Name, false)) : ZonalOCRHelper.Classifier_TempFolder;

                if(!Directory.Exists(tempFilePath))
                {
                    Directory.CreateDirectory(tempFilePath);
                }

                string desFile = Path.Combine( tempFilePath, ZonalOCRHelper.GetRandomTifFileName() );
                // The loop retries random names until one is free, and File.Create then claims it,
                // so the short path name below can be resolved.
                while( File.Exists( desFile) )
                {
                    desFile = Path.Combine( tempFilePath, ZonalOCRHelper.GetRandomTifFileName() );
                }

                FileStream file = File.Create(desFile);
                file.Close();

                desFile = Galtarix.VRS.UI.Common.Tools.Utilities.ToShortPathName( desFile );

                // file exists...

                if( page.OutputImageColorMode == ColorMode.BW )
                {
                    // Black-and-white pages are copied as they are. Other color modes are
                    // converted to black and white under ImageStorage.Lock.
                    File.Copy( sourceFile, desFile, true );
                }
                else
                {
                    lock( ImageStorage.Lock )
                    {
                        try
                        {
                            ImageStorage.ConvertToBW( sourceFile, desFile );
                        }
                        catch( Exception ex )
                        {
                            LogManager.GetInstance().Log( this, ex, LogLevel2.ERROR );
                            // An empty return tells callers there is no image. The claimed empty
                            // file is left in place.
                            desFile = string.Empty;
                        }
                    }
                }

                return desFile;
            }

            return string.Empty;
        }

        /// <summary>
        /// This replaces the field's memorized sample image with a fresh copy of its page, deleting
        /// the old file first.
        /// </summary>
        void CreateSampleImageForIndexFieldZone( IndexField indexField )
        {
            DiskPage pg = CurrentDocument.GetPage( indexField.OnPage );

            if( File.Exists( GetIndexFieldZoneInfoByMode( indexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Image ) )
            {
                try
                {
                    File.Delete( GetIndexFieldZoneInfoByMode( indexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Image );
                }
                catch{}
            }

            GetIndexFieldZoneInfoByMode( indexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones ).Image = CreateImageForClassification( pg, true );
        }

        internal static readonly int MaximumDemoDocuments = 10;
        internal static readonly int MaximumDemoPages = 100;

        /// <summary>
        /// Returns true when the page number is out of range, so only real pages below 96 DPI are
        /// blocked. The DPI is the mean of horizontal and vertical, for example (200+72)/2 = 136.
        /// </summary>
        public bool CanClassificationPage( int onPage, bool showMessage )
        {
            if( onPage <= 0 || CurrentDocument.Pages.Count < onPage )
            {
                return true;
            }

            DiskPage page = CurrentDocument.Pages[onPage - 1];

            int pageDpi = (page.Page.VrsResults.ImageHDPI + page.Page.VrsResults.ImageVDPI) / 2;

            if( pageDpi >= 96 )
            {
                return true;
            }

            if( showMessage )
            {
                EclipseMessageBox.ShowMessage(Properties.Resources.Msg_CanClassificationPage);
            }

            return false;
        }

        class ImportAction : ScanAction
        {
            public ImportAction(BatchState state, List< object > items, EclipseViewerState viewerState) : base( state, new List<object>(items), viewerState)
            {
            }

            protected override string CreateDescription()
            {
                int pgNum = 0;

                int docNumber = 0;

                foreach( object o in ScannedItems )
                {
                    if( o is ScanPagesAction )
                    {
                        foreach( KeyValuePair<int, List<int>> kv in ( o as ScanPagesAction).PageNumbers)
                        {
                            pgNum += kv.Value.Count;
                        }

                        // The document number is taken from the first key of the last
                        // ScanPagesAction in the list.
                        docNumber = (o as ScanPagesAction).PageNumbers.Keys[0];
                    }
                }

                if( pgNum == 1 )
                {
                    return string.Format( Resources.UndoableAction_ImportPage, docNumber );
                }
                else
                {
                    return string.Format( Resources.UndoableAction_ImportPages, pgNum, docNumber );
                }

            }
        }

        /// <summary>
        /// Description:
        /// Base class for actions that modify a batch in response to a scan or import
        ///		Includes common code for tracking the number of pages deleted by IPDF (used on undo / redo).
        /// </summary>
        class ScanAction : UndoableBatchAction
        {
            int _vrsDeletedPageCount;

            /// <summary>
            /// gets an array of all the items created during the scan
            /// </summary>
            public List<object> ScannedItems
            {
                get
                {
                    return this.m_data[1] as List<object>;
                }
            }

            /// <summary>
            /// Gets the number of pages deleted by VRS at the time of the action
            /// </summary>
            public int VRSDeletedPageCount
            {
                get
                {
                    return this._vrsDeletedPageCount;
                }
            }

            /// <summary>
            /// Initializes a new instance of the ScanAction class
            /// </summary>
            /// <param name="state">The state associated with this action</param>
            /// <param name="items">The array of items (documents and pages) created during the scan</param>
            /// <param name="viewerState">The viewer's state at the beginning of the scan</param>
            public ScanAction(BatchState state, List<object> items, EclipseViewerState viewerState) : base( new object[] {state, new List<object>(items), viewerState})
            {
                // No op
            }

            public ScanAction(BatchState state, List<object> items, int vrsDeletedPageCount, EclipseViewerState viewerState) : base( new object[] {state, new List<object>(items), viewerState})
            {
                _vrsDeletedPageCount = vrsDeletedPageCount;
            }

            /// <summary>
            /// Initializes a new instance of the ScanAction class
            /// </summary>
            /// <param name="state">The state associated with this action</param>
            /// <param name="items">The array of items (documents and pages) created during the scan</param>
            /// <param name="vrsDeletedPageCount">The amount of pages VRS had deleted at the time of this action</param>
            /// <param name="viewerState">The viewer's state at the beginning of the scan</param>
            /// <param name="isHidden">Indicates whether the action is hidden or not</param>
            public ScanAction(BatchState state, List<object> items, int vrsDeletedPageCount, EclipseViewerState viewerState, bool isHidden) : base( new object[] {state, new List<object>(items), viewerState} )
            {
                _vrsDeletedPageCount = vrsDeletedPageCount;

                IsHidden = isHidden;
            }

            /// <summary>
            /// See IUndoableAction.Description
            /// </summary>
            protected override string CreateDescription()
            {
                int batchIndex = 0;

                int docIndex = 0;

                int pgIndex = 0;

                int rescanIndex = 0;

                int deleteIndex = 0;

                int docNum = 0;

                string batchname = string.Empty;

                string jobName = string.Empty;

                foreach( object o in this.ScannedItems)
                {
                    if( o is DiskBatch )
                    {
                        batchIndex ++;

                        batchname = (o as DiskBatch).Name;

                        jobName = (o as DiskBatch).OfJob.Name;
                    }
                    else if( o is CreateDocumentAction )
                    {
                        docIndex += (o as CreateDocumentAction).DocumentNumbers.Count;

                        docNum = (o as CreateDocumentAction).DocumentNumbers[0];
                    }
                    else if( o is ScanPagesAction )
                    {
                        foreach( KeyValuePair<int, List<int>> kv in (o as ScanPagesAction).PageNumbers)
                        {
                            pgIndex += kv.Value.Count;
                        }

                        docNum = (o as ScanPagesAction).PageNumbers.Keys[0];
                    }
                    else if( o is RescanPagesAction )
                    {
                        rescanIndex ++;

                        docNum = (o as RescanPagesAction).DiskPage.OfDocument.Number;
                    }
                    else if( o is DeletePagesAction )
                    {
                        foreach( KeyValuePair<int, List<int>> kv in (o as DeletePagesAction).PageNumbers)
                        {
                            deleteIndex += kv.Value.Count;
                        }
                    }
                }

                // Priority order: rescans, then pages only, then documents, then a new batch. A
                // multifeed rescan counts both rescanned pages and the extra scanned pages.
                if( rescanIndex > 0 )
                {
                    if( pgIndex > 0 )
                    {
                        return String.Format( Resources.UndoableAction_RescanPagesMultifeed, ( pgIndex + rescanIndex ) );
                    }
                    else
                    {
                        return string.Format( Resources.UndoableAction_RescanPages, rescanIndex );
                    }
                }
                else if( docIndex == 0 )
                {
                    if( pgIndex == 1 )
                    {
                        return string.Format( Resources.UndoableAction_ScanPage, docNum );
                    }
                    else
                    {
                        // Deleted pages during a multi-page scan show as a multifeed scan.
                        if( deleteIndex == 0 )
                        {
                            return string.Format( Resources.UndoableAction_ScanPages, pgIndex, docNum );
                        }
                        else
                        {
                            return string.Format( Resources.UndoableAction_ScanPagesMultifeed, pgIndex, docNum );
                        }
                    }
                }
                else if( batchIndex == 0 )
                {
                    if( docIndex == 1 )
                    {
                        return string.Format( Resources.UndoableAction_ScanPagesAndDoc, docNum, pgIndex );
                    }
                    else
                    {
                        return string.Format( Resources.UndoableAction_ScanPagesAndDocs, docIndex, pgIndex );
                    }
                }
                else
                {
                    return string.Format( Resources.UndoableAction_ScanPagesAndDocsAndBatch, batchname, docIndex, pgIndex, jobName );
                }
            }
        }

        /// <summary>
        /// SetIndexValueAction [Undo/Redo]
        /// 
        /// Description:
        /// Class used to encapsulate the undo information retaining to a document's index value.
        /// </summary>
        class SetIndexValueAction : UndoableBatchAction
        {
            /// <summary>
            /// Gets the old/previous value of the index field
            /// </summary>
            public string PreviousValue
            {
                get { return (string) this.m_data[1] ; }
            }

            /// <summary>
            /// Gets the new/changed value of the index field
            /// </summary>
            public string NewValue
            {
                get { return (string) this.m_data[2] ; }
            }

            /// <summary>
            /// Gets the field id of the index field
            /// </summary>
            public Guid FieldId
            {
                get { return (Guid) this.m_data[3] ; }
            }

            /// <summary>
            /// Gets the field label of the index field
            /// </summary>
            public string FieldLabel
            {
                get { return (string) this.m_data[4] ; }
            }

            /// <summary>
            /// Gets the document number that the index field is on
            /// </summary>
            public int DocumentNumber
            {
                get { return (int) this.m_data[ 5 ] ; }
            }

            /// <summary>
            /// Gets the old/previous list of index values on the document
            /// </summary>
            public SortedList<Guid, string> OldIndexValues
            {
                get { return (SortedList<Guid, string>) this.m_data[ 6 ]; }
            }

            /// <summary>
            /// Gets the new list of index values on the document
            /// </summary>
            public SortedList<Guid, string> NewIndexValues
            {
                get { return (SortedList<Guid, string>) this.m_data[ 7 ]; }
            }

            /// <summary>
            /// Initializes a new instance of the SetIndexValueAction class
            /// </summary>
            /// <param name="state">The state associated with this action</param>
            /// <param name="prevValue">The old/previous value of the index field</param>
            /// <param name="newValue">The new/changed value of the index field</param>
            /// <param name="fieldId">The field id of the index field</param>
            /// <param name="fieldLabel">The field label of the index field</param>
            /// <param name="docNumber">The document number that the index field is on</param>
            /// <param name="oldIndexValues">The old/previous list of index values on the document</param>
            /// <param name="newIndexValues">The new list of index values on the document</param>
            /// <param name="viewerState">The viewer's state at the beginning of the scan</param>
            public SetIndexValueAction(BatchState state,
                string prevValue,
                string newValue,
                Guid fieldId,
                string fieldLabel,
                int docNumber,
                SortedList<Guid, string> oldIndexValues,
                SortedList<Guid, string> newIndexValues,
                EclipseViewerState viewerState )
                : base( new object[] {state, prevValue, newValue, fieldId, fieldLabel, docNumber, oldIndexValues, newIndexValues, viewerState } )
            {
                // No op
            }

            /// <summary>
            /// See IUndoableAction.Description
            /// </summary>
            protected override string CreateDescription()
            {
                return string.Format( Resources.UndoableAction_SetIndexValue, this.NewValue, this.FieldLabel, this.DocumentNumber );
            }
        }

        /// <summary>
        /// Inherits from DeletePagesAction; used when doing a Paste Pages action.
        /// </summary>
        class PastePagesAction : DeletePagesAction
        {
            public readonly object PreviousClipboard;

            public readonly bool PreviousClipboardCopied;

            public readonly DeletePagesAction DeletePagesAction;

            public PastePagesAction(BatchState state, SortedList<int, List<DiskPage>> pages, SortedList<int, List<int>> pageNumbers, object prevClip, bool prevClipCopied, DeletePagesAction deletePagesAction, EclipseViewerState viewerState) : base( state, pages, pageNumbers, viewerState)
            {
                this.DeletePagesAction = deletePagesAction;
                
                this.PreviousClipboard = prevClip;

                this.PreviousClipboardCopied = prevClipCopied;
            }

            protected override string CreateDescription()
            {
                int count = 0;

                foreach( KeyValuePair<int, List<DiskPage>> kv in Pages)
                {
                    count += kv.Value.Count;
                }

                if(count > 1)
                {
                    // Only the first destination document number is shown, even if pages were
                    // pasted into several documents.
                    return string.Format(Resources.UndoableAction_PastePages, count, PageNumbers.Keys[0]);
                }
                else
                {
                    return string.Format(Resources.UndoableAction_PastePage, PageNumbers.Keys[0]);
                }
            }
        }

        /// <summary>
        /// Description:
        /// Base class for all batch related actions
        /// </summary>
        abstract class UndoableBatchAction : CompleteUndoableAction
        {
            protected List< object > m_data;

            /// <summary>
            /// Initializes a new instance of the UndoableBatchAction class
            /// </summary>
            /// <param name="data">An array containing state and any other info necessary to record/undo/redo this action</param>
            public UndoableBatchAction(params object[] data) : base( data[data.Length - 1] as EclipseViewerState)
            {
                m_data = new List< object >( data );
            }

            /// <summary>
            /// gets the state associated with this action
            /// </summary>
            public BatchState BatchState
            {
                get
                {
                    return this.m_data[ 0 ] as BatchState;
                }
            }
        }

        class MergeDocumentsAction : UndoableBatchAction
        {
            public List<int> SourceDocumentNumbers
            {
                get
                {
                    return this.m_data[ 1 ] as List<int>; 
                }
            }

            public int DestinationDocumentNumber
            {
                get
                {
                    return ( int ) this.m_data[ 2 ]; 
                }
            }

            public SortedList<int, int> PageMap
            {
                get
                {
                    return this.m_data[ 3 ] as SortedList<int, int>; 
                }
            }

            public SortedList<int, DiskDocument> DeletedDocuments
            {
                get
                {
                    return this.m_data[ 4 ] as SortedList<int, DiskDocument>; 
                }
            }

            /// <summary>
            /// Initializes a new instance of the MergeDocumentsAction class
            /// </summary>
            /// <param name="state">state associated with this action</param>
            /// <param name="sourceDocNumbers">numbers of the document we are merging from</param>
            /// <param name="destinationDocNumber">number of the document we are merging into</param>
            /// <param name="pageMap">mapping of starting source page numbers to the destination page number</param>
            /// <param name="deletedDocs">The list of documents that were merged and were deleted</param>
            /// <param name="viewerState">The viewer's state at the beginning of the scan</param>
            public MergeDocumentsAction(BatchState state, List<int> sourceDocNumbers, int destinationDocNumber, SortedList<int, int> pageMap, SortedList<int, DiskDocument> deletedDocs, EclipseViewerState viewerState) : base( new object[] {state, sourceDocNumbers, destinationDocNumber, pageMap, deletedDocs, viewerState } )
            {
                // No op
            }

            /// <summary>
            /// See IUndoableAction.Description
            /// </summary>
            protected override string CreateDescription()
            {
                return string.Format( Resources.UndoableAction_MergeDocuments, this.SourceDocumentNumbers.Count, this.DestinationDocumentNumber );
            }
        }

        /// <summary>
        /// Description:
        /// Action to merge several segments, all of which have been merged together by the user.
        /// </summary>
        class MergeSegmentsAction : UndoableBatchAction
        {
            /// <summary>
            /// Gets a collection of MergeDocumentsAction; one for each segment being merged.
            /// </summary>
            public ReadOnlyCollection< JobsManager.MergeDocumentsAction > Actions
            {
                get
                {
                    return ( this.m_data[ 1 ] as List< JobsManager.MergeDocumentsAction > ).AsReadOnly(); 
                }
            }

            /// <summary>
            /// Initializes a new instance of the MergeSegmentsAction class
            /// </summary>
            /// <param name="state">state associated with this action</param>
            /// <param name="actions">list of actions representing the mergings that occured</param>
            /// <param name="viewerState">The viewer's state at the beginning of the scan</param>
            public MergeSegmentsAction(BatchState state, List<JobsManager.MergeDocumentsAction> actions, EclipseViewerState viewerState) : base( new object[] {state, actions, viewerState } )
            {
                // No op
            }

            /// <summary>
            /// See IUndoableAction.Description
            /// </summary>
            protected override string CreateDescription()
            {
                int segments = this.Actions.Count;

                // With one or zero segments this uses Actions[0], so an empty list throws here.
                if( segments <= 1 )
                {
                    // Just merging two documents
                    return this.Actions[ 0 ].Description;
                }
                else
                {
                    // Merging more than two documents (segments)
                    return string.Format( Resources.UndoableAction_MergeSegments, segments, segments );
                }
            }
        }

        /// <summary>
        /// Description:
        /// Undoable action that splits one document creates two documents
        /// </summary>
        class SplitDocumentAction : UndoableBatchAction
        {
            public int DocumentNumber
            {
                get
                {
                    return ( int ) this.m_data[ 1 ]; 
                }
            }

            public int PageNumber
            {
                get
                {
                    return ( int ) this.m_data[ 2 ]; 
                }
            }

            /// <summary>
            /// Initializes a new instance of the SplitDocumentAction class
            /// </summary>
            /// <param name="state">state associated with this action</param>
            /// <param name="docNumber">document number that was split</param>
            /// <param name="pageNumber">page on which document was split</param>
            /// <param name="viewerState">The viewer's state at the beginning of the scan</param>
            public SplitDocumentAction(BatchState state, int docNumber, int pageNumber, EclipseViewerState viewerState) : base( new object[] {state, docNumber, pageNumber, viewerState } )
            {
                // No op
            }

            /// <summary>
            /// See IUndoableAction.Description
            /// </summary>
            protected override string CreateDescription()
            {
                return string.Format( Resources.UndoableAction_SplitDocument, this.DocumentNumber, this.PageNumber );
            }
        }

        /// <summary>
        /// Description:
        /// Undoable action that splits several documents creates two documents
        /// Used in split by segments inteligent splitter tool
        /// </summary>
        partial class SplitDocumentsAction : UndoableBatchAction
        {
            /// <summary>
            /// Gets the collection of SplitDocumentAction actions
            /// </summary>
            public ReadOnlyCollection<JobsManager.SplitDocumentAction> Actions
            {
                get
                {
                    return ( this.m_data[ 1 ] as List<JobsManager.SplitDocumentAction> ).AsReadOnly(); 
                }
            }

            public SplitDocumentsAction(BatchState state, List<JobsManager.SplitDocumentAction> actions, EclipseViewerState viewerState ) : base( new object[] {state, actions, viewerState } )
            {
                // No op
            }
        }
    }
}
