namespace Network_Setup
{
    partial class WaitMsgForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.WaitLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // WaitLabel
            // 
            this.WaitLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WaitLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WaitLabel.Location = new System.Drawing.Point(0, 0);
            this.WaitLabel.Name = "WaitLabel";
            this.WaitLabel.Size = new System.Drawing.Size(300, 80);
            this.WaitLabel.TabIndex = 0;
            this.WaitLabel.Text = "Please wait, reading the network board...";
            this.WaitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitMsgForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.ControlBox = false;
            this.Controls.Add(this.WaitLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "WaitMsgForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Network Setup";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label WaitLabel;
    }
}
