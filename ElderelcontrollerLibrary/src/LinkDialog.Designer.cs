namespace Elderel.controllerLibrary
{
    partial class LinkDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

       



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.externalLinkEdit = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.innerSceneEdit = new System.Windows.Forms.ComboBox();
            this.SceneLabel = new System.Windows.Forms.Label();
            this.externalLinkRadioButton = new System.Windows.Forms.RadioButton();
            this.innerSceneRadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(328, 117);
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = Elderel.ResourceLib.Resource.wdCancel;
            this.cancelButton.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Text = Elderel.ResourceLib.Resource.wdConfirm;
            this.OKButton.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.OKButton.Location = new System.Drawing.Point(248, 117);
            this.OKButton.Size = new System.Drawing.Size(75, 21);
            this.OKButton.TabIndex = 1;
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "http://",
            "https://"});
            this.comboBox1.Text = "http://";
			this.comboBox1.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F); 
            this.comboBox1.Location = new System.Drawing.Point(29, 61);
            this.comboBox1.Size = new System.Drawing.Size(77, 20);
            this.comboBox1.TabIndex = 3;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(comboBox1_SelectedIndexChanged);
            // 
            // externalLinkEdit
            // 
            this.externalLinkEdit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.externalLinkEdit.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.externalLinkEdit.FormattingEnabled = true;
            this.externalLinkEdit.Location = new System.Drawing.Point(110, 61);
            this.externalLinkEdit.Size = new System.Drawing.Size(231, 20);
            this.externalLinkEdit.TabIndex = 4;
            this.externalLinkEdit.Name = "externalLinkEdit";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(390, 129);
            this.groupBox1.Size = new System.Drawing.Size(50, 50);
			this.groupBox1.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyT, 10.5F);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.Text = "URL";
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            // 
            // innerSceneEdit
            // 
            this.innerSceneEdit.FormattingEnabled = true;
            this.innerSceneEdit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.innerSceneEdit.Location = new System.Drawing.Point(110, 61);
            this.innerSceneEdit.Size = new System.Drawing.Size(231, 20);
            this.innerSceneEdit.TabIndex = 7;
            this.innerSceneEdit.Text = Elderel.ResourceLib.Resource.wdSelectItem;
            this.innerSceneEdit.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.innerSceneEdit.Name = "innerSceneEdit";
            // 
            // SceneLabel
            // 
            this.SceneLabel.Location = new System.Drawing.Point(29, 61);
            this.SceneLabel.Size = new System.Drawing.Size(77, 20);
            this.SceneLabel.TabIndex = 6;
            this.SceneLabel.Text = Elderel.ResourceLib.Resource.wdSceneSelection;
            this.SceneLabel.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.SceneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SceneLabel.AutoSize = false;
            this.SceneLabel.Name = "SceneLabel";
            // 
            // externalLinkRadioButton
            // 
            this.externalLinkRadioButton.Location = new System.Drawing.Point(133, 27);
            this.externalLinkRadioButton.Size = new System.Drawing.Size(90, 16);
            this.externalLinkRadioButton.TabIndex = 5;
            this.externalLinkRadioButton.Text = Elderel.ResourceLib.Resource.wdWebLink;
            this.externalLinkRadioButton.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.externalLinkRadioButton.Name = "externalLinkRadioButton";
            this.externalLinkRadioButton.TabStop = true;
            this.externalLinkRadioButton.UseVisualStyleBackColor = true;
            // 
            // innerSceneRadioButton
            // 
            this.innerSceneRadioButton.Location = new System.Drawing.Point(33, 27);
            this.innerSceneRadioButton.Size = new System.Drawing.Size(90, 16);
            this.innerSceneRadioButton.TabIndex = 5;
            this.innerSceneRadioButton.Text = Elderel.ResourceLib.Resource.wdInterScene;
            this.innerSceneRadioButton.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.innerSceneRadioButton.Name = "innerSceneRadioButton";
            this.innerSceneRadioButton.TabStop = true;
            this.innerSceneRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, 100);
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 0;
            this.label1.Name = "label1";
            this.label1.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            // 
            // LinkDialog
            // 
            this.AcceptButton = this.OKButton;
            this.Text = Elderel.ResourceLib.Resource.wdHyperLink;
			this.Font = new System.Drawing.Font(ResourceLib.Resource.wdFontFaimlyC, 9.0F);
            this.ClientSize = new System.Drawing.Size(422, 150);
            this.MaximizeBox = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.innerSceneEdit);
            this.Controls.Add(this.SceneLabel);
            this.Controls.Add(this.externalLinkRadioButton);
            this.Controls.Add(this.innerSceneRadioButton);
            this.Controls.Add(this.externalLinkEdit);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "LinkDialog";
            this.Icon = Elderel.ResourceLib.Resource.newmicon;
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LinkDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox externalLinkEdit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton externalLinkRadioButton;
        private System.Windows.Forms.RadioButton innerSceneRadioButton;
        private System.Windows.Forms.ComboBox innerSceneEdit;
        private System.Windows.Forms.Label SceneLabel;

    }
}
