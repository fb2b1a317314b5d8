/*
 * Tests the Extras dropdown, which is the last item on the main toolbar, by walking a path of
 * indices with Extras. Aggregate starts at that item and indexes into DropDownItems once for each
 * path element, so Extras(form, 2, 1, 0) is the first entry of the second entry of the third
 * entry. The program test replaces the started programs with shell scripts placed first on PATH,
 * and each script appends its own name and arguments to a record file.
 */
using EllaVex;
using static EllaVex.Tests.Ui;

namespace EllaVex.Tests;

/// <summary>The Extras menu: the help-file opener and the Windows programs it starts.</summary>
public class ExtrasTests
{
    private static ToolStripDropDownItem Extras(MainForm form, params int[] path) =>
        path.Aggregate((ToolStripDropDownItem)MainBar(form).Items.Cast<ToolStripItem>().Last(), (item, index) => (ToolStripDropDownItem)item.DropDownItems[index]);

    [Fact]
    public void HelpOpenerFiltersByTheShellsNameForChm()
    {
        using MainForm form = Open();
        // Closing the file dialog without a choice still yields its texts, including the filter
        // name.
        List<string> texts = Answer(dialog => dialog.Close(), Extras(form, 0).PerformClick);
        Assert.Contains("CHM-Datei", texts);
    }

    [Fact]
    public void WindowsAppsStartTheirProgramsWithTheirArguments()
    {
        string bin = Path.Combine(Path.GetTempPath(), "EllaVex.Tests.bin");
        string record = Path.Combine(bin, "record");
        Directory.CreateDirectory(bin);
        System.IO.File.Delete(record);
        string[] programs = { "launchtm.exe", "msdt.exe", "inetcpl.cpl", "cmd.exe" };
        // Each script appends one line, "name args", so four calls leave four lines.
        foreach (string program in programs)
            System.IO.File.WriteAllText(Path.Combine(bin, program), $"#!/bin/sh\necho \"$(basename \"$0\") $*\" >> {record}\n");
        // chmod makes the scripts executable so that they can be started by name from PATH.
        System.Diagnostics.Process.Start("chmod", "+x " + string.Join(" ", programs.Select(p => Path.Combine(bin, p)))).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH")!;
        using MainForm form = Open();
        try
        {
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Extras(form, 2, 0).PerformClick();
            Extras(form, 2, 1, 0).PerformClick();
            Extras(form, 2, 2).PerformClick();
            Extras(form, 2, 3).PerformClick();
            // The programs run asynchronously, so the test waits for all four lines and then sorts
            // them so that their order does not matter; cmd.exe sorts first.
            WaitFor(() => System.IO.File.Exists(record) && System.IO.File.ReadAllLines(record).Length == 4);
            string[] calls = System.IO.File.ReadAllLines(record).OrderBy(line => line).ToArray();
            Assert.StartsWith("cmd.exe /k echo", calls[0]);
            // With no arguments "$*" is empty, which leaves a trailing space after the name.
            Assert.Equal(new[] { "inetcpl.cpl ", "launchtm.exe ", "msdt.exe /id NetworkDiagnosticsInbound" }, calls.Skip(1));

            // A program that can't be found gives a message instead of an exception.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(bin, "missing"));
            List<string> texts = Answer(dialog => Click(dialog, "OK"), Extras(form, 2, 0).PerformClick);
            Assert.NotEmpty(texts);
        }
        finally
        {
            // PATH is restored even on failure so that later tests find their usual programs.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
