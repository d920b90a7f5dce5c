/*
 * Label that draws orange-red border segments in its Paint handler: a top line, a right line and a
 * bottom line, plus top-right, bottom-right and bottom-left quarter arcs. All coordinates are
 * offset by the label's Left and Top. RoundSize sets both the inset of the lines and the radius of
 * the arcs.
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
            //顶部横线坐标
            Point[] FourPoint = new Point[2];
            // For a label at Left 10, Top 20, Width 100 and RoundSize 2, this line runs at y 22
            // from x 10 to 110.
            FourPoint[0] = new Point(this.Left, this.Top + roundSize);
            FourPoint[1] = new Point(this.Left + this.Width, this.Top + roundSize);
            e.Graphics.DrawLines(new Pen(Color.OrangeRed), FourPoint);
            //绘制右上圆角
            Rectangle rect = new Rectangle(this.Left + this.Width - roundSize * 2, this.Top, roundSize * 2, roundSize * 2);
            // A start of 270 with a 90-degree sweep traces the top-right quarter. The later calls
            // start at 0 for bottom-right and 90 for bottom-left.
            e.Graphics.DrawArc(new Pen(Color.OrangeRed), rect, 270, 90);

            //右侧竖线坐标
            FourPoint[0] = new Point(this.Left + this.Width - roundSize, this.Top + roundSize);
            FourPoint[1] = new Point(this.Left + this.Width - roundSize, this.Top + this.Height - roundSize);
            e.Graphics.DrawLines(new Pen(Color.OrangeRed), FourPoint);
            //绘制右下角圆角
            rect = new Rectangle(this.Left + this.Width - roundSize * 2, this.Top + this.Height - roundSize * 2, roundSize * 2, roundSize * 2);
            e.Graphics.DrawArc(new Pen(Color.OrangeRed), rect, 0, 90);

            //底部横线
            FourPoint[0] = new Point(this.Left, this.Top + Height - roundSize);
            FourPoint[1] = new Point(this.Left + this.Width - roundSize, this.Top + Height - roundSize);
            e.Graphics.DrawLines(new Pen(Color.OrangeRed), FourPoint);
            //绘制左下角圆角
            rect = new Rectangle(this.Left, this.Top + this.Height - roundSize * 2, roundSize * 2, roundSize * 2);
            e.Graphics.DrawArc(new Pen(Color.OrangeRed), rect, 90, 90);


        }

    }
}
