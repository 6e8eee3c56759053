namespace ToolBox
{
    using System;

    /// <summary>
    /// The favorites of the toolbox as kept in the favorites file (XML-serialized).
    /// </summary>
    [Serializable]
    public class FavoritesConfiguration
    {
        public FavoritesItemConfiguration[] Items { get; set; }
    }

    /// <summary>
    /// One favorite: the entry and category it stands for.
    /// </summary>
    [Serializable]
    public class FavoritesItemConfiguration
    {
        public string ItemSystemName { get; set; }

        public string CategorieSystemName { get; set; }

        public bool IsSafeItem { get; set; }
    }
}
