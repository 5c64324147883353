using System;
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    /// <summary>
    /// GComboBox 的下拉框：承载 GComboBoxItem 面板，无内边距，大小随面板。
    /// </summary>
    public class GDropDown : ToolStripDropDown
    {
        private readonly GComboBoxItem content;
        private readonly ToolStripControlHost host;

        public GDropDown(GComboBoxItem content)
        {
            this.content = content;
            // The panel keeps its own font, so hosting it changes no font and does not scale it.
            Font = content.Font;
            host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            Padding = Padding.Empty;
            AutoSize = false;
            Items.Add(host);
            Fit(content, EventArgs.Empty);
            // The panel changes its size whenever the combo's items change, even while open.
            content.SizeChanged += Fit;
        }

        /// <summary>
        /// A click on the combo itself does not close the list here: the combo's MouseDown
        /// toggles it.
        /// </summary>
        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            GComboBox box = content.box;
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && box.RectangleToScreen(box.ClientRectangle).Contains(MousePosition))
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Closes the drop-down, so Closed is raised; Mono's Hide() only hides it.
        /// </summary>
        public new void Hide()
        {
            Close();
        }

        private void Fit(object sender, EventArgs e)
        {
            host.Size = content.Size;
            Size = content.Size;
        }
    }
}
