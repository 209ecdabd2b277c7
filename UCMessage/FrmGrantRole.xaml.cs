/*
 * A modal window collects an 11-digit mobile number, either to grant SMS message authorisation or
 * to change or cancel SMS reminders. Every size and offset is laid out for a 1920x1080 design and
 * scaled to the primary screen, so the window looks the same at any resolution. Callers should set
 * Type after construction, because it decides which button images are shown, what the hover
 * handlers do and which optype code is written. The buttons call Common.Service.Post_Phone and
 * leave their outcome in shared static fields on Common.Service (g_phonereturndata, G_Phone,
 * optype), which the caller reads after the window closes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
namespace UCMessage
{
    public partial class FrmGrantRole : Window
    {
        public FrmGrantRole()
        {
            InitializeComponent();
            // Layout is skipped in the designer, where screen metrics and image files on disk are
            // not meaningful.
            if (DesignerProperties.GetIsInDesignMode(this) == false)
            {
                //设置窗体大小
                this.Width = 831 * width / width_d;
                // On a 1920x1080 screen this gives 831x546, and the next two lines centre it at
                // Left (1920-831)/2 = 544.5 and Top (1080-546)/2 = 267.
                this.Height = 546 * heigth / heigth_d;
                Left = (width - this.Width) / 2.0;
                Top = (heigth - this.Height) / 2.0;

                //设置分割线的大小位置
                splitSet(width, heigth, 5, 22, separator1);
                // The separators share a horizontal factor and differ only in vertical factor, 22
                // versus 100, so they appear as lines at two different heights.
                splitSet(width, heigth, 5, 100, separator2);
                //设置标题
                this.Title = Common.Service.ProjectName;
                //设置背景
                ImageBrush imgbrush = new ImageBrush();
                imgbrush.ImageSource = getImageSourceByString("img/授权弹窗框.png");
                imgbrush.Stretch = Stretch.Fill;
                this.Background = imgbrush;


                //设置标题框大小
                lbTitleSet(width, heigth, 20, 6, lb_title);

                //设置关闭图片的大小，宽度36，高度35
                image_close.Source = getImageSourceByString("img/授权框关闭.png");
                imgCloseSet(width, heigth, 52, 8, image_close);

                //设置提示文字
                lbText1Set(width, heigth, 4, 30, lb_text1);
                lb_text2.Content = "选中既视为同意以下所填写手机号接收学习云系统消息短信提醒。";
                lbText2Set(width, heigth, 14, 45, lb_text2);
                // Only three text rows are used, so the third label is hidden but still takes up
                // its space in the layout.
                lb_text3.Visibility = Visibility.Hidden;
                lb_text4.Content = "手机号：";
                lbText1Set(width, heigth, 4, 88, lb_text4);
                TextBoxSet(width, heigth, 14, 88, txt_phone);

                //设置底部图标
                img_btn1.Source = getImageSourceByString("img/授权同意.png");
                // Both buttons share row factor 113 and are spread apart horizontally by factors
                // 15 and 32.
                imgArgreeSet(width, heigth, 15, 113, img_btn1);
                img_btn2.Source = getImageSourceByString("img/授权不同意.png");
                imgArgreeSet(width, heigth, 32, 113, img_btn2);
            }
        }
        /// <summary>
        /// 设置关闭图片大小
        /// </summary>
        public static void imgCloseSet(double w, double h, double px, double py, Image img)
        {
            // Each setter below follows one pattern: a design-pixel size is scaled by the
            // screen-to-1920/1080 ratio, then the margin is placed at px/128 of the leftover
            // screen width and py/256 of the leftover height. For example, on 1920x1080 with px 52
            // and py 8, Left is 52*(1920-36)/128 = 765.375 and Top is 8*(1080-35)/256 ≈ 32.66.
            img.Width = 36 * w / width_d;
            img.Height = 35 * h / heigth_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - img.Width) / 128;
            tick.Top = py * (h - img.Height) / 256;
            img.Margin = tick;
        }
        public static void imgArgreeSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 205 * w / width_d;
            img.Height = 64 * h / heigth_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - img.Width) / 128;
            tick.Top = py * (h - img.Height) / 256;
            img.Margin = tick;
        }
        /// <summary>
        /// 设置标题框大小
        /// </summary>
        public static void lbTitleSet(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 341 * w / width_d;
            lb.Height = 52 * h / heigth_d;
            // The font size scales with the width ratio only, so on a screen with a different
            // aspect ratio the text tracks the width, not the height.
            lb.FontSize = 32 * w / width_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - lb.Width) / 128;
            tick.Top = py * (h - lb.Height) / 256;
            lb.Margin = tick;
        }
        public static void splitSet(double w, double h, double px, double py, Separator lb)
        {
            lb.Width = 700 * w / width_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - lb.Width) / 128;
            // The width is scaled here but the height is not, so Top uses whatever height the
            // separator already has.
            tick.Top = py * (h - lb.Height) / 256;
            lb.Margin = tick;
        }
        public static void lbText1Set(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 130 * w / width_d;
            lb.Height = 44 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - lb.Width) / 128;
            tick.Top = py * (h - lb.Height) / 256;
            lb.Margin = tick;
        }
        public static void lbText2Set(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 680 * w / width_d;
            lb.Height = 50 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - lb.Width) / 128;
            tick.Top = py * (h - lb.Height) / 256;
            lb.Margin = tick;
        }
        public static void TextBoxSet(double w, double h, double px, double py, TextBox lb)
        {
            lb.Width = 300 * w / width_d;
            lb.Height = 36 * h / heigth_d;
            lb.FontSize = 20 * w / width_d;
            Thickness tick = new Thickness();
            tick.Left = px * (w - lb.Width) / 128;
            tick.Top = py * (h - lb.Height) / 256;
            lb.Margin = tick;
        }
        private int type;
        /// <summary>
        /// 弹出来的操作类型 1：手动发送短信信息授权。2：消息短信接收设置
        /// </summary>
        public int Type
        {
            get { return type; }
            set
            {
                // Values other than 1 and 2 are stored but change no images. Until Type is set it
                // stays 0, so the constructor's agree/disagree images show, but hovering does
                // nothing and neither button writes optype.
                type = value;
                if (type == 1)
                {
                    img_btn1.Source = getImageSourceByString("img/授权同意.png");
                    img_btn2.Source = getImageSourceByString("img/授权不同意.png");
                }
                else if (type == 2)
                {
                    img_btn1.Source = getImageSourceByString("img/确认修改.png");
                    img_btn2.Source = getImageSourceByString("img/取消提醒.png");
                }
            }
        }

        private void img_btn2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Common.FrmMessage mf;
            // For type 1, declining sends no request; it only clears the returned data and closes.
            if (type == 1)
            {
                Common.Service.g_phonereturndata = string.Empty;
            }
            else if (type == 2)
            {
                // Request kind "2" with an empty phone number cancels reminders for the current
                // token.
                Common.baseinfo result = Common.Service.Post_Phone("2", Common.Service.G_token, string.Empty);
                if (result != null)
                {
                    if (result.Status == "1")
                    {
                        Common.Service.g_phonereturndata = result.Msg;
                        // optype 3 marks a successful cancellation for the caller.
                        Common.Service.optype = 3;
                    }
                    else if (result.Status == "0")
                    {
                        mf = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                        mf.ShowDialog();
                        // On status "0" or any unknown status the window stays open so the user
                        // can retry. A null result skips every branch and closes without changing
                        // shared state.
                        return;
                    }
                    else
                    {
                        mf = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                        mf.ShowDialog();
                        return;
                    }
                }
            }
            this.Close();
        }

        private void img_btn1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // checkPhone shows its own warning, so here the click is simply ignored.
            if (!checkPhone(txt_phone.Text.Trim()))
            {
                return;
            }
            Common.baseinfo result = Common.Service.Post_Phone("1", Common.Service.G_token, txt_phone.Text.Trim());
            if (result != null)
            {
                if (result.Status == "1")
                {
                    Common.Service.g_phonereturndata = result.Msg;
                    Common.Service.G_Phone = txt_phone.Text.Trim();
                    // optype 1 means the authorisation was granted and 2 means the settings
                    // changed; with type 0 the number is still saved but optype is left as it was.
                    if (type == 1)
                        Common.Service.optype = 1;
                    else if (type == 2)
                        Common.Service.optype = 2;
                }
                else if (result.Status == "0")
                {
                    Common.FrmMessage mf = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                    mf.ShowDialog();
                    return;
                }
                else
                {
                    Common.FrmMessage mf = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                    mf.ShowDialog();
                    return;
                }

            }
            this.Close();
        }
        /// <summary>
        /// These static values are read when the class is first used, so later screen or
        /// working-directory changes do not affect layout or image paths.
        /// </summary>
        private static double width = SystemParameters.PrimaryScreenWidth;
        private static double heigth = SystemParameters.PrimaryScreenHeight;
        /// <summary>
        /// Image paths are resolved against the working directory, not the executable's folder.
        /// </summary>
        private static string basePath = Environment.CurrentDirectory + "\\";
        private static double width_d = 1920;
        private static double heigth_d = 1080;

        private void img_btn1_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover images are the normal ones with an "s" suffix, and each Leave handler restores
            // exactly the image its Enter handler replaced.
            if (type == 1)
                img_btn1.Source = getImageSourceByString("img/授权同意s.png");
            else if (type == 2)
                img_btn1.Source = getImageSourceByString("img/确认修改s.png");
        }

        private void img_btn1_MouseLeave(object sender, MouseEventArgs e)
        {
            if (type == 1)
                img_btn1.Source = getImageSourceByString("img/授权同意.png");
            else if (type == 2)
                img_btn1.Source = getImageSourceByString("img/确认修改.png");
        }

        private void img_btn2_MouseEnter(object sender, MouseEventArgs e)
        {
            if (type == 1)
                img_btn2.Source = getImageSourceByString("img/授权不同意s.png");
            else if (type == 2)
                img_btn2.Source = getImageSourceByString("img/取消提醒s.png");
        }

        private void img_btn2_MouseLeave(object sender, MouseEventArgs e)
        {
            if (type == 1)
                img_btn2.Source = getImageSourceByString("img/授权不同意.png");
            else if (type == 2)
                img_btn2.Source = getImageSourceByString("img/取消提醒.png");
        }

        private void image_close_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // optype 4 tells the caller the window was dismissed without choosing either button.
            Common.Service.optype = 4;
            this.Close();
        }
        private static ImageSource getImageSourceByString(string path)
        {
            // A new bitmap is loaded from disk on every call, including every hover change.
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }
        private bool checkPhone(string phone)
        {
            if (string.IsNullOrEmpty(phone))
            {
                // The checks run in order, and only the first failure is reported: empty gives
                // msg1005, while a wrong length or non-digits both give msg1006. For example,
                // "1380013800a" passes the length check but fails the digit check.
                Common.FrmMessage mf = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg1005);
                mf.ShowDialog();
                return false;
            }
            if (phone.Length != 11)
            {
                Common.FrmMessage mf = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg1006);
                mf.ShowDialog();
                return false;
            }
            if (!isNumberic(phone))
            {
                Common.FrmMessage mf = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg1006);
                mf.ShowDialog();
                return false;
            }
            return true;

        }
        private bool isNumberic(string message)
        {
            // Without RegexOptions.ECMAScript, \d in .NET also matches non-ASCII Unicode digits,
            // such as full-width ones.
            Regex rex = new Regex(@"^\d+$");
            if (rex.IsMatch(message))
            {
                return true;
            }
            return false;
        }
    }
}
