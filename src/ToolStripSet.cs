using System.Drawing;
using System.Windows.Forms;
namespace ALLATRO.OA.Assistant.Widgets.Control
{
    /// <summary>
    /// 定义ToolStripRenderer使用时的结构元组
    /// </summary>
    public class ToolStripSet
    {
        /// <summary>
        /// 默认按钮的背景
        /// </summary>
        public Bitmap _toolBtnimg;
        /// <summary>
        /// 分隔按钮按下的背景
        /// </summary>
        public Bitmap _toolSplitBtn_leftimg;
        /// <summary>
        /// 分隔按钮按下的下拉按钮背景
        /// </summary>
        public Bitmap _toolSplitBtn_rightimg;
        /// <summary>
        /// 下拉菜单按钮的背景
        /// </summary>
        public Bitmap _toolDropDownBtnimg;
        /// <summary>
        /// 向下的三角箭头图片
        /// </summary>
        public Bitmap _toolArrowpic;
        /// <summary>
        /// 向上的三角箭头图片
        /// </summary>
        public Bitmap _toolArrowimg;
        /// <summary>
        /// 默认按钮的宽度
        /// </summary>
        public int _tbtnw;
        /// <summary>
        /// 默认按钮的高度
        /// </summary>
        public int _tbtnh;
        /// <summary>
        /// 分隔按钮的宽度
        /// </summary>
        public int _tSpBtnw;
        /// <summary>
        /// 下拉菜单按钮的宽度
        /// </summary>
        public int _tStDrDoBtn;
        /// <summary>
        /// 内边距的设置
        /// </summary>
        public Padding _paddint;
        /// <summary>
        /// 背景色
        /// </summary>
        public Color _bgcolor;
        /// <summary>
        /// 初始化一个新的要求的图片数据的类
        /// </summary>
        /// <param name="bt1">默认按钮的背景</param>
        /// <param name="bt2">分隔按钮按下的背景</param>
        /// <param name="bt3">分隔按钮按下的下拉按钮背景</param>
        /// <param name="bt4">下拉菜单按钮的背景</param>
        /// <param name="bt5">向下的三角箭头图片</param>
        /// <param name="bt6">向上的三角箭头图片</param>
        /// <param name="tbtnw">默认按钮的宽度</param>
        /// <param name="tbtnh">默认按钮的高度</param>
        /// <param name="tSpBtnw">分隔按钮的宽度</param>
        /// <param name="tStDrDoBtn">下拉菜单按钮的宽度</param>
        /// <param name="paddint">内边距的设置</param>
        /// <param name="bgcolor">背景色</param>
        public ToolStripSet(Bitmap bt1, Bitmap bt2, Bitmap bt3, Bitmap bt4, Bitmap bt5, Bitmap bt6, int tbtnw, int tbtnh, int tSpBtnw, int tStDrDoBtn, Padding paddint, Color bgcolor)
        {
            // Images are kept by reference, not copied, and nulls are stored without a check, so
            // disposing a bitmap elsewhere leaves this set holding a disposed image.
            _toolBtnimg = bt1;
            _toolSplitBtn_leftimg = bt2;
            _toolSplitBtn_rightimg = bt3;
            _toolDropDownBtnimg = bt4;
            // bt5 is the down arrow and bt6 the up arrow; the two field names differ only by pic
            // versus img, so keep this pairing when editing.
            _toolArrowpic = bt5;
            _toolArrowimg = bt6;
            // Sizes are stored as given, so zero or negative values reach the renderer unchanged.
            _tbtnw = tbtnw;
            _tbtnh = tbtnh;
            _tSpBtnw = tSpBtnw;
            _tStDrDoBtn = tStDrDoBtn;
            // Padding and Color are structs, so these fields hold copies of the caller's values.
            _paddint = paddint;
            _bgcolor = bgcolor;
        }
    }
}
