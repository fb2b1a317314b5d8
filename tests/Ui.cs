using System.Reflection;
using EllaVex;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EllaVex.Tests;

/// <summary>Drives MainForm as a user would: its controls, its events and its modal dialogs.</summary>
internal static class Ui
{
    public static readonly string Favorites = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Favorites");
    private static readonly string folder = Path.Combine(Path.GetTempPath(), "EllaVex.Tests");

    static Ui()
    {
        // As run.sh does: the Favorites menu reads this folder for every new tab.
        Directory.CreateDirectory(Favorites);
        Directory.CreateDirectory(folder);
    }

    /// <summary>Shows a main window with the given arguments and waits until every tab has loaded.</summary>
    public static MainForm Open(params string[] files)
    {
        MainForm form = new(files);
        form.Show();
        WaitFor(() => Tabs(form).TabPages.Cast<TabPage>().All(Loaded));
        return form;
    }

    public static string File(string name, string content)
    {
        string path = Path.Combine(folder, name);
        System.IO.File.WriteAllText(path, content);
        return path;
    }

    public static TabControl Tabs(MainForm form) => form.Controls.OfType<TabControl>().Single();
    public static ToolStrip MainBar(MainForm form) => form.Controls.OfType<ToolStrip>().Single();
    public static TabPage Tab(MainForm form) => Tabs(form).SelectedTab;
    public static T Item<T>(TabPage tab, int index) where T : ToolStripItem => (T)tab.Controls.OfType<ToolStrip>().Single(s => s is not StatusStrip).Items[index];
    public static ToolStripComboBox Address(TabPage tab) => Item<ToolStripComboBox>(tab, 14);
    public static WebBrowser Browser(TabPage tab) => tab.Controls.OfType<WebBrowser>().Single();
    public static string Page(TabPage tab) => Browser(tab).Controls[0].Text;
    public static ToolStripMenuItem FileMenuItem(TabPage tab, int index) => (ToolStripMenuItem)Item<ToolStripDropDownButton>(tab, 6).DropDownItems[index];
    public static bool Loaded(TabPage tab) => tab.Controls.OfType<StatusStrip>().Single().Items[1].Text == "Fertig";

    /// <summary>Starts a load through the tab's own controls and waits until it has ended.</summary>
    public static void Load(TabPage tab, Action start)
    {
        tab.Controls.OfType<StatusStrip>().Single().Items[1].Text = string.Empty;
        start();
        WaitFor(() => Loaded(tab));
    }

    public static void WaitFor(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(15);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    /// <summary>Raises a protected On… method, as a mouse, a key or a drop would.</summary>
    public static void Raise(object target, string method, EventArgs e) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null)!.Invoke(target, new object[] { e });

    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(target);

    /// <summary>
    /// Runs trigger and hands the modal dialog that it opens to answer, from a timer. Returns the
    /// texts that the dialog showed when it opened. Should answer throw, the dialog is closed and
    /// the texts stay empty.
    /// </summary>
    public static List<string> Answer(Action<Form> answer, Action trigger)
    {
        List<string> texts = new();
        using System.Windows.Forms.Timer timer = new() { Interval = 50 };
        timer.Tick += (_, _) =>
        {
            if (Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible) is not Form dialog) return;
            timer.Stop();
            // Mono's message box draws its text itself and keeps it in a field.
            List<string> shown = Texts(dialog).Append(dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) as string ?? string.Empty).ToList();
            try
            {
                answer(dialog);
                texts.AddRange(shown);
            }
            catch
            {
                dialog.Dispose();
            }
        };
        timer.Start();
        trigger();
        return texts;
    }

    public static IEnumerable<string> Texts(Control control) => Controls(control).Select(c => c.Text).Prepend(control.Text);

    public static void Click(Form dialog, string text) =>
        Controls(dialog).OfType<Button>().First(b => b.Text == text).PerformClick();

    public static IEnumerable<Control> Controls(Control control) =>
        control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
}
