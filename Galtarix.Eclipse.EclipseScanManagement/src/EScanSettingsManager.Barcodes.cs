/*
 * Looks up and publishes scan profiles for the current scanner, and works out the barcode, patch
 * code and blank page engine settings from the document separation and indexing options. It also
 * records and replays undo and redo of scan settings. Each undo entry holds two full snapshots of
 * the ScanSettings category. LoadOriginalScanSettings and AddToUndoList push an entry, StartUndo
 * loads its "before" snapshot and EndRedo loads its "after" snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement.Properties;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.EclipseScanManagement {

  public partial class EScanSettingsManager : ControllerGroupManager, IUndoableManager {
    #region Public methods

    /// <summary>
    /// Retrieve the current scan profile information
    /// </summary>
    public ProfileInfo GetCurrentProfileInfo() {
      // With no current profile the result is an empty, non-shared ProfileInfo rather than null. A
      // null result instead means the scanner name is empty, or no profile list or profile
      // matches.
      if (string.IsNullOrEmpty(CurrentScanProfileName)) {
        return new ProfileInfo {IsSharedProfile = false, ProfileName = string.Empty};
      }
      if (!string.IsNullOrEmpty(CurrentScannerName)) {
        // Scanner names are matched ignoring case, and the first matching entry's profile list is
        // used.
        var profileList = ScanProfileNameList.Where(r => r.Key.Equals(CurrentScannerName, StringComparison.OrdinalIgnoreCase)).Select(r => r.Value).FirstOrDefault();
        if (profileList == null)
          return null;

        // Profile names are compared with ordinal, case-sensitive ==. SingleOrDefault gives null
        // when nothing matches and throws if two profiles share the name.
        var profileInfo = profileList.SingleOrDefault(profile => profile.ProfileName == CurrentScanProfileName);
        return profileInfo;
      }

      return null;
    }

    /// <summary>
    /// Publish the current scan profile to configuration
    /// </summary>
    public void PublishCurrentScanProfile() {
      if (string.IsNullOrEmpty(CurrentScannerName)) {
        return;
      }
      if (string.IsNullOrEmpty(CurrentScanProfileName)) {
        return;
      }

      // Saving before publishing makes the published profile include the settings currently in
      // effect, not just the last stored copy.
      SaveCurrentScanSettingsToScanProfile(CurrentScanProfileName, SaveMode.SaveExisting, true);

      Storage.GetProfile().PublishScanProfile(CurrentScannerName, CurrentScanProfileName);

      // The list is refreshed before the event is raised, so handlers see the newly published
      // state.
      RefreshScanProfilesList();

      if (CurrentScanProfileChanged != null) {
        CurrentScanProfileChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Publish the given scan profiles to configuration
    /// </summary>
    /// <param name="scanProfiles">scan profiles</param>
    public void PublishScanProfiles(IEnumerable<string> scanProfiles) {
      {
        // Without a current profile nothing is published, even if the given list is non-empty.
        if (string.IsNullOrEmpty(CurrentScanProfileName)) {
          return;
        }

        foreach (string s in scanProfiles) {
          // Only the current profile, matched case-sensitively, is saved from the live settings
          // first. The others are published as stored.
          if (s.Equals(CurrentScanProfileName))
          {
            SaveCurrentScanSettingsToScanProfile(CurrentScanProfileName, SaveMode.SaveExisting, true);
          }

          Storage.GetProfile().PublishScanProfile(CurrentScannerName, s);
        }

        RefreshScanProfilesList();

        if (CurrentScanProfileChanged != null) {
          CurrentScanProfileChanged(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Check to see if the barcode reading is necessary
    /// </summary>
    public void CheckToSettingsBarcodes() {
      // && binds tighter than ||, so the engine is needed when separation runs in barcode mode, or
      // whenever index field barcodes are enabled. Example: separation on in Blank mode with index
      // barcodes off gives false.
      bool bNeedBarcodeParseEngine = (DocumentSeparationEnable.Value && DocumentSeparationMode.Value == EclipseScanManagement.DocumentSeparationMode.BarCode
                                      || IndexFieldsBarcodeEnable.Value);

      SetValue(ScanSettingsID.BarcodeReading, bNeedBarcodeParseEngine);

      if (DocumentSeparationEnable.Value && DocumentSeparationMode.Value == EclipseScanManagement.DocumentSeparationMode.BarCode) {
        // A conflict means some separation barcode type is not allowed alongside the index field
        // types (see IsBarcodeConflict).
        if (IsDSBarcodeConflictWithIndexFieldsBarcode(DocumentSeparationEnable.Value, DocumentSeparationMode.Value)) {
          CheckNotInAction();
          // BarcodeTypes is reduced to the index field types before throwing. The settings are
          // therefore left in the index-only state when the exception propagates.
          SetValue(ScanSettingsID.BarcodeTypes, IndexFieldsBarcodeTypeFlags.Value);
          throw CommonException.ExceptionFactory.CreateException(IndexingExceptionEnum.EcIndxNoProvider);
        }

        //in document separation mode, we read both barcodes.
        SetValue(ScanSettingsID.BarcodeTypes, DocumentSeparationBarcodeTypeFlags.Value | IndexFieldsBarcodeTypeFlags.Value);
      }
      else //not in document separation mode
      {
        //barcode reader should only be set to read index barcode if not in document separation mode because DS barcode reader will trigger and we only support one at a time
        SetValue(ScanSettingsID.BarcodeTypes, IndexFieldsBarcodeTypeFlags.Value);
      }
    }

    /// <summary>
    /// Check to see if the patch code reading is necessary
    /// </summary>
    public void CheckToSetPatchcodeEngine() {
      bool bNeedPatchCodeParseEngine = false;
      // Patch code reading is switched on only for separation in PatchCode mode, and off in every
      // other case.
      if (DocumentSeparationEnable.Value && DocumentSeparationMode.Value == EclipseScanManagement.DocumentSeparationMode.PatchCode) {
        bNeedPatchCodeParseEngine = true;
      }

      SetValue(ScanSettingsID.PatchCodeReading, bNeedPatchCodeParseEngine);
    }


    /// <summary>
    /// Returns true as soon as any flag set in barcodeTypeFlags1 is missing from the list allowed
    /// for barcodeTypeFlags2. Example: flags1 = A|B and an allowed list of [A, C] gives true
    /// because of B. Values whose AND with flags1 is zero are skipped.
    /// </summary>
    public bool IsBarcodeConflict(BarcodeTypeFlags barcodeTypeFlags1, BarcodeTypeFlags barcodeTypeFlags2) {
      bool bBarcodeConflict = false;
      List<BarcodeTypeFlags> barcodeTypeFlagsList = VrsImageManager.GetAllowedBarCodeTypes(barcodeTypeFlags2);
      foreach (BarcodeTypeFlags enumValue in Enum.GetValues(typeof (BarcodeTypeFlags))) {
        if ((enumValue & barcodeTypeFlags1) != default(BarcodeTypeFlags)) {
          if (barcodeTypeFlagsList.Contains(enumValue) == false) {
            bBarcodeConflict = true;
            break;
          }
        }
      }
      return bBarcodeConflict;
    }

    /// <summary>
    /// Only barcode-mode separation can conflict. Any other mode, or disabled separation, returns
    /// false without comparing flags.
    /// </summary>
    public bool IsDSBarcodeConflictWithIndexFieldsBarcode(bool bDocumentSeparationEnable, DocumentSeparationMode documentSeparationMode) {
      return (bDocumentSeparationEnable && documentSeparationMode == EclipseScanManagement.DocumentSeparationMode.BarCode
              && IsBarcodeConflict(DocumentSeparationBarcodeTypeFlags.Value, IndexFieldsBarcodeTypeFlags.Value));
    }

    public void HandleDSBarcodeConflictWithIndexFieldsBarcode() {
      // The conflict is resolved by turning document separation off, which leaves the index field
      // barcodes in charge.
      SetValue(ScanSettingsID.DocumentSeparationEnable, false);
    }

    /// <summary>
    /// Check to see if the blank page will be detected
    /// </summary>
    public void CheckToSetBlankPageDetection() {
      // Detection is needed either to delete blank pages or to split documents on blank pages.
      bool bNeedBlankPageDetection = DeleteBlankPage.Value
                                     || (DocumentSeparationEnable.Value && DocumentSeparationMode.Value == EclipseScanManagement.DocumentSeparationMode.Blank);

      SetValue(ScanSettingsID.BlankPageDetection, bNeedBlankPageDetection);

      // Should we ignore punched holes when detecting blank page?
      CheckToSetBlankPageIgnoreHoles();
    }


    void CheckToSetBlankPageIgnoreHoles() {
    }

    /// <summary>
    /// Load the original scan settings
    /// </summary>
    /// <param name="bUndoable">undoable flag</param>
    public void LoadOriginalScanSettings(bool bUndoable) {
      ControllerStates<ScanSettingsID> undoScanSettingsControllerStates = null;
      if (bUndoable) {
        // The pre-load snapshot is taken only when undo is wanted; otherwise it stays null and no
        // undo entry is added.
        undoScanSettingsControllerStates = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
      }

      // OriginalControllerStates replaces the current settings. The snapshot after this becomes
      // the redo state.
      Load_Settings(OriginalControllerStates);

      if (bUndoable) {
        ControllerStates<ScanSettingsID> redoScanSettingsControllerStates = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
        // The undo description is built from the OriginalSettings button id. Since that is a
        // button controller, the empty value text is not used.
        EclipseScanManager.Instance.UndoRedoManager.Add(this, new EScanSettingsUndoData(undoScanSettingsControllerStates, redoScanSettingsControllerStates, CreateUndoDescription(ScanSettingsID.OriginalSettings, string.Empty)));
      }
    }

    public void Test() {
      ColorMode oRawImageColorMode = ERawImageColorMode.Value;
      ColorMode oRespectiveRawImageColorMode = EffectiveRawImageColorMode;
      ColorMode oFinalImageColorMode = OutputColorMode.Value;
      bool bDetectBlankSheet = ColorDetect.Value;
    }

    #endregion

    #region IUndoableManager Interface Methods

    public void StartUndo(CompleteUndoableAction action) {
      // Only EScanSettingsUndoData entries are handled; any other action type raises
      // ArgumentException. The settings go back to the snapshot taken before the change.
      if (action is EScanSettingsUndoData) {
        EScanSettingsUndoData data = action as EScanSettingsUndoData;

        Load_Settings(data.UndoScanSettingsControllerStates);
      } else {
        throw new ArgumentException();
      }
    }

    public void EndUndo(UndoableAction action) {
    }

    public void StartRedo(UndoableAction action) {
    }

    public void EndRedo(CompleteUndoableAction action) {
      // Redo reapplies the snapshot taken after the change. It is done here at the end of the
      // redo, since StartRedo does nothing.
      if (action is EScanSettingsUndoData) {
        EScanSettingsUndoData data = action as EScanSettingsUndoData;

        Load_Settings(data.RedoScanSettingsControllerStates);
      } else {
        throw new ArgumentException();
      }
    }

    public void StartCleanup(CompleteUndoableAction action, bool done) {
    }

    public void EndCleanup(UndoableAction action, bool done) {
    }

    #endregion

    #region Public methods

    public string CreateUndoDescription(ScanSettingsID scanSettingsID, object oValue) {
      string strUndoDescription;

      string strEclipseScanSettingsName = GetSettingsName(scanSettingsID);
      // Button controllers have no value to show, so their description uses the settings name
      // alone. Every other controller uses both its name and the text of oValue.
      if (GetControllerType(scanSettingsID) == ToolkitControllerType.ButtonController) {
        //special case for VRS buttons, e.g. Original Settings button

        string strFormat = Resources.EclipseScanManager_UndoVrsScanSettingsPushButtonDescriptionFormat;
        strUndoDescription = string.Format(strFormat, strEclipseScanSettingsName);
      } else {
        string strFormat = Resources.EclipseScanManager_UndoEclipseScanSettingsDescriptionFormat;

        string strEclipseScanSettingsValue = GetValueText(scanSettingsID, oValue);

        strUndoDescription = string.Format(strFormat, strEclipseScanSettingsName, strEclipseScanSettingsValue);
      }

      return (strUndoDescription);
    }

    #endregion

    #region Other Methods

    /// <summary>
    /// Lets callers record a change whose before and after snapshots they captured themselves,
    /// using the same undo entry type that StartUndo and EndRedo expect.
    /// </summary>
    public void AddToUndoList(ControllerStates<ScanSettingsID> undoScanSettingsControllerStates, ControllerStates<ScanSettingsID> redoScanSettingsControllerStates, string strUndoDescription) {
      EclipseScanManager.Instance.UndoRedoManager.Add(this, new EScanSettingsUndoData(undoScanSettingsControllerStates, redoScanSettingsControllerStates, strUndoDescription));
    }
    #endregion
  }
}
