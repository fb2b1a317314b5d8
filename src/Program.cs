/*
 * Starts the message loop with a MainForm built from the command-line arguments.
 */
namespace EllaVex;

internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        Application.Run(new MainForm(args));
    }
}
