// Stand-in for 026's native half in the ToolBox (014): it fills the ToolBox with the function
// blocks that the host knows, the IEC standard blocks shipped in plc/ beside the start and the
// blocks of the project's libraries (020's library manager; plc/FW_LIB/<library>/), each with its
// name, display name and help id from the library's resource DLL (IECResources.dll, 007;
// <library>Resources.dll, 004) and the .png icon beside it, then the constants and variable
// prototypes. When the project's libraries change (026's OnLibrarySelectionChanged) it clears the
// ToolBox as 026's ClearToolBoxCategories does, builds the saved favourites again as at the start
// (014's Initialize) and fills it again.
namespace Host
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using Syritia.ST.CommonServices.LibraryManager;
    using ToolBox;

    public static class ToolBoxHost
    {
        private static readonly string PlcPath = Path.Combine(Path.GetDirectoryName(typeof(ToolBoxHost).Assembly.Location), "plc");

        /// <summary>Fills the ToolBox and fills it again whenever the project's libraries were changed.</summary>
        public static void Follow(IToolBox box, ILibraryManager libraries)
        {
            Fill(box, libraries);
            libraries.ChangesApplied += (sender, e) =>
            {
                foreach (string category in new List<string>(box.LockedCategories))
                {
                    box.UnlockCategory(category);
                }

                box.ClearAll();
                box.Initialize();
                Fill(box, libraries);
            };
        }

        private static void Fill(IToolBox box, ILibraryManager libraries)
        {
            box.BeginChangeEntries();
            AddBlocks(box, "IEC", "IEC", PlcPath, "IECResources.dll", Directory.GetFiles(PlcPath, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(name => name));
            foreach (string name in libraries.SelectedLibraries)
            {
                ILibraryData library = libraries.AvailableLibraries[name];
                AddBlocks(box, library.Title, library.UserFriendlyName, Path.Combine(PlcPath, "FW_LIB", name), name + "Resources.dll", library.FunctionBlocks.Select(block => block.Title));
            }

            // Constants drag as "TRUE\nSAFE"; variable prototypes as the editor's variable form.
            foreach (string constant in new[] { "TRUE", "FALSE" })
            {
                box.AddDynamicEntry("Constants", "Constants", constant, constant, string.Empty, constant, true, true, false, InOutDirection.None, true, 0, false);
                box.AddDynamicEntry("Constants", "Constants", constant, constant, string.Empty, constant, false, true, false, InOutDirection.None, true, 0, false);
            }

            box.AddDynamicEntry("Variables", "Variables", "SafeVariable", "Safe variable", box.PrototypePrefixForDynamics + "SafeVar", "New safe variable", true, false, true, InOutDirection.InOut, true, 0, false);
            box.AddDynamicEntry("Variables", "Variables", "Variable", "Variable", box.PrototypePrefixForDynamics + "Var", "New variable", false, false, true, InOutDirection.InOut, true, 0, false);
            box.EndChangeEntries();
            box.FillToolBoxFinished();
        }

        /// <summary>The blocks of one library: texts from its resource DLL ("Resources.Strings"), icons beside it.</summary>
        private static void AddBlocks(IToolBox box, string category, string categoryDisplayName, string folder, string resourceDll, IEnumerable<string> names)
        {
            ResourceManager texts = new ResourceManager("Resources.Strings", Assembly.LoadFrom(Path.Combine(folder, resourceDll)));
            foreach (string name in names)
            {
                uint helpId;
                uint.TryParse(texts.GetString(name + "_HELPID"), out helpId);
                box.AddEntry(new ToolBoxEntry
                {
                    Category = category, CategoryDisplayName = categoryDisplayName, Name = name, DisplayName = texts.GetString(name + "_DISPLAYNAME") ?? name, Data = name,
                    ToolTipText = name, IconFileName = Path.Combine(folder, name + ".png"), UseItemBackgroundImage = true, ItemIsShadowed = true, HelpId = helpId,
                });
            }
        }
    }
}
