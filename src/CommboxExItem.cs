/*
 * Data for one CommboxEx entry: display text, text colour, an index into the combo's ImageList, a
 * separator flag, and a free tag object. OnDrawItem casts each list entry to this type and reads
 * Text, ForeColor and ImageIndex. ToString returns the text, so the standard combo box shows
 * readable entries when it is not owner-drawn. Each constructor overload sets one more field than
 * the one before.
 */
using System.Drawing;

namespace Common
{
    /// <summary>
    ///工具列实体类
    /// </summary>
    public class CommboxExItem
    {
        /// <summary>
        /// Defaults to black when a constructor without a colour is used.
        /// </summary>
        private Color forecolor = Color.Black;//文字颜色
        /// <summary>
        /// /下拉列表内的文字颜色
        /// </summary>
        public Color ForeColor
        {
            get { return forecolor; }
            set { forecolor = value; }
        }

        private bool mark = false;//分割线
        /// <summary>
        /// Defaults to 0, so an item built without an index shows the first image of the list.
        /// </summary>
        private int imageindex;//下拉列表内的图片的索引值

        /// <summary>
        /// 下拉列表内的图片的索引值
        /// </summary>
        public int ImageIndex
        {
            get { return imageindex; }
            set { imageindex = value; }
        }

        /// <summary>
        /// 分割线
        /// </summary>
        public bool Mark
        {
            get { return mark; }
            set { mark = value; }
        }

        /// <summary>
        /// Not read by drawing. The caller can use it to attach any object to the entry.
        /// </summary>
        private object tag = null;//备注
        /// <summary>
        /// 备注
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        private string text;//文本
        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 默认
        /// </summary>
        public CommboxExItem() { }

        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="Text">文本</param>
        public CommboxExItem(string Text) { this.Text = Text; }

        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="Text">文本</param>
        /// <param name="ImageIndex">图片索引</param>
        public CommboxExItem(string Text, int ImageIndex) { this.Text = Text; this.ImageIndex = ImageIndex; }

        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="Text">文本</param>
        /// <param name="ImageIndex">图片索引</param>
        /// <param name="Mark">分割线</param>
        public CommboxExItem(string Text, int ImageIndex, bool Mark) { this.Text = Text; this.ImageIndex = ImageIndex; this.Mark = Mark; }
        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="Text">文本</param>
        /// <param name="ImageIndex">图片索引</param>
        /// <param name="Mark">分割线</param>
        /// <param name="ForeColor">文本颜色</param>
        public CommboxExItem(string Text, int ImageIndex, bool Mark, Color ForeColor) { this.Text = Text; this.ImageIndex = ImageIndex; this.Mark = Mark; this.ForeColor = ForeColor; }
        /// <summary>
        /// 重载
        /// </summary>
        /// <param name="Text">文本</param>
        /// <param name="ImageIndex">图片索引</param>
        /// <param name="Mark">分割线</param>
        /// <param name="ForeColor">文本颜色</param>
        /// <param name="Tag">备注</param>
        public CommboxExItem(string Text, int ImageIndex, bool Mark, Color ForeColor, object Tag)
        {
            this.Text = Text;
            this.ImageIndex = ImageIndex;
            this.Mark = Mark;
            this.ForeColor = ForeColor;
            this.Tag = Tag;
        }
        /// <summary>
        /// 输出对象字符串。
        /// </summary>
        /// <returns>文本</returns>
        public override string ToString()
        {
            // Returns null for an item made with the parameterless constructor and never given
            // text.
            return this.text;
        }
    }
}
