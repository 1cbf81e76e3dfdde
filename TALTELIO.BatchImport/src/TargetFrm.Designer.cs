namespace TALTELIO.BatchImport
{
    partial class TargetFrm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TargetFrm));
            this.targetTree = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // targetTree
            // 
            this.targetTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.targetTree.Location = new System.Drawing.Point(0, 0);
            this.targetTree.Name = "targetTree";
            this.targetTree.Size = new System.Drawing.Size(264, 423);
            this.targetTree.TabIndex = 0;
            this.targetTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.targetTree_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "folder-yellow-32.png");
            // 
            // TargetFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 423);
            this.Controls.Add(this.targetTree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TargetFrm";
            this.Text = "目标树";
            this.Load += new System.EventHandler(this.TargetFrm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TreeView targetTree;
        private System.Windows.Forms.ImageList imageList1;
    }
}
