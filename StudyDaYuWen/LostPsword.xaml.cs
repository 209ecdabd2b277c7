/*
 * A dialog telling the user to contact a branch office, sized in proportion to the login window
 * and laid out through Position. Both properties write straight into their labels, so setting
 * m_TelPhone after construction shows the number. The OK image closes the window and swaps
 * pictures on hover.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Common;

namespace StudyDaYuWen
{
    /// <summary>
    /// LostPsword.xaml 的交互逻辑：忘记密码或账号有问题时，显示分公司电话
    /// </summary>
    public partial class LostPsword : Window
    {
        private string m_telphone;
        private string m_caption;

        /// <summary>
        /// 分公司电话
        /// </summary>
        public string m_TelPhone
        {
            get { return m_telphone; }
            set { m_telphone = value; lb_phone.Content = "联系电话：" + m_telphone; }
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string m_Caption
        {
            get { return m_caption; }
            set { m_caption = value; txt_caption.Text = m_caption; }
        }

        /// <param name="w">登录界面的宽度</param>
        /// <param name="h">登录界面的高度</param>
        public LostPsword(double w, double h)
        {
            InitializeComponent();
            Title = Service.ProjectName;
            // Scales from a 1920×1080 design: a 1280×720 login window gives 816*1280/1920 = 544 by
            // 390*720/1080 = 260.
            Width = 816 * w / 1920;
            Height = 390 * h / 1080;

            ImageBrush ib = new ImageBrush();
            ib.ImageSource = ComMethod.getImageSourceByString("img/资源下载框.png");
            ib.Stretch = Stretch.Fill;
            this.Background = ib;

            BrushConverter bc = new BrushConverter();
            lb_caption.Foreground = (Brush)bc.ConvertFromString("#F48F19");
            // The phone label shares the caption's brush, so both take the same color.
            lb_phone.Foreground = lb_caption.Foreground;
            // Goes through the property so the text box shows the default text; a later assignment
            // replaces it.
            m_Caption = "忘记密码或账号有问题，请联系分公司。";

            Position.setLableBtn(32, 782, 110, 18, 50, lb_caption);
            Position.setLableBtn(36, 782, 60, 18, 170, lb_phone);
            img_ok.Source = ComMethod.getImageSourceByString("img/知道了.png");
            Position.setImageBtn(242, 74, 287, 267, img_ok);
        }

        private void img_ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void img_ok_MouseEnter(object sender, MouseEventArgs e)
        {
            img_ok.Source = ComMethod.getImageSourceByString("img/知道了s.png");
        }

        private void img_ok_MouseLeave(object sender, MouseEventArgs e)
        {
            img_ok.Source = ComMethod.getImageSourceByString("img/知道了.png");
        }
    }
}
