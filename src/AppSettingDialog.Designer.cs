namespace TelbeNix
{
    partial class AppSettingDialog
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

        private void InitializeComponent()
        {
            this.lblRotationType = new System.Windows.Forms.Label();
            this.puRotation = new System.Windows.Forms.ComboBox();
            this.lblAngle = new System.Windows.Forms.Label();
            this.txtAngle = new System.Windows.Forms.TextBox();
            this.bnOK = new System.Windows.Forms.Button();
            this.bnCancel = new System.Windows.Forms.Button();
            this.groupRotation = new System.Windows.Forms.GroupBox();
            this.groupFamilyCategory = new System.Windows.Forms.GroupBox();
            this.txtTemplateFilename = new System.Windows.Forms.TextBox();
            this.lblTemplateFilename = new System.Windows.Forms.Label();
            this.lblCategory = new System.Windows.Forms.Label();
            this.puFamilyCategory = new System.Windows.Forms.ComboBox();
            this.cbEnableRotation = new System.Windows.Forms.CheckBox();
            this.groupRotation.SuspendLayout();
            this.groupFamilyCategory.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRotationType
            // 
            this.lblRotationType.AutoSize = true;
            this.lblRotationType.Location = new System.Drawing.Point(6, 46);
            this.lblRotationType.Name = "lblRotationType";
            this.lblRotationType.Size = new System.Drawing.Size(50, 13);
            this.lblRotationType.TabIndex = 0;
            this.lblRotationType.Text = "Rotation:";
            // 
            // puRotation
            // 
            this.puRotation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.puRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.puRotation.FormattingEnabled = true;
            this.puRotation.Location = new System.Drawing.Point(105, 43);
            this.puRotation.Name = "puRotation";
            this.puRotation.Size = new System.Drawing.Size(270, 21);
            this.puRotation.TabIndex = 1;
            // 
            // lblAngle
            // 
            this.lblAngle.AutoSize = true;
            this.lblAngle.Location = new System.Drawing.Point(6, 73);
            this.lblAngle.Name = "lblAngle";
            this.lblAngle.Size = new System.Drawing.Size(80, 13);
            this.lblAngle.TabIndex = 2;
            this.lblAngle.Text = "Rotation Angle:";
            // 
            // txtAngle
            // 
            this.txtAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAngle.Location = new System.Drawing.Point(105, 70);
            this.txtAngle.Name = "txtAngle";
            this.txtAngle.Size = new System.Drawing.Size(270, 20);
            this.txtAngle.TabIndex = 3;
            // 
            // bnOK
            // 
            this.bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnOK.Location = new System.Drawing.Point(238, 215);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(75, 23);
            this.bnOK.TabIndex = 5;
            this.bnOK.Text = "OK";
            this.bnOK.UseVisualStyleBackColor = true;
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(319, 216);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 4;
            this.bnCancel.Text = "Cancel";
            this.bnCancel.UseVisualStyleBackColor = true;
            this.bnCancel.Click += new System.EventHandler(this.bnCancel_Click);
            // 
            // groupRotation
            // 
            this.groupRotation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupRotation.Controls.Add(this.cbEnableRotation);
            this.groupRotation.Controls.Add(this.lblRotationType);
            this.groupRotation.Controls.Add(this.puRotation);
            this.groupRotation.Controls.Add(this.lblAngle);
            this.groupRotation.Controls.Add(this.txtAngle);
            this.groupRotation.Location = new System.Drawing.Point(13, 12);
            this.groupRotation.Name = "groupRotation";
            this.groupRotation.Size = new System.Drawing.Size(381, 112);
            this.groupRotation.TabIndex = 6;
            this.groupRotation.TabStop = false;
            this.groupRotation.Text = "Import Rotation:";
            // 
            // groupFamilyCategory
            // 
            this.groupFamilyCategory.Controls.Add(this.txtTemplateFilename);
            this.groupFamilyCategory.Controls.Add(this.lblTemplateFilename);
            this.groupFamilyCategory.Controls.Add(this.lblCategory);
            this.groupFamilyCategory.Controls.Add(this.puFamilyCategory);
            this.groupFamilyCategory.Location = new System.Drawing.Point(13, 130);
            this.groupFamilyCategory.Name = "groupFamilyCategory";
            this.groupFamilyCategory.Size = new System.Drawing.Size(381, 79);
            this.groupFamilyCategory.TabIndex = 7;
            this.groupFamilyCategory.TabStop = false;
            this.groupFamilyCategory.Text = "Family Category:";
            // 
            // txtTemplateFilename
            // 
            this.txtTemplateFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplateFilename.Location = new System.Drawing.Point(105, 47);
            this.txtTemplateFilename.Name = "txtTemplateFilename";
            this.txtTemplateFilename.ReadOnly = true;
            this.txtTemplateFilename.Size = new System.Drawing.Size(270, 20);
            this.txtTemplateFilename.TabIndex = 5;
            // 
            // lblTemplateFilename
            // 
            this.lblTemplateFilename.AutoSize = true;
            this.lblTemplateFilename.Location = new System.Drawing.Point(6, 55);
            this.lblTemplateFilename.Name = "lblTemplateFilename";
            this.lblTemplateFilename.Size = new System.Drawing.Size(52, 13);
            this.lblTemplateFilename.TabIndex = 4;
            this.lblTemplateFilename.Text = "Filename:";
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(6, 22);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(52, 13);
            this.lblCategory.TabIndex = 2;
            this.lblCategory.Text = "Category:";
            // 
            // puFamilyCategory
            // 
            this.puFamilyCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.puFamilyCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.puFamilyCategory.FormattingEnabled = true;
            this.puFamilyCategory.Location = new System.Drawing.Point(105, 19);
            this.puFamilyCategory.Name = "puFamilyCategory";
            this.puFamilyCategory.Size = new System.Drawing.Size(270, 21);
            this.puFamilyCategory.TabIndex = 3;
            this.puFamilyCategory.SelectedIndexChanged += new System.EventHandler(this.puFamilyCategory_SelectedIndexChanged);
            // 
            // cbEnableRotation
            // 
            this.cbEnableRotation.AutoSize = true;
            this.cbEnableRotation.Location = new System.Drawing.Point(9, 20);
            this.cbEnableRotation.Name = "cbEnableRotation";
            this.cbEnableRotation.Size = new System.Drawing.Size(102, 17);
            this.cbEnableRotation.TabIndex = 4;
            this.cbEnableRotation.Text = "Enable Rotation";
            this.cbEnableRotation.UseVisualStyleBackColor = true;
            this.cbEnableRotation.CheckedChanged += new System.EventHandler(this.cbEnableRotation_CheckedChanged);
            // 
            // AppSettingDialog
            // 
            this.AcceptButton = this.bnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(406, 251);
            this.Controls.Add(this.groupFamilyCategory);
            this.Controls.Add(this.groupRotation);
            this.Controls.Add(this.bnOK);
            this.Controls.Add(this.bnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AppSettingDialog";
            this.Text = "AppSettingDialog";
            this.Load += new System.EventHandler(this.AppSettingDialog_Load);
            this.groupRotation.ResumeLayout(false);
            this.groupRotation.PerformLayout();
            this.groupFamilyCategory.ResumeLayout(false);
            this.groupFamilyCategory.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblRotationType;
        private System.Windows.Forms.ComboBox puRotation;
        private System.Windows.Forms.Label lblAngle;
        private System.Windows.Forms.TextBox txtAngle;
        private System.Windows.Forms.Button bnOK;
        private System.Windows.Forms.Button bnCancel;
        private System.Windows.Forms.GroupBox groupRotation;
        private System.Windows.Forms.GroupBox groupFamilyCategory;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.ComboBox puFamilyCategory;
        private System.Windows.Forms.TextBox txtTemplateFilename;
        private System.Windows.Forms.Label lblTemplateFilename;
        private System.Windows.Forms.CheckBox cbEnableRotation;
    }
}
