/*
 * Constructs the color picker by running designer setup first, then building its grid of clickable
 * color swatches.
 */
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public partial class GColorPicker : UserControl
    {
        public GColorPicker()
        {
            InitializeComponent();

            BuildPalette();   //初始化颜色板
        }
    }
}
