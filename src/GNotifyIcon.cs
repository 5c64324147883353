/*
 * Creates the notify-icon component, whose constructor only runs designer setup, which creates the
 * container that Dispose later releases.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    /// <summary>
    /// GNotifyIcon组件
    /// </summary>
    public partial class GNotifyIcon : Component
    {
        public GNotifyIcon()
        {
            InitializeComponent();
        }
    }
}
