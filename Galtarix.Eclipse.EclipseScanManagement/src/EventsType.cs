using System;
using System.Collections.Generic;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Analysis;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    #region EventArguments
    /// <summary>
    /// Carries one performance snapshot to the handlers.
    /// </summary>
    public class PerformanceUpdatedEventArgs : EventArgs
    {
        public readonly ScanPerformance ScanPerformance;
        public PerformanceUpdatedEventArgs(ScanPerformance scanPerformance)
        {
            ScanPerformance = scanPerformance;
        }
    }

    public class ScanStatusChangedEventArgs : EventArgs
    {
        public readonly EclipseScanStatus Mode;
        public readonly String Message;

        public readonly String ScannerName;

        /// <summary>
        /// Message and ScannerName stay null unless passed to a longer constructor.
        /// </summary>
        public ScanStatusChangedEventArgs(EclipseScanStatus mode)
        {
            Mode = mode;
        }
        public ScanStatusChangedEventArgs(EclipseScanStatus mode,String strScannerName)
        {
            Mode = mode;
            ScannerName = strScannerName;
        }
        public ScanStatusChangedEventArgs(EclipseScanStatus mode, String scannerName, String message)
        {
            Mode = mode;
            ScannerName = scannerName;
            Message = message;
        }

    }
    
	/// <summary>
	/// Defines new sheet detevted  event argument.
	/// </summary>
    public class NewSheetDetectedEventArgs : EventArgs
    {
        public readonly Sheet Sheet;
        /// <summary>
        /// Barcodes found on the sheet, grouped by page type; the list is passed on as given,
        /// without a copy.
        /// </summary>
        public readonly SortedList<Page.Type, System.Collections.Generic.List<BarcodeDetected>> BarcodesForIndexing;
        /// <summary>
        /// Set when a separator barcode was found on this sheet.
        /// </summary>
        public readonly bool BarcodeSeparatorFound;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="sheet"> Sheet object </param>
        /// <param name="barcodesForIndexing"> barcodesForIndexing collection </param>
        public NewSheetDetectedEventArgs(Sheet sheet, SortedList<Page.Type, System.Collections.Generic.List<BarcodeDetected>> barcodesForIndexing, bool barcodeSeparatorFound)
        {
            this.Sheet = sheet;
            this.BarcodesForIndexing = barcodesForIndexing;
            this.BarcodeSeparatorFound = barcodeSeparatorFound;
        }
    }

    /// <summary>
    /// Defines new sheet detevted  event argument.
    /// </summary>
    public class NewSheetAvailableEventArgs : NewSheetDetectedEventArgs
    {
        /// <summary>
        /// Adds the save-master-image option in force when the sheet was taken.
        /// </summary>
        public readonly global::Galtarix.Eclipse.Toolkit.ScannerSetting.SaveMasterImage SaveMasterImage;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="sheet"> Sheet object </param>
        /// <param name="barcodesForIndexing"> barcodesForIndexing collection </param>
        /// <param name="saveMasterImage">scanner settings -> save master image option</param>
        public NewSheetAvailableEventArgs(Sheet sheet, SortedList<Page.Type, System.Collections.Generic.List<BarcodeDetected>> barcodesForIndexing, bool barcodeSeparatorFound, global::Galtarix.Eclipse.Toolkit.ScannerSetting.SaveMasterImage saveMasterImage)
          : base(sheet, barcodesForIndexing, barcodeSeparatorFound)
        {
            this.SaveMasterImage = saveMasterImage;
        }
    }

    /// <summary>
    /// Defines new sheet detevted  event argument.
    /// </summary>
    public class NewRescannedSheetAvailableEventArgs : NewSheetAvailableEventArgs
    {
        /// <summary>
        /// Records the feeder and sides a rescanned sheet came from.
        /// </summary>
        public readonly Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder RescanFeeder;
        public readonly Galtarix.Eclipse.Toolkit.ScannerSetting.Sides Sides;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="sheet"> Sheet object </param>
        /// <param name="barcodesForIndexing"> barcodesForIndexing collection </param>
        /// <param name="saveMasterImage">scanner settings -> save master image option</param>
        public NewRescannedSheetAvailableEventArgs(Sheet sheet, SortedList<Page.Type, System.Collections.Generic.List<BarcodeDetected>> barcodesForIndexing, bool barcodeSeparatorFound, global::Galtarix.Eclipse.Toolkit.ScannerSetting.SaveMasterImage saveMasterImage, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder rescanFeeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides sides)
          : base(sheet, barcodesForIndexing, barcodeSeparatorFound, saveMasterImage)
        {
            this.RescanFeeder = rescanFeeder;
            this.Sides = sides;
        }
    }

    /// <summary>
    /// Carries no data; only the fact that the event was raised matters.
    /// </summary>
    public class NextRescanEventArgs : EventArgs
    {
        public NextRescanEventArgs()
        {

        }

    }

   public class ImageUpdatedEventArgs : EventArgs
    {
        public readonly Page Page;
        public readonly ImageStatus ImageStatus;
        public readonly ECGMIDs ECGMID;

        /// <summary>
        /// Links the updated page with its new status and an ECGMIDs value.
        /// </summary>
        public ImageUpdatedEventArgs(Page page, ImageStatus imageStatus, ECGMIDs ecgmid)
        {
            Page = page;
            ImageStatus = imageStatus;
            ECGMID = ecgmid;
        }
    }

    /// <summary>
    /// Define undoing's event argument.
    /// </summary>
    public class UndoingEventArgs : EventArgs
    {
        public readonly UndoableAction UndoableAction;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="undoableAction">undoableAction object</param>
        public UndoingEventArgs(UndoableAction undoableAction)
        {
            this.UndoableAction = undoableAction;
        }
    }

    /// <summary>
    /// Define redoing's event argument.
    /// </summary>
    public class RedoingEventArgs : EventArgs
    {
        public readonly UndoableAction UndoableAction;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="undoableAction">undoableAction object</param>
        public RedoingEventArgs(UndoableAction undoableAction)
        {
            this.UndoableAction = undoableAction;
        }
    }

    /// <summary>
    /// Defines the value changed event argument
    /// </summary>
    public class ValueChangedArgs : EventArgs
    {
        /// <summary>
        /// Null unless the change comes from an undoable operation; it is left writable for
        /// handlers.
        /// </summary>
        public object OldValue;
        public readonly Page Page;
        public CorrectionsSettingsID CorrectionsSettingsID;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="correctionsSettingsID">the correction settings id which changed</param>
        /// <param name="page">Page object</param>
        /// <param name="oldValue">old value if comes from undoable operation, otherwise null</param>
        public ValueChangedArgs(CorrectionsSettingsID correctionsSettingsID, Page page, object oldValue)
        {
            this.CorrectionsSettingsID = correctionsSettingsID;
            OldValue = oldValue;
            this.Page = page;
        }
    }

    /// <summary>
    /// used to handle settings changed undo, similar as VrsUndoData class
    /// </summary>
    public class EScanSettingsUndoData : CompleteUndoableAction
    {
        #region Private Methods

        private readonly Toolkit.Controllers.ControllerStates<ScanSettingsID> m_undoScanSettingsControllerStates;
        private readonly Toolkit.Controllers.ControllerStates<ScanSettingsID> m_redoScanSettingsControllerStates;
        private readonly string m_strUndoDescription;
        #endregion

        #region Internal Methods

        /// <summary>
        /// Internal, so only this assembly can read the state that undo restores.
        /// </summary>
        internal Toolkit.Controllers.ControllerStates<ScanSettingsID> UndoScanSettingsControllerStates
        {
            get { return m_undoScanSettingsControllerStates; }
        }
        #endregion

        #region public propery
        public Toolkit.Controllers.ControllerStates<ScanSettingsID> RedoScanSettingsControllerStates
        {
            get { return m_redoScanSettingsControllerStates; }
        }


        /// <summary>
        /// Returns the undo description of this undoable action.
        /// </summary>
        public string UndoDescription
        {
            get { return m_strUndoDescription; }
        }
        #endregion
        #region Overrides

        /// <summary>
        /// The undo manager shows the description fixed at construction, not one built later.
        /// </summary>
        protected override string CreateDescription()
        {
            return UndoDescription;
        }

        #endregion

        #region Construction

        public EScanSettingsUndoData(Toolkit.Controllers.ControllerStates<ScanSettingsID> undoScanSettingsControllerStates, Toolkit.Controllers.ControllerStates<ScanSettingsID> redoScanSettingsControllerStates, string strUndoDescription)
        {
            m_undoScanSettingsControllerStates = undoScanSettingsControllerStates;
            m_redoScanSettingsControllerStates = redoScanSettingsControllerStates;
            m_strUndoDescription = strUndoDescription;
        }

        #endregion
    }

    /// <summary>
    /// Defines the CorrectionsSettingsUndoData class
    /// </summary>
    public class ECorrectionsSettingsUndoData : ESettingsUndoData
    {
        #region Public Properties

        /// <summary>
        /// Page
        /// </summary>
        public readonly Page Page;
        #endregion

        #region Construction
 
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="page">Page object</param>
        /// <param name="viewerState">EClipse viewer state</param>
        /// <param name="undoState">undo control state</param>
        /// <param name="redoState">redo control state</param>
        /// <param name="strUndoDescription">description of the undo action</param>
        public ECorrectionsSettingsUndoData(Page page, EclipseViewerState viewerState, Toolkit.Controllers.ControllerState undoState, Toolkit.Controllers.ControllerState redoState, string strUndoDescription) : base(viewerState, undoState, redoState, strUndoDescription)
        {
            Page = page;
        }
        #endregion
    }

    /// <summary>
    /// Defines the SettingsUndoData class
    /// </summary>
    public class ESettingsUndoData : CompleteUndoableAction
    {
        #region Private Methods

        private readonly Toolkit.Controllers.ControllerState m_undoState;
        private readonly Toolkit.Controllers.ControllerState m_redoState;
        private readonly string m_strUndoDescription;
        #endregion

        #region Internal Methods
        /// <summary>
        /// return undo state
        /// </summary>
        public Toolkit.Controllers.ControllerState UndoState
        {
            get { return m_undoState; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// return redo state
        /// </summary>
        public Toolkit.Controllers.ControllerState RedoState
        {
            get { return m_redoState; }
        }

        /// <summary>
        /// Returns the undo description for this undoable action.
        /// </summary>
        public string UndoDescription
        {
            get { return m_strUndoDescription; }
        }

        #endregion
        #region Overrides

        /// <summary>
        /// Create the description text for this undoable action.
        /// </summary>
        /// <returns>description text</returns>
        protected override string CreateDescription()
        {
            return UndoDescription;
        }

        #endregion

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="viewerState">Eclipse viewer state</param>
        /// <param name="undoState">undo control state</param>
        /// <param name="redoState">redo control state</param>
        /// <param name="strUndoDescription">description of the undo action</param>
        public ESettingsUndoData(EclipseViewerState viewerState, Toolkit.Controllers.ControllerState undoState, Toolkit.Controllers.ControllerState redoState, string strUndoDescription) : base(viewerState)
        {
             m_undoState = undoState;
            m_redoState = redoState;
            m_strUndoDescription = strUndoDescription;
        }
        #endregion
    }
    #endregion
}
