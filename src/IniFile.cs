namespace EllaVex;

/// <summary>
/// Reads keys from an INI file, such as a .url shortcut. Section and key names ignore case, as
/// Windows' profile functions do.
/// </summary>
public class IniFile
{
    private readonly string path;

    /// <summary>The file beside the executable, named after it with the extension .ini.</summary>
    public IniFile() : this(Path.ChangeExtension(Application.ExecutablePath, ".ini")) { }

    public IniFile(string path) => this.path = path;

    /// <summary>The key's value in [section], or defaultValue when the file, section or key is missing.</summary>
    public string? Read(string key, string? defaultValue, string section)
    {
        if (!File.Exists(path)) return defaultValue;
        bool inSection = false;
        foreach (string line in File.ReadLines(path).Select(l => l.Trim()))
        {
            if (line.StartsWith("[") && line.EndsWith("]"))
                inSection = line.Substring(1, line.Length - 2).Trim().Equals(section, StringComparison.OrdinalIgnoreCase);
            else if (inSection && line.IndexOf('=') is int separator and > 0 && line.Substring(0, separator).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                return line.Substring(separator + 1).Trim();
        }
        return defaultValue;
    }
}
