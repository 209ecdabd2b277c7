/*
 * Defines the three prompt kinds and a dialog that shows one message. The constructor paints a
 * stretched background image, fills in the text, colors the caption label by kind and lays out the
 * OK image and label through Position. Pressing the OK image closes the window, and hovering over
 * it swaps between its normal and highlighted pictures. App opens it with ShowDialog, so the
 * caller waits until it is closed.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
    /// <summary>
    /// 提示类型：0 成功，1 警告，2 错误
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Each member's numeric value (Success 0, Warning 1, Error 2) indexes the colors array, so
        /// the members and colors must stay in the same order.
        /// </summary>
        Success,
        Warning,
        Error
    }

    /// <summary>
    /// FrmMessage.xaml 的交互逻辑：提示框
    /// </summary>
    public partial class FrmMessage : Window
    {
        /// <summary>
        /// 各提示类型的文字颜色
        /// </summary>
        private static string[] colors = { "#3A9A3A", "#F48F19", "#E0312B" };

        public FrmMessage(MessageType type, string msg)
        {
            InitializeComponent();
            this.Title = Service.ProjectName;
            ImageBrush bg = new ImageBrush();
            bg.ImageSource = getImageSourceByString("img/资源下载框.png");
            bg.Stretch = Stretch.Fill;
            this.Background = bg;

            img_ok.Source = getImageSourceByString("img/知道了.png");
            txt_msg.Text = msg;
            BrushConverter bc = new BrushConverter();
            // type must be one of the three members; Warning is 1 and takes the second color.
            lb2.Foreground = (Brush)bc.ConvertFromString(colors[(int)type]);

            Position.setImageBtn(242, 74, 287, 267, img_ok);
            Position.setLableBtn(36, 782, 160, 18, 60, lb2);
        }

        private static ImageSource getImageSourceByString(string path)
        {
            // Joins the image path onto FrmExit.basePath, and RelativeOrAbsolute accepts either
            // form of the result.
            return new BitmapImage(new Uri(FrmExit.basePath + path, UriKind.RelativeOrAbsolute));
        }

        private void img_ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void img_ok_MouseEnter(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/知道了s.png");
        }

        private void img_ok_MouseLeave(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/知道了.png");
        }
    }
}
