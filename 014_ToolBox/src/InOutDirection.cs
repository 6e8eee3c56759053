/*
 * Direction values for variable entries; None is zero and the default.
 */
namespace ToolBox
{
    public enum InOutDirection
    {
        None = 0,
        Input,
        Output,
        InOut
    }
}
