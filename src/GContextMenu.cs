/*
 * A ContextMenuStrip that gets a GToolScriptRenderer at construction; Dispose releases the
 * designer container along with the strip.
 */
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GContextMenu : ContextMenuStrip
    {
        private System.ComponentModel.IContainer components;

        #region "释放资源"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region "Windows Form Designer generated code"

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        public GContextMenu()
        {
            InitializeComponent();
            // Set after InitializeComponent, so each new menu draws with this renderer unless a
            // caller replaces it.
            Renderer = new GToolScriptRenderer();
        }
    }
}
