/*
 * Tests the main window's own parts: one tab per start argument, the main toolbar buttons (index 0
 * new tab, 1 close tab, 2 about), drag-and-drop, the Favorites menu built from the user's
 * Favorites folder, the close question, hover images and IniFile reading. Each test opens its own
 * MainForm through Ui.Open, which waits until every tab has loaded, and disposes it at the end.
 * Tests that change the Favorites folder put it back in finally blocks.
 */
using EllaVex;
using static EllaVex.Tests.Ui;

namespace EllaVex.Tests;

/// <summary>The main window: its tabs, its own buttons, the Favorites menu and the close question.</summary>
public class MainFormTests
{
    [Fact]
    public void StartOpensOneTabPerArgumentInOrder()
    {
        string a = File("a.html", "<html><head><title>A</title></head></html>");
        string b = File("b.html", "<html></html>");
        using MainForm form = Open(a, b);
        TabPage[] tabs = Tabs(form).TabPages.Cast<TabPage>().ToArray();
        Assert.Equal(2, tabs.Length);
        Assert.Equal(new Uri(a).AbsoluteUri, Address(tabs[0]).Text);
        Assert.Equal(new Uri(b).AbsoluteUri, Address(tabs[1]).Text);
    }

    [Fact]
    public void NewTabButtonOpensTheHomePageInANewSelectedTab()
    {
        using MainForm form = Open();
        MainBar(form).Items[0].PerformClick();
        WaitFor(() => Loaded(Tab(form)));
        Assert.Equal(2, Tabs(form).TabCount);
        Assert.Equal(1, Tabs(form).SelectedIndex);
        // The new tab loads the home page, which is also what the first tab showed when opened
        // without an argument.
        Assert.Equal(Address(Tabs(form).TabPages[0]).Text, Address(Tab(form)).Text);
    }

    [Fact]
    public void TextDroppedOnTheToolbarOpensATabAtThatAddress()
    {
        string a = File("a.html", "<html></html>");
        using MainForm form = Open();
        // Raise calls OnDragDrop directly, and the dropped text is the file's path.
        Raise(MainBar(form), "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.UnicodeText, a), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        WaitFor(() => Tabs(form).TabCount == 2 && Loaded(Tab(form)));
        Assert.Equal(new Uri(a).AbsoluteUri, Address(Tab(form)).Text);
    }

    [Fact]
    public void CloseTabSelectsTheLeftNeighbourAndDisablesItselfWithoutTabs()
    {
        using MainForm form = Open("about:blank", "about:blank", "about:blank", "about:blank");
        TabControl tabs = Tabs(form);
        TabPage[] pages = tabs.TabPages.Cast<TabPage>().ToArray();
        ToolStripItem closeButton = MainBar(form).Items[1];
        void CloseAt(int index, TabPage expected)
        {
            tabs.SelectedIndex = index;
            closeButton.PerformClick();
            Assert.Same(expected, tabs.SelectedTab);
        }
        // Four tabs p0 to p3: closing index 1 selects p0; of p0, p2 and p3, closing index 2 (p3)
        // selects p2; of p0 and p2, closing index 0 has no left neighbour, so p2 is selected.
        CloseAt(1, pages[0]);
        CloseAt(2, pages[2]);
        CloseAt(0, pages[2]);
        Assert.True(closeButton.Enabled);
        closeButton.PerformClick();
        Assert.Equal(0, tabs.TabCount);
        // With no tabs left, the close button disables itself.
        Assert.False(closeButton.Enabled);
    }

    [Fact]
    public void AboutButtonShowsTheAboutBoxUntilOk()
    {
        using MainForm form = Open();
        List<string> texts = Answer(dialog => Click(dialog, "&OK"), MainBar(form).Items[2].PerformClick);
        Assert.Contains("EllaVex", texts);
        Assert.Contains("Version 1.0.0.0", texts);
        // After OK the about box is no longer among the open forms.
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AboutBox);
    }

    [Fact]
    public void FavoritesListsShortcutsAndAClickLoadsTheirUrl()
    {
        string target = File("favorite.html", "<html></html>");
        string folder = Path.Combine(Favorites, "EllaVex-Test");
        Directory.CreateDirectory(folder);
        // A .URL shortcut is an INI file whose InternetShortcut section holds URL; the menu builds
        // a submenu for the folder and shows the file name without its extension.
        System.IO.File.WriteAllText(Path.Combine(folder, "Seite.URL"), $"[InternetShortcut]\r\nURL={new Uri(target).AbsoluteUri}\r\n");
        try
        {
            using MainForm form = Open();
            ToolStripMenuItem favorites = Item<ToolStripMenuItem>(Tab(form), 4);
            ToolStripMenuItem shortcut = (ToolStripMenuItem)favorites.DropDownItems.Cast<ToolStripMenuItem>().Single(i => i.Text == "EllaVex-Test").DropDownItems[0];
            Assert.Equal("Seite", shortcut.Text);
            Load(Tab(form), shortcut.PerformClick);
            Assert.Equal(new Uri(target).AbsoluteUri, Address(Tab(form)).Text);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void AFavoritesFolderThatCantBeReadShowsAMessageAndLeavesTheMenuEmpty()
    {
        string aside = Favorites + ".EllaVex-Test";
        // Moving the folder aside makes reading it fail while the form starts; the message box
        // then names the folder.
        Directory.Move(Favorites, aside);
        try
        {
            MainForm? form = null;
            // Open runs as the trigger because the message box appears while the form is being
            // created.
            List<string> texts = Answer(dialog => dialog.Close(), () => form = Open());
            using MainForm opened = form!;
            Assert.Contains(texts, text => text.Contains(Favorites));
            Assert.Empty(Item<ToolStripMenuItem>(Tab(opened), 4).DropDownItems);
        }
        finally
        {
            Directory.Move(aside, Favorites);
        }
    }

    [Fact]
    public void ClosingAsksWithTheTabCountAndOnlyYesCloses()
    {
        using MainForm form = Open("about:blank", "about:blank", "about:blank");
        // Answering No, or just closing the dialog, keeps the form open.
        List<string> texts = Answer(dialog => Click(dialog, "&Nein"), form.Close);
        Assert.Contains("Möchten Sie das Programm beenden?", texts);
        Assert.Contains("3 Tabs werden geschlossen.", texts);
        Assert.True(form.Visible);
        Answer(dialog => dialog.Close(), form.Close);
        Assert.True(form.Visible);

        // Two closes leave one tab, so the message uses the singular.
        MainBar(form).Items[1].PerformClick();
        MainBar(form).Items[1].PerformClick();
        texts = Answer(dialog => Click(dialog, "&Ja"), form.Close);
        Assert.Contains("1 Tab wird geschlossen.", texts);
        Assert.False(form.Visible);
    }

    [Fact]
    public void ButtonsShowTheirHoverAndPressedImages()
    {
        using MainForm form = Open();
        // The keys refresh0, refresh1 and refresh2 hold the normal, hover and pressed images;
        // swapping in solid colours lets one pixel show which state is drawn.
        ImageList images = Field<ImageList>(form, "buttonImageList");
        Color[] colors = { Color.Red, Color.Green, Color.Blue };
        for (int i = 0; i < 3; i++)
        {
            Bitmap bitmap = new(20, 20);
            using (Graphics graphics = Graphics.FromImage(bitmap)) graphics.Clear(colors[i]);
            images.Images[images.Images.IndexOfKey($"refresh{i}")] = bitmap;
        }
        ToolStripButton refresh = Item<ToolStripButton>(Tab(form), 2);
        Color Shown() => ((Bitmap)refresh.Image).GetPixel(10, 10);
        Raise(refresh, "OnMouseEnter", EventArgs.Empty);
        Assert.Equal(Color.Green.ToArgb(), Shown().ToArgb());
        Raise(refresh, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        Assert.Equal(Color.Blue.ToArgb(), Shown().ToArgb());
        Raise(refresh, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        // Releasing the button while still over it returns to the hover image, not the normal one.
        Assert.Equal(Color.Green.ToArgb(), Shown().ToArgb());
        Raise(refresh, "OnMouseLeave", EventArgs.Empty);
        Assert.Equal(Color.Red.ToArgb(), Shown().ToArgb());
    }

    [Fact]
    public void IniFileReadsAKeyOfItsSectionIgnoringCaseElseTheDefault()
    {
        // Section names and keys match regardless of case and surrounding spaces are trimmed, so
        // the URL in section Other is not read.
        string path = File("shortcut.url", "[Other]\nURL=falsch\n[internetshortcut]\n url = richtig \n");
        IniFile ini = new(path);
        Assert.Equal("richtig", ini.Read("URL", "leer", "InternetShortcut"));
        Assert.Equal("leer", ini.Read("Icon", "leer", "InternetShortcut"));
        Assert.Equal("leer", ini.Read("URL", "leer", "Missing"));
        // A missing file yields the default instead of an exception.
        Assert.Equal("leer", new IniFile(path + ".missing").Read("URL", "leer", "InternetShortcut"));
    }
}
