/*
 * Draws a small user control as a rounded box with three nested one-pixel borders over an optional
 * background image. Each paint goes into an off-screen bitmap that is then copied to the screen.
 * Mouse enter and leave flip a private hover state, which picks the hover or default colour for
 * each border ring and triggers a repaint. A GIF background animates only while the pointer is
 * over the control: entering starts ImageAnimator, each frame change invalidates, and painting
 * advances the frame before drawing. Every property setter invalidates, so changes show on the
 * next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GHeadBox : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Radius in pixels used for all four corners of the border and background paths; 3 by
        /// default.
        /// </summary>
        private int _CornerRadius = 3;
        /// <summary>
        /// Starts as State.None, the enum's zero value, so the default border colours are used
        /// until the pointer first enters.
        /// </summary>
        private State ThisState;
        /// <summary>
        /// Set by the BackImage setter; true only while the current image's raw format is GIF, and
        /// it gates every ImageAnimator call.
        /// </summary>
        private bool _IsGif=false;
        public GHeadBox()
        {
            InitializeComponent();

            // UserPaint with AllPaintingInWmPaint makes OnPaint draw everything, and double
            // buffering cuts flicker on hover repaints; transparent back colour support lets the
            // BackColor assignment below work.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
            BackColor = Color.Transparent;
        }

        [DefaultValue(3)]
        [Category("自定义属性")]
        [Description("控件圆角")]
        public int CornerRadius
        {
            get { return _CornerRadius; }
            set
            {
                _CornerRadius = value; Invalidate();
            }
        }

        private Color _OutsideborderColor;
        [Description("默认控件的外部边框颜色")]
        [Category("自定义属性")]
        [DefaultValue(typeof(Color), "Black")]
        public Color OutsideborderColor
        {
            get { return _OutsideborderColor; }
            set
            {
                _OutsideborderColor = value; Invalidate();
            }
        }

        private Color _OutsideborderColorHover;
        [DefaultValue(typeof(Color), "Black")]
        [Description("鼠标行移上去时控件的外部边框颜色")]
        [Category("自定义属性")]
        public Color OutsideborderColorHover
        {
            get { return _OutsideborderColorHover; }
            set
            {
                _OutsideborderColorHover = value; Invalidate();
            }
        }

        private Color _MiddleborderColor;
        [Category("自定义属性")]
        [Description("默认控件的中间边框颜色")]
        [DefaultValue(typeof(Color), "Black")]
        public Color MiddleborderColor
        {
            get { return _MiddleborderColor; }
            set
            {
                _MiddleborderColor = value;
                Invalidate();
            }
        }

        private Color _MiddleborderColorHover;
        [Category("自定义属性")]
        [Description("鼠标行移上去时控件的中间边框颜色")]
        [DefaultValue(typeof(Color), "Black")]
        public Color MiddleborderColorHover
        {
            get { return _MiddleborderColorHover; }
            set { _MiddleborderColorHover = value; Invalidate(); }
        }

        private Color _InsideborderColor;
        [Category("自定义属性")]
        [DefaultValue(typeof(Color), "Black")]
        [Description("默认控件的内部边框颜色")]
        public Color InsideborderColor
        {
            get { return _InsideborderColor; }
            set { _InsideborderColor = value; Invalidate(); }
        }

        private Color _InsideborderColorHover;
        [Description("鼠标行移上去时控件的内部边框颜色")]
        [Category("自定义属性")]
        [DefaultValue(typeof(Color), "Black")]
        public Color InsideborderColorHover
        {
            get { return _InsideborderColorHover; }
            set { _InsideborderColorHover = value; Invalidate(); }
        }

        private Image _BackImage;
        [Category("自定义属性")]
        [Description("绘制背景图片")]
        [DefaultValue(null)]
        public Image BackImage
        {
            get { return _BackImage; }
            set
            {
                // Stops animating the old GIF before it is replaced, so the animator no longer
                // raises frame changes for an image that is no longer drawn; the new image only
                // starts animating on the next mouse enter.
                if (_IsGif)
                {
                    System.Drawing.ImageAnimator.StopAnimate(_BackImage, new EventHandler(OnFrameChanged));
                }
                _BackImage = value;
                // A null or non-GIF image clears the flag; for example, a PNG sets it to false.
                _IsGif = _BackImage != null && _BackImage.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole control is drawn into a bitmap of client size first, then copied in one
            // DrawImage at the end.
            Image buffer = new Bitmap(Width, Height);
            var g = Graphics.FromImage(buffer);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            Rectangle r = ClientRectangle;
            // The background image is drawn first, under its clip, so the border rings land on top
            // of it; with fill false nothing is filled here.
            DrawBackground(g, ClientRectangle, _InsideborderColor, false);
            // Shrinking by one keeps the outer ring's right and bottom edges inside the bitmap.
            // With the default 69x63 size the rings trace 0,0,68,62, then 1,1,66,60, then
            // 2,2,64,58, each one pixel inside the last.
            r.Width -= 1;
            r.Height -= 1;
            Drawborder(g, r, ThisState == State.None ? _OutsideborderColor : _OutsideborderColorHover, false);

            r.Width -= 2;
            r.Height -= 2;
            Drawborder(g, new Rectangle(r.X + 1, r.Y + 1, r.Width, r.Height), ThisState == State.None ? _MiddleborderColor : _MiddleborderColorHover, false);
            r.Width -= 2;
            r.Height -= 2;
            Drawborder(g, new Rectangle(r.X + 2, r.Y + 2, r.Width, r.Height), ThisState == State.None ? _InsideborderColor : _InsideborderColorHover, false);


            // Copies the finished buffer once; the bitmap and its Graphics are disposed afterwards
            // because a new pair is made on each paint.
            e.Graphics.DrawImage(buffer, ClientRectangle);
            g.Dispose();
            buffer.Dispose();
            base.OnPaint(e);
        }
        /// <summary>
        /// Strokes a rounded outline of rect in the given colour and fills the same path only when
        /// fill is true; every call in OnPaint passes false.
        /// </summary>
        private void Drawborder(Graphics g, Rectangle rect, Color borderColor, bool fill)
        {
            using (var pt = RoundRect(rect, _CornerRadius, _CornerRadius, _CornerRadius, _CornerRadius))
            {
                using (var p = new Pen(borderColor))
                {
                    g.DrawPath(p, pt);

                }
                if (fill)
                {
                    using (SolidBrush b = new SolidBrush(borderColor))
                    {
                        g.FillPath(b, pt);
                    }
                }
            }

        }
        /// <summary>
        /// Builds the outline clockwise from the top-left. Each corner is a cubic Bezier whose two
        /// control points both sit at the sharp corner, and straight edges join the corners. r1 to
        /// r4 are the top-left, top-right, bottom-right and bottom-left radii; with all four at 3
        /// on 0,0,68,62 the top edge runs from x=3 to x=65.
        /// </summary>
        private GraphicsPath RoundRect(RectangleF r, float r1,float r2,float r3,float r4)
        {
            var X = r.X;
            var Y = r.Y;
            var Width = r.Width;
            var Height = r.Height;
            GraphicsPath gp = new GraphicsPath();
            gp.AddBezier(X, Y + r1, X, Y, X + r1, Y, X + r1, Y);
            gp.AddLine(X + r1, Y, X + Width - r2, Y);
            gp.AddBezier(X + Width - r2, Y, X + Width, Y, X + Width, Y + r2, X + Width, Y + r2);
            gp.AddLine(X + Width, Y + r2, X + Width, Y + Height - r3);
            gp.AddBezier(X + Width, Y + Height - r3, X + Width, Y + Height, X + Width - r3, Y + Height, X + Width - r3, Y + Height);
            gp.AddLine(X + Width - r3, Y + Height, X + r4, Y + Height);
            gp.AddBezier(X + r4, Y + Height, X, Y + Height, X, Y + Height - r4, X, Y + Height - r4);
            gp.AddLine(X, Y + Height - r4, X, Y + r1);
            return gp;
        }

        /// <summary>
        /// Clips to a rounded area inside the outer rings, optionally fills it white, then draws
        /// the image inside the clip. It resets the clip at the end so the borders drawn afterwards
        /// are not cut.
        /// </summary>
        private void DrawBackground(Graphics g, Rectangle rect, Color bgColor,bool fill)
        {
            using (GraphicsPath bgpath = RoundRect(rect, _CornerRadius, _CornerRadius, _CornerRadius, _CornerRadius))
            {
                SetClip(g, rect);
                if (fill)
                {
                    using (SolidBrush _b = new SolidBrush(Color.White))
                    {
                        g.FillPath(_b, RoundRect(new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1),
                            _CornerRadius, _CornerRadius, _CornerRadius, _CornerRadius));
                    }
                }

                if (_BackImage!=null)
                {
                    if (_IsGif)
                    {
                        // Advances the animated image to its current frame before drawing it; the
                        // GIF is drawn over the full rect and relies on the clip for its inset.
                        System.Drawing.ImageAnimator.UpdateFrames();
                        g.DrawImage(_BackImage, rect);
                    }
                    else
                    {
                        // Other images are inset by two pixels on each side, so a 69x63 area
                        // becomes 65x59 at 2,2.
                        rect.X += 2;
                        rect.Y += 2;
                        rect.Width -= 4;
                        rect.Height -= 4;
                        g.DrawImage(_BackImage, rect);
                    }
                }
                g.ResetClip();
            }
        }
        private void SetClip(Graphics g, Rectangle r)
        {
            // X and Y are assigned, not offset, so the clip always starts at 2,2. A 69x63 client
            // gives a 64x58 area that matches the inner ring, with the bottom-right corner one
            // pixel rounder.
            r.X = 2; r.Y = 2; r.Width -= 5; r.Height -= 5;
            using (GraphicsPath bgpath = RoundRect(r, _CornerRadius, _CornerRadius, (_CornerRadius + 1), _CornerRadius))
            {
                g.SetClip(bgpath, CombineMode.Replace);
            }
        }

        private enum State
        {
            None = 0,
            Hover = 1
        }

        /// <summary>
        /// Hover switches the border colours and starts the GIF; OnFrameChanged then repaints each
        /// time the animator reports a new frame.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            ThisState = State.Hover;
            if (_IsGif)
            {
                System.Drawing.ImageAnimator.Animate(_BackImage, new EventHandler(OnFrameChanged));
            }
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Returns the borders to their default colours and stops the animator, so no further
            // frame-change repaints occur until the next enter.
            ThisState = State.None;
            if (_IsGif)
            {
                System.Drawing.ImageAnimator.StopAnimate(_BackImage, new EventHandler(OnFrameChanged));
            }

            Invalidate();
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// Only invalidates; the frame itself is advanced by UpdateFrames in DrawBackground during
        /// the next paint.
        /// </summary>
        private void OnFrameChanged(object o, EventArgs e)
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Stops any running GIF animation so the animator drops this control's handler when
            // the control is disposed.
            if (disposing && _IsGif)
            {
                System.Drawing.ImageAnimator.StopAnimate(_BackImage, new EventHandler(OnFrameChanged));
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default 69x63 size used in the worked numbers above, with font-based
        /// autoscaling.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "HeadBox";
            Size = new Size(69, 63);
            ResumeLayout(false);
        }
    }
}
