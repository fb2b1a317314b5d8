namespace EllaVex;

/// <summary>
/// Paints no highlight behind a button, because the buttons show hover and pressed through their
/// own images (suffix 1 and 2). Everything else is painted as usual.
/// </summary>
public class MyToolStripRenderer : ToolStripProfessionalRenderer
{
    protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e) { }
}
