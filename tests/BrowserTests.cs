/*
 * Tests one tab of MainForm through its toolbar, address box and status strip, using the Ui
 * helpers to open a window on local files, start loads and wait until the status strip reads
 * "Fertig". The fields a and b are written once to the temp folder and reused by every test. Type
 * is the common way to navigate: it sets the address text and raises Enter inside Load, so it
 * returns only after the new page has finished. Toolbar items are reached by index, so the tests
 * depend on the toolbar's item order.
 */
using System.Net;
using System.Net.Sockets;
using EllaVex;
using Microsoft.Win32;
using static EllaVex.Tests.Ui;

namespace EllaVex.Tests;

/// <summary>One tab's toolbar, status bar and pages, through the stand-in browser.</summary>
public class BrowserTests
{
    /// <summary>
    /// a carries a title, so its tab shows "Seite A"; b has none, so its tab falls back to the file
    /// name.
    /// </summary>
    private static readonly string a = File("a.html", "<html><head><title>Seite A</title></head><body>A</body></html>");
    private static readonly string b = File("b.html", "<html><body>B</body></html>");

    private static void Type(TabPage tab, string address)
    {
        ToolStripComboBox box = Address(tab);
        box.Text = address;
        // Load clears the status text before Enter is raised, so the wait cannot end on the
        // previous page's "Fertig".
        Load(tab, () => Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter)));
    }

    [Fact]
    public void EnterLoadsTheTypedAddressAndTheHistoryHoldsNoDuplicates()
    {
        using MainForm form = Open(a);
        TabPage tab = Tab(form);
        Type(tab, b);
        Type(tab, a);
        // Typing a again after b leaves two entries, not three: the history box keeps each address
        // once, here a then b.
        Assert.Equal(new[] { new Uri(a).AbsoluteUri, new Uri(b).AbsoluteUri }, Address(tab).Items.Cast<string>());
        Assert.Equal(new Uri(a).AbsoluteUri, Address(tab).Text);
    }

    [Fact]
    public void BackAndForwardFollowTheHistory()
    {
        using MainForm form = Open(a);
        TabPage tab = Tab(form);
        // Index 0 is back and index 1 is forward on the tab's toolbar.
        ToolStripButton back = Item<ToolStripButton>(tab, 0), forward = Item<ToolStripButton>(tab, 1);
        // The first page has nothing before it, so back starts disabled.
        Assert.False(back.Enabled);
        Type(tab, b);
        Assert.True(back.Enabled);
        Assert.False(forward.Enabled);
        Load(tab, back.PerformClick);
        Assert.Equal(new Uri(a).AbsoluteUri, Address(tab).Text);
        Assert.False(back.Enabled);
        Assert.True(forward.Enabled);
        Load(tab, forward.PerformClick);
        Assert.Equal(new Uri(b).AbsoluteUri, Address(tab).Text);
        Assert.False(forward.Enabled);
    }

    [Fact]
    public void StopEndsALoadPartWayAndRefreshLoadsTheCurrentPageAgain()
    {
        // At 40000 bytes the load lasts long enough to be stopped partway, and the progress
        // tooltip then ends with " von 40000 Bytes".
        string big = File("big.html", new string('x', 40000));
        using MainForm form = Open(a);
        TabPage tab = Tab(form);
        ToolStripProgressBar progress = (ToolStripProgressBar)tab.Controls.OfType<StatusStrip>().Single().Items[0];
        Address(tab).Text = big;
        Raise(Address(tab), "OnKeyDown", new KeyEventArgs(Keys.Enter));
        // Waits only until the load has begun, not until it ends, so that stop (index 3)
        // interrupts it.
        WaitFor(() => progress.ToolTipText.StartsWith("Wird geladen: "));
        Item<ToolStripButton>(tab, 3).PerformClick();
        Assert.EndsWith(" von 40000 Bytes", progress.ToolTipText);
        // Pumping messages for about 250 ms gives a load that kept running a chance to finish,
        // which the Loaded check below would then catch.
        for (int i = 0; i < 50; i++)
        {
            Thread.Sleep(5);
            Application.DoEvents();
        }
        Assert.False(Loaded(tab));
        // The tab keeps page a's title because the big page never completed.
        Assert.Equal("Seite A", tab.Text);
        // Index 2 is refresh, and it reloads a, which is still the current page after the stop.
        Load(tab, Item<ToolStripButton>(tab, 2).PerformClick);
        Assert.Equal(new Uri(a).AbsoluteUri, Address(tab).Text);
    }

    [Fact]
    public void TabTextIsTheTitleElseTheFileNameAndTheProgressEndsFinished()
    {
        using MainForm form = Open(a, b);
        // One tab per argument, in order; b has no title, so its tab shows the file name.
        Assert.Equal(new[] { "Seite A", "b.html" }, Tabs(form).TabPages.Cast<TabPage>().Select(t => t.Text));
        ToolStripProgressBar progress = (ToolStripProgressBar)Tab(form).Controls.OfType<StatusStrip>().Single().Items[0];
        Assert.Equal("Fertig", progress.ToolTipText);
        // A finished load leaves the progress bar full.
        Assert.Equal(progress.Maximum, progress.Value);
    }

    [Fact]
    public void MoreMenuLoadsAShellLocation()
    {
        using MainForm form = Open();
        // Item 5 is a dropdown whose fifth entry navigates to a shell location, which the address
        // box then shows as written rather than as a URI.
        Load(Tab(form), Item<ToolStripMenuItem>(Tab(form), 5).DropDownItems[4].PerformClick);
        Assert.Equal("shell:::{645FF040-5081-101B-9F08-00AA002F954E}", Address(Tab(form)).Text);
    }

    [Fact]
    public void FileMenuLoadsTheBlankPageAndTheHomePage()
    {
        using MainForm form = Open(a);
        TabPage tab = Tab(form);
        // FileMenuItem reaches the dropdown at toolbar index 6; entry 0 loads the blank page and
        // entry 1 the home page.
        Load(tab, FileMenuItem(tab, 0).PerformClick);
        Assert.Equal("about:blank", Address(tab).Text);
        using RegistryKey settings = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main");
        object? home = settings.GetValue("Start Page");
        settings.SetValue("Start Page", b);
        try
        {
            Load(tab, FileMenuItem(tab, 1).PerformClick);
            Assert.Equal(new Uri(b).AbsoluteUri, Address(tab).Text);
        }
        finally
        {
            if (home is null) settings.DeleteValue("Start Page");
            else settings.SetValue("Start Page", home);
        }
    }

    [Fact]
    public void ScriptErrorsItemFlipsSuppressionAndItsText()
    {
        using MainForm form = Open();
        // Item 9's text names what the next click will do, so after suppressing it offers to show
        // errors again.
        ToolStripMenuItem item = Item<ToolStripMenuItem>(Tab(form), 9);
        item.PerformClick();
        Assert.True(Browser(Tab(form)).ScriptErrorsSuppressed);
        Assert.Equal("Skript&fehler anzigen", item.Text);
        item.PerformClick();
        Assert.False(Browser(Tab(form)).ScriptErrorsSuppressed);
        Assert.Equal("Skript&fehler ignorieren", item.Text);
    }

    [Fact]
    public void CompatibilityViewAddsTheMetaElementToTheHead()
    {
        using MainForm form = Open(a);
        Item<ToolStripMenuItem>(Tab(form), 10).PerformClick();
        // The meta element is appended as the last child of head, after the title; Page reads the
        // markup from the browser's first child control.
        Assert.Contains("<title>Seite A</title><meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\"></head>", Page(Tab(form)));
    }

    [Fact]
    public void EditSwitchesAnHtmlPageToDesignModeAndRefusesText()
    {
        using MainForm form = Open(a, File("c.txt", "Text"));
        TabControl tabs = Tabs(form);
        // The text file's tab refuses editing with a message box, which Answer dismisses with OK.
        List<string> texts = Answer(dialog => Click(dialog, "OK"), Item<ToolStripMenuItem>(tabs.TabPages[1], 11).PerformClick);
        Assert.Contains("Das Bearbeiten ist nur mit kompatiblen Dokumenten verfügbar.", texts);

        Item<ToolStripMenuItem>(tabs.TabPages[0], 11).PerformClick();
        // Asking the page itself through eval shows that design mode is on in the document.
        Assert.Equal("on", Browser(tabs.TabPages[0]).Document!.InvokeScript("eval", new object[] { "document.designMode" }));
    }

    [Fact]
    public void CookieDialogShowsAndCopiesTheCookieOrNothingToSee()
    {
        // A listener on port 0 lets the system choose a free port; it is stopped at once so that
        // HttpListener can take that port.
        TcpListener free = new(IPAddress.Loopback, 0);
        free.Start();
        string address = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
        free.Stop();
        using HttpListener server = new();
        server.Prefixes.Add(address);
        server.Start();
        // Serves a single request in the background, setting a cookie, while the form loads the
        // page.
        Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            context.Response.Headers.Add("Set-Cookie", "sitzung=42; Path=/");
            context.Response.ContentType = "text/html";
            context.Response.Close(System.Text.Encoding.UTF8.GetBytes("<html></html>"), false);
        });
        using MainForm form = Open(address, a);
        TabControl tabs = Tabs(form);
        bool openAfterCopy = false;
        // Copying must leave the dialog open; openAfterCopy records that before Close is clicked.
        List<string> texts = Answer(dialog =>
        {
            Click(dialog, "&Kopieren");
            openAfterCopy = dialog.Visible;
            Click(dialog, "&Schließen");
        }, Item<ToolStripMenuItem>(tabs.TabPages[0], 12).PerformClick);
        Assert.Contains("sitzung=42", texts);
        Assert.True(openAfterCopy);
        Assert.Equal("sitzung=42", Clipboard.GetText());

        // The second tab shows a local file without a cookie, so the dialog shows a placeholder
        // and offers no copy button.
        texts = Answer(dialog => Click(dialog, "&Schließen"), Item<ToolStripMenuItem>(tabs.TabPages[1], 12).PerformClick);
        Assert.Contains("(nichts zu sehen)", texts);
        Assert.DoesNotContain("&Kopieren", texts);
    }

    [Fact]
    public void APageThatOpensAWindowGetsATabAndClosingItsWindowClosesItsTab()
    {
        using MainForm form = Open(a);
        TabControl tabs = Tabs(form);
        TabPage first = Tab(form);
        // A javascript: address runs script in the current page; index 13 is the button that
        // navigates to the typed address.
        Address(first).Text = $"javascript:window.open('{b}')";
        Item<ToolStripButton>(first, 13).PerformClick();
        // The popup gets a second tab, and the wait lasts until that tab has finished loading b.
        WaitFor(() => tabs.TabCount == 2 && Loaded(tabs.TabPages[1]));
        Assert.Equal(new Uri(b).AbsoluteUri, Address(tabs.TabPages[1]).Text);

        Address(tabs.TabPages[1]).Text = "javascript:window.close()";
        Item<ToolStripButton>(tabs.TabPages[1], 13).PerformClick();
        WaitFor(() => tabs.TabCount == 1);
        // Closing the popup's window removes only its tab, and the first tab stays selected.
        Assert.Same(first, Tab(form));
    }
}
