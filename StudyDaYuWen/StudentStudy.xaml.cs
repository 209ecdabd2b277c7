using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media.Animation;
using UCData;
using System.IO;
using System.Windows.Media;
using UCMessage;

namespace StudyDaYuWen
{
    /// <summary>
    /// StudentStudy.xaml 的交互逻辑
    /// </summary>
    public partial class StudentStudy : Window
    {
        /// <summary>
        /// Selects the visible panel: 0 course home, 1 师训 courses, 2 messages, 3 二维码, 4 teaching
        /// resources, as set by the top buttons.
        /// </summary>
        int m_type;

        /// <summary>
        /// Every assignment, including an unchanged value, pushes the type to uCCourse1 and
        /// re-applies panel visibility.
        /// </summary>
        public int m_Type
        {
            get { return m_type; }
            set
            {
                m_type = value;
                uCCourse1.m_Type = m_type;
                setModuleByType(m_type);
            }
        }
        string m_url;

        public string m_Url
        {
            get { return m_url; }
            set { m_url = value; }
        }
        string m_path;
        public string m_Path
        {
            get { return m_path; }
            set { m_path = value; }
        }
        /// <summary>
        /// Written by downmyfile on the worker thread and read on the UI thread after the progress
        /// dialog closes.
        /// </summary>
        bool m_flag;//下载资料是否成功

        public bool m_Flag
        {
            get { return m_flag; }
            set { m_flag = value; }
        }
        /// <summary>
        /// Only when this is 1 does Timer_Tick pop up the newest unread message; it is not assigned
        /// in this class.
        /// </summary>
        int m_newmessage;

        public int m_NewMessage
        {
            get { return m_newmessage; }
            set { m_newmessage = value; }
        }
        /// <summary>
        /// DispatcherTimer ticks on the UI thread, so the tick handler can touch controls and open
        /// modal dialogs.
        /// </summary>
        System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Read once when the type is first used. Only the 二维码 layout uses these values; every
        /// other layout follows the window's ActualWidth and ActualHeight.
        /// </summary>
        static double width = System.Windows.SystemParameters.WorkArea.Width;
        static double heigth = System.Windows.SystemParameters.WorkArea.Height;
        public StudentStudy()
        {
            InitializeComponent();
          
            ImageBrush imgb = new ImageBrush();
            imgb.ImageSource = ComMethod.getImageSourceByString("img/内容背景.png");
            imgb.Stretch = Stretch.Fill;
            this.Background = imgb;
            // Child controls hand their server responses and requests back to this window through
            // these handlers.
            uCCourse1.showBook += new UCCourse.ShowBooKDetail(showBook);
            uCMessage1.clickphone += new UCMessage.ClickPhone(clickphone);
            uCMessage1.loadsysmessage += new UCMessage.LoadSysMessage(loadsysmessage);
            uCData1.loadresource += new UCData.LoadResource(loadresource);
            uCData1.downloadfile += new UCData.DownLoadFile(downloadfile);
            this.Title = Service.ProjectName;
            // Shows the course panel and passes type 0 to uCCourse1.
            m_Type = 0;
            // A return type of 1 restores G_Teachinfo once and then resets the flag, so the next
            // time this window is opened it falls back to the first G_Licateall entry. If that
            // list is empty, no teaching info is set.
            if (Service.G_ReturnType == 1)
            {
                uCCourse1.m_TeachingInfo = Service.G_Teachinfo;
                Service.G_ReturnType = 0;
            }
            else
            {
                if (Service.G_Licateall.Count > 0) uCCourse1.m_TeachingInfo = Service.G_Licateall[0];
            }
            lb_head.Content = "ID:" + Service.G_UserName;
        }
        
        /// <summary>
        /// Stops itself first, so it runs only once, about one second after the window loads.
        /// </summary>
        void Timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            List<sysMessage> lists_sysmessage = new List<sysMessage>();
            baseinfo binfo = Service.Post_SysMessageList(Service.G_token);
            if (binfo != null && binfo.Status == "1")
            {
                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                sysMessageinfo messageinfo = jss.Deserialize<sysMessageinfo>(binfo.Msg);
                if (messageinfo != null && messageinfo.Data != null && messageinfo.Data.Data != null)
                {
                    lists_sysmessage = messageinfo.Data.Data;
                    // ReadStatus "0" marks an unread message; only unread ones are kept.
                    lists_sysmessage = lists_sysmessage.FindAll(p => p.ReadStatus == "0");
                }
            }
            else if (binfo.Status == "0")
            {
                FrmMessage frmm = new FrmMessage(MessageType.Warning, binfo.Msg);
                frmm.ShowDialog();
            }
            if (lists_sysmessage != null && lists_sysmessage.Count > 0)
            {
                // After this sort, the first element is the one with the greatest Created_at.
                lists_sysmessage = lists_sysmessage.OrderByDescending(p => p.Created_at).ToList();
                sysMessage sysm = lists_sysmessage[0];
                if (sysm != null)
                {
                    img_newmessage.Visibility = Visibility.Visible;
                    if(m_NewMessage==1)
                    {
                        //弹框正文
                        FrmMessageDetail fmd = new FrmMessageDetail();
                        fmd.m_Detail = sysm.Msg_Content;
                        fmd.m_Time = sysm.Created_at;
                        fmd.m_Title = sysm.Msg_Title;
                        fmd.ShowDialog();
                        // Only the message just shown is marked read. The red dot stays if other
                        // unread messages were in the list.
                        Service.Post_ChangeStatus(Service.G_token, sysm.ID);
                        if (lists_sysmessage.Count > 1) img_newmessage.Visibility = Visibility.Visible;
                        else img_newmessage.Visibility = Visibility.Collapsed;
                    } 
                }
            }
        }
        #region//通过书本id获取对应的课本信息
        /// <summary>
        /// Returns the first book in any Lib_Arr group whose ID matches. It never returns null;
        /// when there is no match, it returns a fresh empty teachbookall.
        /// </summary>
        Common.teachbookall getTeachBookAll(string bookid)
        {
            Common.teachbookall ret_teach = new Common.teachbookall();
            if (Common.Service.G_Teachinfo == null || Common.Service.G_Teachinfo.Lib_Arr == null || Common.Service.G_Teachinfo.Lib_Arr.Count == 0)
            {
                return ret_teach;
            }
            else
            {
                for (int i = 0; i < Common.Service.G_Teachinfo.Lib_Arr.Count; i++)
                {
                    foreach (Common.teachbookall teach in Common.Service.G_Teachinfo.Lib_Arr[i])
                    {
                        if (teach.ID == bookid)
                        {
                            return teach;
                        }
                    }
                }
                return ret_teach;
            }
        }
        #endregion
        /// <summary>
        /// Type 1 opens the 师训 chapter window, and every other type opens the normal one. This
        /// window closes after the next one is shown.
        /// </summary>
        private void showBook(string bookid)
        {
            Common.teachbookall teach_book = getTeachBookAll(bookid);

            if (m_Type == 1)
            {
                ChapterShiXun chas = new ChapterShiXun();
                chas.SelectType = Common.Service.G_Type;
                chas.M_CourseId = bookid;
                if (teach_book != null)
                {
                    chas.uCShiXunChapter1.m_LesAll = teach_book.Les_Arr;
                    chas.uCShiXunChapter1.Lib_id = teach_book.ID;
                    chas.uCShiXunChapter1.Lib_Name = teach_book.Lib_Name;
                    chas.uCShiXunChapter1.Oss_Url = Service.G_Oss_Url;
                }
                chas.Show();
                this.Close();
            }
            else
            {
                Chapter chap = new Chapter();
                chap.SelectType = Common.Service.G_Type;
                chap.M_CourseId = bookid;
                if (teach_book != null)
                {
                    chap.uCChapter1.m_LesAll = teach_book.Les_Arr;
                    chap.uCChapter1.Lib_id = teach_book.ID;
                    chap.uCChapter1.Lib_Name = teach_book.Lib_Name;
                    chap.uCChapter1.Oss_Url = Service.G_Oss_Url;
                }
                chap.Show();
                this.Close();
            }
        }
        /// <summary>
        /// phonedata is one JSON reply read twice, first for the outer status and then as
        /// statusChangeinfo. Empty input is ignored.
        /// </summary>
        private void clickphone(string phonedata)
        {
            if (string.IsNullOrEmpty(phonedata)) return;
            System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
            baseinfo ret_binfo = jss.Deserialize<baseinfo>(phonedata);
            if (ret_binfo != null && ret_binfo.Status == "1")
            {
                statusChangeinfo read = jss.Deserialize<statusChangeinfo>(phonedata);
                if (read != null)
                {
                    if (read.Status == "1")
                    {
                        // Service.optype picks the new check state. Optype 4 changes nothing and
                        // shows no success message.
                        if (Service.optype == 1) uCMessage1.m_Check = true;//全选
                        else if (Service.optype == 2) uCMessage1.m_Check = true;//标记为已读
                        else if (Service.optype == 3) uCMessage1.m_Check = false;//全不
                        if (Service.optype != 4)
                        {
                            FrmMessage frmm = new FrmMessage(MessageType.Success, "设置成功！");
                            frmm.ShowDialog();
                        }
                    }
                    else
                    {
                        FrmMessage frmm = new FrmMessage(MessageType.Warning, "设置失败！");
                        frmm.ShowDialog();
                    }
                }
            }
            else if (ret_binfo.Status == "0")
            {
                FrmMessage frmm = new FrmMessage(MessageType.Warning, ret_binfo.Msg);
                frmm.ShowDialog();
            }
            else
            {
                FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                frmm.ShowDialog();
            }
        }
        /// <summary>
        /// type is a string code: "1" system message list, "2" question list, "3" and "5" feedback
        /// results, "4" the id of a newly added reply. Any other code is ignored. An empty reply
        /// does nothing.
        /// </summary>
        private void loadsysmessage(string retString, string type)
        {
            if (!string.IsNullOrEmpty(retString))
            {
                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                Common.baseinfo ret_binfo = jss.Deserialize<Common.baseinfo>(retString);
                if (ret_binfo != null && ret_binfo.Status == "1")
                {
                    if (type == "1")
                    {
                        sysMessageinfo sm_info = jss.Deserialize<sysMessageinfo>(retString);
                        if (sm_info != null && sm_info.Data != null && sm_info.Data.Data != null)
                        {
                            uCMessage1.m_SysData = sm_info.Data;
                            // The red dot is visible exactly when at least one message has
                            // ReadStatus "0".
                            int unread = 0;
                            foreach (sysMessage sm in sm_info.Data.Data)
                            {
                                if (sm.ReadStatus == "0")
                                {
                                    unread++;
                                }
                            }
                            if (unread > 0) img_newmessage.Visibility = Visibility.Visible;
                            else img_newmessage.Visibility = Visibility.Collapsed;
                        }
                    }
                    else if (type == "2")
                    {
                        // Cleared before parsing, so the flag never carries over from a previous
                        // list. It turns true on the first question with Is_Read "1".
                        uCMessage1.m_NewReturn = false;
                        Common.questionInfo sm_info = jss.Deserialize<Common.questionInfo>(retString);
                        if (sm_info != null && sm_info.Data != null)
                        {
                            uCMessage1.m_QuestionData = sm_info.Data;
                            if (sm_info.Data.Count > 0)
                            {
                                foreach (Common.question q in sm_info.Data)
                                {
                                    if (q.Is_Read == "1")
                                    {
                                        uCMessage1.m_NewReturn = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (type == "3")
                    {
                        statusChangeinfo sci = jss.Deserialize<statusChangeinfo>(retString);
                        if (sci != null)
                        {
                            if (sci.Status == "1")
                            {
                                // The return tag tells uCMessage1 which feedback succeeded: 1 for
                                // code "3" and 2 for code "5".
                                uCMessage1.m_ReturnTag = 1;
                                FrmMessage frmm = new FrmMessage(MessageType.Success, "反馈成功！");
                                frmm.ShowDialog();
                            }
                        }
                    }
                    else if (type == "4")//回复-新增
                    {
                        questionreturnInfo sci = jss.Deserialize<questionreturnInfo>(retString);
                        if (sci != null && sci.Data != null)
                        {
                            uCMessage1.m_Msgid = sci.Data.ID;
                            uCMessage1.m_Has_Many = sci.Data.Get_Has_Many;
                        }
                    }
                    else if (type == "5")
                    {
                        statusChangeinfo sci = jss.Deserialize<statusChangeinfo>(retString);
                        if (sci != null)
                        {
                            if (sci.Status == "1")
                            {
                                uCMessage1.m_ReturnTag = 2;
                                FrmMessage frmm = new FrmMessage(MessageType.Success, "反馈成功！");
                                frmm.ShowDialog();
                            }
                        }
                    }
                }
                else if (ret_binfo.Status == "0" && ret_binfo.Error_Code == "1005")
                {
                    //token失效
                    FrmMessage frmm = new FrmMessage(MessageType.Warning, ret_binfo.Msg);
                    frmm.ShowDialog();
                }
                else
                {
                    FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                    frmm.ShowDialog();
                }
            }
        }
        /// <summary>
        /// The first parse only reads the status. The reply is then parsed again as a list (type 1)
        /// or a detail (type 2); other types change nothing.
        /// </summary>
        private void loadresource(string retString, int type)
        {
            if (!string.IsNullOrEmpty(retString))
            {
                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                Common.baseinfo ret_binfo = jss.Deserialize<Common.resourcereturn>(retString);
                if (ret_binfo != null && ret_binfo.Status == "1")
                {
                    if (type == 1)
                    {
                        Common.resourcereturn resourcert = jss.Deserialize<Common.resourcereturn>(retString);
                        if (resourcert != null && resourcert.Data != null)
                        {
                            uCData1.m_ResourceData = resourcert.Data;
                        }
                    }
                    else if (type == 2)
                    {
                        Common.resourcedetailreturn resourcert = jss.Deserialize<Common.resourcedetailreturn>(retString);
                        if (resourcert != null && resourcert.Data != null)
                        {
                            uCData1.m_ResourceDetailData = resourcert.Data;
                        }
                    }
                }
                else
                {
                    if (ret_binfo.Status == "0")
                    {
                        FrmMessage frmm = new FrmMessage(MessageType.Warning, ret_binfo.Msg);
                        frmm.ShowDialog();
                    }
                    else
                    {
                        FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                        frmm.ShowDialog();
                    }
                }
            }
        }
        //下载文件（url-下载资料的服务器地址） path-下载到本地路径
        private void downloadfile(string url, string path, int type)
        {
            // Both a URL and a target path are required; otherwise the generic msg9001 is shown.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(path))
            {
                FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                frmm.ShowDialog();
                return;
            }
            // Stored in fields because downmyfile reads them on the worker thread, so they must be
            // set before RunWorkerAsync.
            m_Url = url;
            m_Path = path;
            // An existing file is never overwritten; the download is refused with msg0006.
            if (File.Exists(path))
            {
                FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg0006);
                frmm.ShowDialog();
                return;
            }
            BackgroundWorker task1 = new BackgroundWorker();
            task1.WorkerSupportsCancellation = true;
            task1.DoWork += downmyfile;
            // Started before ShowDialog, because ShowDialog blocks until the progress window
            // closes.
            task1.RunWorkerAsync();
            LoadResource fmm = new LoadResource(task1);
            fmm.ShowDialog();
            // Only type 1 reports the result; other types download silently.
            if (type == 1)
            {
                if (m_Flag)
                {
                    FrmMessage frmm = new FrmMessage(MessageType.Success, MessageInfo.msg0005);
                    frmm.ShowDialog();
                }
                else
                {
                    FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg0002);
                    frmm.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch any control.
        /// </summary>
        private void downmyfile(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            m_Flag = Common.Service.HttpDownload(m_Url, m_Path);
        }
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            Login login = new Login();
            login.Show();
            this.Close();
        }
        #region//设置button宽度和高度
        /// <summary>
        /// Sizes the course control from its 1302x840 design size. The margin is px/128 of the
        /// spare width and py/256 of the spare height. At 1920x1080 with px 63: Left = 63 * (1920 -
        /// 1302) / 128 ≈ 304.2.
        /// </summary>
        private void setbtnUc(double x, double y, double px, double py, UCCourse.UCCourse uc)
        {
            double screenWidth = 1920;//当在1920和1080的屏幕上设置的宽度是控件原本的宽度px和高度py
            double screenHeight = 1080;
            uc.Width = 1302 * x / screenWidth;
            uc.Height = 840 * y / screenHeight;
            Thickness thi = new Thickness();
            thi.Left = px * (x - uc.Width) / 128;
            thi.Top = py * (y - uc.Height) / 256;
            uc.Margin = thi;
        }
        #endregion
        #region//Windows大小改变事件
        /// <summary>
        /// Every resize re-lays out all regions from the current window size and reloads their
        /// images.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            #region//中间区域
            ComMethod.StudentStudyBookTab(this.ActualWidth, this.ActualHeight, 63, 180, uCCourse1);
            ComMethod.StudentStudyData(this.ActualWidth, this.ActualHeight, 63, 200, uCData1);
            ComMethod.StudentStudyMessage(this.ActualWidth, this.ActualHeight, 63, 180, uCMessage1);
            // Uses the static work-area size instead of the window size, so this control does not
            // follow window resizes.
            ComMethod.StudentStudyErWeiMa(width, heigth, 120, 40, uCErWeiMa1);
            #endregion
            #region//头部区域
            ComMethod.ProjectNameSet(this.ActualWidth, this.ActualHeight, 64, 16, image2);
            image2.Source = ComMethod.getImageSourceByString("img/项目名称.png");
            // Brings the first top button back in line with m_Type: exit on the home panel, home
            // button elsewhere.
            setTop1StatusByType(m_Type);
            #region//按钮-退出或者首页
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 2, 32, img_topwz1);
            #endregion
            #region//按钮-教学资源
            img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
            ComMethod.TopBtnWenZiSet1(this.ActualWidth, this.ActualHeight, 8, 32, img_topwz2);
            img_topwz2.Source = ComMethod.getImageSourceByString("img/教学资源s.png");
            #endregion
            #region//按钮-二维码
            img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 16, 32, img_topwz3);
            img_topwz3.Source = ComMethod.getImageSourceByString("img/二维码s.png");
            #endregion
            #region//按钮-消息
            img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 23, 32, img_topwz4);
            img_topwz4.Source = ComMethod.getImageSourceByString("img/消息s.png");
            #endregion
            #region//按钮-师训
            img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            img_topwz5.Source = ComMethod.getImageSourceByString("img/教案s.png");
            ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
            ComMethod.TopBtnWenZiSet(this.ActualWidth, this.ActualHeight, 30, 32, img_topwz5);
            #endregion
            #region//新消息-红点
            img_newmessage.Source = ComMethod.getImageSourceByString("img/新消息.png");
            ComMethod.NewMessage(this.ActualWidth, this.ActualHeight, 22, 9, img_newmessage);
            #endregion
            #region//头像区域
            img_head.Source = ComMethod.getImageSourceByString("img/头像.png");
            ComMethod.TopHeadSet(this.ActualWidth, this.ActualHeight, 2, 6, img_head);
            ComMethod.TopHeadSet(this.ActualWidth, this.ActualHeight, 12, 14, lb_head);
            // Hidden on every resize; it reappears only through the hover handler.
            lb_head_note.Visibility = System.Windows.Visibility.Hidden;
            ComMethod.TopHeadNoteSet(this.ActualWidth, this.ActualHeight, 16, 34, lb_head_note);
            #endregion
            #endregion
        }
        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A one-second delay before the first message check. Timer_Tick stops the timer again.
            _timer.Interval = new TimeSpan(0, 0, 1);  
            _timer.Tick += Timer_Tick;
            _timer.Start();
        }
        private void image1_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }

        #region//btn鼠标放上去显示名称，不放不显示
        private void img_top1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz1.Visibility = Visibility.Visible;
            // On the home panel the first button means exit; elsewhere it means back to home.
            if (m_type == 0) img_topwz1.Source = ComMethod.getImageSourceByString("img/退出s.png");
            else img_topwz1.Source = ComMethod.getImageSourceByString("img/首页s.png");
        }
        private void img_top1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz1.Visibility = Visibility.Collapsed;
        }
        private void img_top2_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz2.Visibility = Visibility.Visible;
        }

        private void img_top2_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz2.Visibility = Visibility.Collapsed;
        }

        private void img_top3_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz3.Visibility = Visibility.Visible;
        }

        private void img_top3_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz3.Visibility = Visibility.Collapsed;
        }

        private void img_top4_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz4.Visibility = Visibility.Visible;
        }

        private void img_top4_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz4.Visibility = Visibility.Collapsed;
        }

        private void img_top5_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz5.Visibility = Visibility.Visible;
        }

        private void img_top5_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            img_topwz5.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region//退出或者回到首页
        private void img_top1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // On the home panel this asks for confirmation and closes only if Service.IsExit is
            // set. Otherwise it restores the normal exit icon.
            if (m_type == 0)
            {
                btnClickImage(1);
                FrmExit fexit = new FrmExit();
                fexit.ShowDialog();
                if (Service.IsExit) this.Close();
                else img_top1.Source = ComMethod.getImageSourceByString("img/退出.png");
            }
            else
            {
                btnClickImage(0);
                // Also switches the visible panel through the m_Type setter.
                m_Type = 0;
                img_top1.Source = ComMethod.getImageSourceByString("img/退出.png");
            }
        }
        #endregion
        private void img_top2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnClickImage(2);
            m_Type = 4;
            // Each time the resources panel is opened, it starts again from its type-0 view.
            uCData1.m_Type = 0;
        }
        #region//二维码
        private void img_top3_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnClickImage(3);
            m_Type = 3;
        }
        #endregion
        #region//消息
        private void img_top4_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnClickImage(4);
            m_Type = 2;
            // Each time the messages panel is opened, it starts from message type 1.
            uCMessage1.m_Type = 1;
        }
        #endregion
        private void img_top5_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnClickImage(5);
            m_Type = 1;
            // The first button becomes "home" while the 师训 courses are shown.
            img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
        }

        private void lb_head_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The label text is "ID:" plus the user name, so this triggers for names longer than 6
            // characters. The full name is then shown in the note label.
            if (lb_head.Content.ToString().Length > 9)
            {
                lb_head_note.Visibility = Visibility.Visible;
                lb_head_note.Content = Service.G_UserName;
            }
        }

        private void lb_head_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            lb_head_note.Visibility = Visibility.Hidden;
        }

        private void setTop1StatusByType(int type)
        {
            if (m_type == 0)
            {
                img_top1.Source = ComMethod.getImageSourceByString("img/退出.png");
                img_topwz1.Source = ComMethod.getImageSourceByString("img/退出s.png");
            }
            else
            {
                img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
                img_topwz1.Source = ComMethod.getImageSourceByString("img/首页s.png");
            }
        }
        /// <summary>
        /// Cases 0, 1 and default are identical. Case 3 only shows the 二维码 control and leaves the
        /// other panels as they were, so it appears on top of the current panel.
        /// </summary>
        private void setModuleByType(int type)
        {
            switch (type)
            {
                case 0:
                    {
                        uCCourse1.Visibility = System.Windows.Visibility.Visible;
                        uCData1.Visibility = System.Windows.Visibility.Hidden;
                        uCMessage1.Visibility = System.Windows.Visibility.Hidden;
                        uCErWeiMa1.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    }
                case 1:
                    {
                        uCCourse1.Visibility = System.Windows.Visibility.Visible;
                        uCData1.Visibility = System.Windows.Visibility.Hidden;
                        uCMessage1.Visibility = System.Windows.Visibility.Hidden;
                        uCErWeiMa1.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    }
                case 2:
                    {
                        uCCourse1.Visibility = System.Windows.Visibility.Hidden;
                        uCData1.Visibility = System.Windows.Visibility.Hidden;
                        uCMessage1.Visibility = System.Windows.Visibility.Visible;
                        uCErWeiMa1.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    }
                case 3:
                    {
                        uCErWeiMa1.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case 4:
                    {
                        uCCourse1.Visibility = System.Windows.Visibility.Hidden;
                        uCData1.Visibility = System.Windows.Visibility.Visible;
                        uCMessage1.Visibility = System.Windows.Visibility.Hidden;
                        uCErWeiMa1.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    }
                default:
                    {
                        uCCourse1.Visibility = System.Windows.Visibility.Visible;
                        uCData1.Visibility = System.Windows.Visibility.Hidden;
                        uCMessage1.Visibility = System.Windows.Visibility.Hidden;
                        uCErWeiMa1.Visibility = System.Windows.Visibility.Hidden;
                        break;
                    }
            }
        }
        /// <summary>
        /// The parsed lessons go into the shared Service.G_lessonInfo rather than into this window.
        /// </summary>
        public void getChapterData(string bookid)
        {
            Common.baseinfo binfo = Common.Service.Post_Lesson(Common.Service.G_token, "1", bookid, "");
            if (binfo != null && binfo.Status == "1")
            {
                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                Common.Service.G_lessonInfo = jss.Deserialize<Common.lessonInfo>(binfo.Msg);
            }
            else
            {
                if (binfo.Status == "0")
                {
                    FrmMessage frmm = new FrmMessage(MessageType.Warning, binfo.Msg);
                    frmm.ShowDialog();
                }
                else
                {
                    FrmMessage frmm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                    frmm.ShowDialog();
                }
            }
        }
        /// <summary>
        /// type names the pressed top button (1 to 5), or 0 for none. The pressed button is placed
        /// with py 9 instead of 10, one 256th of the spare height higher, and gets its "d" image.
        /// For types 2 to 5 the first button shows "home".
        /// </summary>
        private void btnClickImage(int type)
        {
            if (type == 0)
            {
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
                img_top1.Source = ComMethod.getImageSourceByString("img/退出.png");
                img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
                img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
                img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
                img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            }
            else if (type == 1)
            {
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 9, img_top1);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
                img_top1.Source = ComMethod.getImageSourceByString("img/退出d.png");
                img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
                img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
                img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
                img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            }
            else if (type == 2)
            {
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 9, img_top2);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
                img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
                img_top2.Source = ComMethod.getImageSourceByString("img/教学资源d.png");
                img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
                img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
                img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            }
            else if (type == 3)
            {
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 9, img_top3);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
                img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
                img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
                img_top3.Source = ComMethod.getImageSourceByString("img/二维码d.png");
                img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
                img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            }
            else if (type == 4)
            {
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 9, img_top4);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 10, img_top5);
                img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
                img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
                img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
                img_top4.Source = ComMethod.getImageSourceByString("img/消息d.png");
                img_top5.Source = ComMethod.getImageSourceByString("img/师训.png");
            }
            else if (type == 5)
            {
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 2, 10, img_top1);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 9, 10, img_top2);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 16, 10, img_top3);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 23, 10, img_top4);
                ComMethod.TopBtnSet(this.ActualWidth, this.ActualHeight, 30, 9, img_top5);
                img_top1.Source = ComMethod.getImageSourceByString("img/首页.png");
                img_top2.Source = ComMethod.getImageSourceByString("img/教学资源.png");
                img_top3.Source = ComMethod.getImageSourceByString("img/二维码.png");
                img_top4.Source = ComMethod.getImageSourceByString("img/消息.png");
                img_top5.Source = ComMethod.getImageSourceByString("img/师训d.png");
            }
        }

        /// <summary>
        /// Clicking the avatar opens the password change window as a modal dialog.
        /// </summary>
        private void img_head_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            PassWordEdit pwedit = new PassWordEdit();
            pwedit.ShowDialog();
        }
    }
}
