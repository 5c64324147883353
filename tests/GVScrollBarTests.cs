/*
 * Checks GVScrollBar bound to a GListBox in both directions: clicks on the arrows and track change
 * the list's TopIndex, and the list's own wheel moves the bar's Value. Bound builds the shared
 * setup. With 20 rows and a ThumbHeight of 5 the value runs from 0 to 15. Drags move the value in
 * proportion to the thumb's travel, and a bar with nothing bound keeps and paints its own value.
 */
using System.Drawing;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class GVScrollBarTests
    {
        /// <summary>
        /// A list of 20 rows of which 5 fit, bound both ways to a 14x114 bar: arrows 14 high, a
        /// track of 86.
        /// </summary>
        private static Form Bound(out GListBox list, out GVScrollBar bar)
        {
            list = new GListBox();
            list.IntegralHeight = false;
            list.Size = new Size(150, 114);
            for (int i = 0; i < 20; i++)
            {
                list.Items.Add("row " + i);
            }
            bar = new GVScrollBar();
            bar.Bounds = new Rectangle(150, 0, 14, 114);
            bar.BindControl = list;
            list.GVScroll = bar;
            Form form = Ui.Show(list, bar);
            // ThumbHeight counts rows per page, not pixels: a track click moves by 5, and the last
            // value is 20 - 5 = 15.
            bar.ThumbHeight = 5;
            bar.Maximum = 20;
            return form;
        }

        [Test]
        public void ArrowsAndTrackScrollTheBoundListAndTheBarFollowsIt()
        {
            GListBox list;
            GVScrollBar bar;
            using (Bound(out list, out bar))
            {
                // y 110 lies in the bottom 14-pixel arrow (100 to 114), so one row down: 0 to 1.
                Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 110));
                Assert.AreEqual(1, list.TopIndex, "down arrow");
                // y 90 lies in the track below the thumb, so one page of 5: 1 to 6.
                Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 90));
                Assert.AreEqual(6, list.TopIndex, "track below the thumb pages by ThumbHeight");
                Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 2));
                Assert.AreEqual(5, list.TopIndex, "up arrow");
                // A delta of -120 is one notch down; the list moves 5 to 6 and the bar's Value
                // follows it.
                Ui.Call(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
                Assert.AreEqual(6, list.TopIndex, "the list's own wheel");
                Assert.AreEqual(6, bar.Value);
            }
        }

        [Test]
        public void MovesStopAtTheEnds()
        {
            GListBox list;
            GVScrollBar bar;
            using (Bound(out list, out bar))
            {
                Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 2));
                Assert.AreEqual(0, bar.Value);
                for (int i = 0; i < 5; i++)
                {
                    // Five pages would reach 25, but the value stops at 15.
                    Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 90));
                }
                Assert.AreEqual(15, bar.Value, "the last page shows the last row");
            }
        }

        [Test]
        public void DraggingTheThumbMovesInProportion()
        {
            GListBox list;
            GVScrollBar bar;
            using (Bound(out list, out bar))
            {
                // The thumb is 86 * 5 / 20 = 21 high, so 65 pixels of travel cover 15 rows.
                Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 20));
                // 39 pixels of the 65 of travel give 39 * 15 / 65 = 9 rows.
                Ui.Call(bar, "OnMouseMove", Ui.Mouse(7, 20 + 39));
                Assert.AreEqual(9, bar.Value);
                // Releasing ends the drag, so later moves leave the value alone.
                Ui.Call(bar, "OnMouseUp", Ui.Mouse(7, 59));
                Ui.Call(bar, "OnMouseMove", Ui.Mouse(7, 90));
                Assert.AreEqual(9, bar.Value, "no drag after release");
            }
        }

        [Test]
        public void UnboundBarKeepsItsOwnValue()
        {
            GVScrollBar bar = new GVScrollBar();
            bar.Size = new Size(14, 114);
            bar.Minimum = 1;
            // Value is set below Minimum; after one down-arrow click it reads 1.
            bar.Value = 0;
            bar.ThumbHeight = 0;
            bar.Maximum = 10;
            Ui.Call(bar, "OnMouseDown", Ui.Mouse(7, 110));
            Assert.AreEqual(1, bar.Value);
            using (Bitmap drawn = Ui.Paint(bar))
            {
                // Mid-track pixel must not be left transparent black, so something is painted with
                // no list bound.
                Assert.AreNotEqual(Color.FromArgb(0, 0, 0, 0), drawn.GetPixel(7, 57));
            }
        }
    }
}
