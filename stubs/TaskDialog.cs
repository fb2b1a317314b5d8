/*
 * Stand-in for WinForms' TaskDialog, which neither .NET Framework 4.8 nor Mono has: a modal form
 * centred on its owner with the page's caption, heading and text and one button for each visible
 * TaskDialogButton. Only the members that MainForm uses are here.
 */
namespace System.Windows.Forms;

/// <summary>
/// Only CenterOwner exists in this stub; the real enum also has CenterScreen.
/// </summary>
public enum TaskDialogStartupLocation
{
    CenterOwner,
}

public class TaskDialogButton
{
    /// <summary>
    /// These labels are fixed German text in this stub, whereas the real standard buttons take
    /// their text from Windows.
    /// </summary>
    public static TaskDialogButton Yes { get; } = new() { Text = "&Ja" };
    public static TaskDialogButton No { get; } = new() { Text = "&Nein" };
    public static TaskDialogButton Cancel { get; } = new() { Text = "Abbrechen" };

    public string Text { get; set; } = string.Empty;
    public bool AllowCloseDialog { get; set; } = true;
    public bool Visible { get; set; } = true;
    public event EventHandler? Click;

    internal void OnClick() => Click?.Invoke(this, EventArgs.Empty);
}

public class TaskDialogPage
{
    public string Caption { get; set; } = string.Empty;
    public string Heading { get; set; } = string.Empty;
    public string Text { get; set; } = string.Empty;
    public bool AllowCancel { get; set; }
    public List<TaskDialogButton> Buttons { get; set; } = new();
    public TaskDialogButton? DefaultButton { get; set; }
}

public static class TaskDialog
{
    /// <summary>
    /// Returns the button that closed the dialog, or TaskDialogButton.Cancel when Escape or the
    /// close box closed it. Without AllowCancel, those two do nothing.
    /// </summary>
    public static TaskDialogButton ShowDialog(IWin32Window owner, TaskDialogPage page, TaskDialogStartupLocation startupLocation)
    {
        // This stub never reads startupLocation and always centres the form on its owner, which
        // matches CenterOwner.
        TaskDialogButton? result = null;
        using Form form = new()
        {
            Text = page.Caption,
            StartPosition = FormStartPosition.CenterParent,
            FormBorderStyle = FormBorderStyle.FixedDialog,
            MinimizeBox = false,
            MaximizeBox = false,
            ShowInTaskbar = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            KeyPreview = true,
        };
        FlowLayoutPanel panel = new() { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
        Label heading = new() { Text = page.Heading, AutoSize = true, Font = new Font(form.Font.FontFamily, form.Font.Size * 1.3f, FontStyle.Bold) };
        FlowLayoutPanel buttons = new() { AutoSize = true, Anchor = AnchorStyles.Right };
        panel.Controls.Add(heading);
        panel.Controls.Add(new Label { Text = page.Text, AutoSize = true, MaximumSize = new Size(400, 0) });
        panel.Controls.Add(buttons);
        form.Controls.Add(panel);
        foreach (TaskDialogButton dialogButton in page.Buttons.Where(b => b.Visible))
        {
            Button button = new() { Text = dialogButton.Text, AutoSize = true };
            button.Click += (_, _) =>
            {
                dialogButton.OnClick();
                if (dialogButton.AllowCloseDialog)
                {
                    result = dialogButton;
                    form.Close();
                }
            };
            buttons.Controls.Add(button);
            if (dialogButton == page.DefaultButton)
            {
                form.AcceptButton = button;
                form.ActiveControl = button;
            }
        }
        form.KeyDown += (_, e) =>
        {
            if (e.KeyCode == Keys.Escape) form.Close();
        };
        form.FormClosing += (_, e) =>
        {
            if (result is null)
            {
                if (page.AllowCancel) result = TaskDialogButton.Cancel;
                else e.Cancel = true;
            }
        };
        form.ShowDialog(owner);
        return result!;
    }
}
