using System.Reflection;

namespace EllaVex;

/// <summary>Shows the product's name, version and copyright. OK closes it.</summary>
public partial class AboutBox : Form
{
    public AboutBox()
    {
        // Must come first, because it creates the labels that the lines below fill.
        InitializeComponent();
        Text = $"Info über {Application.ProductName}";
        productNameLabel.Text = Application.ProductName;
        versionLabel.Text = $"Version {Assembly.GetExecutingAssembly().GetName().Version}";
        copyrightLabel.Text = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
    }
}
