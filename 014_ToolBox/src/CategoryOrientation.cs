/*
 * Category placement values: None (zero, the default), Top or Bottom.
 */
namespace ToolBox
{
    public enum CategoryOrientation
    {
        None = 0,
        Top,
        Bottom
    }
}
