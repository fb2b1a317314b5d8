namespace EllaVex;

/// <summary>A combo box that takes the width its toolbar leaves over.</summary>
public class ToolStripSpringComboBox : ToolStripComboBox
{
    public override Size GetPreferredSize(Size constrainingSize)
    {
        Size size = base.GetPreferredSize(constrainingSize);
        if (IsOnOverflow || Owner is null || Owner.Orientation == Orientation.Vertical) return size;
        int width = Owner.DisplayRectangle.Width - Margin.Horizontal;
        if (Owner.OverflowButton.Visible) width -= Owner.OverflowButton.Width + Owner.OverflowButton.Margin.Horizontal;
        foreach (ToolStripItem item in Owner.Items)
        {
            if (item != this && !item.IsOnOverflow && item.Available) width -= item.Width + item.Margin.Horizontal;
        }
        size.Width = Math.Max(width, DefaultSize.Width);
        return size;
    }

    // Mono's host keeps the combo box at its own width inside a wider item.
    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();
        ComboBox.Width = Width;
    }
}
