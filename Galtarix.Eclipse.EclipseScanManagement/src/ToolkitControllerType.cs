/*
 * Five controller kinds, numbered implicitly from ToggleSetting as 0 to Other as 4.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    public enum ToolkitControllerType
    {
        ToggleSetting,
        DiscreteSetting,
        RangeSetting,
        ButtonController,
        Other
    }
}
