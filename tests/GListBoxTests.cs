/*
 * Tests for GListBox painting, data display and scroll-bar binding. Each test builds a list, shows
 * it through the Ui helpers, drives it with direct calls or item changes, and checks sampled
 * pixels or visibility. Painting is checked on a captured bitmap, but the border is read back from
 * the screen.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class GListBoxTests
    {
        [Test]
        public void PaintsAlternateRowsTheSelectionAndTheHoveredRow()
        {
            // The 100x120 list holds four rows. Rows 0 and 2 take RowBackColor2, row 3 takes
            // RowBackColor1, and the item image paints the selected and hovered rows red.
            GListBox list = new GListBox();
            list.Size = new Size(100, 120);
            list.Items.AddRange(new object[] { "a", "b", "c", "d" });
            list.RowBackColor1 = Color.Green;
            list.RowBackColor2 = Color.Blue;
            list.ItembgImg = Ui.Frames(16, 24, Color.Red);
            using (Ui.Show(list))
            {
                list.SelectedIndex = 1;
                // IsMoveSed is set before the mouse move so that the move over row 3 counts as a
                // hover.
                list.IsMoveSed = true;
                Ui.Call(list, "OnMouseMove", Ui.Mouse(50, list.GetItemRectangle(3).Top + 5, MouseButtons.None));
                using (Bitmap drawn = Ui.Paint(list))
                {
                    // Every sample is taken at x = 90, inside the 100-pixel width, and two pixels
                    // below each row's top.
                    int x = 90;
                    Assert.AreEqual(Color.Blue.ToArgb(), drawn.GetPixel(x, list.GetItemRectangle(0).Top + 2).ToArgb());
                    Assert.AreEqual(Color.Red.ToArgb(), drawn.GetPixel(x, list.GetItemRectangle(1).Top + 2).ToArgb(), "selected");
                    Assert.AreEqual(Color.Blue.ToArgb(), drawn.GetPixel(x, list.GetItemRectangle(2).Top + 2).ToArgb());
                    Assert.AreEqual(Color.Red.ToArgb(), drawn.GetPixel(x, list.GetItemRectangle(3).Top + 2).ToArgb(), "hovered");
                }
                // A mouse leave should clear the hover, so row 3 falls back to its plain alternate
                // colour.
                Ui.Call(list, "OnMouseLeave", System.EventArgs.Empty);
                using (Bitmap drawn = Ui.Paint(list))
                {
                    Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(90, list.GetItemRectangle(3).Top + 2).ToArgb(), "hover ends");
                }
            }
        }

        [Test]
        public void DrawsTheDisplayMemberOfPlainObjects()
        {
            // The same visible text reaches one list through DisplayMember "Key" of a KeyValuePair
            // and the other as a plain string. The two paintings must then match pixel for pixel.
            GListBox byMember = new GListBox();
            byMember.Size = new Size(100, 50);
            byMember.Items.Add(new KeyValuePair<string, int>("alpha", 1));
            byMember.DisplayMember = "Key";
            GListBox byText = new GListBox();
            byText.Size = byMember.Size;
            byText.Items.Add("alpha");
            using (Bitmap member = Ui.Paint(byMember))
            using (Bitmap text = Ui.Paint(byText))
            {
                for (int x = 0; x < member.Width; x++)
                {
                    for (int y = 0; y < member.Height; y++)
                    {
                        Assert.AreEqual(text.GetPixel(x, y), member.GetPixel(x, y));
                    }
                }
            }
        }

        [Test]
        public void TheBoundBarShowsOnceAddedItemsOutgrowTheList()
        {
            // The list and bar are linked both ways, the list through GVScroll and the bar through
            // BindControl, before either is shown.
            GListBox list = new GListBox();
            GVScrollBar bar = new GVScrollBar();
            list.GVScroll = bar;
            bar.BindControl = list;
            list.Size = new Size(100, 100);
            bar.Location = new Point(100, 0);
            using (Ui.Show(list, bar))
            {
                // With no items the bar starts hidden.
                Assert.IsFalse(bar.Visible);
                for (int i = 0; i < 10; i++)
                {
                    list.Items.Add(i);
                }
                // DoEvents drains queued messages so the bar's reaction to the added items has run
                // before visibility is checked.
                Application.DoEvents();
                Assert.IsTrue(bar.Visible);
            }
        }

        [Test]
        public void DrawsItsBorderInBorderColor()
        {
            GListBox list = new GListBox();
            list.Location = new Point(20, 20);
            list.Size = new Size(100, 100);
            list.BorderColor = Color.Red;
            // Exceptions raised while painting go to Application.ThreadException. Recording them
            // makes a failing paint fail the test instead of being swallowed.
            System.Exception thrown = null;
            ThreadExceptionEventHandler record = delegate(object sender, ThreadExceptionEventArgs e) { thrown = e.Exception; };
            Application.ThreadException += record;
            try
            {
                using (Form form = Ui.Show(list))
                {
                    // The border is read from the screen, so the form must really be painted
                    // first. The sleep and DoEvents give it time to do so.
                    Thread.Sleep(300);
                    Application.DoEvents();
                    Assert.IsNull(thrown);
                    Point corner = form.PointToScreen(list.Location);
                    using (Bitmap screen = new Bitmap(1, 1))
                    {
                        using (Graphics g = Graphics.FromImage(screen))
                        {
                            // Copies the single screen pixel on the list's left edge, 50 pixels
                            // down from its top-left corner.
                            g.CopyFromScreen(corner.X, corner.Y + 50, 0, 0, new Size(1, 1));
                        }
                        Assert.AreEqual(Color.Red.ToArgb(), screen.GetPixel(0, 0).ToArgb());
                    }
                }
            }
            finally
            {
                // ThreadException is a static event, so the handler is removed even when an
                // assertion fails.
                Application.ThreadException -= record;
            }
        }
    }
}
