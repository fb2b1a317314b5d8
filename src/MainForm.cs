/*
 * Builds the browser's main window: a toolbar, a tab strip and an Extras menu that launches
 * Windows tools through Util.StartProcess. The constructor opens one tab per path it receives, or
 * a single tab opened with null when it gets none. Tabs are created by NewTab and removed by the
 * two CloseTab overloads, which also dispose each tab's child controls. The close button's enabled
 * state follows the selected tab, and closing the window first asks for confirmation. Image keys
 * with the suffix 0, 1 or 2 select a button's normal, hover and pressed picture from
 * buttonImageList.
 */
using System.ComponentModel;

namespace EllaVex;

public partial class MainForm : Form
{
    private IniFile ini;

    /// <summary>
    /// Runs InitializeComponent first, because the steps after it change controls that the designer
    /// creates. Paths open in the order given, so files {"a.htm", "b.htm"} give two tabs, with
    /// a.htm first.
    /// </summary>
    public MainForm(string[] files)
    {
        ini = new();
        InitializeComponent();
        toolStrip.Renderer = new MyToolStripRenderer();
        // Starts each designer button on its normal (suffix 0) image. The mouse handlers further
        // down then switch between 0, 1 and 2.
        newTabButton.Image = buttonImageList.Images["newTab0"];
        closeTabButton.Image = buttonImageList.Images["closeTab0"];
        aboutButton.Image = buttonImageList.Images["about0"];
        // Appends a separator and the Extras button after the designer's items, so Extras always
        // sits at the end of the toolbar.
        InitExtras();
        // Removes the designer's placeholder pages tabPage1 and tabPage2, so that only tabs opened
        // through NewTab remain.
        tabControl.TabPages.Clear();
        if (files.Length == 0) NewTab(null);
        else foreach (string file in files) NewTab(file);
    }

    /// <summary>
    /// One entry of the per-tab "More" menu: the address passed to Navigate, the menu text (the
    /// &amp; marks the access key), and a key into menuItemImageList.
    /// </summary>
    private record NavigationTarget(string URL, string Text, string ImageKey);

    /// <summary>
    /// InitializeWebBrowser turns each entry into one menu item, in this order, for every tab. Each
    /// ImageKey must exist in menuItemImageList, or the item shows no image.
    /// </summary>
    private readonly NavigationTarget[] moreNavigationTargets =
    {
        new("shell:::{59031A47-3F72-44A7-89C5-5595FE6B30EE}", "&Benutzerordner", "user"),
        new("shell:::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", "Dieser P&C", "computer"),
        new("shell:::{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}", "Lokales &Netzwerk", "network"),
        new("shell:::{031E4825-7B94-4DC3-B131-E946B44C8DD5}", "Bib&liotheken", "explorer"),
        new("shell:::{645FF040-5081-101B-9F08-00AA002F954E}", "&Papierkorb", "trash"),
        new("shell:::{22877A6D-37A1-461A-91B0-DBDA5AAEBC99}", "&Kürzlich Besucht", "recent"),
        new("shell:::{ED7BA470-8E54-465E-825C-99712043E01C}", "Alle &Einstellungen", "settings"),
        new("shell:::{26EE0668-A00A-44D7-9371-BEB064C98683}\\0\\::{7b81be6a-ce2b-4676-a29e-eb907a5126c5}", "&Installierete Programme", "exe"),
        new("shell:::{D450A8A1-9568-45C7-9C0E-B4F9FB4537BD}", "&Windows Updates", "shield"),
        new("shell:::{26EE0668-A00A-44D7-9371-BEB064C98683}\\0\\::{9C73F5E5-7AE7-4E32-A8E8-8D23B85255BF}", "&Synchronisierungscenter", "sync"),
        new("shell:::{26EE0668-A00A-44D7-9371-BEB064C98683}\\0\\::{7007ACC7-3202-11D1-AAD2-00805FC1270E}", "Netzwerk&verbindungen", "connect"),
        new("shell:::{21EC2020-3AEA-1069-A2DD-08002B30309D}\\::{2227A280-3AEA-1069-A2DE-08002B30309D}", "&Drucker", "print"),
    };
    /// <summary>
    /// Builds Extras from three parts: the help-file opener, a separator, and a "Windows Apps"
    /// submenu. That submenu holds the task manager, a nested troubleshooter menu, internet options
    /// and the command prompt. Every item is created here in code and is not part of the designer
    /// layout.
    /// </summary>
    private void InitExtras()
    {
        ToolStripDropDownButton extrasButton = new()
        {
            DisplayStyle = ToolStripItemDisplayStyle.Text,
            Text = "&Extras",
            ToolTipText = "Zusätzliche Programme und Tools"
        };

        ToolStripMenuItem helpButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["hh"],
            Text = "HTML Hilfe ö&ffnen...",
        };
        // The dialog filter pairs the shell's description of the .chm type with the *.chm pattern,
        // so only compiled help files are listed. If the user cancels, nothing is opened.
        helpButton.Click += (sender, e) =>
        {
            using OpenFileDialog ofd = new()
            {
                Title = "HTML Hilfe öffnen",
                Filter = $"{SHGetFileInfoClass.GetFileTypeDescription(".chm")}|*.chm",
            };
            if (ofd.ShowDialog() == DialogResult.OK)
                Help.ShowHelp(this, ofd.FileName);
        };

        ToolStripMenuItem windowsAppsButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["windows"],
            Text = "&Windows Apps",
        };
        ToolStripMenuItem taskmanagerButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["taskmgr"],
            Text = "&Task-Manager",
        };
        // The task-manager entry and the later tool entries all go through Util.StartProcess with
        // the same two trailing flags. Only the program name and its argument differ between them.
        taskmanagerButton.Click += (sender, e) => Util.StartProcess("launchtm.exe", string.Empty, true, false);

        ToolStripMenuItem troubleshootButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["check"],
            Text = "&Problembehandlung",
        };
        ToolStripMenuItem incomingNetworkDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["network"],
            Text = "&Eingehende Verbindungen",
        };
        // Each troubleshooter entry runs msdt.exe with a different /id package name. Apart from
        // that the handlers are identical.
        incomingNetworkDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id NetworkDiagnosticsInbound", true, false);
        };

        ToolStripMenuItem connectionDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["connect"],
            Text = "&Internetverbindung",
        };
        connectionDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id NetworkDiagnosticsWeb", true, false);
        };

        ToolStripMenuItem browserDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["iexplore"],
            Text = "&Browser",
        };
        browserDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id IEDiagnostic", true, false);
        };

        ToolStripMenuItem browserSecurityDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["iexplore"],
            Text = "Browser &Sicherheit",
        };
        browserSecurityDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id IESecurityDiagnostic", true, false);
        };

        ToolStripMenuItem adapterDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["adapter"],
            Text = "Netzwerk&adapter",
        };
        adapterDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id NetworkDiagnosticsNetworkAdapter", true, false);
        };

        ToolStripMenuItem printDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["print"],
            Text = "&Drucker",
        };
        printDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id PrinterDiagnostic", true, false);
        };

        ToolStripMenuItem audioDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["sound"],
            Text = "&Lautsprecher",
        };
        audioDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id AudioPlaybackDiagnostic", true, false);
        };

        ToolStripMenuItem otherDevicesDiagnoseButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["device"],
            Text = "Andere &Geräte",
        };
        otherDevicesDiagnoseButton.Click += (sender, e) =>
        {
            Util.StartProcess("msdt.exe", "/id DeviceDiagnostic", true, false);
        };

        // Puts the eight troubleshooters under "Problembehandlung". The array order here is the
        // order of the menu.
        troubleshootButton.DropDownItems.AddRange(new ToolStripItem[]
        {
            incomingNetworkDiagnoseButton,
            connectionDiagnoseButton,
            browserDiagnoseButton,
            browserSecurityDiagnoseButton,
            adapterDiagnoseButton,
            printDiagnoseButton,
            audioDiagnoseButton,
            otherDevicesDiagnoseButton,
        });

        ToolStripMenuItem internetoptionsButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["inetcpl"],
            Text = "&Internetoptionen"
        };
        internetoptionsButton.Click += (Sender, e) => Util.StartProcess("inetcpl.cpl", string.Empty, true, false);

        ToolStripMenuItem cmdButton = new()
        {
            ImageScaling = ToolStripItemImageScaling.None,
            Image = menuItemImageList.Images["cmd"],
            Text = "&Eingabeaufforderung"
        };
        // The /k switch keeps the console open after the echo commands run. In cmd, & separates
        // the commands and ^ escapes the | and \ characters, so they are printed instead of being
        // treated as pipes.
        cmdButton.Click += (Sender, e) => Util.StartProcess("cmd.exe", "/k echo  ___  ___  ___      _&echo ^| _ \\^| __^|^|   \\  _ ^| ^|&echo ^|   /^| _^| ^| ^|) ^|^| ^|^| ^|&echo ^|_^|_\\^|___^|^|___/  \\__/", true, false);

        windowsAppsButton.DropDownItems.AddRange(new ToolStripItem[]
        {
            taskmanagerButton,
            troubleshootButton,
            internetoptionsButton,
            cmdButton,
        });

        // The separator is created inline, so it belongs only to this drop-down.
        extrasButton.DropDownItems.AddRange(new ToolStripItem[]
        {
            helpButton,
            new ToolStripSeparator(),
            windowsAppsButton
        });

        toolStrip.Items.Add(new ToolStripSeparator());
        toolStrip.Items.Add(extrasButton);
    }

    /// <summary>
    /// Opens a tab with its own toolbar, status bar and browser, selects it and loads the path, or
    /// the home page for null. The toolbar follows the layout that InitializeWebBrowser reads: each
    /// item carries itself in its Tag.
    /// </summary>
    private void NewTab(string? path)
    {
        ToolStripDropDownButton fileMenu = new()
        {
            DisplayStyle = ToolStripItemDisplayStyle.Text,
            Text = "&Datei",
            ToolTipText = "Seiten, Drucken und Speichern",
        };
        fileMenu.DropDownItems.AddRange(new ToolStripItem[]
        {
            new ToolStripMenuItem("&Leere Seite", menuItemImageList.Images["blank"]),
            new ToolStripMenuItem("&Startseite", menuItemImageList.Images["goHome"]),
            new ToolStripMenuItem("S&uchen", menuItemImageList.Images["goSearch"]),
            new ToolStripMenuItem("&NorleRo Homepage", menuItemImageList.Images["norlero"]),
            new ToolStripMenuItem("Sofort &drucken", menuItemImageList.Images["print"]),
            new ToolStripMenuItem("D&rucken...", menuItemImageList.Images["print"]),
            new ToolStripMenuItem("Druck&vorschau...", menuItemImageList.Images["print"]),
            new ToolStripMenuItem("Seite &einrichten...", menuItemImageList.Images["pageSetup"]),
            new ToolStripMenuItem("Speichern &unter...", menuItemImageList.Images["saveAs"]),
            new ToolStripMenuItem("&Eigenschaften", menuItemImageList.Images["properties"]),
        });
        ToolStrip toolStrip = new() { GripStyle = ToolStripGripStyle.Hidden, Renderer = new MyToolStripRenderer() };
        toolStrip.Items.AddRange(new ToolStripItem[]
        {
            new ToolStripButton("Zurück", buttonImageList.Images["goBack0"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, Enabled = false },
            new ToolStripButton("Vorwärts", buttonImageList.Images["goForward0"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, Enabled = false },
            new ToolStripButton("Aktualisieren", buttonImageList.Images["refresh0"]) { DisplayStyle = ToolStripItemDisplayStyle.Image },
            new ToolStripButton("Abbrechen", buttonImageList.Images["stop0"]) { DisplayStyle = ToolStripItemDisplayStyle.Image },
            new ToolStripMenuItem("&Favoriten", menuItemImageList.Images["favorites"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, AutoToolTip = true },
            new ToolStripMenuItem("&Mehr", menuItemImageList.Images["more"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, AutoToolTip = true },
            fileMenu,
            new ToolStripSeparator(),
            new ToolStripSeparator(),
            new ToolStripMenuItem("Skript&fehler ignorieren", menuItemImageList.Images["scriptErrorsOff"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, AutoToolTip = true },
            new ToolStripMenuItem("&Kompatibilitätsansicht", menuItemImageList.Images["tool"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, AutoToolTip = true },
            new ToolStripMenuItem("&Bearbeiten", menuItemImageList.Images["editOn"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, AutoToolTip = true },
            new ToolStripMenuItem("&Cookie", menuItemImageList.Images["cookie"]) { DisplayStyle = ToolStripItemDisplayStyle.Image, AutoToolTip = true },
            new ToolStripButton("Navigieren", buttonImageList.Images["navigate0"]) { DisplayStyle = ToolStripItemDisplayStyle.Image },
            new ToolStripSpringComboBox { ToolTipText = "Adresse", AllowDrop = true },
        });
        foreach (ToolStripItem item in toolStrip.Items) item.Tag = item;
        StatusStrip statusStrip = new();
        statusStrip.Items.AddRange(new ToolStripItem[] { new ToolStripProgressBar(), new ToolStripStatusLabel() });
        WebBrowser webBrowser = new() { Dock = DockStyle.Fill };
        TabPage newTab = new();
        // The browser is added first, so that it fills what the toolbar and status bar leave.
        newTab.Controls.AddRange(new Control[] { webBrowser, toolStrip, statusStrip });
        InitializeWebBrowser(webBrowser, newTab, toolStrip, statusStrip);
        tabControl.TabPages.Add(newTab);
        tabControl.SelectedTab = newTab;
        if (path is null) webBrowser.GoHome();
        else webBrowser.Navigate(path);
    }

    /// <summary>
    /// Closes the selected tab and picks the tab to its left as the new selection. When nothing is
    /// selected it does nothing.
    /// </summary>
    private void CloseTab()
    {
        if (tabControl.SelectedTab is TabPage selectedTab)
        {
            // The index is read before Remove, because removing the page changes SelectedIndex.
            int selectedIndex = tabControl.SelectedIndex;
            tabControl.TabPages.Remove(selectedTab);
            if (!selectedTab.IsDisposed)
            {
                // Disposes the page's child controls first, then the page itself. The removed page
                // is no longer owned by tabControl, so nothing else would release them.
                foreach (Control control in selectedTab.Controls)
                {
                    if (!control.IsDisposed)
                    {
                        control.Dispose();
                    }
                }
                selectedTab.Dispose();
            }
            // With index 3 selected, tab 2 becomes selected. With index 0 and tabs still open, the
            // new first tab (0) is chosen. With index 0 and no tabs left, the value is -1, so
            // nothing is selected.
            tabControl.SelectedIndex = (selectedIndex - 1 == -1) && (tabControl.TabCount > 0) ? 0 : (selectedIndex - 1);
        }
    }

    /// <summary>
    /// If the given tab is the selected one, this hands over to CloseTab() so the selection is
    /// adjusted. Any other tab is removed and disposed while the current selection stays as it is.
    /// A null tab does nothing.
    /// </summary>
    private void CloseTab(TabPage tab)
    {
        if (Equals(tab, tabControl.SelectedTab))
        {
            CloseTab();
            return;
        }
        if (tab != null)
        {
            tabControl.TabPages.Remove(tab);
            if (!tab.IsDisposed)
            {
                foreach (Control control in tab.Controls)
                {
                    if (!control.IsDisposed)
                    {
                        control.Dispose();
                    }
                }
                tab.Dispose();
            }
        }
    }

    /// <summary>
    /// Keeps the close button usable only while a tab is selected. It runs on every selection
    /// change and after each close from the toolbar.
    /// </summary>
    private void CheckIfSelectedTabIsNull() => closeTabButton.Enabled = tabControl.SelectedTab is not null;
    private void tabControl_SelectedIndexChanged(object sender, EventArgs e) => CheckIfSelectedTabIsNull();
    private void newTabButton_Click(object sender, EventArgs e) => NewTab(null);

    private void toolStrip_DragEnter(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.Copy;
    }

    /// <summary>
    /// The designer attaches this handler and DragEnter to the toolbar. Dropped data is checked in
    /// a fixed order: Unicode text first, then plain text, then files. Only the first format that
    /// matches opens tabs.
    /// </summary>
    private void toolStrip_DragDrop(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.Copy;
        if (e.Data is not null)
        {
            if (e.Data.GetFormats().Contains(DataFormats.UnicodeText)) NewTab((string?)e.Data.GetData(DataFormats.UnicodeText));
            else if (e.Data.GetFormats().Contains(DataFormats.Text)) NewTab((string?)e.Data.GetData(DataFormats.Text));
            else if (e.Data.GetFormats().Contains(DataFormats.FileDrop))
            {
                // Every file in a multi-file drop opens its own tab, in the order the drop
                // supplies them.
                foreach (string file in (string[]?)e.Data.GetData(DataFormats.FileDrop))
                {
                    NewTab(file);
                }
            }
        }
    }

    /// <summary>
    /// Checks the button state again after closing, because closing the last tab can leave no tab
    /// selected.
    /// </summary>
    private void closeTabButton_Click(object sender, EventArgs e)
    {
        CloseTab();
        CheckIfSelectedTabIsNull();
    }
    private void aboutButton_Click(object sender, EventArgs e)
    {
        using AboutBox aboutBox = new();
        aboutBox.ShowDialog(this);
    }

    /// <summary>
    /// Entering or releasing the mouse shows the hover image (1), pressing shows the pressed image
    /// (2), and leaving restores the normal image (0). The close and about buttons below follow the
    /// same pattern.
    /// </summary>
    private void newTabButton_MouseEnter(object sender, EventArgs e) => newTabButton.Image = buttonImageList.Images["newTab1"];
    private void newTabButton_MouseLeave(object sender, EventArgs e) => newTabButton.Image = buttonImageList.Images["newTab0"];
    private void newTabButton_MouseDown(object sender, MouseEventArgs e) => newTabButton.Image = buttonImageList.Images["newTab2"];
    private void newTabButton_MouseUp(object sender, MouseEventArgs e) => newTabButton.Image = buttonImageList.Images["newTab1"];

    private void closeTabButton_MouseEnter(object sender, EventArgs e) => closeTabButton.Image = buttonImageList.Images["closeTab1"];
    private void closeTabButton_MouseLeave(object sender, EventArgs e) => closeTabButton.Image = buttonImageList.Images["closeTab0"];
    private void closeTabButton_MouseDown(object sender, MouseEventArgs e) => closeTabButton.Image = buttonImageList.Images["closeTab2"];
    private void closeTabButton_MouseUp(object sender, MouseEventArgs e) => closeTabButton.Image = buttonImageList.Images["closeTab1"];

    private void aboutButton_MouseEnter(object sender, EventArgs e) => aboutButton.Image = buttonImageList.Images["about1"];
    private void aboutButton_MouseLeave(object sender, EventArgs e) => aboutButton.Image = buttonImageList.Images["about0"];
    private void aboutButton_MouseDown(object sender, MouseEventArgs e) => aboutButton.Image = buttonImageList.Images["about2"];
    private void aboutButton_MouseUp(object sender, MouseEventArgs e) => aboutButton.Image = buttonImageList.Images["about1"];

    /// <summary>
    /// Asks before the window closes and mentions how many tabs will go. For 3 tabs the text reads
    /// "3 Tabs werden geschlossen.", and for 1 tab it reads "1 Tab wird geschlossen.".
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        TaskDialogPage dialogPage = new()
        {
            AllowCancel = true,
            Caption = this.Text,
            Heading = "Möchten Sie das Programm beenden?",
            Text = $"{tabControl.TabCount} {(tabControl.TabCount == 1 ? "Tab wird" : "Tabs werden")} geschlossen.",
            Buttons = new() { TaskDialogButton.Yes, TaskDialogButton.No },
            DefaultButton = TaskDialogButton.No
        };
        // Only Yes lets the window close. No, Escape and the dialog's close box (allowed by
        // AllowCancel) all return something other than Yes, so they cancel the close.
        e.Cancel = TaskDialog.ShowDialog(this, dialogPage, TaskDialogStartupLocation.CenterOwner) != TaskDialogButton.Yes;
        base.OnClosing(e);
    }
}
