/*
 * Checks that GToolScriptRenderer sizes and paints real ToolStrip items, drawing into bitmaps and
 * reading pixels back. The nested WindowsToolStrip hands the renderer its strip and items through
 * Apply, so the sizing rules run the same way on every platform. The tests cover item sizes in the
 * small and normal modes, a button background frame picked by state, a split button that keeps one
 * mouse-move handler however often it is painted, and the different drop-down and toolbar painting
 * of the renderer that GContextMenu installs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class GToolScriptRendererTests
    {
        /// <summary>
        /// Calls Initialize and InitializeItem as a ToolStrip does on Windows; Mono's never does.
        /// </summary>
        private class WindowsToolStrip : GToolScriptRenderer
        {
            public WindowsToolStrip(ToolScriptSizeMode mode) : base(mode)
            {
            }

            /// <summary>
            /// Uses the given bitmap in five of the six image arguments and a blank 4x4 bitmap in
            /// the other; the numbers, padding and colour go to the base unchanged.
            /// </summary>
            public WindowsToolStrip(Bitmap button) : base(button, button, button, button, new Bitmap(4, 4), button, 23, 23, 40, 30, Padding.Empty, Color.Transparent)
            {
            }

            public void Apply(ToolStrip strip)
            {
                // Assigns the renderer first, then initializes the strip and after it each item,
                // in the order a strip would.
                strip.Renderer = this;
                Initialize(strip);
                foreach (ToolStripItem item in strip.Items)
                {
                    InitializeItem(item);
                }
            }
        }

        /// <summary>
        /// In small mode, image buttons become 23x23, the text and split buttons 40 wide with a
        /// 12-pixel drop-down part, and drop-down buttons 30 wide with no arrow. A text box keeps
        /// its width but takes the 23-pixel height; normal mode makes an image button 25x25.
        /// </summary>
        [Test]
        public void ItemsTakeTheModeSizes()
        {
            ToolStrip strip = new ToolStrip();
            ToolStripButton image = new ToolStripButton(null, new Bitmap(16, 16));
            image.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ToolStripButton text = new ToolStripButton("Save");
            text.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ToolStripSplitButton split = new ToolStripSplitButton();
            split.DisplayStyle = ToolStripItemDisplayStyle.Image;
            ToolStripMenuItem nested = new ToolStripMenuItem("nested");
            split.DropDownItems.Add(nested);
            ToolStripDropDownButton dropDown = new ToolStripDropDownButton();
            ToolStripTextBox box = new ToolStripTextBox();
            // Recorded before Apply so the test can show the renderer leaves a text box's width
            // alone.
            int boxWidth = box.Width;
            strip.Items.AddRange(new ToolStripItem[] { image, text, split, dropDown, box });

            new WindowsToolStrip(ToolScriptSizeMode.small).Apply(strip);

            Assert.IsFalse(strip.AutoSize);
            Assert.AreEqual(ToolStripGripStyle.Hidden, strip.GripStyle);
            Assert.AreEqual(new Size(23, 23), image.Size);
            Assert.AreEqual(40, text.Width);
            Assert.AreEqual(40, split.Width);
            Assert.AreEqual(12, split.DropDownButtonWidth);
            Assert.IsFalse(nested.AutoSize);
            Assert.AreEqual(30, dropDown.Width);
            Assert.IsFalse(dropDown.ShowDropDownArrow);
            Assert.AreEqual(boxWidth, box.Width);
            Assert.AreEqual(23, box.Height);

            ToolStrip normal = new ToolStrip();
            ToolStripButton bigger = new ToolStripButton();
            bigger.DisplayStyle = ToolStripItemDisplayStyle.Image;
            normal.Items.Add(bigger);
            new WindowsToolStrip(ToolScriptSizeMode.normal).Apply(normal);
            Assert.AreEqual(new Size(25, 25), bigger.Size);
        }

        [Test]
        public void ButtonBackgroundFollowsItsState()
        {
            // Frames(24, 24, Red, Blue) gives a 48x24 bitmap: a red frame, then a blue one.
            WindowsToolStrip renderer = new WindowsToolStrip(Ui.Frames(24, 24, Color.Red, Color.Blue));
            ToolStrip strip = new ToolStrip();
            ToolStripButton button = new ToolStripButton();
            strip.Items.Add(button);
            renderer.Apply(strip);
            using (Bitmap drawn = new Bitmap(60, 23))
            using (Graphics g = Graphics.FromImage(drawn))
            {
                // The strip moves the origin to each item before it paints it.
                g.TranslateTransform(30, 0);
                // With the origin moved to x 30, the button's area starts at 30, so pixel 41 is 11
                // pixels into it.
                renderer.DrawButtonBackground(new ToolStripItemRenderEventArgs(g, button));
                // A new bitmap is fully transparent, so alpha 0 means no pixel was written.
                Assert.AreEqual(0, drawn.GetPixel(41, 11).A, "an idle button draws nothing");
                button.Checked = true;
                renderer.DrawButtonBackground(new ToolStripItemRenderEventArgs(g, button));
                Assert.AreEqual(Color.Blue.ToArgb(), drawn.GetPixel(41, 11).ToArgb(), "checked draws the second frame");
                // Pixel 11 would be filled if the renderer ignored the transform, so its staying
                // transparent shows the frame landed at the item.
                Assert.AreEqual(0, drawn.GetPixel(11, 11).A, "at the item, not the strip's origin");
            }
        }

        [Test]
        public void RepaintingASplitButtonKeepsOneMouseMoveHandler()
        {
            GToolScriptRenderer renderer = new GToolScriptRenderer();
            ToolStripSplitButton split = new ToolStripSplitButton();
            new ToolStrip().Items.Add(split);
            using (Bitmap drawn = new Bitmap(60, 23))
            using (Graphics g = Graphics.FromImage(drawn))
            {
                // Painting twice is what would stack a second handler if each paint attached one.
                renderer.DrawSplitButton(new ToolStripItemRenderEventArgs(g, split));
                renderer.DrawSplitButton(new ToolStripItemRenderEventArgs(g, split));
            }
            // Reads the split button's protected handler list and the private key that
            // ToolStripItem files MouseMove handlers under.
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(split, null);
            object mouseMove = typeof(ToolStripItem).GetField("MouseMoveEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // One delegate after two paints: the handler is attached at most once.
            Assert.AreEqual(1, events[mouseMove].GetInvocationList().Length);
        }

        [Test]
        public void DropDownMenusGetTheirBackgroundAndSeparators()
        {
            // The menu installs a GToolScriptRenderer itself, and the same instance is used below
            // on a plain ToolStrip.
            GContextMenu menu = new GContextMenu();
            Assert.IsInstanceOf<GToolScriptRenderer>(menu.Renderer);
            ToolStripSeparator separator = new ToolStripSeparator();
            menu.Items.Add("item");
            menu.Items.Add(separator);
            ToolStrip bar = new ToolStrip();
            ToolStripSeparator barSeparator = new ToolStripSeparator();
            bar.Items.Add(barSeparator);
            using (Bitmap drawn = new Bitmap(200, 100))
            using (Graphics g = Graphics.FromImage(drawn))
            {
                // Given a plain ToolStrip, the renderer leaves the fill transparent; only the
                // drop-down case below is painted.
                menu.Renderer.DrawToolStripBackground(new ToolStripRenderEventArgs(g, bar));
                Assert.AreEqual(0, drawn.GetPixel(50, 50).A, "a toolbar keeps a transparent fill");
                // The separator is drawn through the strip that owns it, so the strip must carry
                // this renderer first.
                bar.Renderer = menu.Renderer;
                bar.Renderer.DrawSeparator(new ToolStripSeparatorRenderEventArgs(g, barSeparator, false));
                Assert.AreEqual(0, drawn.GetPixel(barSeparator.ContentRectangle.X + 35, barSeparator.ContentRectangle.Y + 2).A, "toolbar separators paint nothing");

                // The same call, given the drop-down itself, fills it opaquely.
                menu.Renderer.DrawToolStripBackground(new ToolStripRenderEventArgs(g, menu));
                Assert.AreEqual(255, drawn.GetPixel(50, 20).A, "the drop-down background is drawn");
            }
            // The menu is shown so its separator gets a laid-out ContentRectangle to measure
            // pixels against.
            menu.Show(0, 0);
            using (Bitmap drawn = new Bitmap(200, 100))
            using (Graphics g = Graphics.FromImage(drawn))
            {
                menu.Renderer.DrawSeparator(new ToolStripSeparatorRenderEventArgs(g, separator, false));
                Rectangle content = separator.ContentRectangle;
                Assert.AreEqual(255, drawn.GetPixel(content.X + 40, content.Y + content.Height / 2).A, "drop-down separators are drawn");
                // Pixel 10 lies inside the margin and stays clear; pixel 40 lies past it and is
                // painted.
                Assert.AreEqual(0, drawn.GetPixel(content.X + 10, content.Y + content.Height / 2).A, "past the 30-pixel image margin");
            }
            menu.Close();
        }
    }
}
