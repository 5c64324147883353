/*
 * A ListBox that paints every row itself: alternating row colours, an image behind selected rows
 * and, when IsMoveSed is on, the same image behind the row under the mouse. The native vertical
 * scroll bar is removed from the window style. An optional external GVScrollBar is sized in
 * OnPaint and shown or hidden in OnPaint and OnResize. Non-client painting is intercepted to draw
 * a one-colour border. The mouse handlers keep a hover index and a pressed flag that decide when
 * rows are redrawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ALLATRO.OA.Assistant.Widgets.Class;
using ALLATRO.OA.Assistant.Widgets.Properties;
using System.ComponentModel;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    /// <summary>
    /// 列表选择控件
    /// </summary>
    public class GListBox :ListBox
    {
        #region 变量
        /// <summary>
        /// 绘图对象
        /// </summary>
        Graphics g;

        /// <summary>
        /// 选中项背景
        /// </summary>
        Bitmap _ItembgImg = Resources.ComboBoxImg_Itembg;

        /// <summary>
        /// Cleared from the window style in CreateParams so the native scroll bar is never shown.
        /// </summary>
        const int WS_VSCROLL = 0x00200000;


        /// <summary>
        /// 边框颜色
        /// </summary>
        Color _BorderColor = Color.FromArgb(18, 160, 209); 
        /// <summary>
        /// 选中项字体颜色
        /// </summary>
        Color _SelectedColor = Color.FromArgb(255,255,255);
        /// <summary>
        /// 列表背景1 奇数
        /// </summary>
        Color _RowBackColor1 = Color.FromArgb(243,248,251);
        /// <summary>
        /// 列表背景2 偶数
        /// </summary>
        Color _RowBackColor2 = Color.FromArgb(255,255,255);   

        /// <summary>
        /// Row under the mouse, or -1 for none; set in OnMouseMove and reset on leave.
        /// </summary>
        int MouseSelectedIndex = -1;

        /// <summary>
        /// True between mouse down and mouse up; while it is set, every mouse move repaints.
        /// </summary>
        private bool mousedown = false;

        #endregion

        #region 属性



        /// <summary>
        /// 选择背景
        /// </summary>
        [Category("自定义属性")]
        [Description("选中项背景")]
        public System.Drawing.Bitmap ItembgImg
        {
            get 
            {
                return _ItembgImg;
            }
            // Has no Invalidate call, so a new image shows at the next repaint.
            set
            {
                _ItembgImg = value;
            }
           
        }


        /// <summary>
        /// 边框颜色
        /// </summary>
        [Category("自定义属性")]
        [Description("边框颜色")]
        [DefaultValue(typeof(Color),"18,　160,　209")]
        public Color BorderColor
        {
            get { return _BorderColor; }
            set {
                // Used by WmNcPaint for the frame colour.
                _BorderColor = value; Invalidate();}
        }

        /// <summary>
        /// 选中项字体颜色
        /// </summary>
        [Category("自定义属性")]
        [Description("选中项字体颜色")]
        [DefaultValue(typeof(Color),"255, 255, 255")]
        public Color SelectedColor
        {
            get { return _SelectedColor; }
            // Text colour for selected rows and for the hovered row.
            set { _SelectedColor = value; Invalidate(); }
        }

        /// <summary>
        /// 双数行背景颜色1
        /// </summary>
        [Category("自定义属性")]
        [Description("隔行颜色")]
        [DefaultValue(typeof(Color), "243,　248,　251")]
        public Color RowBackColor1
        {
            get { return _RowBackColor1; }
            // Used for odd indexes; index 0 uses RowBackColor2, index 1 this colour, index 2
            // RowBackColor2 again.
            set { _RowBackColor1 = value; Invalidate(); }
        }

        /// <summary>
        /// 单数行背景颜色2
        /// </summary>
        [Category("自定义属性")]
        [Description("隔行颜色")]
        [DefaultValue(typeof(Color), "255, 255, 255")]
        public Color RowBackColor2
        {
            get { return _RowBackColor2; }
            set { _RowBackColor2 = value; Invalidate(); }
        }


        /// <summary>
        /// 绑定滚动条
        /// </summary>
        [Category("自定义属性")]
        [Description("绑定的滚动条")]
        public GVScrollBar GVScroll
        {
            // Optional; when null, all scroll-bar handling is skipped.
            get;
            set;
        }

        /// <summary>
        /// 移动选择　鼠标滑动是否改变选中状态
        /// </summary>
        [Category("自定义属性")]
        [Description("移动选择")]
        public bool IsMoveSed { get; set; }
        #endregion
      

        /// <summary>
        /// 构造函数
        /// </summary>
        public GListBox()
        {

            // Variable mode makes the list call OnMeasureItem for each item, which fixes every row
            // at ItemHeight.
            this.DrawMode = DrawMode.OwnerDrawVariable;

            // With UserPaint set, OnPaint draws the whole list instead of relying on DrawItem.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.ItemHeight = 22;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.GVScroll != null)
            {
                // Maximum is the item count and ThumbHeight the number of whole rows that fit:
                // Height 200 at ItemHeight 22 gives 200 / 22 = 9.
                this.GVScroll.Maximum = Items.Count;
                this.GVScroll.ThumbHeight = Math.Abs(this.Height / this.ItemHeight);
                // Items added or removed since the last resize show or hide the bar here.
                this.GVScroll.Visible = this.Height <= Items.Count * this.ItemHeight;
            }
            
          


            #region 绘制列表
            //绘图对象
             g = e.Graphics;

          
            #region Items
            // Rectangles come from GetItemRectangle, so rows follow the list's own scroll
            // position.
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle textRectangle = GetItemRectangle(i);
                TextFormatFlags txtflags = TextFormatFlags.VerticalCenter;
                // Even indexes get _RowBackColor2 and odd ones _RowBackColor1.
                Color color = i % 2 == 0 ? _RowBackColor2 : _RowBackColor1;
                using (Brush br = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(br, textRectangle);
                }

                // Right-to-left lists align text to the right and use right-to-left reading order.
                if (RightToLeft == RightToLeft.Yes)
                {
                    txtflags |= TextFormatFlags.RightToLeft;
                    txtflags |= TextFormatFlags.Right;
                }
                // When DisplayMember is set, GetItemText reads that member from an item of any type.
                String itemtext = String.IsNullOrEmpty(this.DisplayMember) ? Items[i].ToString() : GetItemText(Items[i]);
                // Selected rows get the background image under the text, with 4, 10, 4, 10 as the
                // rectangle passed to DrawRect, and text in _SelectedColor.
                if (SelectedIndices.Contains(i))
                {
                    ImageDrawRect.DrawRect(g, _ItembgImg, textRectangle, System.Drawing.Rectangle.FromLTRB(4, 10, 4, 10), 1, 1);
                    TextRenderer.DrawText(e.Graphics, itemtext, Font, textRectangle, _SelectedColor, txtflags);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, itemtext, Font, textRectangle, ForeColor, txtflags);
                }

                // Drawn after the selection pass, so the hover look is painted over a selected row
                // as well.
                if (MouseSelectedIndex == i && IsMoveSed)
                {
                    //绘制鼠标滑过背景
                    ImageDrawRect.DrawRect(g, _ItembgImg, textRectangle, System.Drawing.Rectangle.FromLTRB(4, 10, 4, 10), 1, 1);
                    TextRenderer.DrawText(e.Graphics, itemtext, Font, textRectangle, _SelectedColor, txtflags);
                }
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// 重写大小改变时事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The base handler runs first so Height is current before it is compared with the
            // rows.
            base.OnResize(e);
            if (GVScroll != null)
            {
                // The bar is hidden only when all rows fit with room to spare. With 10 items at 22
                // it stays visible at Height 220 and is hidden at 221. OnPaint checks again when
                // items are added.
                if (this.Height > Items.Count * this.ItemHeight)
                {
                    this.GVScroll.Visible = false;
                }
                else
                {
                    this.GVScroll.Visible = true;
                }
            }
        }

      


        /// <summary>
        /// 重写
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // Removes the vertical scroll style from every window this control creates.
                CreateParams result = base.CreateParams;
                result.Style &= (~WS_VSCROLL); 
                return result;
            }
        }


        protected override void WndProc(ref Message m)
        {
            // This message goes to WmNcPaint and is not passed to the base handler again.
            if (m.Msg == 0x85)
            {
                WmNcPaint(ref m);
                return;
            }
            base.WndProc(ref m);
        }


        /// <summary>
        /// 重绘边
        /// </summary>
        /// <param name="m"></param>
        void WmNcPaint(ref Message m)
        {
            // Lets the default frame paint first, then draws the border over it.
            base.WndProc(ref m);
            if (this.BorderStyle != System.Windows.Forms.BorderStyle.None)
            {
                // The window DC covers the whole window, so the border starts at (0, 0) across the
                // full Width and Height.
                IntPtr hdc = Win32.GetWindowDC(m.HWnd);
                try
                {
                    Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                    using (Graphics g = Graphics.FromHdc(hdc))
                    {
                        ControlPaint.DrawBorder(g, rect, this._BorderColor, ButtonBorderStyle.Solid);
                    }
                }
                finally
                {
                    // Released in finally so the DC is returned even if drawing throws.
                    Win32.ReleaseDC(m.HWnd, hdc);
                }
                m.Result = IntPtr.Zero;
            }
        }



        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            // Every row gets the same height whatever the base measured.
            e.ItemHeight = this.ItemHeight;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While the button is held, each move repaints so the selection follows the drag.
            if (mousedown == true)
            {
                Invalidate();
                return;
            }
            else
              if (IsMoveSed)
              {
                  // Repaints only when the pointer reaches a different row; moving within the same
                  // row draws nothing.
                  for (int i = 0; i < Items.Count; i++)
                  {
                      if (GetItemRectangle(i).Contains(e.X, e.Y) == true && MouseSelectedIndex != i)
                      {
                          MouseSelectedIndex = i;
                          Invalidate();
                      }
                  }
              }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mousedown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mousedown = false;
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Clearing the hover index removes the hover image at the next paint.
            MouseSelectedIndex = -1;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseSelectedIndex = -1;
            Invalidate();
            base.OnMouseLeave(e);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private IContainer components;

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // 
            // GListBox
            // 

        }
        #endregion
    }
}
