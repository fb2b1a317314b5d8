namespace EllaVex;
partial class AboutBox {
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
        this.productNameLabel = new System.Windows.Forms.Label();
        this.versionLabel = new System.Windows.Forms.Label();
        this.copyrightLabel = new System.Windows.Forms.Label();
        this.okButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // productNameLabel
        // 
        this.productNameLabel.AutoSize = true;
        this.productNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
        this.productNameLabel.Location = new System.Drawing.Point(12, 12);
        this.productNameLabel.Name = "productNameLabel";
        this.productNameLabel.TabIndex = 0;
        // 
        // versionLabel
        // 
        this.versionLabel.AutoSize = true;
        this.versionLabel.Location = new System.Drawing.Point(12, 48);
        this.versionLabel.Name = "versionLabel";
        this.versionLabel.TabIndex = 1;
        // 
        // copyrightLabel
        // 
        this.copyrightLabel.AutoSize = true;
        this.copyrightLabel.Location = new System.Drawing.Point(12, 76);
        this.copyrightLabel.Name = "copyrightLabel";
        this.copyrightLabel.TabIndex = 2;
        // 
        // okButton
        // 
        this.okButton.AutoSize = true;
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Location = new System.Drawing.Point(262, 112);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(90, 30);
        this.okButton.TabIndex = 3;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = true;
        // 
        // AboutBox
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.okButton;
        this.ClientSize = new System.Drawing.Size(364, 154);
        this.Controls.Add(this.productNameLabel);
        this.Controls.Add(this.versionLabel);
        this.Controls.Add(this.copyrightLabel);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutBox";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label productNameLabel;
    private System.Windows.Forms.Label versionLabel;
    private System.Windows.Forms.Label copyrightLabel;
    private System.Windows.Forms.Button okButton;
}
