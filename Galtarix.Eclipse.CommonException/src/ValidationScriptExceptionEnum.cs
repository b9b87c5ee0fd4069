/*
 * Numbers the validation script errors from 592 to 599 in declaration order, then gives
 * DevelopmentToolNotFound the value 600. The second block gives each of the codes 592 to 599 one
 * or two more names, and no alias names 600.
 */
namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 592 to 599 are reserved for Document Validation Script module
    /// </summary>
    public enum ValidationScriptExceptionEnum : int
    {
        DocumentValidationScriptNotFoundException = 592,
        ValidationScriptDevelopmentToolRequiredException,
        CannotCreateValidationScriptException,
        CannotEditValidationScriptException,
        CannotDeleteValidationScriptException,
        CompileValidationScriptRequiredException,
        CannotSaveValidationScriptException,
        /// <summary>
        /// This is 599, the last code inside the reserved range. Inserting a name above it pushes
        /// it and DevelopmentToolNotFound up by one.
        /// </summary>
        CannotUpdateValidationScriptException,
        /// <summary>
        /// 600, outside the full range above.
        /// </summary>
        DevelopmentToolNotFound,

        // Names the map and the callers use for the errors above.
        NoScriptFound = DocumentValidationScriptNotFoundException,
        DevelopmentToolRequired = ValidationScriptDevelopmentToolRequiredException,
        CanNotCreate = CannotCreateValidationScriptException,
        ApplicationNewValidationScriptError = CannotCreateValidationScriptException,
        CanNotOpenForEdit = CannotEditValidationScriptException,
        ApplicationEditValidationScriptError = CannotEditValidationScriptException,
        CanNotDelete = CannotDeleteValidationScriptException,
        ApplicationDelValidationScriptError = CannotDeleteValidationScriptException,
        CanNotCompile = CompileValidationScriptRequiredException,
        DocumentScriptNotCompiledError = CompileValidationScriptRequiredException,
        CanNotSave = CannotSaveValidationScriptException,
        VALIDATION_SCRIPT_FILE_SAVE_ERROR = CannotSaveValidationScriptException,
        CanNotUpdate = CannotUpdateValidationScriptException,
        /// <summary>
        /// Validation_Extraction is 599, the update failure code.
        /// </summary>
        Validation_Extraction = CannotUpdateValidationScriptException,
    }
}
