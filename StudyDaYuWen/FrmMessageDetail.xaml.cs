/*
 * Shows a message's title and body in a window sized in proportion to the primary screen, with a
 * background image and an image button that closes it. Callers set m_Title and m_Detail after
 * construction, and these setters copy the text straight into the label and text box that
 * InitializeComponent created. The static *Set helpers take each control's size from a 1920x1080
 * design, scale it, and place the control by a fraction of the space left over around it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace StudyDaYuWen
{
    /// <summary>
    /// FrmMessageDetail.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMessageDetail : Window
    {
        /// <summary>
        /// The screen size is read once, when the type is first used, so later resolution changes
        /// do not affect windows created afterwards.
        /// </summary>
        private static double width = System.Windows.SystemParameters.PrimaryScreenWidth;
        private static double heigth = System.Windows.SystemParameters.PrimaryScreenHeight;
        /// <summary>
        /// Image paths are resolved against the process working directory captured at type
        /// initialization, which need not be the executable's folder.
        /// </summary>
        private static string basePath = Environment.CurrentDirectory + "\\";
        private static double width_d = 1920;
        private static double heigth_d = 1080;
        private string m_title;
        private string m_time;
        private string m_detail;

        public string m_Title
        {
            get { return m_title; }
            // The label gets a leading space before the title, while the getter still returns the
            // bare text.
            set { m_title = value; lb_title.Content = " "+m_title; }
        }
        public string m_Time
        {
            get { return m_time; }
            // Unlike the other two setters, this one updates no control.
            set { m_time = value; }
        }
        public string m_Detail
        {
            get { return m_detail; }
            set { m_detail = value; txt_detail.Text = m_detail; }
        }
        public FrmMessageDetail()
        {
            InitializeComponent();
            Title = Common.Service.ProjectName;
            // Scales the 986x573 design size to the screen. On a 1280x720 screen this gives
            // 986*1280/1920 ≈ 657.3 wide by 573*720/1080 = 382 high.
            Width = 986 * width / width_d;
            Height = 573 * heigth / heigth_d;

            ImageBrush ib = new ImageBrush();
            ib.ImageSource = getImageSourceByString("img/新消息背景.png");
            ib.Stretch = Stretch.Fill;
            this.Background = ib;

            img_ok.Source = getImageSourceByString("img/知道了.png");
            Common.Position.setImageBtn(252, 88,391,465 ,img_ok);

            Common.Position.setLableBtn(24, 100, 40, 42.6, 105.6, lb_tag1);
            Common.Position.setLableBtn(24, 764, 40, 126.5, 105.6, lb_title);
            Common.Position.setLableBtn(24, 100, 40, 42.6, 162.5, lb_tag2);

            Common.Position.setTextBoxBtn(24, 800, 300, 140, 167.6, txt_detail);
            TextBlock.SetLineHeight(txt_detail, 40);
        }
        private static ImageSource getImageSourceByString(string path)
        {
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }

        private void img_ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        public static void imgBtnSet(double w, double h, double px, double py, Image img)
        {
            // The size scales from 252x88 design pixels. The margin then puts px/128 of the
            // leftover width to the left and py/256 of the leftover height above. With w=1920,
            // px=64 gives 64*(1920-252)/128 = 834, which centres the image horizontally.
            img.Width = 252 * w / width_d;
            img.Height = 88 * h / heigth_d;
            Thickness thickness = new Thickness();
            thickness.Left = px * (w - img.Width) / 128;
            thickness.Top = py * (h - img.Height) / 256;
            img.Margin = thickness;
        }
        public static void TitleLableSet(double w, double h, double px, double py, Label lb)
        {
            // Uses the same scheme as imgBtnSet with a 100x40 design box. The 24-pixel font is
            // scaled by width only, so text grows with screen width but not with height.
            lb.Width = 100 * w / width_d;
            lb.Height = 40 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;

            Thickness thickness = new Thickness();
            thickness.Left = px * (w - lb.Width) / 128;
            thickness.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness;
        }
        public static void TimeLableSet(double w, double h, double px, double py, Label lb)
        {
            // Identical to TitleLableSet except for the wider 220-pixel design width.
            lb.Width = 220 * w / width_d;
            lb.Height = 40 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;

            Thickness thickness = new Thickness();
            thickness.Left = px * (w - lb.Width) / 128;
            thickness.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness;
        }
        public static void captionlableSet(double w, double h, double px, double py, Label lb)
        {
            // Same layout scheme with a 764-pixel design width, matching the width the constructor
            // passes for lb_title.
            lb.Width = 764 * w / width_d;
            lb.Height = 40 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;

            Thickness thickness = new Thickness();
            thickness.Left = px * (w - lb.Width) / 128;
            thickness.Top = py * (h - lb.Height) / 256;
            lb.Margin = thickness;
        }
        public static void txtDetailSet(double w, double h, double px, double py, TextBox txt)
        {
            // Text box version of the same scheme: an 800x300 design box with the font scaled by
            // width.
            txt.Width = 800 * w / width_d;
            txt.Height = 300 * h / heigth_d;
            txt.FontSize = 24 * w / width_d;

            Thickness thickness = new Thickness();
            thickness.Left = px * (w - txt.Width) / 128;
            thickness.Top = py * (h - txt.Height) / 256;
            txt.Margin = thickness;
        }
    }
}
