using System.Drawing;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
  /// <summary>
  /// The class <c>PictureManager</c> handles all kind of picture data used by the safe editor.
  /// </summary>
  internal class PictureManager
  {
    /// <summary>
    /// Reference to the SafeController object.
    /// </summary>
    private SafeEditorController controller;
    /// <summary>
    /// Reference to the resource manager handling access to the resource data.
    /// </summary>
    [NonSerialized]
    System.Resources.ResourceManager imageManager;

    /// <summary>
    /// Initializes the pictures manager object.
    /// </summary>
    /// <param name="controller">Reference to the SafeController object</param>
    internal PictureManager(SafeEditorController controller)
    {
      this.controller = controller;
      System.Reflection.Assembly assembly = System.Reflection.Assembly.Load("GraphicResources");
      if (assembly != null)
      {
        // The resource manager is only created when an assembly was obtained. Otherwise
        // ImagesResources returns null.
        imageManager = new System.Resources.ResourceManager("GraphicResources.ImagesAndIcons", assembly);
      }
    }

    internal System.Resources.ResourceManager ImagesResources
    {
      get { return (this.imageManager); }
    }

    /// <summary>
    /// <c>GetImage()</c> tries to load the PNG image of the given function block
    /// from its library path.
    /// </summary>
    /// <returns>Image or null.</returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    internal Image GetImage(string fbName)
    {
      // Any failure, whether resolving the library path or reading the file, yields null instead
      // of an exception. Callers must handle a missing image.
      try
      {
        string path = controller.PouInfoPurchaser.GetAbsolutLibraryPath(fbName);
        // The library path is concatenated directly, so it must already end with a separator.
        // Example: path lib\ and name AND give lib\AND.png.
        string fileName = path + fbName + ".png";
        // Image.FromFile keeps the file open until the returned image is disposed, so the caller
        // owns the image and should dispose it.
        Image img = Image.FromFile(fileName);
        return (img);
      }
      catch (Exception)
      {
        return (null);
      }
    } // GetImage()
  } // PictureManager
} // Syritia.ST.Graphic.GraphicSafeEditor
