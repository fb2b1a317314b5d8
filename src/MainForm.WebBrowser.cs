/*
 * Connects one tab's WebBrowser control to that tab's own toolbar and status bar. Buttons and menu
 * items issue navigation, printing and document commands, and the browser's events update the
 * address box, history list, title, status text and progress bar. Favorites are read from the
 * user's Favorites folder and rebuilt each time that menu closes. Pop-up windows and script-driven
 * window closes are routed to NewTab and CloseTab, so every page stays inside a tab.
 */
namespace EllaVex;

public partial class MainForm
{
    /// <summary>
    /// Depends on a fixed toolbar layout. Items 0–5 and 9–14 carry the actual button, menu or combo
    /// box in their Tag, while item 6 is itself the file drop-down. In the status bar, item 0 is
    /// the progress bar and item 1 is the label. If that layout changes, the casts below throw
    /// InvalidCastException or NullReferenceException.
    /// </summary>
    private void InitializeWebBrowser(WebBrowser webBrowser, TabPage newTab, ToolStrip toolStrip, StatusStrip statusStrip)
    {
        var progressBar = (ToolStripProgressBar)statusStrip.Items[0];
        var statusLabel = (ToolStripStatusLabel)statusStrip.Items[1];
        // The real button is reached through the toolbar item's Tag, not through the item itself.
        ToolStripButton goBackButton = (ToolStripButton)toolStrip.Items[0].Tag;

        goBackButton.MouseEnter += (_, _) => goBackButton.Image = buttonImageList.Images["goBack1"];
        goBackButton.MouseLeave += (_, _) => goBackButton.Image = buttonImageList.Images["goBack0"];
        goBackButton.MouseDown += (_, _) => goBackButton.Image = buttonImageList.Images["goBack2"];
        goBackButton.MouseUp += (_, _) => goBackButton.Image = buttonImageList.Images["goBack1"];
        goBackButton.Click += (_, _) =>
        {
            webBrowser.GoBack();
        };

        ToolStripButton goForwardButton = (ToolStripButton)toolStrip.Items[1].Tag;
        
        goForwardButton.MouseEnter += (_, _) => goForwardButton.Image = buttonImageList.Images["goForward1"];
        goForwardButton.MouseLeave += (_, _) => goForwardButton.Image = buttonImageList.Images["goForward0"];
        goForwardButton.MouseDown += (_, _) => goForwardButton.Image = buttonImageList.Images["goForward2"];
        goForwardButton.MouseUp += (_, _) => goForwardButton.Image = buttonImageList.Images["goForward1"];
        goForwardButton.Click += (_, _) =>
        {
            webBrowser.GoForward();
        };

        ToolStripButton refreshButton = (ToolStripButton)toolStrip.Items[2].Tag;

        refreshButton.MouseEnter += (_, _) => refreshButton.Image = buttonImageList.Images["refresh1"];
        refreshButton.MouseLeave += (_, _) => refreshButton.Image = buttonImageList.Images["refresh0"];
        refreshButton.MouseDown += (_, _) => refreshButton.Image = buttonImageList.Images["refresh2"];
        refreshButton.MouseUp += (_, _) => refreshButton.Image = buttonImageList.Images["refresh1"];
        refreshButton.Click += (_, _) =>
        {
            webBrowser.Refresh();
        };

        ToolStripButton stopButton = (ToolStripButton)toolStrip.Items[3].Tag;

        stopButton.MouseEnter += (_, _) => stopButton.Image = buttonImageList.Images["stop1"];
        stopButton.MouseLeave += (_, _) => stopButton.Image = buttonImageList.Images["stop0"];
        stopButton.MouseDown += (_, _) => stopButton.Image = buttonImageList.Images["stop2"];
        stopButton.MouseUp += (_, _) => stopButton.Image = buttonImageList.Images["stop1"];
        stopButton.Click += (_, _) =>
        {
            webBrowser.Stop();         
        };

        ToolStripMenuItem favoritesButton = (ToolStripMenuItem)toolStrip.Items[4].Tag;

        ToolStripMenuItem moreButton = (ToolStripMenuItem)toolStrip.Items[5].Tag;

        // The foreach variable is a fresh variable on each pass, so every Click handler keeps its
        // own target's URL.
        foreach (NavigationTarget target in moreNavigationTargets)
        {
            ToolStripMenuItem targetItem = new(target.Text, menuItemImageList.Images[target.ImageKey]);
            targetItem.Click += (_, _) => webBrowser.Navigate(target.URL);
            moreButton.DropDownItems.Add(targetItem);
        }

        // Items 0–3 of this drop-down are, in order: a blank page, the home page, the search page
        // and a fixed site. Items 4–9 are wired further down.
        var fileMenu = (ToolStripDropDownButton)toolStrip.Items[6];
        
        fileMenu.DropDown.Items[0].Click += (_, _) => webBrowser.Navigate("about:blank");
        fileMenu.DropDown.Items[1].Click += (_, _) => webBrowser.GoHome();
        fileMenu.DropDown.Items[2].Click += (_, _) => webBrowser.GoSearch();
        fileMenu.DropDown.Items[3].Click += (_, _) => webBrowser.Navigate("https://www.homepage.example/");

        // Adds one menu item named after the folder (the last part of location) and fills it with
        // the folder's contents. Subfolders become nested submenus through recursion, and .url
        // files become clickable items. Other files are skipped. The extension test ignores case,
        // so "News.URL" also matches.
        void LoadFavoritesRecursively(string location, ToolStripMenuItem parentItem)
        {
            try
            {
                string[] entries = Directory.GetFileSystemEntries(location);
                ToolStripMenuItem entry = new(Path.GetFileName(location));
                parentItem.DropDownItems.Add(entry);
                foreach (string item in entries)
                {
                    if (Directory.Exists(item))
                    {
                        LoadFavoritesRecursively(item, entry);
                    }
                    else if (File.Exists(item) && Path.GetExtension(item).Equals(".url", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Tag keeps the full path of the shortcut for ChildClick. When no icon can
                        // be extracted, the ?. leaves the image null. The icon is released once
                        // ToBitmap has copied it.
                        using Icon? icon = Icon.ExtractAssociatedIcon(item);
                        ToolStripMenuItem child = new(Path.GetFileNameWithoutExtension(item))
                        {
                            Tag = item,
                            Image = icon?.ToBitmap(),
                            ImageScaling = ToolStripItemImageScaling.SizeToFit
                        };
                        child.Click += ChildClick;
                        entry.DropDownItems.Add(child);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading a folder shows a message box. That folder's item is
                // then never created, because the exception comes before Add.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Opens the .url file stored in the clicked item's Tag and navigates to the value read
        // with key "URL" in the "InternetShortcut" section. Reading or navigation errors are shown
        // in a message box.
        void ChildClick(object? sender, EventArgs e)
        {
            try
            {
                IniFile ini = new((string)((ToolStripMenuItem)sender!).Tag!);
                webBrowser.Navigate(ini.Read("URL", string.Empty, "InternetShortcut")!);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Fills a throwaway root item and then moves the contents of its only child (the Favorites
        // folder item) directly into the favorites menu. This keeps the Favorites folder's name
        // out of the menu.
        void UpdateFavoritesMenu(object? sender, EventArgs e)
        {
            favoritesButton.DropDownItems.Clear();
            using ToolStripMenuItem rootItem = new();
            string favorites = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            // Mono on Linux has no Favorites path: the folder Windows uses by default stands in.
            if (favorites.Length == 0) favorites = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Favorites");
            LoadFavoritesRecursively(favorites, rootItem);
            // When the folder could not be read, LoadFavoritesRecursively added nothing to move.
            if (rootItem.DropDownItems.Count == 0) return;
            // ToArray takes a copy first, because adding an item to another menu removes it from
            // its previous owner. Enumerating the live collection while doing that would fail.
            foreach (ToolStripMenuItem child in ((ToolStripMenuItem)rootItem.DropDownItems[0]).DropDownItems.Cast<ToolStripMenuItem>().ToArray())
            {
                favoritesButton.DropDownItems.Add(child);
            }
        }

        // The menu is rebuilt whenever its drop-down closes, so changes in the Favorites folder
        // appear the next time it opens.
        favoritesButton.DropDown.Closing += UpdateFavoritesMenu;
        UpdateFavoritesMenu(null, EventArgs.Empty);

        // Items 4–9 of the file menu: print, print dialog, print preview, page setup, save as
        // and properties. Each one calls the matching WebBrowser method.
        fileMenu.DropDown.Items[4].Click += (_, _) => webBrowser.Print();
        fileMenu.DropDown.Items[5].Click += (_, _) => webBrowser.ShowPrintDialog();
        fileMenu.DropDown.Items[6].Click += (_, _) => webBrowser.ShowPrintPreviewDialog();
        fileMenu.DropDown.Items[7].Click += (_, _) => webBrowser.ShowPageSetupDialog();
        fileMenu.DropDown.Items[8].Click += (_, _) => webBrowser.ShowSaveAsDialog();
        fileMenu.DropDown.Items[9].Click += (_, _) => webBrowser.ShowPropertiesDialog();

        // Toolbar items 7 and 8 are not read here. The indexes continue at 9.
        ToolStripMenuItem scriptErrorsSuppressedButton = (ToolStripMenuItem)toolStrip.Items[9].Tag;

        // Flips ScriptErrorsSuppressed first, then sets the label and icon from the new value. The
        // menu item always describes the action the next click will take.
        void ShowOrDontShowScriptErrors()
        {
            webBrowser.ScriptErrorsSuppressed = !webBrowser.ScriptErrorsSuppressed;
            scriptErrorsSuppressedButton.Text = webBrowser.ScriptErrorsSuppressed ? "Skript&fehler anzigen" : "Skript&fehler ignorieren";
            scriptErrorsSuppressedButton.Image = webBrowser.ScriptErrorsSuppressed ? menuItemImageList.Images["scriptErrorsOn"] : menuItemImageList.Images["scriptErrorsOff"];
        }

        scriptErrorsSuppressedButton.Click += (_, _) => ShowOrDontShowScriptErrors();

        ToolStripMenuItem compatibilityViewButton = (ToolStripMenuItem)toolStrip.Items[10].Tag;

        // Adds a meta element with X-UA-Compatible set to IE=edge to the first head element of the
        // loaded document. It does nothing when no document is loaded.
        void SetCompatibilityView()
        {
            if (webBrowser.Document is not null)
            {
                HtmlElement meta = webBrowser.Document.CreateElement("meta");
                meta.SetAttribute("http-equiv", "X-UA-Compatible");
                meta.SetAttribute("content", "IE=edge");
                webBrowser.Document.GetElementsByTagName("head")[0].AppendChild(meta);
            }
        }

        compatibilityViewButton.Click += (_, _) => SetCompatibilityView();

        ToolStripMenuItem editButton = (ToolStripMenuItem)toolStrip.Items[11].Tag;

        void ToggleEditMode()
        {
            if (webBrowser.Document != null)
            {
                // A null result from evaluating document.designMode is treated as a document that
                // cannot be edited. Otherwise designMode is set to 'on'. This handler never turns
                // it off.
                if (webBrowser.Document.InvokeScript("eval", new object[] { "document.designMode;" })?.ToString() is null)
                {
                    MessageBox.Show("Das Bearbeiten ist nur mit kompatiblen Dokumenten verfügbar.", Text);
                    return;
                }
                webBrowser.Document.InvokeScript("eval", new object[] { "document.designMode='on';" });
            }
        }

        editButton.Click += (_, _) => ToggleEditMode();

        ToolStripMenuItem cookieButton = (ToolStripMenuItem)toolStrip.Items[12].Tag;

        // Shows the document's cookie string in a task dialog, or "(nichts zu sehen)" when it is
        // empty.
        void ShowCookie()
        {
            if (webBrowser.Document != null)
            {
                string cookie = webBrowser.Document.Cookie;
                TaskDialogPage cookieDialog = new()
                {
                    Caption = Text,
                    Heading = "HTTP Cookie",
                    Text = string.IsNullOrEmpty(cookie) ? "(nichts zu sehen)" : cookie,
                    Buttons =
                    {
                         new TaskDialogButton(){Text = "&Kopieren", AllowCloseDialog = false, Visible = !string.IsNullOrEmpty(cookie) },
                         new TaskDialogButton() { Text = "&Schließen", AllowCloseDialog = true }
                    },
                    AllowCancel = true,
                };
                // Copy has AllowCloseDialog false, so the dialog stays open after copying. Because
                // Copy is hidden when there is no cookie, the clipboard only ever receives a real
                // cookie string.
                cookieDialog.DefaultButton = cookieDialog.Buttons[1];
                cookieDialog.Buttons[0].Click += (_, _) => Clipboard.SetText(cookieDialog.Text);
                TaskDialog.ShowDialog(this, cookieDialog, TaskDialogStartupLocation.CenterOwner);
            }
        }

        cookieButton.Click += (_, _) => ShowCookie();

        var navigateButton = (ToolStripButton)toolStrip.Items[13].Tag;

        navigateButton.MouseEnter += (_, _) => navigateButton.Image = buttonImageList.Images["navigate1"];
        navigateButton.MouseLeave += (_, _) => navigateButton.Image = buttonImageList.Images["navigate0"];
        navigateButton.MouseDown += (_, _) => navigateButton.Image = buttonImageList.Images["navigate2"];
        navigateButton.MouseUp += (_, _) => navigateButton.Image = buttonImageList.Images["navigate1"];

        var urlComboBox = (ToolStripSpringComboBox)toolStrip.Items[14].Tag;

        // Pressing Enter in the address box navigates to its text, just as the navigate button
        // does.
        urlComboBox.KeyDown += (_, e) =>
        {
            if (e.KeyCode == Keys.Enter)
                webBrowser.Navigate(urlComboBox.Text);
        };

        // Uses the same format order as the toolbar drop (Unicode text, plain text, files). Of
        // several dropped files, only the first one is opened in this tab.
        void NavigateToStringByDragAndDrop(object? sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
            if (e.Data is not null)
            {
                if (e.Data.GetFormats().Contains(DataFormats.UnicodeText)) webBrowser.Navigate((string?)e.Data.GetData(DataFormats.UnicodeText));
                else if (e.Data.GetFormats().Contains(DataFormats.Text)) webBrowser.Navigate((string?)e.Data.GetData(DataFormats.Text));
                else if (e.Data.GetFormats().Contains(DataFormats.FileDrop) && (string[]?)e.Data.GetData(DataFormats.FileDrop) is { } fileDrops)
                {
                    webBrowser.Navigate(fileDrops[0]);
                }
            }
        }

        urlComboBox.DragEnter += (_, e) => e.Effect = DragDropEffects.Copy;
        urlComboBox.DragDrop += NavigateToStringByDragAndDrop;

        // On focus, removes the selection and enables the navigate button only if the box already
        // contains text.
        urlComboBox.Enter += (_, _) =>
        {
            urlComboBox.SelectionLength = 0;
            navigateButton.Enabled = urlComboBox.Text.Length > 0;
        };

        // Clears the selection whenever the box repaints while it is not selected.
        urlComboBox.Paint += (_, e) =>
        {
            if (!urlComboBox.Selected)
                urlComboBox.SelectionLength = 0;
        };

        navigateButton.Click += (_, _) => webBrowser.Navigate(urlComboBox.Text);

        // After each navigation, the file menu is enabled only if a document exists. Without a
        // document the progress bar is reset.
        webBrowser.Navigated += (_, _) =>
        {
            bool isNavigated = webBrowser.Document != null;
            fileMenu.Enabled = isNavigated;
            if (!isNavigated)
            {
                progressBar.Value = 0;
                progressBar.ToolTipText = string.Empty;
            }
            string? url = webBrowser.Url?.OriginalString;
            urlComboBox.Text = url ?? string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                // The history is kept free of duplicates, with the newest entry first. With items
                // [b, a], navigating to a removes a and inserts it at the front, giving [a, b],
                // and the box then selects it.
                if (urlComboBox.Items.IndexOf(url) != -1)
                {
                    urlComboBox.Items.Remove(url);
                }
                urlComboBox.Items.Insert(0, url);
                urlComboBox.SelectedIndex = 0;
            }
        };

        // Uses the document title when there is one. Otherwise it uses the file name from the URL
        // path, so "/docs/page.html" gives "page.html". With no Url it shows an empty string.
        webBrowser.DocumentTitleChanged += (_, _) => newTab.Text = !string.IsNullOrEmpty(webBrowser.DocumentTitle) ? webBrowser.DocumentTitle : Path.GetFileName(webBrowser.Url?.AbsolutePath) ?? string.Empty;
        webBrowser.StatusTextChanged += (_, _) => statusLabel.Text = webBrowser.StatusText;
        webBrowser.CanGoBackChanged += (_, _) => goBackButton.Enabled = webBrowser.CanGoBack;
        webBrowser.CanGoForwardChanged += (_, _) => goForwardButton.Enabled = webBrowser.CanGoForward;
        // -1 or current equal to maximum counts as finished: the bar is shown full at 1/1 with
        // "Fertig". In any other case, 500 of 2000 gives Maximum 2000, Value 500 and "Wird
        // geladen: 500 von 2000 Bytes".
        webBrowser.ProgressChanged += (_, e) =>
        {
            if (e.CurrentProgress == -1 || e.CurrentProgress == e.MaximumProgress)
            {
                progressBar.Maximum = 1;
                progressBar.Value = 1;
                progressBar.ToolTipText = "Fertig";
                return;
            }
            try
            {
                // Values beyond the int range make Convert throw OverflowException, and a Value
                // above Maximum throws ArgumentOutOfRangeException. The empty catch leaves the bar
                // as far as it got.
                progressBar.Maximum = Convert.ToInt32(e.MaximumProgress);
                progressBar.Value = Convert.ToInt32(e.CurrentProgress);
                progressBar.ToolTipText = $"Wird geladen: {e.CurrentProgress} von {e.MaximumProgress} Bytes";
            }
            catch { }
        };

        webBrowser.AllowDrop = true;

        // The underlying ActiveX object provides NewWindow3 and WindowClosing, which the managed
        // WebBrowser control does not expose.
        SHDocVw.WebBrowser axWebBrowser = (SHDocVw.WebBrowser)webBrowser.ActiveXInstance!;
        axWebBrowser.NewWindow3 += (ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl) =>
        {
            // Opens the requested address in a new tab. Setting Cancel stops the browser from
            // opening a separate window.
            NewTab(bstrUrl);
            Cancel = true;
        };
        axWebBrowser.WindowClosing += (bool IsChildWindow, ref bool Cancel) =>
        {
            // A script-initiated window close removes this tab. Setting Cancel stops the control
            // from handling the close itself.
            CloseTab(newTab);
            Cancel = true;
        };
    }
}
