/*
 * A user control showing a large white loading label centered over black at alpha 128 of 255,
 * about half transparent, so content beneath stays dimly visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Common
{
    /// <summary>
    /// 加载中的提示
    /// </summary>
    public class UCLoading : UserControl
    {
        public UCLoading()
        {
            Label lb = new Label();
            lb.Content = "正在加载，请稍候……";
            lb.FontSize = 36;
            lb.Foreground = Brushes.White;
            lb.HorizontalAlignment = HorizontalAlignment.Center;
            lb.VerticalAlignment = VerticalAlignment.Center;
            this.Background = new SolidColorBrush(Color.FromArgb(128, 0, 0, 0));
            this.Content = lb;
        }
    }
}
