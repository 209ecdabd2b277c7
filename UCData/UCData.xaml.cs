/*
 * Lays out and drives a teaching-resource view with two states: a home page of three framed
 * thumbnails with captions, and a list page hosted in the UCDataDetail child control. Layout is
 * computed once in the constructor from the screen work area, scaled from a 1920x1080 design.
 * Setting m_Type to 0 requests the resource index from Service and passes the returned text out
 * through loadresource. Assigning m_ResourceData fills the thumbnails. Clicking a caption requests
 * that resource's list, raises loadresource again and shows the list page, whose rows come from
 * m_ResourceDetailData. The static oss_url written by setMainPage prefixes every image and
 * download address built later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common;

namespace UCData
{
    /// <summary>
    /// In the code below, this is raised with the service's raw message text, and the type argument
    /// is 1 for the index response and 2 for a resource-list response.
    /// </summary>
    public delegate void LoadResource(string retString,int type);  //   0   首页 1 资源列表页面  2 详情加载页面
    /// <summary>
    /// Carries both this control's own download requests and requests forwarded unchanged from the
    /// child list control.
    /// </summary>
    public delegate void DownLoadFile(string url, string path, int type);     //type 0 父页面下载文件(老师备课)

    public partial class UCData : UserControl
    {

        /// <summary>
        /// Raised without a null check, so a handler must be attached before m_Type is set to 0 or
        /// a caption is clicked.
        /// </summary>
        public event LoadResource loadresource;
        public event DownLoadFile downloadfile;

        /// <summary>
        /// Read once when the type is initialised, so all layout uses the work area (screen minus
        /// taskbar) at that moment; later resolution changes are not picked up.
        /// </summary>
        static double width = SystemParameters.WorkArea.Width;
        static double heigth = SystemParameters.WorkArea.Height;
        /// <summary>
        /// Local image paths are resolved against the process's current directory, not the
        /// assembly's folder.
        /// </summary>
        static string basePath = System.Environment.CurrentDirectory + "\\";
        /// <summary>
        /// Design resolution: every pixel size in the layout helpers is written for 1920x1080 and
        /// scaled by the actual work area over these values.
        /// </summary>
        static double width_d = 1920;
        static double heigth_d = 1080;
        /// <summary>
        /// Shared by all instances; setMainPage writes it and dealWithResourceList reads it, so
        /// list download addresses only carry the server prefix after a home page with at least
        /// three items has been applied.
        /// </summary>
        static string oss_url = string.Empty;      //资源访问地址


        private int m_type;
        //int Type  类型    0 主页  1 资源列表  2   上一个资源列表页
        public int m_Type
        {
            get { return m_type; }
            // Setting the value does more than store it: 0 triggers a blocking service call and
            // may show a modal dialog before the controls are switched.
            set
            {
                m_type = value;
                if (m_type == 0)
                {
                    // A null result ends the request silently, with no dialog.
                    baseinfo binfo = Service.get_ResourceIndex(Service.G_token);
                    if (binfo != null)
                    {
                        if (binfo.Status == "1")
                        {
                            // Status "1" is treated as success; the unparsed message body goes to
                            // the listener tagged with type 1.
                            loadresource(binfo.Msg, 1);
                        }
                        else if (binfo.Status == "0")
                        {
                            FrmMessage fm = new FrmMessage(MessageType.Warning, binfo.Msg);
                            fm.ShowDialog();
                        }
                        else
                        {
                            // Any status other than "1" or "0" falls back to a generic warning
                            // from MessageInfo.
                            FrmMessage fm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                            fm.ShowDialog();
                        }
                    }
                }

                // Runs for every value; with 1 it also issues a list request for parent id 0, and
                // any value other than 0 or 1 leaves visibility as it was.
                setControlsVisible(m_type, 0);  //设置显示和隐藏控件
            }
        }

        private resourcedata m_resourcedata;
        //传值过来的数据  首页数据
        public resourcedata m_ResourceData
        {
            get { return m_resourcedata; }
            set
            {
                m_resourcedata = value;
                // Assigning refreshes the thumbnails immediately; a null or short list keeps
                // whatever was shown before.
                setMainPage(m_resourcedata);   //刷新主页数据
            }
        }

        private resourcedetaildata m_resourcedetaildata;
        public resourcedetaildata m_ResourceDetailData
        {
            get { return m_resourcedetaildata; }
            set
            {
                m_resourcedetaildata = value;
                // A null value is stored but leaves the child's list unchanged.
                if (m_resourcedetaildata != null)
                {
                    // Rows are rebuilt as new studyresourceMore objects, so every check mark
                    // starts cleared each time detail data arrives.
                    uCDataDetail1.DetaiList = dealWithResourceList(m_resourcedetaildata.Resou_List);
                    uCDataDetail1.file_pid = Convert.ToInt32(m_resourcedetaildata.Pid);
                }
            }
        }

        public UCData()
        {
            InitializeComponent();
            // In the designer the images, layout and event wiring are skipped, so nothing touches
            // the file system or Service there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                image1.Source = getImageSourceByString("img/教学资料框.png");
                image2.Source = getImageSourceByString("img/教学资料框.png");
                image3.Source = getImageSourceByString("img/教学资料框.png");
                // Worked example for a 1920x1080 work area: image1 becomes 395x430 with left
                // margin 10*(1920-395)/128 ≈ 119.1 and top 33*(1080-430)/256 ≈ 83.8; image2 and
                // image3 differ only in horizontal fraction (42 and 74).
                imgSet(width, heigth, 10, 33, image1);
                imgSet(width, heigth, 42, 33, image2);
                imgSet(width, heigth, 74, 33, image3);
                imgBtnSet(width, heigth, 17, 58, image4);
                imgBtnSet(width, heigth, 45, 58, image5);
                imgBtnSet(width, heigth, 73, 58, image6);

                // Captions reuse the thumbnail x fractions, and since both are 140 design pixels
                // wide they get the same left margin and line up under their thumbnails.
                imgBtnLableSet(width, heigth, 17, 88, lb1);
                imgBtnLableSet(width, heigth, 45, 88, lb2);
                imgBtnLableSet(width, heigth, 73, 88, lb3);
                imgListSet(width, heigth, 16, 65, uCDataDetail1);

                // Shows the home layout without calling Service; m_type is still its default 0.
                setControlsVisible(0, 0);   //设置显示和隐藏控件
                // Child events are relayed outward through loadresourcedetail and
                // downloadfiledetail.
                uCDataDetail1.loadresourcedetail += loadresourcedetail;
                uCDataDetail1.downloadfiledetail += downloadfiledetail;
            }
        }

        //刷新主页数据
        void setMainPage(resourcedata data)
        {
            // All three slots are filled from indices 0 to 2, so fewer than three items aborts the
            // whole refresh, including the oss_url update.
            if (data == null || data.Resou_List == null || data.Resou_List.Count < 3)
            {
                return;
            }
            // A slash is appended here, and File_Url and File_Name are concatenated directly after
            // it; the Uri constructor throws if the combined text is not a valid absolute address.
            oss_url = data.Oss_Url + "/";
            image4.Source = new BitmapImage(new Uri(oss_url + data.Resou_List[0].File_Url + data.Resou_List[0].File_Name));
            lb1.Content = data.Resou_List[0].Resou_Name;
            // The _flag and _id labels record that each slot was filled and with which resource
            // ID.
            lb1_flag.Content = "yes";
            lb1_id.Content = data.Resou_List[0].ID;
            image5.Source = new BitmapImage(new Uri(oss_url + data.Resou_List[1].File_Url + data.Resou_List[1].File_Name));
            lb2.Content = data.Resou_List[1].Resou_Name;
            lb2_flag.Content = "yes";
            lb2_id.Content = data.Resou_List[1].ID;
            image6.Source = new BitmapImage(new Uri(oss_url + data.Resou_List[2].File_Url + data.Resou_List[2].File_Name));
            lb3.Content = data.Resou_List[2].Resou_Name;
            lb3_flag.Content = "yes";
            lb3_id.Content = data.Resou_List[2].ID;
        }

        private static ImageSource getImageSourceByString(string path)
        {
            // RelativeOrAbsolute accepts the combined path, and the bitmap is read from that local
            // file.
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Placement rule shared by all four layout helpers: size is the design size scaled per
        /// axis, and the margin puts the element at px/128 of the free width and py/256 of the free
        /// height, so px 64 or py 128 centres it.
        /// </summary>
        public static void imgSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 395 * w / width_d;
            img.Height = 430 * h / heigth_d;
            Thickness t = new Thickness();
            t.Left = px * (w - img.Width) / 128;
            t.Top = py * (h - img.Height) / 256;
            img.Margin = t;
        }
        //设置 教材 list
        public static void imgListSet(double w, double h, double px, double py, UCDataDetail.UCDataDetail img)
        {
            // For 1920x1080 the list is 1144x722 and, with px 16 and py 65, lands at left
            // 16*776/128 = 97 and top 65*358/256 ≈ 90.9.
            img.Width = 1144 * w / width_d;
            img.Height = 722 * h / heigth_d;
            Thickness t = new Thickness();
            t.Left = px * (w - img.Width) / 128;
            t.Top = py * (h - img.Height) / 256;
            img.Margin = t;
        }
        //设置教学课程中 上面的小按钮
        public static void imgBtnSet(double w, double h, double px, double py, Image img)
        {
            // Square in design pixels; with px 17 and py 58 on 1920x1080 the first button sits at
            // left 17*1780/128 ≈ 236.4 and top 58*940/256 ≈ 213.0.
            img.Width = 140 * w / width_d;
            img.Height = 140 * h / heigth_d;
            Thickness t = new Thickness();
            t.Left = px * (w - img.Width) / 128;
            t.Top = py * (h - img.Height) / 256;
            img.Margin = t;
        }

        public static void imgBtnLableSet(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 140 * w / width_d;
            lb.Height = 58 * h / heigth_d;
            // Font size follows width only, so a 1280-wide work area gives 32*1280/1920 ≈ 21.3
            // whatever the height.
            lb.FontSize = 32 * w / width_d;
            Thickness t = new Thickness();
            t.Left = px * (w - lb.Width) / 128;
            t.Top = py * (h - lb.Height) / 256;
            lb.Margin = t;
        }

        //根据type  0 资源首页 1 资源列表页 2 上一个资源列表页  显示和隐藏控件
        //file_pid  资源列表页的父id
        private void setControlsVisible(int type,int file_pid)
        {
            // Type 0 only toggles visibility; it makes no service call.
            if (type == 0)
            {
                uCDataDetail1.Visibility = System.Windows.Visibility.Hidden;

                image1.Visibility = System.Windows.Visibility.Visible;
                image2.Visibility = System.Windows.Visibility.Visible;
                image3.Visibility = System.Windows.Visibility.Visible;
                image4.Visibility = System.Windows.Visibility.Visible;
                image5.Visibility = System.Windows.Visibility.Visible;
                image6.Visibility = System.Windows.Visibility.Visible;
                lb1.Visibility = System.Windows.Visibility.Visible;
                lb2.Visibility = System.Windows.Visibility.Visible;
                lb3.Visibility = System.Windows.Visibility.Visible;
            }
            else if (type == 1)
            {
                uCDataDetail1.Visibility = System.Windows.Visibility.Visible;
                // Blocking request for the children of file_pid; the page does not switch until
                // Service returns.
                baseinfo binfo = Service.get_ResourceList(Service.G_token, file_pid.ToString(), string.Empty, "1", "1");
                if (binfo != null)
                {
                    if (binfo.Status == "1")
                    {
                        // The raw list text leaves with type 2; the list page is shown below
                        // whether the request succeeded, failed or returned null.
                        loadresource(binfo.Msg, 2);
                    }
                    else if (binfo.Status == "0")
                    {
                        FrmMessage fm = new FrmMessage(MessageType.Warning, binfo.Msg);
                        fm.ShowDialog();
                    }
                    else
                    {
                        FrmMessage fm = new FrmMessage(MessageType.Warning, MessageInfo.msg9001);
                        fm.ShowDialog();
                    }
                }
                uCDataDetail1.Visibility = System.Windows.Visibility.Visible;
                image1.Visibility = System.Windows.Visibility.Hidden;
                image2.Visibility = System.Windows.Visibility.Hidden;
                image3.Visibility = System.Windows.Visibility.Hidden;
                image4.Visibility = System.Windows.Visibility.Hidden;
                image5.Visibility = System.Windows.Visibility.Hidden;
                image6.Visibility = System.Windows.Visibility.Hidden;
                lb1.Visibility = System.Windows.Visibility.Hidden;
                lb2.Visibility = System.Windows.Visibility.Hidden;
                lb3.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void lb1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same three-item guard as setMainPage, so a click only acts once the slot was filled;
            // index 0 matches lb1.
            if (m_resourcedata != null && m_resourcedata.Resou_List != null && m_resourcedata.Resou_List.Count >= 3)
            {
                mouseDownAfter(m_resourcedata.Resou_List[0].ID);
            }
        }

        private void lb2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (m_resourcedata != null && m_resourcedata.Resou_List != null && m_resourcedata.Resou_List.Count >= 3)
            {
                mouseDownAfter(m_resourcedata.Resou_List[1].ID);
            }
        }

        private void lb3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (m_resourcedata != null && m_resourcedata.Resou_List != null && m_resourcedata.Resou_List.Count >= 3)
            {
                mouseDownAfter(m_resourcedata.Resou_List[2].ID);
            }
        }

        //按钮事件鼠标按钮点击之后
        public void mouseDownAfter(string id)  //子类id
        {
            // A null or empty id ends the click without changing the page.
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            // Convert.ToInt32 throws FormatException for a non-numeric id.
            setControlsVisible(1, Convert.ToInt32(id));   //加载资源信息页面         
        }

        //处理资源列表转化为
        private List<studyresourceMore> dealWithResourceList(List<studyresource> reslist)
        {
            // Null or empty input gives an empty list, never null.
            List<studyresourceMore> list = new List<studyresourceMore>();
            if (reslist != null && reslist.Count > 0)
            {
                foreach (studyresource small in reslist)
                {
                    studyresourceMore sm = new studyresourceMore();
                    sm.ID = small.ID;
                    sm.File_Name = small.File_Name;
                    sm.File_Ext = small.File_Ext;
                    sm.File_Url = small.File_Url;
                    sm.Resou_Name = small.Resou_Name;
                    sm.Resou_Type = small.Resou_Type;
                    sm.Size = small.Size;
                    sm.Updated_At = small.Updated_At;
                    sm.IsCheck = false;
                    // Built the same way as the thumbnail addresses in setMainPage; until
                    // setMainPage has run, oss_url adds no server prefix.
                    sm.DownUrl = oss_url + small.File_Url + small.File_Name;
                    list.Add(sm);
                }
            }
            return list;
        }

        //刷新数据   0 详情加载中   1 详情加载完成
        private void loadresourcedetail(string retString,int type)
        {
            // Type 0 from the child marks loading in progress and is dropped; only the completed
            // result is forwarded, re-tagged as 2 to match the list responses.
            if (type == 1)
            {
                loadresource(retString, 2);
            }
        }

        //下载数据
        private void downloadfiledetail(string url, string path,int type)
        {
            // Passes the child's request through unchanged, type included.
            downloadfile(url, path,type);
        }



    }
}
