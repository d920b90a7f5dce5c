/*
 * Exercises the custom grid, progress-bar cell, tab control, tree helper and owner-drawn combo
 * box. Where a control needs a window, it is hosted in a form from UI.Show and driven directly.
 * Private members are reached by reflection with the shared Private flags: the grid's drop handler
 * and selection index, and the combo box's rectangle dictionary and native window procedure. Tests
 * that show a form dispose it through using, so their controls live only for that test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Common;
using Xunit;

namespace Common.Tests
{
    public class GridTests
    {
        /// <summary>
        /// Non-public instance members only. Every reflection lookup here uses these flags, so a
        /// member that became static or public would no longer be found and GetField or GetMethod
        /// would return null.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Builds a four-row grid (a, b, c, d) docked into the given form. AllowUserToAddRows is
        /// off, so no new-row placeholder takes an index and the row count is exactly four. The
        /// 60-pixel header column leaves room for the row numbers.
        /// </summary>
        private static DataGridViewDropEx Grid(Form form)
        {
            var grid = new DataGridViewDropEx { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersWidth = 60 };
            grid.Columns.Add("Name", "名称");
            form.Controls.Add(grid);
            foreach (var name in new[] { "a", "b", "c", "d" }) grid.Rows.Add(name);
            return grid;
        }

        [Fact]
        public void DropEx_NumbersRowsAndMovesTheDroppedRow()
        {
            using (var form = UI.Show(new Panel()))
            {
                var grid = Grid(form);
                // Pumps queued messages so the shown grid is laid out before its header values are
                // read; the cell rectangles used below also depend on that layout.
                Application.DoEvents();
                Assert.Equal(new[] { "1", "2", "3", "4" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => grid.Rows[i].HeaderCell.Value));

                // Sets the dragged row to index 0 ("a") without a mouse press, so the drop below
                // moves that row.
                typeof(DataGridViewDropEx).GetField("selectionIdx", Private).SetValue(grid, 0);
                var target = grid.GetCellDisplayRectangle(0, 2, false);
                // DragEventArgs carries screen coordinates, so the point 5 pixels inside row 2
                // ("c") at its vertical middle is converted from grid client coordinates.
                var screen = grid.PointToScreen(new Point(target.X + 5, target.Y + target.Height / 2));
                var drop = new DragEventArgs(new DataObject(), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move);
                // Calling the handler directly avoids a real drag loop. Removing a from index 0
                // and placing it at index 2 gives b, c, a, d, and the header of the new row 2
                // reads 3.
                typeof(DataGridViewDropEx).GetMethod("DataGridView_DragDrop", Private).Invoke(grid, new object[] { grid, drop });
                Assert.Equal(new[] { "b", "c", "a", "d" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => grid.Rows[i].Cells[0].Value));
                Assert.Equal("3", grid.Rows[2].HeaderCell.Value);

                // A point 50 pixels below the grid hits no row, so this second drop must leave the
                // order unchanged with a still at index 2.
                var outside = grid.PointToScreen(new Point(5, grid.Height + 50));
                typeof(DataGridViewDropEx).GetMethod("DataGridView_DragDrop", Private).Invoke(grid, new object[] { grid,
                    new DragEventArgs(new DataObject(), 0, outside.X, outside.Y, DragDropEffects.Move, DragDropEffects.Move) });
                Assert.Equal("a", grid.Rows[2].Cells[0].Value);
            }
        }

        [Fact]
        public void ProgressBarCell_PaintsItsBar()
        {
            var grid = new DataGridView { Width = 300, Height = 120, AllowUserToAddRows = false };
            var column = new DataGridViewProgressBarColumn { Width = 200 };
            column.CellTemplate = new DataGridViewProgressBarCell(Color.FromArgb(255, 0, 200, 0));
            grid.Columns.Add(column);
            grid.Rows.Add(new object[] { 33.3 });
            using (var form = UI.Show(grid))
            using (var bmp = UI.Capture(grid))
            {
                // Cell bounds are in grid client coordinates, the same coordinates as the bitmap
                // captured from the grid.
                var cell = grid.GetCellDisplayRectangle(0, 0, false);
                Assert.True(cell.Width > 100, cell.ToString());
                // With a 200-wide cell, (200 - 5) * 30 / 100 = 58 falls inside a bar that ends
                // near 64, and (200 - 5) * 37 / 100 = 72 falls past it. The gap between the two
                // samples leaves room for margins and rounding.
                int y = cell.Y + 4;
                // 33.3 is drawn as 33%: the bar ends a third of the way along.
                Assert.Equal(Color.FromArgb(255, 0, 200, 0), bmp.GetPixel(cell.X + (cell.Width - 5) * 30 / 100, y));
                Assert.NotEqual(Color.FromArgb(255, 0, 200, 0), bmp.GetPixel(cell.X + (cell.Width - 5) * 37 / 100, y));
            }
        }

        [Fact]
        public void NoFlashTabControl_ShowsItsPages()
        {
            var tabs = new NoFlashTabControl { Width = 300, Height = 200 };
            tabs.TabPages.Add("一");
            tabs.TabPages.Add("二");
            using (var form = UI.Show(tabs))
            {
                // The handle must exist before page visibility means anything; switching to index
                // 1 then has to make that page visible.
                Assert.True(tabs.IsHandleCreated);
                tabs.SelectedIndex = 1;
                Assert.True(tabs.TabPages[1].Visible);
            }
        }

        [Fact]
        public void TreeViewHelper_CreatesOnceThenFinds()
        {
            var root = new TreeNode("root");
            var first = TreeViewHelper.GetOrCreateChildrenNode(root, "k1", "节点", "img", 7);
            // The second call gives a different text, image key and tag under the same key k1, so
            // matching goes by key alone and the first node keeps its values.
            var again = TreeViewHelper.GetOrCreateChildrenNode(root, "k1", "other", "x", 8);
            Assert.Same(first, again);
            Assert.Equal(1, root.Nodes.Count);
            Assert.Equal(new object[] { "节点", "img", 7 }, new object[] { first.Text, first.ImageKey, first.Tag });
        }

        [Fact]
        public void CommboxEx_PaintsItemsAndItsDeleteButtonActs()
        {
            // A blank 16x16 image at index 0 gives both items an icon to draw.
            var images = new ImageList();
            images.Images.Add(new Bitmap(16, 16));
            var combo = new CommboxEx { DrawMode = DrawMode.OwnerDrawFixed, ImageList = images, ItemHeight = 30, Width = 200 };
            combo.Items.Add(new CommboxExItem("苹果", 0));
            combo.Items.Add(new CommboxExItem("梨", 0));
            int clicks = 0;
            combo.OnDeleteButtonClick += (s, e) => clicks++;
            using (var form = UI.Show(combo))
            {
                // Selecting an item, setting the empty-text tip, then Refresh and DoEvents runs
                // the owner-draw painting before the private dictionary is read.
                combo.SelectedIndex = 1;
                combo.EmptyTextTip = "请选择";
                combo.Refresh();
                Application.DoEvents();
                var dict = (Dictionary<int, Rectangle>)typeof(CommboxEx).GetField("dict", Private).GetValue(combo);
                Assert.NotNull(dict);
                // The entry keyed by the combo's handle is overwritten with a known 30x30
                // rectangle spanning x 170 to 200, so the clicks below don't depend on where
                // painting placed the button.
                dict[combo.Handle.ToInt32()] = new Rectangle(170, 0, 30, 30);
                var native = (NativeWindow)typeof(CommboxEx).GetField("nativeCombo", Private).GetValue(combo);
                var wndProc = typeof(NativeCombo).GetMethod("WndProc", Private);
                // 0x0201 is the Windows left-button-down message, whose lParam packs y in the high
                // word and x in the low word. (10 << 16) | 180 is the point (180, 10), inside the
                // rectangle, so OnDeleteButtonClick fires once.
                wndProc.Invoke(native, new object[] { Message.Create(combo.Handle, 0x0201, IntPtr.Zero, (IntPtr)((10 << 16) | 180)) });
                Assert.Equal(1, clicks);
                // The point (20, 10) lies left of the rectangle, so the handler must not fire and
                // the count stays at 1.
                wndProc.Invoke(native, new object[] { Message.Create(combo.Handle, 0x0201, IntPtr.Zero, (IntPtr)((10 << 16) | 20)) });
                Assert.Equal(1, clicks);
            }
        }
    }
}
