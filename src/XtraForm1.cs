/*
 * Sets up an empty DevExpress form from its resource file; the designer container field stays null
 * here, so disposal only runs the base form's cleanup.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChangeManagement
{
    public class XtraForm1 : DevExpress.XtraEditors.XtraForm
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraForm1));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "XtraForm1";
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        public XtraForm1()
        {
            InitializeComponent();
        }
    }
}
