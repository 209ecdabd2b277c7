/*
 * Runs the login screen: it lays out images and inputs and manages hint text for the account and
 * password fields. Clicking the login image or pressing Enter in the password box calls LoginIn.
 * LoginIn validates the input, posts the credentials through Service, and unpacks a response whose
 * Msg holds a second JSON layer. On success it fills Service's static session fields, and the
 * caller then opens StudentStudy and closes this window. Hover handlers swap button images, and
 * the forgot-password and exit images open LostPsword and FrmExit as modal dialogs.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Media.Animation;

using System.ComponentModel;
using Common;

namespace StudyDaYuWen
{
    public partial class Login : Window
    {
        [DllImport("User32", EntryPoint = "SetCursorPos")]
        public static extern void SetCursorPos(int x, int y);
        public struct POINT
        {
            public int X;
            public int Y;
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }
        private string username = string.Empty;
        private string password = string.Empty;
        private bool g_login = false;
        public Login()
        {
            InitializeComponent();
            Title = Common.Service.ProjectName;

            ImageBrush ib = new ImageBrush();
            ib.ImageSource = ComMethod.getImageSourceByString("img/背景.png");
            ib.Stretch = Stretch.Fill;
            this.Background = ib;

            Title = Service.ProjectName;

            Position.setImageBtn(241, 78, 842, 708, btn_login);
            btn_login.Source = ComMethod.getImageSourceByString("img/登录按钮.png");

            Position.setImageBtn(212, 77, 857, 63, image_name);
            image_name.Source = ComMethod.getImageSourceByString("img/项目名称.png");

            Position.setImageBtn(119, 29, 1044, 631, image_psw);
            image_psw.Source = ComMethod.getImageSourceByString("img/忘记密码按钮.png");

            //bton
            Position.setImageBtn(89, 88, 1793, 50, img_exit);
            img_exit.Source = ComMethod.getImageSourceByString("img/登录退出按钮.png");
            //input
            Position.setTextBoxBtn(36, 320, 58, 815, 405, txt_name);
            // txt_note gets the same geometry as pswBox below, so it sits over the password box
            // and shows the hint text that a PasswordBox cannot display itself.
            Position.setTextBoxBtn(36, 320, 58, 815, 529, txt_note);

            //password
            Position.setPasswordBoxBtn(36, 320, 58, 815, 529, pswBox);
        }
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void btn_login_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a true result continues, because LoginIn has already shown any error dialog
            // before returning false.
            if (LoginIn() == true)
            {
                StudentStudy ww = new StudentStudy();
                ww.uCCourse1.m_Type = 0;
                ww.m_NewMessage = 1;
                // The new window is shown before this one closes, so a window is still open; under
                // WPF's default shutdown mode, closing the last window would end the application.
                ww.Show();
                this.Close();
            }
        }

        private void pswBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box runs the same sequence as clicking the login image.
            if (e.Key == Key.Enter)
            {
                if (LoginIn() == true)
                {
                    StudentStudy ww = new StudentStudy();
                    ww.uCCourse1.m_Type = 0;
                    ww.m_NewMessage = 1;
                    ww.Show();
                    this.Close();
                }
            }
        }

        private void bgMeet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            uCLoading1.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void bgMeet_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void bgMeet_DoWork(object sender, DoWorkEventArgs e)
        {
            // BackgroundWorker runs DoWork off the UI thread, so the loading control is made
            // visible through the dispatcher.
            this.Dispatcher.Invoke(new Action(delegate
            {
                uCLoading1.Visibility = System.Windows.Visibility.Visible;
            }), new object[] { });
            g_login = LoginIn();
        }


        /// <summary>
        /// Returns true only when every check passes and Service's session fields are filled. Each
        /// failure shows a modal message first and returns false, so callers only need to act on
        /// true.
        /// </summary>
        private bool LoginIn()
        {
            string username = txt_name.Text.Trim();
            string password = pswBox.Password.Trim();
            // Trimmed input equal to the hint text counts as empty, because txt_name_LostFocus
            // writes that text back into an empty box.
            if (string.IsNullOrEmpty(username) || username == "请输入账号")
            {
                FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg1001);
                frm.ShowDialog();
                return false;
            }
            if (string.IsNullOrEmpty(password) || password == "请输入密码")
            {
                FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg1002);
                frm.ShowDialog();
                return false;
            }

            // The reply is a baseinfo whose Status is the outer result; on success its Msg is
            // itself a JSON document, which is parsed below.
            baseinfo data = Service.Post_LoginIn(username, password, Service.G_Sub_Id);
            if (data == null)
            {
                FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                frm.ShowDialog();
                return false;
            }
            // Status "0" is an outer failure. Error code 1007 opens the lost-password dialog
            // instead of a plain message, showing the server's text together with the project
            // contact phone.
            if (data.Status == "0")
            {
                if (!string.IsNullOrEmpty(data.Error_Code) && data.Error_Code == "1007")
                {
                    baseinfo phonedata = Service.get_ProjectPhone(Service.G_Sub_Id);
                    if (phonedata == null)
                    {
                        FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                        frm.ShowDialog();
                        return false;
                    }
                    JavaScriptSerializer js1 = new JavaScriptSerializer();
                    // The phone number arrives as JSON inside phonedata.Msg; if it cannot be read,
                    // the login fails without showing a message.
                    projectPhone info1 = js1.Deserialize<projectPhone>(phonedata.Msg);
                    if (info1 == null || info1.Data == null)
                    {
                        return false;
                    }

                    LostPsword ss = new LostPsword(ActualWidth, ActualHeight);
                    ss.m_TelPhone = info1.Data.Sub_Tel;
                    ss.m_Caption = data.Msg;
                    ss.ShowDialog();
                    return false;
                }

                if (!string.IsNullOrEmpty(data.Msg))
                {
                    FrmMessage frm = new FrmMessage(MessageType.Warning, data.Msg);
                    frm.ShowDialog();
                    return false;
                }
            }


            // The same Msg string is deserialized twice: first as baseinfo only to read the inner
            // Status, then as LoginInfo to get the payload. An inner Status other than "0" or "1"
            // ends in the generic msg9001 warning.
            JavaScriptSerializer js = new JavaScriptSerializer();
            baseinfo info = js.Deserialize<baseinfo>(data.Msg);
            if (info == null)
            {
                FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                frm.ShowDialog();
                return false;
            }
            if (info.Status == "0")
            {
                FrmMessage frm = new FrmMessage(MessageType.Error, info.Msg);
                frm.ShowDialog();
                return false;

            }
            else if (info.Status == "1")
            {
                LoginInfo login = js.Deserialize<LoginInfo>(data.Msg);
                if (login == null)
                {
                    FrmMessage frm = new FrmMessage(MessageType.Error, MessageInfo.msg9001);
                    frm.ShowDialog();
                    return false;
                }
                if (login.Status == "0")
                {
                    FrmMessage frm = new FrmMessage(MessageType.Error, login.Msg);
                    frm.ShowDialog();
                    return false;
                }
                else
                {
                    if (login.Data != null)
                    {
                        // Session state goes into Service's static fields only after the inner
                        // status is "1" and Data is present; the stored username is the trimmed
                        // text from the box.
                        Service.G_UserName = username;
                        Service.G_token = login.Data.Token;
                        Service.G_QrCodeUrl = login.Data.QrCodeUrl;

                        if (login.Data.SubInfo != null)
                        {
                            Service.G_DataALL = login.Data.SubInfo;
                            if (Service.G_DataALL.Sub_Info != null)
                            {
                                Service.G_Oss_Url = Service.G_DataALL.Oss_Url;
                                Service.G_Licateall = Service.G_DataALL.Sub_Info;

                                // The first category's ID becomes the initial tab. An empty list
                                // fails with msg9003, and an empty Lib_Arr in the first category
                                // fails with msg9004; both return false after the globals above
                                // are already assigned.
                                if (Service.G_Licateall.Count > 0) Service.G_TabType = Service.G_Licateall[0].ID;

                                //首页加载出错
                                if (!(Service.G_Licateall.Count > 0))
                                {
                                    FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg9003);
                                    frmFrmMessage.ShowDialog();
                                    return false;
                                }
                                if (!(Service.G_Licateall[0].Lib_Arr.Count > 0))
                                {
                                    FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg9004);
                                    frmFrmMessage.ShowDialog();
                                    return false;
                                }
                                // Before success is reported, the OSS base URL and the first
                                // library entry of the first category are passed to
                                // ComMethod.saveImgToLocal.
                                ComMethod.saveImgToLocal(Service.G_DataALL.Oss_Url, Service.G_Licateall[0].Lib_Arr[0]);
                            }
                            else
                            {
                                FrmMessage frmFrmMessage = new FrmMessage(MessageType.Warning, MessageInfo.msg9003);
                                frmFrmMessage.ShowDialog();
                                return false;
                            }
                        }
                        else
                        {
                            FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                            frm.ShowDialog();
                            return false;
                        }
                    }
                    else
                    {
                        FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                        frm.ShowDialog();
                        return false;
                    }
                }
            }
            else
            {
                FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                frm.ShowDialog();
                return false;
            }
            return true;
        }

        private void btn_login_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering swaps to the image whose name ends in s, and MouseLeave restores the plain
            // one.
            btn_login.Source = new BitmapImage(new Uri(ComMethod.basePath + "img/登录按钮s.png", UriKind.RelativeOrAbsolute));
        }

        private void btn_login_MouseLeave(object sender, MouseEventArgs e)
        {
            btn_login.Source = new BitmapImage(new Uri(ComMethod.basePath + "img/登录按钮.png", UriKind.RelativeOrAbsolute));
        }

        private void image_psw_MouseEnter(object sender, MouseEventArgs e)
        {
            image_psw.Source = new BitmapImage(new Uri(ComMethod.basePath + "img/忘记密码按钮s.png", UriKind.RelativeOrAbsolute));
        }

        private void image_psw_MouseLeave(object sender, MouseEventArgs e)
        {
            image_psw.Source = new BitmapImage(new Uri(ComMethod.basePath + "img/忘记密码按钮.png", UriKind.RelativeOrAbsolute));
        }

        private void txt_name_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus clears the hint text, and leaving an empty box writes the hint back.
            if (txt_name.Text == "请输入账号")
                txt_name.Text = string.Empty;
        }

        private void txt_name_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txt_name.Text == string.Empty)
                txt_name.Text = "请输入账号";
        }

        private void txt_note_GotFocus(object sender, RoutedEventArgs e)
        {

            // Focus that lands on the overlay hides it and is passed on to the real password box
            // underneath.
            txt_note.Visibility = System.Windows.Visibility.Collapsed;
            pswBox.Focus();
        }

        private void pswBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The hint returns only when no password was typed.
            if (pswBox.Password != string.Empty)
                return;
            txt_note.Visibility = System.Windows.Visibility.Visible;
            txt_note.Text = "请输入密码";
        }

        private void pswBox_GotFocus(object sender, RoutedEventArgs e)
        {
            txt_note.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void image_psw_MouseDown(object sender, MouseButtonEventArgs e)
        {
            baseinfo phonedata = Service.get_ProjectPhone(Service.G_Sub_Id);
            // Unlike the 1007 path in LoginIn, this path also requires Status "1" before parsing
            // the phone JSON.
            if (phonedata == null || phonedata.Status != "1")
            {
                FrmMessage frm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                frm.ShowDialog();
                return;
            }

            JavaScriptSerializer js1 = new JavaScriptSerializer();
            projectPhone info1 = js1.Deserialize<projectPhone>(phonedata.Msg);
            if (info1 == null || info1.Data == null)
            {
                return;
            }

            // The dialog gets this window's actual size and the phone number, but no caption.
            LostPsword wd = new LostPsword(this.ActualWidth, this.ActualHeight);
            wd.m_TelPhone = info1.Data.Sub_Tel;
            wd.ShowDialog();
        }

        private ImageSource getImageSourceByName(string pathName)
        {
            return new BitmapImage(new Uri(ComMethod.basePath + pathName, UriKind.RelativeOrAbsolute));
        }




        private void img_exit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The pressed-state image stays while the modal FrmExit is open. Service.IsExit, read
            // after that dialog closes, decides between closing this window and restoring the
            // normal image.
            img_exit.Source = ComMethod.getImageSourceByString("img/登录退出按钮d.png");
            FrmExit fr = new FrmExit();
            fr.ShowDialog();
            if (Service.IsExit)
                this.Close();
            else
            {
                img_exit.Source = ComMethod.getImageSourceByString("img/登录退出按钮.png");
            }
        }

        public static void BringToFront(Image element)
        {
            if (element == null) return;
            // Only children of a Canvas are handled; an element with any other parent is left
            // unchanged.
            var panel = element.Parent as Canvas;
            if (panel == null) return;

            // Takes the highest ZIndex among the siblings and sets the element one above it, so
            // siblings at 0 and 3 give the element 4. With no siblings, DefaultIfEmpty falls back
            // to the element's own ZIndex, so the element is simply raised by one.
            int currentMaxZ = panel.Children.OfType<UIElement>()
                .Where(x => x != element)
                .Select(x => Panel.GetZIndex(x))
                .DefaultIfEmpty(Panel.GetZIndex(element))
                .Max();

            Panel.SetZIndex(element, currentMaxZ + 1);
        }
    }
}
