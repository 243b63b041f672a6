namespace PTDownloader
{
    partial class frm_Main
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
            this.lblAgGuidePath = new System.Windows.Forms.Label();
            this.btnChoosePath = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.chkForceDownload = new System.Windows.Forms.CheckBox();
            this.btnOpenAgGuide = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lstStatus = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lblAgGuidePath
            // 
            this.lblAgGuidePath.AutoEllipsis = true;
            this.lblAgGuidePath.Location = new System.Drawing.Point(12, 17);
            this.lblAgGuidePath.Name = "lblAgGuidePath";
            this.lblAgGuidePath.Size = new System.Drawing.Size(300, 13);
            this.lblAgGuidePath.TabIndex = 0;
            // 
            // btnChoosePath
            // 
            this.btnChoosePath.Location = new System.Drawing.Point(320, 12);
            this.btnChoosePath.Name = "btnChoosePath";
            this.btnChoosePath.Size = new System.Drawing.Size(140, 23);
            this.btnChoosePath.TabIndex = 1;
            this.btnChoosePath.Text = "Choose AgGuide folder";
            this.btnChoosePath.UseVisualStyleBackColor = true;
            this.btnChoosePath.Click += new System.EventHandler(this.btnChoosePath_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(12, 45);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(120, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update AgGuide";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // chkForceDownload
            // 
            this.chkForceDownload.AutoSize = true;
            this.chkForceDownload.Location = new System.Drawing.Point(145, 49);
            this.chkForceDownload.Name = "chkForceDownload";
            this.chkForceDownload.Size = new System.Drawing.Size(102, 17);
            this.chkForceDownload.TabIndex = 3;
            this.chkForceDownload.Text = "Force download";
            this.chkForceDownload.UseVisualStyleBackColor = true;
            // 
            // btnOpenAgGuide
            // 
            this.btnOpenAgGuide.Location = new System.Drawing.Point(340, 45);
            this.btnOpenAgGuide.Name = "btnOpenAgGuide";
            this.btnOpenAgGuide.Size = new System.Drawing.Size(120, 23);
            this.btnOpenAgGuide.TabIndex = 4;
            this.btnOpenAgGuide.Text = "Open AgGuide";
            this.btnOpenAgGuide.UseVisualStyleBackColor = true;
            this.btnOpenAgGuide.Click += new System.EventHandler(this.btnOpenAgGuide_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 78);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(448, 23);
            this.progressBar.TabIndex = 5;
            // 
            // lstStatus
            // 
            this.lstStatus.FormattingEnabled = true;
            this.lstStatus.HorizontalScrollbar = true;
            this.lstStatus.Location = new System.Drawing.Point(12, 111);
            this.lstStatus.Name = "lstStatus";
            this.lstStatus.Size = new System.Drawing.Size(448, 186);
            this.lstStatus.TabIndex = 6;
            // 
            // frm_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 309);
            this.Controls.Add(this.lblAgGuidePath);
            this.Controls.Add(this.btnChoosePath);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.chkForceDownload);
            this.Controls.Add(this.btnOpenAgGuide);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lstStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frm_Main";
            this.Text = "PTDownloader";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frm_Main_FormClosed);
            this.Load += new System.EventHandler(this.frm_Main_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAgGuidePath;
        private System.Windows.Forms.Button btnChoosePath;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.CheckBox chkForceDownload;
        private System.Windows.Forms.Button btnOpenAgGuide;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ListBox lstStatus;
    }
}
