/*
 * Asks the Windows shell, through SHGetFileInfoW filling an SHFILEINFOW record, for the type name
 * it shows for a file extension.
 */
using System.Runtime.InteropServices;

namespace EllaVex;

internal static class SHGetFileInfoClass
{
    private const uint SHGFI_TYPENAME = 0x400;
    /// <summary>
    /// With this flag the shell treats the path as a name only and takes the attributes from
    /// dwFileAttributes, so no file with that extension needs to exist.
    /// </summary>
    private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
    private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct SHFILEINFOW
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// The fixed buffer sizes set the native record layout, and Marshal.SizeOf passes that
        /// layout's size as cbFileInfo.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
    private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFOW psfi, uint cbFileInfo, uint uFlags);

    /// <summary>The shell's type name for a file extension such as ".chm".</summary>
    public static string GetFileTypeDescription(string extension)
    {
        SHFILEINFOW info = new();
        SHGetFileInfo(extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES);
        return info.szTypeName;
    }
}
