/*
 * Stand-in for SHDocVw, Internet Explorer's interop assembly, which does not exist under Mono: the
 * interface of the ActiveX browser with the two events that MainForm subscribes to. The stand-in
 * Stubs.WebBrowser implements it and raises them from its script subset.
 */
namespace SHDocVw;

public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
public delegate void DWebBrowserEvents2_WindowClosingEventHandler(bool IsChildWindow, ref bool Cancel);

public interface WebBrowser
{
    event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
    event DWebBrowserEvents2_WindowClosingEventHandler WindowClosing;
}
