/*
 * Adds safety data to a function block pin: full and short names, hide and constant flags, error
 * and diagnose flags, a minimum pin count, and values and choices held as strings.
 */
namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicSafeParameter.
  /// </summary>
  public interface IGraphicSafeParameter : IGraphicParameter
  {
    string FullName { get; set; }
    string ShortName { get; set; }
    bool Hide { get; set; }
    bool Constant { get; set; }
    bool ErrorFlag { get; set; }
    bool DiagnoseFlag { get; set; }
    int MinNumberOfFP { get; set; }
    string CurrentValue { get; set; }
    string MinimumValue { get; set; }
    string MaximumValue { get; set; }
    string ValueChoices { get; set; }
    bool HideContactArea { get; set; }
  }
}
