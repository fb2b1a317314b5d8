namespace EllaVex;
partial class MainForm {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EllaVex.MainForm));
        this.buttonImageList = new System.Windows.Forms.ImageList(this.components);
        this.tabControl = new System.Windows.Forms.TabControl();
        this.tabPage1 = new System.Windows.Forms.TabPage();
        this.tabPage2 = new System.Windows.Forms.TabPage();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.newTabButton = new System.Windows.Forms.ToolStripButton();
        this.closeTabButton = new System.Windows.Forms.ToolStripButton();
        this.aboutButton = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.settingsButton = new System.Windows.Forms.ToolStripButton();
        this.menuItemImageList = new System.Windows.Forms.ImageList(this.components);
        this.tabControl.SuspendLayout();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonImageList
        // 
        this.buttonImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.buttonImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("buttonImageList.ImageStream")));
        this.buttonImageList.TransparentColor = System.Drawing.Color.Transparent;
        this.buttonImageList.Images.SetKeyName(0, "goBack0");
        this.buttonImageList.Images.SetKeyName(1, "goBack1");
        this.buttonImageList.Images.SetKeyName(2, "goBack2");
        this.buttonImageList.Images.SetKeyName(3, "goForward0");
        this.buttonImageList.Images.SetKeyName(4, "goForward1");
        this.buttonImageList.Images.SetKeyName(5, "goForward2");
        this.buttonImageList.Images.SetKeyName(6, "newTab0");
        this.buttonImageList.Images.SetKeyName(7, "newTab1");
        this.buttonImageList.Images.SetKeyName(8, "newTab2");
        this.buttonImageList.Images.SetKeyName(9, "closeTab0");
        this.buttonImageList.Images.SetKeyName(10, "closeTab1");
        this.buttonImageList.Images.SetKeyName(11, "closeTab2");
        this.buttonImageList.Images.SetKeyName(12, "about0");
        this.buttonImageList.Images.SetKeyName(13, "about1");
        this.buttonImageList.Images.SetKeyName(14, "about2");
        this.buttonImageList.Images.SetKeyName(15, "navigate0");
        this.buttonImageList.Images.SetKeyName(16, "navigate1");
        this.buttonImageList.Images.SetKeyName(17, "navigate2");
        this.buttonImageList.Images.SetKeyName(18, "refresh0");
        this.buttonImageList.Images.SetKeyName(19, "refresh1");
        this.buttonImageList.Images.SetKeyName(20, "refresh2");
        this.buttonImageList.Images.SetKeyName(21, "stop0");
        this.buttonImageList.Images.SetKeyName(22, "stop1");
        this.buttonImageList.Images.SetKeyName(23, "stop2");
        // 
        // tabControl
        // 
        this.tabControl.AllowDrop = true;
        this.tabControl.Controls.Add(this.tabPage1);
        this.tabControl.Controls.Add(this.tabPage2);
        this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControl.Location = new System.Drawing.Point(0, 31);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(800, 419);
        this.tabControl.TabIndex = 0;
        this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
        // 
        // tabPage1
        // 
        this.tabPage1.Location = new System.Drawing.Point(4, 29);
        this.tabPage1.Name = "tabPage1";
        this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage1.Size = new System.Drawing.Size(792, 386);
        this.tabPage1.TabIndex = 0;
        this.tabPage1.Text = "tabPage1";
        this.tabPage1.UseVisualStyleBackColor = true;
        // 
        // tabPage2
        // 
        this.tabPage2.Location = new System.Drawing.Point(4, 29);
        this.tabPage2.Name = "tabPage2";
        this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage2.Size = new System.Drawing.Size(792, 386);
        this.tabPage2.TabIndex = 1;
        this.tabPage2.Text = "tabPage2";
        this.tabPage2.UseVisualStyleBackColor = true;
        // 
        // toolStrip
        // 
        this.toolStrip.AllowDrop = true;
        this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTabButton,
            this.closeTabButton,
            this.aboutButton,
            this.toolStripSeparator1,
            this.settingsButton});
        this.toolStrip.Location = new System.Drawing.Point(0, 0);
        this.toolStrip.Name = "toolStrip";
        this.toolStrip.Size = new System.Drawing.Size(800, 31);
        this.toolStrip.TabIndex = 1;
        this.toolStrip.DragDrop += new System.Windows.Forms.DragEventHandler(this.toolStrip_DragDrop);
        this.toolStrip.DragEnter += new System.Windows.Forms.DragEventHandler(this.toolStrip_DragEnter);
        // 
        // newTabButton
        // 
        this.newTabButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.newTabButton.Image = ((System.Drawing.Image)(resources.GetObject("newTabButton.Image")));
        this.newTabButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.newTabButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.newTabButton.Name = "newTabButton";
        this.newTabButton.Size = new System.Drawing.Size(29, 28);
        this.newTabButton.ToolTipText = "Neuer Tab";
        this.newTabButton.Click += new System.EventHandler(this.newTabButton_Click);
        this.newTabButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.newTabButton_MouseDown);
        this.newTabButton.MouseEnter += new System.EventHandler(this.newTabButton_MouseEnter);
        this.newTabButton.MouseLeave += new System.EventHandler(this.newTabButton_MouseLeave);
        this.newTabButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.newTabButton_MouseUp);
        // 
        // closeTabButton
        // 
        this.closeTabButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.closeTabButton.Image = ((System.Drawing.Image)(resources.GetObject("closeTabButton.Image")));
        this.closeTabButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.closeTabButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.closeTabButton.Name = "closeTabButton";
        this.closeTabButton.Size = new System.Drawing.Size(29, 28);
        this.closeTabButton.Text = "toolStripButton6";
        this.closeTabButton.ToolTipText = "Tab Schließen";
        this.closeTabButton.Click += new System.EventHandler(this.closeTabButton_Click);
        this.closeTabButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeTabButton_MouseDown);
        this.closeTabButton.MouseEnter += new System.EventHandler(this.closeTabButton_MouseEnter);
        this.closeTabButton.MouseLeave += new System.EventHandler(this.closeTabButton_MouseLeave);
        this.closeTabButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.closeTabButton_MouseUp);
        // 
        // aboutButton
        // 
        this.aboutButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.aboutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.aboutButton.Image = ((System.Drawing.Image)(resources.GetObject("aboutButton.Image")));
        this.aboutButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        this.aboutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.aboutButton.Name = "aboutButton";
        this.aboutButton.Size = new System.Drawing.Size(29, 28);
        this.aboutButton.ToolTipText = "About";
        this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
        this.aboutButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.aboutButton_MouseDown);
        this.aboutButton.MouseEnter += new System.EventHandler(this.aboutButton_MouseEnter);
        this.aboutButton.MouseLeave += new System.EventHandler(this.aboutButton_MouseLeave);
        this.aboutButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.aboutButton_MouseUp);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
        this.toolStripSeparator1.Visible = false;
        // 
        // settingsButton
        // 
        this.settingsButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.settingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.settingsButton.Image = ((System.Drawing.Image)(resources.GetObject("settingsButton.Image")));
        this.settingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.settingsButton.Name = "settingsButton";
        this.settingsButton.Size = new System.Drawing.Size(29, 28);
        this.settingsButton.Visible = false;
        // 
        // menuItemImageList
        // 
        this.menuItemImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.menuItemImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("menuItemImageList.ImageStream")));
        this.menuItemImageList.TransparentColor = System.Drawing.Color.Transparent;
        this.menuItemImageList.Images.SetKeyName(0, "goHome");
        this.menuItemImageList.Images.SetKeyName(1, "goSearch");
        this.menuItemImageList.Images.SetKeyName(2, "refresh");
        this.menuItemImageList.Images.SetKeyName(3, "stop");
        this.menuItemImageList.Images.SetKeyName(4, "print");
        this.menuItemImageList.Images.SetKeyName(5, "pageSetup");
        this.menuItemImageList.Images.SetKeyName(6, "saveAs");
        this.menuItemImageList.Images.SetKeyName(7, "properties");
        this.menuItemImageList.Images.SetKeyName(8, "scriptErrorsOn");
        this.menuItemImageList.Images.SetKeyName(9, "scriptErrorsOff");
        this.menuItemImageList.Images.SetKeyName(10, "editOn");
        this.menuItemImageList.Images.SetKeyName(11, "editOff");
        this.menuItemImageList.Images.SetKeyName(12, "cookie");
        this.menuItemImageList.Images.SetKeyName(13, "favorites");
        this.menuItemImageList.Images.SetKeyName(14, "more");
        this.menuItemImageList.Images.SetKeyName(15, "user");
        this.menuItemImageList.Images.SetKeyName(16, "computer");
        this.menuItemImageList.Images.SetKeyName(17, "network");
        this.menuItemImageList.Images.SetKeyName(18, "explorer");
        this.menuItemImageList.Images.SetKeyName(19, "trash");
        this.menuItemImageList.Images.SetKeyName(20, "recent");
        this.menuItemImageList.Images.SetKeyName(21, "settings");
        this.menuItemImageList.Images.SetKeyName(22, "sync");
        this.menuItemImageList.Images.SetKeyName(23, "exe");
        this.menuItemImageList.Images.SetKeyName(24, "shield");
        this.menuItemImageList.Images.SetKeyName(25, "connect");
        this.menuItemImageList.Images.SetKeyName(26, "windows");
        this.menuItemImageList.Images.SetKeyName(27, "tool");
        this.menuItemImageList.Images.SetKeyName(28, "note");
        this.menuItemImageList.Images.SetKeyName(29, "hh");
        this.menuItemImageList.Images.SetKeyName(30, "check");
        this.menuItemImageList.Images.SetKeyName(31, "iexplore");
        this.menuItemImageList.Images.SetKeyName(32, "adapter");
        this.menuItemImageList.Images.SetKeyName(33, "sound");
        this.menuItemImageList.Images.SetKeyName(34, "device");
        this.menuItemImageList.Images.SetKeyName(35, "taskmgr");
        this.menuItemImageList.Images.SetKeyName(36, "inetcpl");
        this.menuItemImageList.Images.SetKeyName(37, "cmd");
        this.menuItemImageList.Images.SetKeyName(38, "norlero");
        this.menuItemImageList.Images.SetKeyName(39, "blank");
        // 
        // MainForm
        // 
        this.AllowDrop = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(800, 450);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.toolStrip);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "MainForm";
        this.Text = "NorleRo Navigator";
        this.tabControl.ResumeLayout(false);
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ImageList buttonImageList;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton newTabButton;
    private System.Windows.Forms.ToolStripButton closeTabButton;
    private System.Windows.Forms.ToolStripButton aboutButton;
    private System.Windows.Forms.ImageList menuItemImageList;
    private System.Windows.Forms.ToolStripButton settingsButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
}
