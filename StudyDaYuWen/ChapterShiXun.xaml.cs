/*
 * Shows the teacher-training chapter list (uCShiXunChapter1) under a top navigation bar and
 * handles the list's showvideo callback, whose type code picks one of three jobs: "1" plays a
 * lesson video, "2" saves a PDF lesson plan to a path the user chooses, and "3" downloads a video,
 * stores it encrypted in the course folder and records it in config.ini. Decryption and downloads
 * run on a BackgroundWorker while a modal wait dialog blocks the window. The worker handlers read
 * the m_ path fields, so showvideo sets those fields before it starts any worker. The navigation
 * handlers open StudentStudy with mode values and close this window, and a one-shot timer after
 * load checks for unread messages.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.IO;
using System.Net;
using Common;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Forms;

namespace StudyDaYuWen
{
    /// <summary>
    /// ChapterShiXun.xaml 的交互逻辑
    /// </summary>
    public partial class ChapterShiXun : System.Windows.Window
    {
        #region 变量

        /// <summary>
        /// 版本类型
        /// </summary>
        private int selecttype;

        /// <summary>
        /// 版本类型
        /// </summary>
        public int SelectType
        {
            get { return selecttype; }
            set { selecttype = value; }
        }

        /// <summary>
        /// 课程ID
        /// </summary>
        private string m_courseid;

        /// <summary>
        /// 课程ID
        /// </summary>
        public string M_CourseId
        {
            get { return m_courseid; }
            // Setting the course ID also passes it to the chapter control's Lib_id, so the control
            // and this window's shixun\<courseid> paths refer to the same course.
            set { m_courseid = value; uCShiXunChapter1.Lib_id = m_courseid; }
        }

        /// <summary>
        /// 新下载文件名
        /// </summary>
        private string m_filename = string.Empty;

        /// <summary>
        /// 新下载文件地址
        /// </summary>
        private string m_filepath = string.Empty;

        /// <summary>
        /// 保存PDF教案路径
        /// </summary>
        private string m_pdfselectpath = string.Empty;

        /// <summary>
        /// 新下载文件全路径
        /// </summary>
        private string m_infilepath = string.Empty;

        /// <summary>
        /// 播放路径
        /// </summary>
        private string m_outfilepath = string.Empty;

        /// <summary>
        /// 配置文件地址
        /// </summary>
        private string m_configstr = string.Empty;

        /// <summary>
        /// 老文件名
        /// </summary>
        private string m_oldname = string.Empty;

        /// <summary>
        /// 老文件全路径
        /// </summary>
        private string m_oldpath = string.Empty;

        /// <summary>
        /// 定时器
        /// </summary>
        private DispatcherTimer _timer = new DispatcherTimer();

        /// <summary>
        /// These static fields read the work-area size once, when the type is first used, and keep
        /// a 1920×1080 reference size beside it.
        /// </summary>
        private static double width = System.Windows.SystemParameters.WorkArea.Width;
        private static double heigth = System.Windows.SystemParameters.WorkArea.Height;
        private static double width_d = 1920d;
        private static double heigth_d = 1080d;

        #endregion 变量
        /// <summary>
        /// 构造方法
        /// </summary>
        public ChapterShiXun()
        {
            // InitializeComponent must run first, because it creates lb_head, uCShiXunChapter1 and
            // the other named controls that are used below.
            this.InitializeComponent();
            ImageBrush imgbrush = new ImageBrush();
            // The background is loaded from ComMethod.basePath joined with a relative image path.
            // UriKind.RelativeOrAbsolute accepts basePath in either form.
            imgbrush.ImageSource = new BitmapImage(new Uri(ComMethod.basePath + "img/内容背景.png", UriKind.RelativeOrAbsolute));
            imgbrush.Stretch = Stretch.Fill;
            this.Background = imgbrush;
            this.Title = Service.ProjectName;
            // The label shows "ID:" followed by the user name. lb_head_MouseEnter uses this text's
            // length to decide whether to show the full name.
            lb_head.Content = "ID:" + Service.G_UserName;
        }
        #region 事件

        #region 布局

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Each resize passes the current ActualWidth and ActualHeight, with fixed numeric
            // arguments, to ComMethod helpers that position each control. Layout therefore follows
            // the window size and is redone on every SizeChanged.
            ComMethod.StudentStudyShiXunBookTab(this.ActualWidth, this.ActualHeight, 63, 200, uCShiXunChapter1);
            ComMethod.ProjectNameSet(this.ActualWidth, this.ActualHeight, 64, 16, image2);
            //设置图片
            image2.Source = ComMethod.getImageSourceByString("img/项目名称.png");
            img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
            img_topwz1.Source = ComMethod.getImageSourceByString("img/首页s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 2, 30, img_topwz1);
            img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
            img_topwz2.Source = ComMethod.getImageSourceByString("img/教学资源s.png");
            ComMethod.TopBtnWenZiSet1(this.ActualWidth, this.ActualHeight, 8, 30, img_topwz2);
            img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
            img_topwz3.Source = ComMethod.getImageSourceByString("img/二维码s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 16, 30, img_topwz3);
            img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
            img_topwz4.Source = ComMethod.getImageSourceByString("img/消息s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 23, 30, img_topwz4);
            img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
            img_topwz5.Source = ComMethod.getImageSourceByString("img/教案s.png");
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 30, 30, img_topwz5);
            img_head.Source = ComMethod.getImageSourceByString("img/头像.png");
            ComMethod.TopHeadSet(this.ActualWidth, this.ActualHeight, 2, 6, img_head);
            ComMethod.TopHeadSet(this.ActualWidth, this.ActualHeight, 12, 14, lb_head);
            lb_head_note.Visibility = Visibility.Hidden;
            ComMethod.TopHeadNoteSet(this.ActualWidth, this.ActualHeight, 16, 34, lb_head_note);
            ComMethod.StudentStudyErWeiMa(this.ActualWidth, this.ActualHeight, 120, 40, uCErWeiMa1);
            uCErWeiMa1.Visibility = Visibility.Hidden;
            image_return.Source = ComMethod.getImageSourceByString("img/返回.png");
            ComMethod.imageReturnSet(this.ActualWidth, this.ActualHeight, 102, 49.2, image_return);
            setallcontrolshide();

            // Only the badge image and its position are set here. Timer_Tick decides whether the
            // badge becomes visible.
            img_newmessage.Source = ComMethod.getImageSourceByString("img/新消息.png");
            ComMethod.NewMessage(this.ActualWidth, this.ActualHeight, 22, 9, img_newmessage);
        }

        #endregion 布局

        #region 设置控件显示

        private void setallcontrolshide()
        {
        }

        #endregion 设置控件显示

        #region 跳转

        private void img_top1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Navigating home resets G_ReturnType to 0 and selects the first entry of G_Licateall
            // as the tab. The list must therefore hold at least one entry, or the index throws.
            Service.G_ReturnType = 0;
            Service.G_TabType = Service.G_Licateall[0].ID;
            StudentStudy ss = new StudentStudy();
            ss.m_NewMessage = 0;
            ss.Show();
            // The new StudentStudy window is shown before this one closes. Each navigation handler
            // in this region follows that order and differs only in the globals and m_Type values
            // it sets first.
            this.Close();
        }

        private void img_top2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StudentStudy ss = new StudentStudy();
            ss.m_NewMessage = 0;
            ss.m_Type = 4;
            ss.Show();
            this.Close();
        }

        private void img_top3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The QR panel is shown inside this window rather than in a new one. The next resize
            // hides it again.
            uCErWeiMa1.Visibility = Visibility.Visible;
        }

        private void img_top4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            StudentStudy ss = new StudentStudy();
            ss.m_NewMessage = 0;
            ss.m_Type = 2;
            ss.uCMessage1.m_Type = 1;
            ss.Show();
            this.Close();
        }

        private void img_top5_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Copies this window's SelectType into the global G_Type and sets G_ReturnType to 1
            // before opening StudentStudy with m_Type 1.
            Service.G_Type = SelectType;
            Service.G_ReturnType = 1;
            StudentStudy ss = new StudentStudy();
            ss.m_NewMessage = 0;
            ss.m_Type = 1;
            ss.Show();
            this.Close();
        }

        #endregion 跳转

        #region 鼠标停留

        private void lb_head_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            lb_head_note.Visibility = Visibility.Hidden;
        }

        private void lb_head_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The note appears only when the label text is longer than 9 characters. For example,
            // "ID:" plus a 7-character name gives 10 characters, so the full name is shown. A
            // 6-character name gives exactly 9, so it is not.
            if (lb_head.Content.ToString().Length > 9)
            {
                lb_head_note.Visibility = Visibility.Visible;
                lb_head_note.Content = Service.G_UserName;
            }
        }

        private void img_top1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Each top icon shows its text image while the pointer is over it and hides it on
            // leave.
            img_topwz1.Visibility = Visibility.Visible;
        }

        private void img_top1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz1.Visibility = Visibility.Hidden;
        }

        private void img_top2_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz2.Visibility = Visibility.Visible;
        }

        private void img_top2_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz2.Visibility = Visibility.Hidden;
        }

        private void img_top3_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz3.Visibility = Visibility.Visible;
        }

        private void img_top3_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz3.Visibility = Visibility.Hidden;
        }

        private void img_top4_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz4.Visibility = Visibility.Visible;
        }

        private void img_top4_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz4.Visibility = Visibility.Hidden;
        }

        private void img_top5_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz5.Visibility = Visibility.Visible;
        }

        private void img_top5_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz5.Visibility = Visibility.Hidden;
        }

        #endregion 鼠标停留

        #endregion 事件

        #region 开课后事件

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The chapter control calls back into showvideo through this delegate. Subscribing in
            // Loaded means the callback is wired only after the window is loaded.
            this.uCShiXunChapter1.showvideo += new UCShiXunChapter.ShowVideo(showvideo);
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.Tick += new EventHandler(Timer_Tick);
            // The timer fires 1 second after load. Its handler stops it at once, so the
            // unread-message check runs only once.
            _timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping before the request keeps the tick from firing again while the synchronous
            // server call or a modal dialog is still running on the UI thread.
            _timer.Stop();
            List<sysMessage> list = new List<sysMessage>();
            baseinfo bf = Service.Post_SysMessageList(Service.G_token);
            if (bf != null)
            {
                if (bf.Status == "1")
                {
                    JavaScriptSerializer JsonSerialize = new JavaScriptSerializer();
                    // The server reply's Msg holds JSON, which is deserialized into nested
                    // Data.Data. Each level is null-checked so that a partial reply leaves the
                    // list empty.
                    sysMessageinfo msgin = JsonSerialize.Deserialize<sysMessageinfo>(bf.Msg);
                    if (msgin != null && msgin.Data != null && msgin.Data.Data != null)
                    {
                        list = msgin.Data.Data;
                        // Only entries with ReadStatus "0" are kept. If any remain, the
                        // new-message badge is shown.
                        list = list.FindAll(p => p.ReadStatus == "0");
                    }
                }
                else if (bf.Status == "0")
                {
                    // A status of "0" shows the server's Msg as a warning. Any other status falls
                    // through with an empty list, so the badge stays as it was.
                    FrmMessage fm = new FrmMessage(MessageType.Warning, bf.Msg);
                    fm.ShowDialog();
                }
            }

            if (list != null&&list.Count>0)
            {
                // The badge is only ever made visible here, never hidden.
                img_newmessage.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 开课播放
        /// </summary>
        /// <param name="pptname">ppt名称或者word名称</param>
        /// <param name="pptpath">ppt地址或者word地址</param>
        private void showvideo(string pptname, string pptpath, string type, string version, string id,string lessonname)
        {
            // The name and remote path are stored in fields because the DoWork handlers started
            // below read them from another thread rather than taking arguments.
            m_filepath = pptpath;
            m_filename = pptname;
            // An empty name shows a warning and returns before any path is built or any file is
            // touched.
            if (string.IsNullOrEmpty(pptname))
            {
                FrmMessage fm1 = new FrmMessage(MessageType.Warning, MessageInfo.msg9002);
                fm1.ShowDialog();
                return;
            }

            // Example: with course ID "12" and name "a.mp4", the input is basePath +
            // "shixun\12\a.mp4", decrypted output goes to "shixun\12\vedio\", and settings are
            // read from "shixun\12\config.ini".
            m_infilepath = ComMethod.basePath + "shixun\\" + M_CourseId + "\\" + pptname;
            m_outfilepath = ComMethod.basePath + "shixun\\" + M_CourseId + "\\vedio\\";
            m_configstr = ComMethod.basePath + "shixun\\" + M_CourseId + "\\config.ini";
            // This reads the file name that type "3" stored under the key id + "name" after a
            // successful download. It is empty if this lesson was never downloaded.
            m_oldname = Service.IniReadValue("name", id + "name", m_configstr);
            m_oldpath = ComMethod.basePath + "shixun\\" + M_CourseId + "\\" + m_oldname;
            if (type == "1")
            {
                // For playback, a previously downloaded file recorded in config.ini takes priority
                // over the file named in the current call.
                if (!string.IsNullOrEmpty(m_oldname) && File.Exists(m_oldpath))
                {
                    if (!Directory.Exists(m_outfilepath))
                    {
                        // The decryption output folder is created with the Hidden attribute added
                        // to its existing attributes.
                        Directory.CreateDirectory(m_outfilepath);
                        FileAttributes attributes = File.GetAttributes(m_outfilepath);
                        File.SetAttributes(m_outfilepath, attributes | FileAttributes.Hidden);//隐藏文件
                    }
                    BackgroundWorker vedio = new BackgroundWorker();
                    vedio.WorkerSupportsCancellation = true;
                    vedio.DoWork += new DoWorkEventHandler(openvedioold);
                    // The worker starts before the modal FrmWait, which is given the worker. The
                    // player opens only after that dialog returns.
                    vedio.RunWorkerAsync();
                    FrmWait fw = new FrmWait(vedio);
                    fw.ShowDialog();
                    // The type is taken from the last three characters, uppercased, so
                    // "Lesson.mp4" gives "MP4". Any other type returns after decryption without
                    // opening a player.
                    string name = m_oldname.Substring(m_oldname.Length - 3, 3).ToUpper();
                    if (name != "MP4" && name != "SWF")
                    {
                        return;
                    }
                    if (name == "MP4")
                    {
                        frmmp4 mc = new frmmp4(m_outfilepath + m_oldname);
                        mc.ShowDialog();
                    }
                    else if (name == "SWF")
                    {
                        FrmSwf fs = new FrmSwf(m_outfilepath + m_oldname);
                        fs.ShowDialog();
                    }
                }
                else
                {
                    if (File.Exists(m_infilepath))
                    {
                        // Here the extension is checked before decrypting, so a non-MP4/SWF file
                        // is never decrypted on this path.
                        string name = m_filename.Substring(m_filename.Length - 3, 3).ToUpper();
                        if (name != "MP4" && name != "SWF")
                        {
                            return;
                        }
                        if (!Directory.Exists(m_outfilepath))
                        {
                            Directory.CreateDirectory(m_outfilepath);
                            FileAttributes attributes = File.GetAttributes(m_outfilepath);
                            File.SetAttributes(m_outfilepath, attributes | FileAttributes.Hidden);//隐藏文件
                        }
                        BackgroundWorker vedio = new BackgroundWorker();
                        vedio.WorkerSupportsCancellation = true;
                        vedio.DoWork += new DoWorkEventHandler(openvedio);
                        vedio.RunWorkerAsync();
                        FrmWait fw = new FrmWait(vedio);
                        fw.ShowDialog();
                        if (name == "MP4")
                        {
                            frmmp4 mc = new frmmp4(m_outfilepath + m_filename);
                            mc.ShowDialog();
                        }
                        else if (name == "SWF")
                        {
                            FrmSwf fs = new FrmSwf(m_outfilepath + m_filename);
                            fs.ShowDialog();
                        }
                    }
                    else
                    {
                        // When no local copy exists, the player gets Service.G_Oss_Url joined with
                        // the remote path and plays it without any local decryption.
                        string name = m_filename.Substring(m_filename.Length - 3, 3).ToUpper();
                        if (name != "MP4" && name != "SWF")
                        {
                            return;
                        }
                        if (name == "MP4")
                        {
                            frmmp4 mc = new frmmp4(Service.G_Oss_Url + m_filepath);
                            mc.ShowDialog();
                        }
                        else if (name == "SWF")
                        {
                            FrmSwf fs = new FrmSwf(Service.G_Oss_Url + m_filepath);
                            fs.ShowDialog();
                        }
                    }
                }
            }
            else if (type == "2")
            {
                // For type "2", a Windows Forms save dialog proposes lessonname + "教案" in C:\,
                // filtered to .pdf.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Title = "选择路径";
                saveFileDialog.InitialDirectory = @"C:\";
                saveFileDialog.FileName = lessonname + "教案";
                saveFileDialog.Filter = "*.pdf|*.pdf";
                DialogResult dlgResult = saveFileDialog.ShowDialog();
                // Only Cancel is treated as abort. Any other result goes on to the empty-path
                // check.
                if (dlgResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                m_pdfselectpath = saveFileDialog.FileName;
                if (string.IsNullOrEmpty(m_pdfselectpath))
                {
                    return;
                }
                //下载文件
                BackgroundWorker down = new BackgroundWorker();
                down.WorkerSupportsCancellation = true;
                down.DoWork += new DoWorkEventHandler(DownLoadPDFFile); //DoWork事件
                down.RunWorkerAsync(); //异步方法
                LoadResource fw = new LoadResource(down);
                fw.ShowDialog();//等待提示框
                // Success is judged by whether the chosen file exists after the wait dialog
                // closes. DownLoadPDFFile deletes the target when the download throws.
                if (File.Exists(m_pdfselectpath))
                {
                    FrmMessage fm = new FrmMessage(MessageType.Warning, MessageInfo.msg0005);
                    fm.ShowDialog();
                }
                else
                {
                    FrmMessage fm = new FrmMessage(MessageType.Warning, MessageInfo.msg0002);
                    fm.ShowDialog();
                }
            }
            else if (type == "3")
            {
                // Any existing encrypted copy is deleted first, so the File.Exists check after the
                // download reflects only this download.
                if (File.Exists(m_infilepath))
                    File.Delete(m_infilepath);
                //下载文件
                BackgroundWorker down = new BackgroundWorker();
                down.WorkerSupportsCancellation = true;
                down.DoWork += new DoWorkEventHandler(DownLoadVedioFile); //DoWork事件
                down.RunWorkerAsync(); //异步方法
                LoadResource fw = new LoadResource(down);
                fw.ShowDialog();//等待提示框
                if (File.Exists(m_infilepath))
                {
                    // After a successful download, the lesson's version and file name are written
                    // to config.ini under the lesson id, where type "1" later finds them. The
                    // chapter control is given the lesson id.
                    ComMethod.IniWriteValue("version", id, version, ComMethod.basePath + "shixun\\" + M_CourseId + "\\config.ini");
                    ComMethod.IniWriteValue("name", id + "name", pptname, ComMethod.basePath + "shixun\\" + M_CourseId + "\\config.ini");
                    this.uCShiXunChapter1.Lesid = id;
                    FrmMessage fm = new FrmMessage(MessageType.Warning, MessageInfo.msg0004);
                    fm.ShowDialog();
                }
                else
                {
                    FrmMessage fm = new FrmMessage(MessageType.Warning, MessageInfo.msg0002);
                    fm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 解密新下载的视频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openvedio(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. It decrypts the file at m_infilepath into the hidden
            // vedio folder under the same name, which is where showvideo then opens it.
            ComMethod.DescFile(m_infilepath, m_outfilepath + m_filename);
        }

        /// <summary>
        /// 解密视频并且播放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openvedioold(object sender, DoWorkEventArgs e)
        {
            // Same as openvedio, but for the file name recorded in config.ini rather than the name
            // passed in this call.
            ComMethod.DescFile(m_oldpath, m_outfilepath + m_oldname);
        }

        /// <summary>
        /// 下载PDF教案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownLoadPDFFile(object sender, DoWorkEventArgs e)
        {
            if (string.IsNullOrEmpty(Service.G_Oss_Url + m_filepath) || string.IsNullOrEmpty(m_pdfselectpath))
            {
                e.Cancel = true;
            }
            // The folder part keeps everything up to and including the last backslash. For
            // example, "D:\docs\plan.pdf" gives "D:\docs\", which is created if missing.
            string pa = m_pdfselectpath.Substring(0, m_pdfselectpath.LastIndexOf("\\") + 1);
            if (!Directory.Exists(pa))
            {
                Directory.CreateDirectory(pa);
            }
            try
            {
                WebClient _client = new WebClient();
                // The download blocks the worker thread. Any exception deletes the partly written
                // target, so the caller reports failure when the file is absent.
                _client.DownloadFile(Service.G_Oss_Url + m_filepath, m_pdfselectpath);
            }
            catch
            {
                if (File.Exists(m_pdfselectpath))
                {
                    File.Delete(m_pdfselectpath);
                }
            }
        }
        /// <summary>
        /// 下载视频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DownLoadVedioFile(object sender, DoWorkEventArgs e)
        {
            // The video is first downloaded in plain form to the hidden vedio folder. It is then
            // encrypted to the course folder path that showvideo checks as m_infilepath.
            string vedioinit = ComMethod.basePath + "shixun\\" + M_CourseId + "\\vedio\\" + m_filename;
            string vediopath = ComMethod.basePath + "shixun\\" + M_CourseId + "\\" + m_filename;
            if (string.IsNullOrEmpty(Service.G_Oss_Url + m_filepath) || string.IsNullOrEmpty(vedioinit))
            {
                e.Cancel = true;
            }
            string pathin = ComMethod.basePath + "shixun\\" + M_CourseId + "\\vedio";
            if (!Directory.Exists(pathin))
            {
                // The vedio folder is created here too, with the Hidden attribute, in case no
                // playback has created it yet.
                Directory.CreateDirectory(pathin);
                FileAttributes attributes = File.GetAttributes(pathin);
                File.SetAttributes(pathin, attributes | FileAttributes.Hidden);//隐藏文件
            }
            try
            {
                WebClient _client = new WebClient();
                _client.DownloadFile(Service.G_Oss_Url + m_filepath, vedioinit);
            }
            catch
            {
                if (File.Exists(vedioinit))
                {
                    File.Delete(vedioinit);
                }
                // After a failed download, the partial file is removed and encryption is skipped,
                // so no encrypted copy appears and showvideo reports failure.
                return;
            }
            if (File.Exists(vedioinit))
            {
                // After encryption, the plain copy is deleted, so only the encrypted file stays in
                // the course folder.
                ComMethod.EncryptFile(vedioinit, vediopath);
                File.Delete(vedioinit);
            }
        }

        #endregion 开课后事件

        private void image_return_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Goes back like img_top5, with G_ReturnType 1 and m_Type 1. It also restores the
            // course list page from Service.G_PageNum but does not change G_Type.
            Service.G_ReturnType = 1;
            StudentStudy ss = new StudentStudy();
            ss.m_NewMessage = 0;
            ss.m_Type = 1;
            ss.uCCourse1.NowPage = Service.G_PageNum;
            ss.Show();
            this.Close();
        }

        private void img_head_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the avatar opens the password editor as a modal dialog over this window.
            PassWordEdit passwordedit = new PassWordEdit();
            passwordedit.ShowDialog();
        }
    }
}
