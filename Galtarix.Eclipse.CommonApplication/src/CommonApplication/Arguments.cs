/*
 * Parses the command-line arguments once, at construction, into a role and an export-confirmation
 * setting that stay read-only afterwards.
 */
namespace Galtarix.Eclipse.CommonApplication
{
    public class Arguments
    {
        private Galtarix.Eclipse.EclipseTools.RoleType _roleType;
        private Galtarix.Eclipse.EclipseTools.EnumDisableExportConfirmation m_enumDisableExportConfirmation;

        public Galtarix.Eclipse.EclipseTools.RoleType Role
        {
            get
            {
                return _roleType;
            }
        }

        public Galtarix.Eclipse.EclipseTools.EnumDisableExportConfirmation Enum_DisableExportConfirmation
        {
            get
            {
                return m_enumDisableExportConfirmation;
            }
        }

        /// <summary>
        /// Program builds this only when at least one argument is given, so code reading these
        /// properties first checks the Arguments object for null.
        /// </summary>
        public Arguments(string[] Args)
        {
            _roleType = EclipseTools.AppRole.GetRoleTypeByArgument(Args);
            m_enumDisableExportConfirmation = EclipseTools.CommandLineArgs.GetDisableExportConfirmationByArgument(Args);
        }
    }
}
