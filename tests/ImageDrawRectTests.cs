/*
 * Checks ImageDrawRect: DrawRect cuts a numbered frame out of a skin strip and draws it as a
 * nine-slice, and HAlignWithin and VAlignWithin place a size inside a rectangle. Each skin frame
 * has its own edge and middle colours, so a pixel's colour shows which frame and which slice
 * reached it. The tests show frame numbers start at 1 (1 red, 2 green, 3 blue) and that 0 draws
 * nothing. They also show that margins wider than the target or the frame are cut down.
 */
using System.Drawing;
using ALLATRO.OA.Assistant.Widgets.Class;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class ImageDrawRectTests
    {
        private static readonly Color[] Edges = { Color.Red, Color.Green, Color.Blue };
        private static readonly Color[] Middles = { Color.Yellow, Color.Cyan, Color.Magenta };

        /// <summary>
        /// Three 12x12 frames, each an edge colour with a 4x4 middle of its own colour.
        /// </summary>
        private static Bitmap Skin()
        {
            Bitmap skin = Ui.Frames(12, 12, Edges);
            using (Graphics g = Graphics.FromImage(skin))
            {
                for (int i = 0; i < 3; i++)
                {
                    using (Brush brush = new SolidBrush(Middles[i]))
                    {
                        // Each middle sits at x i*12+4 and y 4, exactly inside the 4-pixel
                        // margins, so the slices split edge from middle.
                        g.FillRectangle(brush, i * 12 + 4, 4, 4, 4);
                    }
                }
            }
            return skin;
        }

        private static Bitmap Draw(Rectangle r, int index, int top = 4)
        {
            Bitmap target = new Bitmap(40, 30);
            using (Graphics g = Graphics.FromImage(target))
            {
                // Margins go in as a rectangle built from left, top, right and bottom values, with
                // 3 frames in the skin.
                ImageDrawRect.DrawRect(g, Skin(), r, Rectangle.FromLTRB(4, top, 4, 4), index, 3);
            }
            return target;
        }

        [Test]
        public void DrawsTheChosenFrameAsANineSlice()
        {
            using (Bitmap drawn = Draw(new Rectangle(0, 0, 40, 30), 2))
            {
                Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(2, 2).ToArgb(), "corner keeps its size");
                Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(37, 27).ToArgb());
                Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(20, 1).ToArgb(), "top edge stretches");
                Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(1, 15).ToArgb(), "left edge stretches");
                Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(3, 15).ToArgb(), "margins keep their size");
                // The 4x4 middle stretches across x 4 to 35 and y 4 to 25 of the 40x30 target.
                Assert.AreEqual(Color.Cyan.ToArgb(), drawn.GetPixel(4, 4).ToArgb(), "middle stretches");
                Assert.AreEqual(Color.Cyan.ToArgb(), drawn.GetPixel(35, 25).ToArgb());
                // x 36 starts the 4-pixel right margin, back to the edge colour.
                Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(36, 25).ToArgb());
            }
        }

        [Test]
        public void IndexZeroDrawsNothingAndMarginsShrinkToFit()
        {
            using (Bitmap drawn = Draw(new Rectangle(0, 0, 40, 30), 0))
            {
                Assert.AreEqual(0, drawn.GetPixel(20, 15).A);
            }
            // A 4-wide target is narrower than the 4 + 4 margins, so both are shrunk to fit inside
            // it.
            using (Bitmap drawn = Draw(new Rectangle(0, 0, 4, 30), 3))
            {
                Assert.AreEqual(Color.Blue.ToArgb(), drawn.GetPixel(0, 15).ToArgb());
                Assert.AreEqual(Color.Blue.ToArgb(), drawn.GetPixel(3, 15).ToArgb());
                Assert.AreEqual(0, drawn.GetPixel(5, 15).A, "nothing past the target");
            }
            // A top margin of 20 is larger than the 12-pixel frame, so it is cut to the frame's
            // size.
            using (Bitmap drawn = Draw(new Rectangle(0, 0, 40, 30), 1, 20))
            {
                Assert.AreEqual(Color.Red.ToArgb(), drawn.GetPixel(1, 1).ToArgb(), "a margin past the frame is cut to it");
                Assert.AreEqual(Color.Red.ToArgb(), drawn.GetPixel(38, 28).ToArgb());
            }
        }

        [Test]
        public void AlignsASizeWithinARectangle()
        {
            Size size = new Size(10, 4);
            Rectangle within = new Rectangle(5, 5, 30, 20);
            // HAlignWithin keeps the rectangle's y and height and sets the width to 10: right
            // gives 5 + 30 - 10 = 25, centre 5 + (30 - 10) / 2 = 15, left 5.
            Assert.AreEqual(new Rectangle(25, 5, 10, 20), ImageDrawRect.HAlignWithin(size, within, ContentAlignment.MiddleRight));
            Assert.AreEqual(new Rectangle(15, 5, 10, 20), ImageDrawRect.HAlignWithin(size, within, ContentAlignment.BottomCenter));
            Assert.AreEqual(new Rectangle(5, 5, 10, 20), ImageDrawRect.HAlignWithin(size, within, ContentAlignment.TopLeft));
            // VAlignWithin keeps x and width and sets the height to 4: bottom gives 5 + 20 - 4 =
            // 21, middle 5 + (20 - 4) / 2 = 13, top 5.
            Assert.AreEqual(new Rectangle(5, 21, 30, 4), ImageDrawRect.VAlignWithin(size, within, ContentAlignment.BottomCenter));
            Assert.AreEqual(new Rectangle(5, 13, 30, 4), ImageDrawRect.VAlignWithin(size, within, ContentAlignment.MiddleLeft));
            Assert.AreEqual(new Rectangle(5, 5, 30, 4), ImageDrawRect.VAlignWithin(size, within, ContentAlignment.TopRight));
        }
    }
}
