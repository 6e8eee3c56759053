namespace Syritia.Utilities
{
  using System;
  using System.IO;

  /// <summary>
  /// A configuration file in the INI format ([Section], Key=Value, ';' comments).
  /// </summary>
  public class IniFile
  {
    /// <summary>
    /// The path of the file.
    /// </summary>
    private string path;

    /// <summary>
    /// Initializes a new instance of the <see cref="IniFile"/> class.
    /// </summary>
    /// <param name="path">The path of the file.</param>
    public IniFile(string path)
    {
      this.path = path;
    }

    /// <summary>
    /// Reads a value, as the file holds it now. Section and key are compared without case.
    /// </summary>
    /// <param name="section">The section.</param>
    /// <param name="key">The key.</param>
    /// <returns>The value without surrounding blanks, or an empty string when there is none.</returns>
    public string ReadValue(string section, string key)
    {
      string value = string.Empty;
      if (File.Exists(this.path))
      {
        bool inSection = false;
        foreach (string rawLine in File.ReadAllLines(this.path))
        {
          string line = rawLine.Trim();
          if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
          {
            inSection = string.Compare(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase) == 0;
          }
          else if (inSection && !line.StartsWith(";", StringComparison.Ordinal))
          {
            int separator = line.IndexOf('=');
            if ((separator > 0) && (string.Compare(line.Substring(0, separator).Trim(), key, StringComparison.OrdinalIgnoreCase) == 0))
            {
              value = line.Substring(separator + 1).Trim();
              break;
            }
          }
        }
      }

      return value;
    }
  }
}
