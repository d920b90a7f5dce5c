/*
 * Label that draws orange-red border segments in its Paint handler: a top line, a right line and a
 * bottom line, plus top-right, bottom-right and bottom-left quarter arcs, in the label's own
 * client coordinates. RoundSize sets both the inset of the lines and the radius of the arcs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    public class RoundLabel : Label
    {

        /// <summary>
        /// Each arc lives in a square twice this size, so the default of 2 gives 4x4 corners.
        /// </summary>
        private int roundSize = 2;

        /// <summary>
        /// 圆角大小
        /// </summary>
        public int RoundSize
        {
            get { return roundSize; }
            set { roundSize = value; }
        }


        public RoundLabel()
        {
            this.Paint += new PaintEventHandler(RoundLabel_Paint);
        }

        private void RoundLabel_Paint(object sender, PaintEventArgs e)
        {
            // One pen serves all six segments and is released after the paint.
            Pen pen = new Pen(Color.OrangeRed);
            //顶部横线坐标
            Point[] linePoints = new Point[2];
            // For a label 100 wide with RoundSize 2, this line runs at y 2 from x 0 to 100.
            linePoints[0] = new Point(0, roundSize);
            linePoints[1] = new Point(this.Width, roundSize);
            e.Graphics.DrawLines(pen, linePoints);
            //绘制右上圆角
            Rectangle rect = new Rectangle(this.Width - roundSize * 2, 0, roundSize * 2, roundSize * 2);
            // A start of 270 with a 90-degree sweep traces the top-right quarter. The later calls
            // start at 0 for bottom-right and 90 for bottom-left.
            e.Graphics.DrawArc(pen, rect, 270, 90);

            //右侧竖线坐标
            linePoints[0] = new Point(this.Width - roundSize, roundSize);
            linePoints[1] = new Point(this.Width - roundSize, this.Height - roundSize);
            e.Graphics.DrawLines(pen, linePoints);
            //绘制右下角圆角
            rect = new Rectangle(this.Width - roundSize * 2, this.Height - roundSize * 2, roundSize * 2, roundSize * 2);
            e.Graphics.DrawArc(pen, rect, 0, 90);

            //底部横线
            linePoints[0] = new Point(0, Height - roundSize);
            linePoints[1] = new Point(this.Width - roundSize, Height - roundSize);
            e.Graphics.DrawLines(pen, linePoints);
            //绘制左下角圆角
            rect = new Rectangle(0, this.Height - roundSize * 2, roundSize * 2, roundSize * 2);
            e.Graphics.DrawArc(pen, rect, 90, 90);
            pen.Dispose();

        }

    }
}
