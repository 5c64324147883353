using System.Windows.Forms;
using System.ComponentModel;


namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public partial class GNotifyIcon : Component
    {
        private System.ComponentModel.IContainer components;
        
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
            this.components = new System.ComponentModel.Container();
        }
    }
}
