using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ALLATRO.OA.Assistant.Widgets.Class
{
    /// <summary>
    /// 皮肤图片绘制：九宫格拉伸与对齐
    /// </summary>
    public static class ImageDrawRect
    {
        /// <summary>
        /// img holds totalIndex equal frames side by side. Frame index (1-based) is drawn into r as
        /// a nine-slice: the margins lr.Left, lr.Top, lr.Right and lr.Bottom keep their size and
        /// the middle stretches. A margin wider than half of r shrinks to that half, and a slice
        /// that reaches past the frame is cut to the frame. An index below 1 draws nothing.
        /// </summary>
        public static void DrawRect(Graphics g, Bitmap img, Rectangle r, Rectangle lr, int index, int totalIndex)
        {
            if (index < 1)
            {
                return;
            }
            int frameWidth = img.Width / totalIndex;
            int frameX = (index - 1) * frameWidth;
            Rectangle frame = new Rectangle(frameX, 0, frameWidth, img.Height);
            int[] sx = { frameX, frameX + lr.Left, frameX + frameWidth - lr.Right, frameX + frameWidth };
            int[] sy = { 0, lr.Top, img.Height - lr.Bottom, img.Height };
            int[] dx = { r.Left, r.Left + Math.Min(lr.Left, r.Width / 2), r.Right - Math.Min(lr.Right, r.Width / 2), r.Right };
            int[] dy = { r.Top, r.Top + Math.Min(lr.Top, r.Height / 2), r.Bottom - Math.Min(lr.Bottom, r.Height / 2), r.Bottom };
            for (int col = 0; col < 3; col++)
            {
                for (int row = 0; row < 3; row++)
                {
                    Rectangle src = Rectangle.FromLTRB(sx[col], sy[row], sx[col + 1], sy[row + 1]);
                    src.Intersect(frame);
                    Rectangle dest = Rectangle.FromLTRB(dx[col], dy[row], dx[col + 1], dy[row + 1]);
                    if (dest.Width > 0 && dest.Height > 0 && src.Width > 0 && src.Height > 0)
                    {
                        // A scaled texture rather than DrawImage: Mono's GDI+ copies a slice
                        // unscaled when the target keeps one of its sides, and blends slices with
                        // their neighbours. Mirrored tiling keeps each slice's edges its own.
                        using (TextureBrush brush = new TextureBrush(img, WrapMode.TileFlipXY, src))
                        {
                            brush.TranslateTransform(dest.X, dest.Y);
                            brush.ScaleTransform((float)dest.Width / src.Width, (float)dest.Height / src.Height);
                            g.FillRectangle(brush, dest);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 按对齐方式在矩形内水平放置指定大小
        /// </summary>
        public static Rectangle HAlignWithin(Size alignThis, Rectangle withinThis, ContentAlignment align)
        {
            if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
            {
                withinThis.X += withinThis.Width - alignThis.Width;
            }
            else if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
            {
                withinThis.X += (withinThis.Width - alignThis.Width) / 2;
            }
            withinThis.Width = alignThis.Width;
            return withinThis;
        }

        /// <summary>
        /// 按对齐方式在矩形内垂直放置指定大小
        /// </summary>
        public static Rectangle VAlignWithin(Size alignThis, Rectangle withinThis, ContentAlignment align)
        {
            if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
            {
                withinThis.Y += withinThis.Height - alignThis.Height;
            }
            else if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
            {
                withinThis.Y += (withinThis.Height - alignThis.Height) / 2;
            }
            withinThis.Height = alignThis.Height;
            return withinThis;
        }
    }
}
