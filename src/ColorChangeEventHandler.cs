using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets
{
    /// <summary>
    /// GColorPicker.ColorChangeEvent 的委托；选中的颜色由 sender 的 SelectedColor 读取。
    /// </summary>
    public delegate void ColorChangeEventHandler(object sender, MouseEventArgs e);
}
