/*
 * An exit-confirmation window. The constructor loads its background and button images from files
 * under the working directory, colours the label, and places the controls through Position.
 * Window_Loaded scales the window's 816x390 design size by the ratio of the primary screen to
 * 1920x1080, then centres it. The confirm and cancel handlers leave the choice in the shared
 * Service.IsExit flag and close the window. The enter and leave handlers swap each button between
 * its normal image and its "s" variant.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Common
{
    /// <summary>
    /// FrmExit.xaml 的交互逻辑
    /// </summary>
    public partial class FrmExit : Window
    {
        /// <summary>
        /// 屏幕宽度
        /// </summary>
        private static double frm_width = 1920;
        /// <summary>
        /// 屏幕高度
        /// </summary>
        private static double frm_heigth = 1080;
        /// <summary>
        /// 基础路径
        /// </summary>
        public static string basePath = System.Environment.CurrentDirectory + "\\";


        public FrmExit()
        {
            InitializeComponent();
            this.Title = Common.Service.ProjectName;
            ImageBrush bg = new ImageBrush();
            bg.ImageSource = getImageSourceByString("img/资源下载框.png");
            bg.Stretch = Stretch.Fill;
            this.Background = bg;

            img_ok.Source = getImageSourceByString("img/退出确定.png");
            img_no.Source = getImageSourceByString("img/退出取消.png");

            BrushConverter bc = new BrushConverter();
            lb2.Foreground = (Brush)bc.ConvertFromString("#F48F19");

            // Both buttons share one size and one vertical coordinate and differ only in the
            // horizontal coordinate passed to Position.
            Position.setImageBtn(242, 74, 157, 267, img_ok);
            Position.setImageBtn(242, 74, 445, 267, img_no);

            Position.setLableBtn(36, 782, 54, 18, 104, lb2);
        }

        /// <summary>
        /// 尺寸改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Puts back the normal confirm image whenever the size changes, undoing any hover
            // image that was showing.
            img_ok.Source = getImageSourceByString("img/退出确定.png");
        }

        /// <summary>
        /// 点击了退出窗口按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_img_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Closes without touching Service.IsExit, so the flag keeps whatever value it already
            // had.
            this.Close();
        }

        /// <summary>
        /// 鼠标悬停退出窗口按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_img_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover for this button writes to img_ok, not to a separate image, so it replaces the
            // confirm button's picture.
            img_ok.Source = getImageSourceByString("img/知道了s.png");
        }
        /// <summary>
        /// 鼠标离开退出窗口按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_img_MouseLeave(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/知道了.png");
        }
        /// <summary>
        /// 根据路径获得图片资
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static ImageSource getImageSourceByString(string path)
        {
            // Joins basePath and the relative path into a full file path, and each call builds a
            // new BitmapImage.
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }
        /// <summary>
        /// 点击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The choice is passed back through the static flag rather than DialogResult, so code
            // that reads it sees the value set by the last dialog that closed.
            Service.IsExit = true;
            this.Close();
        }
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_no_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Service.IsExit = false;
            this.Close();
        }

        /// <summary>
        /// 鼠标进入确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_ok_MouseEnter(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/退出确定s.png");
        }
        /// <summary>
        /// 鼠标离开确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_ok_MouseLeave(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/退出确定.png");
        }
        /// <summary>
        /// 鼠标进入取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_no_MouseEnter(object sender, MouseEventArgs e)
        {
            img_no.Source = getImageSourceByString("img/退出取消s.png");
        }
        /// <summary>
        /// 鼠标离开取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_no_MouseLeave(object sender, MouseEventArgs e)
        {
            img_no.Source = getImageSourceByString("img/退出取消.png");
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            double py_width = SystemParameters.PrimaryScreenWidth;
            double py_height = SystemParameters.PrimaryScreenHeight;

            // Example on a 1366x768 screen: Width = 816 * (1366/1920) ≈ 580.6 and Height = 390 *
            // (768/1080) ≈ 277.3. Each axis is scaled on its own, so the aspect ratio changes on
            // screens that are not 16:9.
            this.Width = 816 * (py_width / frm_width);
            this.Height = 390 * (py_height / frm_heigth);
            // Continuing the example, Left = (1366 - 580.6) / 2 ≈ 392.7 and Top = (768 - 277.3) /
            // 2 ≈ 245.3, which centres the window on the primary screen.
            Left = (py_width - this.Width) / 2;
            Top = (py_height - this.Height) / 2;
        }
    }
}
