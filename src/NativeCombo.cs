/*
 * NativeWindow subclass that declares a MouseDown event taking standard mouse event arguments.
 */
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 一个窗口
    /// </summary>
    public class NativeCombo : NativeWindow
    {
        public event MouseEventHandler MouseDown = null;//绘制工具列表
    }
}
