using System.Diagnostics;

namespace EllaVex;

internal static class Util
{
    /// <summary>
    /// Starts fileName with the given arguments and, if waitForExit is set, waits until it ends. A
    /// program that can't be started shows the error's message instead of throwing.
    /// </summary>
    public static void StartProcess(string fileName, string arguments, bool useShellExecute, bool waitForExit)
    {
        try
        {
            using Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = useShellExecute });
            if (waitForExit) process?.WaitForExit();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
