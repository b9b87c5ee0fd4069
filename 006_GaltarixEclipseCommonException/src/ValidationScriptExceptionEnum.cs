namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 592 to 599 are reserved for Document Validation Script module
    /// </summary>
    public enum ValidationScriptExceptionEnum : int
    {
        /// <summary>
        /// Eight codes, 592 through 599, exactly fill the reserved range, so none can be added
        /// without widening it.
        /// </summary>
        DocumentValidationScriptNotFoundException = 592,
        ValidationScriptDevelopmentToolRequiredException,
        CannotCreateValidationScriptException,
        CannotEditValidationScriptException,
        CannotDeleteValidationScriptException,
        CompileValidationScriptRequiredException,
        CannotSaveValidationScriptException,
        CannotUpdateValidationScriptException,
    }
}
