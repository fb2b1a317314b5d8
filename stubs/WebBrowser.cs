/*
 * Stand-in for Internet Explorer's WebBrowser control, which has no engine under Mono. It renders
 * nothing: the page's source shows as text in a TextBox. It loads files and http(s) addresses in
 * 4 KiB steps on a timer, keeps the history, raises the control's events and runs a small script
 * subset (document.designMode, window.open, window.close). It is its own ActiveXInstance, the
 * SHDocVw.WebBrowser whose NewWindow3 and WindowClosing events MainForm subscribes to.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Stubs;

public class WebBrowser : Control, SHDocVw.WebBrowser
{
    private readonly TextBox view = new() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
    private readonly System.Windows.Forms.Timer timer = new() { Interval = 1 };
    private readonly CookieContainer cookies = new();
    private readonly List<Uri> history = new();
    private int historyIndex = -1;
    // The load in progress: its address, the history entry it goes back or forward to (-1 for a
    // new entry), and what has been read of it so far.
    private string pendingAddress = string.Empty;
    private int pendingIndex;
    private Uri? pendingUrl;
    private WebResponse? response;
    private Stream? stream;
    private readonly MemoryStream content = new();
    private string designMode = "off";

    public WebBrowser()
    {
        Controls.Add(view);
        timer.Tick += (_, _) => ReadChunk();
    }

    public event WebBrowserNavigatedEventHandler? Navigated;
    public event EventHandler? DocumentTitleChanged;
    public event EventHandler? StatusTextChanged;
    public event EventHandler? CanGoBackChanged;
    public event EventHandler? CanGoForwardChanged;
    public event WebBrowserProgressChangedEventHandler? ProgressChanged;
    public event SHDocVw.DWebBrowserEvents2_NewWindow3EventHandler? NewWindow3;
    public event SHDocVw.DWebBrowserEvents2_WindowClosingEventHandler? WindowClosing;

    public Uri? Url { get; private set; }
    public HtmlDocument? Document { get; private set; }
    public string DocumentTitle { get; private set; } = string.Empty;
    public string StatusText { get; private set; } = string.Empty;
    public bool CanGoBack => historyIndex > 0;
    public bool CanGoForward => historyIndex < history.Count - 1;
    public bool ScriptErrorsSuppressed { get; set; }
    public object ActiveXInstance => this;

    public void Navigate(string address) => Load(address, -1);
    public void GoBack() { if (CanGoBack) Load(history[historyIndex - 1].OriginalString, historyIndex - 1); }
    public void GoForward() { if (CanGoForward) Load(history[historyIndex + 1].OriginalString, historyIndex + 1); }
    public override void Refresh() { if (historyIndex >= 0) Load(history[historyIndex].OriginalString, historyIndex); }
    public void GoHome() => Navigate(ReadSetting("Start Page"));
    public void GoSearch() => Navigate(ReadSetting("Search Page"));

    /// <summary>Ends the load in progress: no further chunk is read.</summary>
    public void Stop()
    {
        timer.Stop();
        response?.Close();
        response = null;
        stream = null;
    }

    // Printing and Internet Explorer's own dialogs are not rebuilt.
    public void Print() => Console.WriteLine($"Print {Url}");
    public void ShowPrintDialog() => Console.WriteLine($"ShowPrintDialog {Url}");
    public void ShowPrintPreviewDialog() => Console.WriteLine($"ShowPrintPreviewDialog {Url}");
    public void ShowPageSetupDialog() => Console.WriteLine($"ShowPageSetupDialog {Url}");
    public void ShowSaveAsDialog() => Console.WriteLine($"ShowSaveAsDialog {Url}");
    public void ShowPropertiesDialog() => Console.WriteLine($"ShowPropertiesDialog {Url}");

    private static string ReadSetting(string name) =>
        Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main")?.GetValue(name) as string ?? "about:blank";

    private void Load(string address, int index)
    {
        Stop();
        pendingAddress = address;
        pendingIndex = index;
        pendingUrl = null;
        content.SetLength(0);
        if (!IsScript(address))
        {
            StatusText = address;
            StatusTextChanged?.Invoke(this, EventArgs.Empty);
        }
        timer.Start();
    }

    private static bool IsScript(string address) => address?.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase) == true;

    private void ReadChunk()
    {
        try
        {
            if (stream is null)
            {
                if (IsScript(pendingAddress))
                {
                    Stop();
                    RunScript(Uri.UnescapeDataString(pendingAddress.Substring("javascript:".Length)));
                    return;
                }
                pendingUrl = Uri.TryCreate(pendingAddress, UriKind.Absolute, out Uri? uri) ? uri : new Uri(Path.GetFullPath(pendingAddress));
                if (pendingUrl.IsFile) pendingUrl = new Uri(pendingUrl.AbsoluteUri);
                if (pendingUrl.OriginalString == "about:blank")
                {
                    Finish(string.Empty, true, string.Empty);
                    return;
                }
                WebRequest request = WebRequest.Create(pendingUrl);
                if (request is HttpWebRequest httpRequest) httpRequest.CookieContainer = cookies;
                response = request.GetResponse();
                stream = response.GetResponseStream();
            }
            byte[] buffer = new byte[4096];
            int read = stream.Read(buffer, 0, buffer.Length);
            if (read > 0)
            {
                content.Write(buffer, 0, read);
                ProgressChanged?.Invoke(this, new WebBrowserProgressChangedEventArgs(content.Length, Math.Max(response!.ContentLength, content.Length)));
                return;
            }
            bool isHtml = response is HttpWebResponse ? response.ContentType.Contains("html") : Regex.IsMatch(pendingUrl!.AbsolutePath, @"\.html?$", RegexOptions.IgnoreCase);
            Finish(Encoding.UTF8.GetString(content.ToArray()), isHtml, response is HttpWebResponse ? cookies.GetCookieHeader(pendingUrl!) : string.Empty);
        }
        catch (Exception ex)
        {
            // A failed load still ends as a navigation, to a page that tells the error.
            Finish($"<html><body>{WebUtility.HtmlEncode(ex.Message)}</body></html>", true, string.Empty);
        }
    }

    private void Finish(string text, bool isHtml, string cookie)
    {
        Stop();
        bool couldGoBack = CanGoBack, couldGoForward = CanGoForward;
        Url = pendingUrl;
        if (Url is not null)
        {
            if (pendingIndex < 0)
            {
                history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                history.Add(Url);
                historyIndex = history.Count - 1;
            }
            else historyIndex = pendingIndex;
        }
        designMode = "off";
        view.ReadOnly = true;
        Document = new HtmlDocument(this, isHtml, cookie);
        Document.Text = text;
        DocumentTitle = isHtml ? WebUtility.HtmlDecode(Regex.Match(text, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value.Trim()) : string.Empty;
        Navigated?.Invoke(this, new WebBrowserNavigatedEventArgs(Url));
        DocumentTitleChanged?.Invoke(this, EventArgs.Empty);
        if (CanGoBack != couldGoBack) CanGoBackChanged?.Invoke(this, EventArgs.Empty);
        if (CanGoForward != couldGoForward) CanGoForwardChanged?.Invoke(this, EventArgs.Empty);
        ProgressChanged?.Invoke(this, new WebBrowserProgressChangedEventArgs(-1, content.Length));
        StatusText = "Fertig";
        StatusTextChanged?.Invoke(this, EventArgs.Empty);
    }

    internal void Show(string text) => view.Text = text;

    /// <summary>
    /// The script subset: "document.designMode" returns the mode, "document.designMode='on'" sets
    /// it, "window.open('address')" raises NewWindow3 and "window.close()" raises WindowClosing.
    /// Any other code gives null.
    /// </summary>
    internal object? RunScript(string code)
    {
        Match match = Regex.Match(code, @"^\s*document\.designMode\s*(?:=\s*'([^']*)'\s*)?;?\s*$");
        if (match.Success)
        {
            if (match.Groups[1].Success)
            {
                designMode = match.Groups[1].Value;
                view.ReadOnly = designMode != "on";
            }
            return designMode;
        }
        bool cancel = false;
        match = Regex.Match(code, @"^\s*window\.open\('([^']*)'\)\s*;?\s*$");
        if (match.Success)
        {
            object window = this;
            NewWindow3?.Invoke(ref window, ref cancel, 0, Url?.OriginalString ?? string.Empty, match.Groups[1].Value);
        }
        else if (Regex.IsMatch(code, @"^\s*window\.close\(\)\s*;?\s*$"))
        {
            WindowClosing?.Invoke(false, ref cancel);
        }
        return null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            Stop();
            timer.Dispose();
        }
        base.Dispose(disposing);
    }
}

/// <summary>The loaded document: its source text, its cookie and the script entry point.</summary>
public class HtmlDocument
{
    private readonly WebBrowser owner;
    private readonly bool isHtml;
    private string text = string.Empty;

    internal HtmlDocument(WebBrowser owner, bool isHtml, string cookie)
    {
        this.owner = owner;
        this.isHtml = isHtml;
        Cookie = cookie;
    }

    public string Cookie { get; }

    internal string Text
    {
        get => text;
        set => owner.Show(text = value);
    }

    public HtmlElement CreateElement(string elementTag) => new(this, elementTag, -1);

    /// <summary>A document always has a head, as Internet Explorer's parser makes one.</summary>
    public HtmlElement[] GetElementsByTagName(string tagName)
    {
        int count = Regex.Matches(text, $@"<{tagName}[\s>/]", RegexOptions.IgnoreCase).Count;
        if (count == 0 && tagName.Equals("head", StringComparison.OrdinalIgnoreCase)) count = 1;
        return Enumerable.Range(0, count).Select(index => new HtmlElement(this, tagName, index)).ToArray();
    }

    /// <summary>Only "eval" runs, and only in an HTML document: otherwise the result is null.</summary>
    public object? InvokeScript(string scriptName, object[] args) =>
        isHtml && scriptName == "eval" ? owner.RunScript((string)args[0]) : null;
}

/// <summary>An element of the document, found by its tag and its place among those tags.</summary>
public class HtmlElement
{
    private readonly HtmlDocument document;
    private readonly string tagName;
    private readonly int index;
    private readonly Dictionary<string, string> attributes = new();

    internal HtmlElement(HtmlDocument document, string tagName, int index)
    {
        this.document = document;
        this.tagName = tagName;
        this.index = index;
    }

    public void SetAttribute(string attributeName, string value) => attributes[attributeName] = value;

    /// <summary>Puts the child's markup at the end of this element in the document's text.</summary>
    public HtmlElement AppendChild(HtmlElement newElement)
    {
        string markup = $"<{newElement.tagName}{string.Concat(newElement.attributes.Select(a => $" {a.Key}=\"{WebUtility.HtmlEncode(a.Value)}\""))}>";
        MatchCollection ends = Regex.Matches(document.Text, $@"</{tagName}\s*>", RegexOptions.IgnoreCase);
        document.Text = index < ends.Count
            ? document.Text.Insert(ends[index].Index, markup)
            : $"<{tagName}>{markup}</{tagName}>{document.Text}";
        return newElement;
    }
}
