/*
 * Shows a course's chapter list (uCChapter1) with a row of top navigation images, and opens or
 * downloads the chapter files that the chapter control asks for. Most navigation clicks set shared
 * values on Service, open a StudentStudy window and close this one. About a second after load, a
 * one-shot timer asks the server for system messages and shows a badge if any are unread. The
 * chapter control calls showppt, which does one of two things: it passes a local file through
 * ComMethod.DescFile on a BackgroundWorker and then shows DocumentWindow, or it downloads the file
 * and records it in the course's config.ini. The m_ path fields carry values from showppt to the
 * worker handlers, so showppt sets them before each worker starts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Common;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.ComponentModel;
using System.Web.Script.Serialization;


namespace StudyDaYuWen
{
    /// <summary>
    /// Chapter.xaml 的交互逻辑
    /// </summary>
    public partial class Chapter : Window
    {
        /// <summary>
        /// One-shot timer: Window_Loaded starts it with a one-second interval, and Timer_Tick stops
        /// it before doing anything, so the message check runs once per window.
        /// </summary>
        System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Copied into Service.G_Type when the fifth top button is clicked.
        /// </summary>
        private int selecttype;
        public int SelectType
        {
            get { return selecttype; }
            set { selecttype = value; }
        }
        /// <summary>
        /// Shared with the DoWork handlers; showppt sets these on the UI thread before
        /// RunWorkerAsync, and the worker threads only read them.
        /// </summary>
        private string m_filename = string.Empty;
        private string m_filepath = string.Empty;
        private string m_infilepath = string.Empty;
        private string m_outfilepath = string.Empty;
        private string m_courseid;
        public string M_CourseId
        {
            get { return m_courseid; }
            // The setter also pushes the id into the chapter control, so the control and showppt's
            // folder paths (pptfile\<course id>) use the same course.
            set { m_courseid = value; uCChapter1.Lib_id = m_courseid; }
        }
        /// <summary>
        /// Path of the course's config.ini, plus the file name stored there for a lesson id and
        /// that file's full path; openoldppt reads m_oldpath and m_oldname.
        /// </summary>
        private string m_configstr = string.Empty;
        private string m_oldname = string.Empty;
        private string m_oldpath = string.Empty;
        public Chapter()
        {
            InitializeComponent();
            ImageBrush brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri(ComMethod.basePath + "img/内容背景.png", UriKind.RelativeOrAbsolute));
            brush.Stretch = Stretch.Fill;
            this.Background = brush;
            this.Title = Service.ProjectName;
            // The label text is "ID:" plus the user name; lb_head_MouseEnter uses its length to
            // decide whether to show the full name.
            lb_head.Content = "ID:" + Service.G_UserName;
        }
        #region 页面变化取得实际大小
        private static double width = System.Windows.SystemParameters.WorkArea.Width;
        private static double heigth = System.Windows.SystemParameters.WorkArea.Height;
        private static double width_d = 1920;//设定的宽度值
        private static double heigth_d = 1080;//设定的高度值
        /// <summary>
        /// Runs on every resize: each ComMethod helper places its element from the window's actual
        /// size and the given numbers, and the image sources are assigned again each time.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ComMethod.StudentStudyBookTab(this.ActualWidth, this.ActualHeight, 63, 200, uCChapter1);
            ComMethod.ProjectNameSet(this.ActualWidth, this.ActualHeight, 64, 16, image2);
            image2.Source = ComMethod.getImageSourceByString("img/项目名称.png");

            this.img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, this.img_top1);
            img_topwz1.Source = ComMethod.getImageSourceByString("img/首页s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 2, 30, this.img_topwz1);

            this.img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, this.img_top2);
            img_topwz2.Source = ComMethod.getImageSourceByString("img/教学资源s.png");
            ComMethod.TopBtnWenZiSet1(this.ActualWidth, this.ActualHeight, 8, 30, this.img_topwz2);

            this.img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, this.img_top3);
            img_topwz3.Source = ComMethod.getImageSourceByString("img/二维码s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 16, 30, this.img_topwz3);

            this.img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, this.img_top4);
            img_topwz4.Source = ComMethod.getImageSourceByString("img/消息s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 23, 30, this.img_topwz4);

            this.img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, this.img_top5);
            img_topwz5.Source = ComMethod.getImageSourceByString("img/教案s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 30, 30, this.img_topwz5);

            this.img_head.Source = ComMethod.getImageSourceByString("img/头像.png");
            ComMethod.TopHeadSet(this.ActualWidth, this.ActualHeight, 2, 6, this.img_head);
            ComMethod.TopHeadSet(this.ActualWidth, this.ActualHeight, 12, 14, this.lb_head);
            // The name note and the QR-code panel are hidden on every resize, so a resize closes a
            // QR panel opened by img_top3.
            lb_head_note.Visibility = Visibility.Hidden;
            ComMethod.TopHeadNoteSet(this.ActualWidth, this.ActualHeight, 16, 34, this.lb_head_note);

            ComMethod.StudentStudyErWeiMa(this.ActualWidth, this.ActualHeight, 120, 40, uCErWeiMa1);
            uCErWeiMa1.Visibility = Visibility.Hidden;

            image_return.Source = ComMethod.getImageSourceByString("img/返回.png");
            ComMethod.imageReturnSet(this.ActualWidth, this.ActualHeight, 102, 49.2, this.image_return);

            this.img_newmessage.Source = ComMethod.getImageSourceByString("img/新消息.png");
            ComMethod.NewMessage(this.ActualWidth, this.ActualHeight, 22.0, 9.0, this.img_newmessage);
        }

        #endregion
        #region 顶上的按钮点击事件
        /// <summary>
        /// Home button: resets the return type to 0 and selects the first category's ID as the tab,
        /// so Service.G_Licateall must hold at least one entry.
        /// </summary>
        private void img_top1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Service.G_ReturnType = 0;
            Service.G_TabType = Service.G_Licateall[0].ID;
            StudentStudy p = new StudentStudy() { m_NewMessage = 0};
            p.Show();
            this.Close();
        }

        /// <summary>
        /// m_Type 4 tells StudentStudy which section to open; the other buttons use 2, 1 and 0.
        /// </summary>
        private void img_top2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StudentStudy p = new StudentStudy() { m_NewMessage = 0,m_Type = 4 };
            p.Show();
            this.Close();
        }

        /// <summary>
        /// Shows the QR panel in place without leaving the window; the next resize hides it again.
        /// </summary>
        private void img_top3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            uCErWeiMa1.Visibility = Visibility.Visible;
        }

        private void img_top4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StudentStudy p = new StudentStudy() { m_NewMessage = 0 ,m_Type = 2};
            // Sets the message control's own type before the window is shown.
            p.uCMessage1.m_Type = 1;
            p.Show();
            this.Close();
        }

        private void img_top5_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Passes this window's SelectType on through Service, with return type 1.
            Service.G_Type = SelectType;
            Service.G_ReturnType = 1;
            StudentStudy p = new StudentStudy() { m_NewMessage = 0 ,m_Type = 1};
            p.Show();
            this.Close();
        }

        private void lb_head_MouseLeave(object sender, MouseEventArgs e)
        {
            lb_head_note.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The note appears only when the label text is longer than 9 characters. For example, the
        /// name "abcdefg" gives "ID:abcdefg", which is 10 characters, so the note shows the full
        /// name.
        /// </summary>
        private void lb_head_MouseEnter(object sender, MouseEventArgs e)
        {
            if (lb_head.Content.ToString().Length > 9)
            {
                lb_head_note.Visibility = Visibility.Visible;
                lb_head_note.Content = Service.G_UserName;
            }
        }

        /// <summary>
        /// Hover caption: entering shows the text image and leaving collapses it; the other four
        /// buttons work the same way.
        /// </summary>
        private void img_top1_MouseEnter(object sender, MouseEventArgs e)
        {
            img_topwz1.Visibility = Visibility.Visible;
        }

        private void img_top1_MouseLeave(object sender, MouseEventArgs e)
        {
            img_topwz1.Visibility = Visibility.Collapsed;
        }

        private void img_top2_MouseEnter(object sender, MouseEventArgs e)
        {
            img_topwz2.Visibility = Visibility.Visible;
        }

        private void img_top2_MouseLeave(object sender, MouseEventArgs e)
        {
            img_topwz2.Visibility = Visibility.Collapsed;
        }

        private void img_top3_MouseEnter(object sender, MouseEventArgs e)
        {
            img_topwz3.Visibility = Visibility.Visible;
        }

        private void img_top3_MouseLeave(object sender, MouseEventArgs e)
        {
            img_topwz3.Visibility = Visibility.Collapsed;
        }

        private void img_top4_MouseEnter(object sender, MouseEventArgs e)
        {
            img_topwz4.Visibility = Visibility.Visible;
        }

        private void img_top4_MouseLeave(object sender, MouseEventArgs e)
        {
            img_topwz4.Visibility = Visibility.Collapsed;
        }

        private void img_top5_MouseEnter(object sender, MouseEventArgs e)
        {
            img_topwz5.Visibility = Visibility.Visible;
        }

        private void img_top5_MouseLeave(object sender, MouseEventArgs e)
        {
            img_topwz5.Visibility = Visibility.Collapsed;
        }
        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing here means chapter clicks reach showppt only after the window has
            // loaded.
            uCChapter1.showppt += new UCChapter.ShowPPT(showppt);
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.Tick += new EventHandler(Timer_Tick);
            _timer.Start();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps this to a single run, and stops the timer from firing again
            // while the warning dialog below is open.
            _timer.Stop();
            List<sysMessage> msglist = new List<sysMessage>();
            // Status "1" means success, and Msg then holds JSON that is deserialized into
            // sysMessageinfo. Only entries whose ReadStatus is "0" are kept as unread.
            baseinfo returninfo = Common.Service.Post_SysMessageList(Common.Service.G_token);
            if (returninfo != null && returninfo.Status == "1")
            {
                JavaScriptSerializer jc = new JavaScriptSerializer();
                sysMessageinfo info = jc.Deserialize<sysMessageinfo>(returninfo.Msg);
                if (info != null && info.Data != null && info.Data.Data != null)
                {
                    msglist = info.Data.Data;
                    msglist = msglist.FindAll(delegate(sysMessage p) { return p.ReadStatus == "0"; });
                }
            }
            else if (returninfo != null && returninfo.Status == "0")
            {
                // Status "0" shows the server's Msg as a warning; a null result or any other
                // status is ignored.
                Common.FrmMessage msg = new Common.FrmMessage(MessageType.Warning, returninfo.Msg);
                msg.ShowDialog();
            }
            // The badge is only ever made visible here, never hidden.
            if (msglist != null && msglist.Count > 0)
            {
                img_newmessage.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// 打开ppt文件
        /// </summary>
        /// <param name="pptname"></param>
        /// <param name="pptpath"></param>
        /// <param name="type"></param>
        /// <param name="version"></param>
        /// <param name="id"></param>
        private void showppt(string pptname, string pptpath, string type, string version,string id)
        {
            // A missing name shows warning msg9002 and returns before any field is set.
            if (string.IsNullOrEmpty(pptname))
            {
                FrmMessage msg = new Common.FrmMessage(MessageType.Warning, Common.MessageInfo.msg9002);
                msg.ShowDialog();
                return;
            }
            m_filepath = pptpath;
            m_filename = pptname;
            // For example, course id "c1" and name "a.ppt" give basePath + "pptfile\c1\a.ppt" as
            // the input and basePath + "pptfile\c1\descFile\" as the output folder.
            m_infilepath = ComMethod.basePath + "pptfile\\" + M_CourseId+"\\"+ pptname;
            m_outfilepath = ComMethod.basePath + "pptfile\\" + M_CourseId + "\\descFile\\";
            // Type "1" opens a local copy; type "2" downloads one; any other type does nothing.
            if (type == "1") //打开本地文件
            {
                m_configstr = ComMethod.basePath + "pptfile\\" + M_CourseId+ "\\config.ini";
                // Reads the name stored for this lesson from the "name" section under the key id +
                // "name" (id "12" gives key "12name"). If that file exists, it is used in
                // preference to pptname.
                m_oldname = Common.Service.IniReadValue("name", id+"name", m_configstr);
                m_oldpath =ComMethod.basePath + "pptfile\\" + M_CourseId + "\\" + m_oldname;
                if (!string.IsNullOrEmpty(m_oldname) && File.Exists(m_oldpath))
                {
                    // The output folder is created only once and marked Hidden as soon as it is
                    // made.
                    if (!Directory.Exists(m_outfilepath))
                    {
                        Directory.CreateDirectory(m_outfilepath);
                        FileAttributes attributes = File.GetAttributes(m_outfilepath);
                        File.SetAttributes(m_outfilepath, attributes | FileAttributes.Hidden);
                    }

                    BackgroundWorker work = new BackgroundWorker();
                    work.WorkerSupportsCancellation = true;
                    work.DoWork += new DoWorkEventHandler(openoldppt);
                    work.RunWorkerAsync();
                    // FrmWait receives the worker and is modal, so the code below runs only after
                    // that dialog closes.
                    FrmWait msg = new Common.FrmWait(work);
                    msg.ShowDialog();

                    // DocumentWindow gets the same name and folder that openoldppt wrote to.
                    DocumentWindow p = new DocumentWindow(m_oldname, m_outfilepath);
                    p.ShowDialog();
                }
                else if (File.Exists(m_infilepath))
                {                   
                    if (!Directory.Exists(m_outfilepath))
                    {
                        Directory.CreateDirectory(m_outfilepath);
                        FileAttributes attributes = File.GetAttributes(m_outfilepath);
                        File.SetAttributes(m_outfilepath, attributes | FileAttributes.Hidden);
                    }

                    BackgroundWorker work = new BackgroundWorker();
                    work.WorkerSupportsCancellation = true;
                    work.DoWork += new DoWorkEventHandler(openppt);
                    work.RunWorkerAsync();
                    FrmWait msg = new Common.FrmWait(work);
                    msg.ShowDialog();

                    // This branch uses pptname, matching the destination that openppt wrote to.
                    DocumentWindow p = new DocumentWindow(pptname, m_outfilepath);
                    p.ShowDialog();
                }
                else
                {
                    // Neither a stored file nor the requested file exists locally, so warning
                    // msg0001 is shown.
                    FrmMessage msg1 = new Common.FrmMessage(MessageType.Warning, Common.MessageInfo.msg0001);
                    msg1.ShowDialog();
                }
            }
            else if (type == "2") //下载
            {
                // The old copy is deleted first, so the File.Exists check after the dialog shows
                // only whether this download succeeded.
                if (File.Exists(m_infilepath)) File.Delete(m_infilepath);
                BackgroundWorker work = new BackgroundWorker();
                work.WorkerSupportsCancellation = true;
                work.DoWork += new DoWorkEventHandler(DownLoadUpdateFile);
                work.RunWorkerAsync();
                // LoadResource holds the worker modally, just as FrmWait does in the open
                // branches.
                LoadResource msg = new LoadResource(work);
                msg.ShowDialog();

                if (File.Exists(m_infilepath))
                {
                    // On success, the version goes under "version"/id and the name under "name"/id
                    // + "name", the key that type "1" later reads. The control's Lesid is then set
                    // to this id.
                    ComMethod.IniWriteValue("version", id, version, ComMethod.basePath + "pptfile\\" + M_CourseId + "\\config.ini");
                    ComMethod.IniWriteValue("name", id+"name", pptname, ComMethod.basePath + "pptfile\\" + M_CourseId + "\\config.ini");
                    uCChapter1.Lesid = id;
                    FrmMessage msg1 = new Common.FrmMessage(MessageType.Success, Common.MessageInfo.msg0003);
                    msg1.ShowDialog();

                }
                else
                {
                    // The file is missing after the download, so warning msg0002 is shown.
                    FrmMessage msg1 = new Common.FrmMessage(MessageType.Warning, Common.MessageInfo.msg0002);
                    msg1.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread. The URL is G_Oss_Url + m_filepath, and the file is saved to
        /// the course folder under m_filename, the same path as m_infilepath.
        /// </summary>
        private void DownLoadUpdateFile(object sender, DoWorkEventArgs e)
        {
            //下载Ppt文件到本地
            if (string.IsNullOrEmpty(Common.Service.G_Oss_Url + m_filepath) || string.IsNullOrEmpty(m_filename))
            {
                e.Cancel = true;
            }
            // The course folder may not exist before the first download into it.
            if (!Directory.Exists(ComMethod.basePath + "pptfile\\" + M_CourseId))
            {
                Directory.CreateDirectory(ComMethod.basePath + "pptfile\\" + M_CourseId);
            }
            string localfilepath = ComMethod.basePath + "pptfile\\" + M_CourseId + "\\" + m_filename;

            try
            {
                // DownloadFile blocks until the transfer ends; the WebClient is disposed when the
                // using block exits.
                using (WebClient myWebClient = new WebClient())
                    myWebClient.DownloadFile(Common.Service.G_Oss_Url + m_filepath, localfilepath);
            }
            catch
            {
                // Any error removes a partial file and is not rethrown, so showppt learns of a
                // failure only because the file is absent.
                if (File.Exists(localfilepath))
                {
                    File.Delete(localfilepath);
                }
            }
        }
        private void openoldppt(object sender, DoWorkEventArgs e)
        {
            // Processes the stored file into the hidden output folder under its stored name.
            ComMethod.DescFile(m_oldpath, m_outfilepath + m_oldname);
        }
        private void openppt(object sender, DoWorkEventArgs e)
        {
            // Processes the requested file into the output folder under the requested name.
            ComMethod.DescFile(m_infilepath, m_outfilepath + m_filename);
        }

        private void image_return_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Return button: return type 1 and m_Type 0, and the course list reopens on the page
            // saved in Service.G_PageNum.
            Service.G_ReturnType = 1;
            StudentStudy p = new StudentStudy() { m_NewMessage = 0,m_Type = 0 };
            p.uCCourse1.NowPage = Service.G_PageNum;
            p.Show();
            this.Close();
        }

        private void img_head_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opened modally, so this window stays open behind it.
            PassWordEdit p = new PassWordEdit();
            p.ShowDialog();
        }
    }
}
