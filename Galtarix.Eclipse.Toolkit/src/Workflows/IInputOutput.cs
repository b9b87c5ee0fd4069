/*
 * Joins IInput and IOutput into one interface that adds no members of its own.
 */
namespace Galtarix.Eclipse.Toolkit.Workflows
{
public interface IInputOutput: IInput, IOutput
{
}
}
