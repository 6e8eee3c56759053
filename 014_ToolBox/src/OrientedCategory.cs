/*
 * Immutable value that pairs a category string with its orientation; the constructor sets both,
 * and the properties only read them.
 */
namespace ToolBox
{
    /// <summary>
    /// A default instance has a null Category and Orientation None, since None is zero.
    /// </summary>
    internal struct OrientedCategory
    {
        private readonly string category;
        private readonly CategoryOrientation catOrientation;

        public OrientedCategory(string category, CategoryOrientation catOrientation)
        {
            this.category = category;
            this.catOrientation = catOrientation;
        }

        public string Category
        {
            get { return category; }
        }

        public CategoryOrientation Orientation
        {
            get { return catOrientation; }
        }
    }
}
