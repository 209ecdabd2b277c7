/*
 * Lets the signed-in user change the password using three password boxes, one for the old password
 * and two for the new one, laid out over a background image with confirm and cancel images.
 * Confirm checks the input locally, then sends the new and old passwords with Service.G_token
 * through Service.EditPassWord. The response's Msg holds a nested JSON status that decides the
 * outcome. The layout helpers are called with the 1920x1080 design size itself, so controls keep
 * their design pixel sizes whatever the screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Web.Script.Serialization;
using Common;
namespace StudyDaYuWen
{
    /// <summary>
    /// PassWordEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PassWordEdit : Window
    {
        private static double width_d = 1920;
        private static double heigth_d = 1080;
        public static string basePath = Environment.CurrentDirectory + "\\";
        public PassWordEdit()
        {
            InitializeComponent();
            Title = Common.Service.ProjectName;
            ImageBrush ib = new ImageBrush();
            ib.ImageSource = getImageSourceByString("img/修改密码.png");
            ib.Stretch = Stretch.Fill;
            this.Background = ib;

            // Since w and h equal the design size, the scale factor is 1: each label is 110x40
            // with a 24 font. lb_old's margin comes out as 5*(1920-110)/128 ≈ 70.7 from the left
            // and 30*(1080-40)/256 = 121.875 from the top.
            LableSet(width_d, heigth_d, 5, 30, lb_old);
            LableSet(width_d, heigth_d, 5, 45, lb_new1);
            LableSet(width_d, heigth_d, 5, 60, lb_new2);
            PasswordSet(width_d, heigth_d, 14, 31, psd_old);
            PasswordSet(width_d, heigth_d, 14, 46, psd_new1);
            PasswordSet(width_d, heigth_d, 14, 61, psd_new2);
            img_ok.Source = getImageSourceByString("img/退出确定.png");
            img_no.Source = getImageSourceByString("img/退出取消.png");

            // The two buttons share a row at py 85 and differ only in px: confirm sits
            // 24*(1920-242)/128 ≈ 314.6 from the left and cancel 4*1678/128 ≈ 52.4.
            imgokSet(width_d, heigth_d, 24, 85, img_ok);
            imgokSet(width_d, heigth_d, 4, 85, img_no);
        }
        public static void LableSet(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 110 * w / width_d;
            lb.Height = 40 * h / heigth_d;
            lb.FontSize = 24 * w / width_d;

            Thickness thickness = new Thickness();
            // The left margin is px/128 of the width left over after the control, and the top
            // margin is py/256 of the leftover height.
            thickness.Left = px * (w - lb.Width) / 128;
            thickness.Top = py * (h - lb.Height) / 256;

            lb.Margin = thickness;
        }
        public static void PasswordSet(double w, double h, double px, double py, PasswordBox psb)
        {
            psb.Width = 350 * w / width_d;
            psb.Height = 40 * h / heigth_d;
            psb.FontSize = 20 * w / width_d;

            Thickness thickness = new Thickness();
            thickness.Left = px * (w - psb.Width) / 128;
            thickness.Top = py * (h - psb.Height) / 256;

            psb.Margin = thickness;
        }
        public static void imgokSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 242 * w / width_d;
            img.Height = 74 * w / width_d;
            Thickness thickness = new Thickness();
            thickness.Left = px * (w - img.Width) / 128;
            thickness.Top = py * (h - img.Height) / 256;
            img.Margin = thickness;
        }
        private static ImageSource getImageSourceByString(string path)
        {
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Hovering uses the image with the s suffix, and MouseLeave restores the plain one.
        /// </summary>
        private void img_ok_MouseEnter(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/退出确定s.png");
        }

        private void img_no_MouseEnter(object sender, MouseEventArgs e)
        {
            img_no.Source = getImageSourceByString("img/退出取消s.png");
        }

        private void img_ok_MouseLeave(object sender, MouseEventArgs e)
        {
            img_ok.Source = getImageSourceByString("img/退出确定.png");
        }

        private void img_no_MouseLeave(object sender, MouseEventArgs e)
        {
            img_no.Source = getImageSourceByString("img/退出取消.png");
        }

        private void img_ok_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Checks run in order and stop at the first failure: old password missing, new entries
            // differing, then a new password shorter than six characters. Because the two entries
            // are equal by the third check, testing both lengths gives the same result as testing
            // one.
            if (string.IsNullOrEmpty(psd_old.Password))
            {
                FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg1012);
                frmFrmMessage.ShowDialog();
            }
            else if (psd_new1.Password != psd_new2.Password)
            {
                FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg1010);
                frmFrmMessage.ShowDialog();
            }
            else if (psd_new1.Password.Length < 6 || psd_new2.Password.Length < 6)
            {
                FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg1009);
                frmFrmMessage.ShowDialog();
            }
            else
            {
                // The new password is passed before the old one.
                baseinfo baseinfo = Service.EditPassWord(Service.G_token, psd_new1.Password, psd_old.Password);
                if (baseinfo != null)
                {
                    // Outer Status "1" means the request went through; its Msg is parsed again,
                    // and only an inner Status "1" confirms the change and closes the window. Any
                    // other inner result leaves the window open with no message.
                    if (baseinfo.Status == "1")
                    {
                        JavaScriptSerializer js = new JavaScriptSerializer();
                        baseinfo info = js.Deserialize<baseinfo>(baseinfo.Msg);
                        if (info != null)
                        {
                            if (info.Status == "1")
                            {
                                FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg1011);
                                frmFrmMessage.ShowDialog();
                                this.Close();
                            }
                        }
                    }
                    else if (baseinfo.Status == "0")
                    {
                        // Error code 1110 gets a fixed local message; any other failure shows the
                        // server's own text.
                        if (baseinfo.Error_Code == "1110")
                        {
                            FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg1008);
                            frmFrmMessage.ShowDialog();
                        }
                        else
                        {
                            FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, baseinfo.Msg);
                            frmFrmMessage.ShowDialog();
                        }
                    }
                }
            }
        }

        private void img_no_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
