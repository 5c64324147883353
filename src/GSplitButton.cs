/*
 * A Button split into two click zones: a narrow one SplLength pixels wide and a wider one for the
 * rest, with IsSplit putting the narrow zone on the right or the left. The mouse move, down and up
 * handlers hit-test the cursor against the left-zone rectangle and record the result in state and
 * _LeftFocus. A left-button release raises LeftOnClick or RightOnClick and shows ConMenuStrip
 * under the narrow zone. OnPaint turns state and focus into a frame number for ImageDrawRect, then
 * draws the image and text inside a 4-pixel inset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GSplitButton : Button
    {
        /// <summary>
        /// 记录自定义SplitButton状态
        /// </summary>
        State state = State.Normal;

        /// <summary>
        /// 按钮背景图片
        /// </summary>
        private Bitmap _BackImg = Properties.Resources.GSplitButtonImg;

        /// <summary>
        /// 按钮背景光泽重绘边界
        /// </summary>
        private Rectangle _BacklightLTRB;

        /// <summary>
        /// 是否允许Tab焦点
        /// </summary>
        private bool _IsTabFocus = true;

        /// <summary>
        /// SplitButton分割区域宽度
        /// </summary>
        private int _SplLength = 22;

        /// <summary>
        /// 记录左区是否获取焦点
        /// </summary>
        private int _LeftFocus = 1;

        /// <summary>
        /// 记录右区分割线
        /// </summary>
        private ISsplit _ISsplit = ISsplit.Right;

        /// <summary>
        /// SplitButton菜单
        /// </summary>
        private ContextMenuStrip _ConMenuStrip;

        /// <summary>
        /// Reassigned on every paint to a new SolidBrush in the current ForeColor and disposed at
        /// the end of OnPaint; no other member uses it.
        /// </summary>
        private Brush brush;

        private System.ComponentModel.IContainer components;

        public delegate void LeftOnClickEventHandler(object sender);

        /// <summary>
        /// 左区被点击
        /// </summary>
        public event LeftOnClickEventHandler LeftOnClick;

        /// <summary>
        /// Raised on a left-button release inside the control but outside the left rectangle; in
        /// Right mode it comes just before ConMenuStrip is shown.
        /// </summary>
        public delegate void RightOnClickEventHandler(object sender);

        /// <summary>
        /// 右区被点击
        /// </summary>
        public event RightOnClickEventHandler RightOnClick;

        [Description("按钮背景图片"), Category("自定义属性")]
        public Bitmap BackImg
        {
            get { return _BackImg; }
            // A new image repaints at once; a null image makes OnPaint fall back to standard
            // Button painting.
            set { _BackImg = value; Invalidate(); }
        }

        [Description("按钮背景光泽重绘边界"), Category("自定义属性")]
        public Rectangle BacklightLTRB
        {
            get { return _BacklightLTRB; }
            // Unlike BackImg, this setter does not repaint. OnPaint passes X, Y, Width and Height
            // as left, top, right and bottom to Rectangle.FromLTRB, and an empty value selects 10,
            // 10, 30, 10 instead.
            set { _BacklightLTRB = value; }
        }

        [Description("是否允许Tab焦点"), Category("自定义属性"), DefaultValue(true)]
        public bool IsTabFocus
        {
            get { return _IsTabFocus; }
            set { _IsTabFocus = value; }
        }

        [Category("自定义属性")]
        public ISsplit IsSplit
        {
            get { return _ISsplit; }
            set { _ISsplit = value; }
        }

        [Category("自定义属性")]
        public int SplLength
        {
            get { return _SplLength; }
            // With the default 83 by 22 size and a Right split, the left zone covers x 0 to 60 and
            // the narrow zone x 61 to 82, because Rectangle.Contains excludes the right edge.
            set { _SplLength = value; }
        }

        [Description("SplitBotton菜单"), Category("自定义属性")]
        public ContextMenuStrip ConMenuStrip
        {
            get { return _ConMenuStrip; }
            set { _ConMenuStrip = value; }
        }

        public GSplitButton()
        {
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer together send all drawing,
            // background included, through OnPaint into an off-screen buffer, which avoids flicker
            // on the repaints from mouse movement.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            // Required for the Transparent BackColor assigned below; without this style, setting a
            // transparent back color throws.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            Width = 83;
            Height = 22;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control drops any hover or pressed frame, but _LeftFocus is kept, so the
            // focus frame stays on the zone last pressed.
            state = State.Normal;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hover only chooses between the two over states; Invalidate runs on every move, even
            // when the state did not change.
            if (_ISsplit == ISsplit.Right)
            {
                Rectangle LButton = new Rectangle(0, 0, Width - _SplLength, Height);
                if (LButton.Contains(e.X, e.Y))
                {
                    state = State.LeftMouseOver;
                }
                else
                {
                    state = State.RightMouseOver;
                }
            }
            else
            {
                Rectangle LButton = new Rectangle(0, 0, _SplLength, Height);
                if (LButton.Contains(e.X, e.Y))
                {
                    state = State.LeftMouseOver;
                }
                else
                {
                    state = State.RightMouseOver;
                }
            }
            this.Invalidate();
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Records the pressed zone in both state and _LeftFocus; _LeftFocus outlives the press and
        /// chooses which focus frame OnPaint draws later. This handler does not call Invalidate
        /// itself.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_ISsplit == ISsplit.Right)
            {
                Rectangle LButton = new Rectangle(0, 0, Width - _SplLength, Height);
                if (LButton.Contains(e.X, e.Y))
                {
                    state = State.LeftMouseDown;
                    _LeftFocus = 1;
                }
                else
                {
                    state = State.RightMouseDown;
                    _LeftFocus = 0;
                }
            }
            else
            {
                Rectangle LButton = new Rectangle(0, 0, _SplLength, Height);
                if (LButton.Contains(e.X, e.Y))
                {
                    state = State.LeftMouseDown;
                    _LeftFocus = 1;
                }
                else
                {
                    state = State.RightMouseDown;
                    _LeftFocus = 0;
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// A release in the control outside the left rectangle takes the right-zone branch; a
        /// release outside the control clicks neither zone.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only a left-button release clicks a zone and resets state; base.OnMouseUp runs for
            // every button.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (_ISsplit == ISsplit.Right)
                {
                    Rectangle LButton = new Rectangle(0, 0, Width - _SplLength, Height);
                    if (LButton.Contains(e.X, e.Y))
                    {
                        if (LeftOnClick != null)
                        {
                            LeftOnClick(this);
                        }
                    }
                    else if (ClientRectangle.Contains(e.X, e.Y))
                    {
                        if (RightOnClick != null)
                        {
                            RightOnClick(this);
                        }
                        if (_ConMenuStrip != null)
                        {
                            // Show takes client coordinates, so the menu opens at the left edge of
                            // the narrow zone, two pixels below the bottom: point (61, 24) for an
                            // 83 by 22 button.
                            _ConMenuStrip.Show(this, new Point(Width - _SplLength, Height + 2));
                        }
                    }
                }
                else
                {
                    // In Left mode the narrow left zone both raises LeftOnClick and opens the menu
                    // at its own left edge, while the wider zone raises RightOnClick and shows no
                    // menu.
                    Rectangle LButton = new Rectangle(0, 0, _SplLength, Height);
                    if (LButton.Contains(e.X, e.Y))
                    {
                        if (LeftOnClick != null)
                        {
                            LeftOnClick(this);
                        }
                        if (_ConMenuStrip != null)
                        {
                            _ConMenuStrip.Show(this, new Point(0, Height + 2));
                        }
                    }
                    else if (ClientRectangle.Contains(e.X, e.Y))
                    {
                        if (RightOnClick != null)
                        {
                            RightOnClick(this);
                        }
                    }
                }
                // Reset and repaint whichever zone, or none, was hit; a focused button then draws
                // its focus frame.
                state = State.Normal;
                this.Invalidate();
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackImg == null)
            {
                base.OnPaint(e);
                return;
            }
            int drawState = (int)state;

            // Focus replaces the normal and hover frames with the LeftFocus or RightFocus frame.
            // Pressed frames keep priority.
            if (_IsTabFocus && Focused)
            {
                if (state != State.LeftMouseDown && state != State.RightMouseDown)
                {

                    // After a press in the right zone _LeftFocus is 0, so a focused button in the
                    // Normal state draws frame 7 (RightFocus); the default of 1 gives frame 4
                    // (LeftFocus) before any press.
                    if (_LeftFocus == 1)
                    {
                        drawState = (int)State.LeftFocus;
                    }
                    else
                    {
                        drawState = (int)State.RightFocus;
                    }
                }
            }

            Rectangle clientRectangle = this.ClientRectangle;
            Graphics graphics = e.Graphics;
            // Painting the background first lets the transparent BackColor take effect under the
            // image.
            InvokePaintBackground(this, new PaintEventArgs(e.Graphics, ClientRectangle));
            // An exception thrown while drawing the background is caught and ignored, so the image
            // and text are still drawn.
            try
            {
                if (BackImg != null)
                {
                    if (_BacklightLTRB != Rectangle.Empty)
                    {
                        Class.ImageDrawRect.DrawRect(graphics, BackImg, clientRectangle, Rectangle.FromLTRB(_BacklightLTRB.X, _BacklightLTRB.Y, _BacklightLTRB.Width, _BacklightLTRB.Height), drawState, 7);
                    }
                    else
                    {
                        Class.ImageDrawRect.DrawRect(graphics, BackImg, clientRectangle, Rectangle.FromLTRB(10, 10, 30, 10), drawState, 7);
                    }
                }
            }
            catch { }

            Image image = null;
            Size textSize = Size.Empty;
            Size imageSize = Size.Empty;

            // Image takes priority; otherwise the ImageList entry at ImageIndex is used, and an
            // ImageIndex of -1 means no image.
            if (Image != null)
                image = Image;
            else if (ImageList != null && ImageIndex != -1)
                image = ImageList.Images[ImageIndex];

            if (image != null)
            {
                imageSize.Width = image.Width;
                imageSize.Height = image.Height;
            }

            // HotkeyPrefix.Show matches the DrawString call below; the measured size is capped at
            // the client area and rounded up to whole pixels.
            using (StringFormat stringFormat = new StringFormat())
            {
                stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                SizeF sizeF = graphics.MeasureString(Text, Font, new SizeF(clientRectangle.Width, clientRectangle.Height), stringFormat);
                textSize = Size.Ceiling(sizeF);
            }

            // Four pixels of padding per side: an 83 by 22 button leaves a 75 by 14 area at (4, 4)
            // for aligning the image and text.
            clientRectangle.Inflate(-4, -4);
            if ((imageSize.Width * imageSize.Height) != 0)
            {
                Rectangle iR = clientRectangle;
                iR = Class.ImageDrawRect.HAlignWithin(imageSize, iR, ImageAlign);
                iR = Class.ImageDrawRect.VAlignWithin(imageSize, iR, ImageAlign);

                if (!Enabled)
                    ControlPaint.DrawImageDisabled(graphics, image, iR.Left, iR.Top, BackColor);
                else
                    graphics.DrawImage(image, iR.Left, iR.Top, image.Width, image.Height);
            }

            Rectangle tR = clientRectangle;
            tR = Class.ImageDrawRect.HAlignWithin(textSize, tR, TextAlign);
            tR = Class.ImageDrawRect.VAlignWithin(textSize, tR, TextAlign);

            StringFormat sF = new StringFormat();
            sF.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

            if (RightToLeft == RightToLeft.Yes)
                sF.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            // Brush and format are created and disposed on each paint.
            brush = new SolidBrush(this.ForeColor);
            graphics.DrawString(Text, Font, brush, tR, sF);
            brush.Dispose();
            sF.Dispose();
        }

        /// <summary>
        /// 根据SplitButton状态枚举
        /// </summary>
        public enum State
        {
            /// <summary>
            /// Numbering starts at 1, so the int cast in OnPaint gives 1 for Normal up to 7 for
            /// RightFocus.
            /// </summary>
            Normal = 1,
            LeftMouseOver,
            LeftMouseDown,
            /// <summary>
            /// LeftFocus and RightFocus are never assigned to state. They are reached only through
            /// drawState in OnPaint.
            /// </summary>
            LeftFocus,
            RightMouseOver,
            RightMouseDown,
            RightFocus
        }

        /// <summary>
        /// 绘制SplitButton分割线位置
        /// </summary>
        public enum ISsplit
        {
            /// <summary>
            /// Right, the default, puts the SplLength zone at the right edge; Left puts it at the
            /// left edge, where it becomes the left zone.
            /// </summary>
            Left = 0,
            Right
        }

        /// <summary>
        /// 释放所有资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
