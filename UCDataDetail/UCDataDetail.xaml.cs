/*
 * A WPF user control that lists study resources and lets the user search them, sort them by
 * column, and save one or several of them to a chosen folder. The constructor scales and places
 * its child controls from a 1920x1080 design layout to fit the primary screen. Search replies and
 * download requests are not processed here: the control raises loadresourcedetail with the service
 * reply and raises downloadfiledetail once per file. The list shown is whatever is assigned to
 * DetaiList, and each assignment rebinds the ListView through OnChanged. Check marks are stored on
 * the item objects and read back for bulk downloads.
 */
namespace UCDataDetail {
    using Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    
    
    /// <summary>
    /// Raised by a successful search, with the service reply's Msg text as retString and type 1.
    /// </summary>
    public delegate void LoadResourceDetail(string retString, int type);
    
    /// <summary>
    /// Carries a download URL, the full target file path built by GetTargetFileName, and a type: 1
    /// for a single download or the last file of a batch, and 2 for every earlier file in a batch.
    /// </summary>
    public delegate void DownLoadFileDetail(string url, string path, int type);

    /// <summary>
    /// UCDataDetail.xaml 的交互逻辑
    /// </summary>
    public partial class UCDataDetail : UserControl {
        
        /// <summary>
        /// loadresourcedetail 事件。
        /// </summary>
        public event LoadResourceDetail loadresourcedetail;
        
        /// <summary>
        /// downloadfiledetail 事件。
        /// </summary>
        public event DownLoadFileDetail downloadfiledetail;
        
        public string oss_url;
        
        /// <summary>
        /// Sent as text to get_ResourceList, together with the search box contents, when the search
        /// image is clicked.
        /// </summary>
        public int file_pid;
        
        private List<studyresourceMore> detaiList;
        
        /// <summary>
        /// The setter compares references, so assigning the same list instance again does not
        /// refresh the view; a new list, such as the one each column sort builds, does.
        /// </summary>
        public List<studyresourceMore> DetaiList {
            get {
                return this.detaiList;
            }
            set {
                if ((this.detaiList != value)) {
                    this.detaiList = value;
                    this.OnChanged();
                }
            }
        }

        //创建一个角标，用来辨别该列表是哪一列点击之后的排序情况：1、递增；2、递减。
        private int m_sort1 = 1;
        /// <summary>
        /// Each column keeps its own flag. Because every flag starts at 1, the first click on a
        /// header sorts it descending, and clicking one header never resets the others.
        /// </summary>
        private int m_sort2 = 1;
        private int m_sort3 = 1;
        private int m_sort4 = 1;

        public UCDataDetail() {
            this.InitializeComponent();
            // In the designer this block is skipped, so no image files are loaded from the working
            // directory there.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) {
                ImageBrush brush = new ImageBrush();
                brush.ImageSource = getImageSourceByString("img/资料列表背景页.png");
                brush.Stretch = Stretch.Fill;
                this.Background = brush;
                this.image_search.Source = getImageSourceByString("img/查询.png");
                SearchImageSet(width, heigth, 26, 11, this.image_search);
                this.image_down.Source = getImageSourceByString("img/离线下载.png");
                DownImageSet(width, heigth, 32, 11, this.image_down);
                SearchTextSet(width, heigth, 4.3, 11.5, textBox1);
                DataDetailListSet(width, heigth, 8, 52, listView1);
                // DetaiList is still null at construction, so the list stays empty until DetaiList
                // is assigned.
                this.OnChanged();
            }            
        }

        public void OnChanged() {
            // Clearing ItemsSource first makes the ListView drop and rebuild its items even when
            // the same list object is bound again.
            this.listView1.ItemsSource = null;
            this.listView1.ItemsSource = this.DetaiList;           
        }

        #region//获取资料列表
        /// <summary>
        /// 设置资料列表
        /// </summary>
        /// <param name="w">屏幕的宽度</param>
        /// <param name="h">屏幕的高度</param>
        /// <param name="px">控件的左边，父控件的2号位置与控件坐上角的x距离</param>
        /// <param name="py">控件的上边，父控件的2号位置与控件坐上角的y距离</param>
        /// <param name="lb"></param>
        public static void DataDetailListSet(double w, double h, double px, double py, ListView lb) {
            // Width, height and font size scale with the screen against the 1920x1080 design size.
            // The margin then places the control at px/128 of the spare horizontal space and
            // py/256 of the spare vertical space. On a 1920x1080 screen the list is 1040x550, Left
            // = 8*(1920-1040)/128 = 55 and Top = 52*(1080-550)/256 ≈ 107.7.
            lb.Width = 1040.0 * w / width_d;
            lb.Height = 550.0 * h / heigth_d;
            lb.FontSize = 16.0 * w / width_d;
            lb.Margin = new Thickness()
            {
                Left = px * (w - lb.Width) / 128,
                Top = py * (h - lb.Height) / 256
            };
        }
        #endregion
        
        #region//搜索图片
        /// <summary>
        /// 设置搜索图片的大小和位置
        /// </summary>
        /// <param name="w">屏幕的宽度</param>
        /// <param name="h">屏幕的高度</param>
        /// <param name="px">控件的左边，父控件的2号位置与控件坐上角的x距离</param>
        /// <param name="py">控件的上边，父控件的2号位置与控件坐上角的y距离</param>
        /// <param name="img"></param>
        public static void SearchImageSet(double w, double h, double px, double py, Image img)
        {
            // Uses the same scaling as DataDetailListSet: at 1920x1080 the image is 62x44 and Left
            // = 26*(1920-62)/128 ≈ 377.4.
            img.Width = 62.0 * w / width_d;
            img.Height = 44.0 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }
        private void image_search_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string search = this.textBox1.Text;
            // The search text and file_pid go to the service. A null reply does nothing; status
            // "1" passes the reply's Msg to loadresourcedetail with type 1; any other status shows
            // Msg in a warning dialog.
            baseinfo info = Common.Service.get_ResourceList(Service.G_token, this.file_pid.ToString(), search, "1", "1");
            if (null != info)
            {
                if (info.Status == "1")
                    loadresourcedetail(info.Msg, 1);
                else
                {
                    if (info.Status == "0")
                    {
                        FrmMessage msg = new FrmMessage(MessageType.Warning, info.Msg);
                        msg.ShowDialog();
                    }
                    else
                    {
                        FrmMessage msg = new FrmMessage(MessageType.Warning, info.Msg);
                        msg.ShowDialog();
                    }
                }
            }
        }
        #endregion

        #region//下载图片
        /// <summary>
        /// 设置下载图片的大小和位置
        /// </summary>
        /// <param name="w">屏幕的宽度</param>
        /// <param name="h">屏幕的高度</param>
        /// <param name="px">控件的左边，父控件的2号位置与控件坐上角的x距离</param>
        /// <param name="py">控件的上边，父控件的2号位置与控件坐上角的y距离</param>
        /// <param name="img"></param>
        public static void DownImageSet(double w, double h, double px, double py, Image img)
        {
            // At 1920x1080 this gives a 103x42 image with Left = 32*(1920-103)/128 ≈ 454.3 and Top
            // = 11*(1080-42)/256 ≈ 44.6.
            img.Width = 103.0 * w / width_d;
            img.Height = 42.0 * h / heigth_d;
            img.Margin = new Thickness()
            {
                Left = px * (w - img.Width) / 128,
                Top = py * (h - img.Height) / 256
            };
        }
        private void BtnInfo_Click(object sender, RoutedEventArgs e)
        {
            string filename = "";
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();           

            // The folder dialog is a Windows Forms component, so the WPF window handle is wrapped
            // in SelectFolder to give the dialog an owner window.
            HwndSource hs = HwndSource.FromVisual(this) as HwndSource;           
            System.Windows.Forms.IWin32Window window = new SelectFolder(hs.Handle);

            dialog.ShowDialog(window);           
            string path = dialog.SelectedPath;
            // Cancelling the dialog leaves SelectedPath empty, which ends the click without a
            // download.
            if (string.IsNullOrEmpty(path))
                return;
            else
            {
                // The clicked Label sits in a list row whose DataContext is that row's resource
                // item.
                Label lb = sender as Label;
                studyresourceMore sr = lb.DataContext as studyresourceMore;                
                filename = GetTargetFileName(path, sr.Resou_Name, sr.File_Ext);
                // A single download is always reported with type 1.
                downloadfiledetail(sr.DownUrl, filename, 1);               
            }           
        }
        
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox ckbox = sender as CheckBox;
            studyresourceMore sr = ckbox.DataContext as studyresourceMore;
            // The state is stored on the item itself because file_MouseDown collects the selection
            // from the bound items, not from the checkboxes. Sorting reorders the same objects, so
            // the marks survive a sort.
            if (ckbox.IsChecked.Value)
            {
                sr.IsCheck = true;
            }
            else
            {
                sr.IsCheck = false;
            }
        }

        private static string GetTargetFileName(string folder, string name, string ext)
        {
            // Every character that is invalid in a file name is replaced with an underscore before
            // the name is joined to the folder; for name "a:b" and ext "pdf" this gives
            // folder\a_b.pdf.
            string fileName = name + "." + ext;
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c, '_');
            return System.IO.Path.Combine(folder, fileName);
        }

        private static ImageSource getImageSourceByString(string path)
        {
            // basePath comes from Environment.CurrentDirectory, so images are resolved against the
            // process working directory at the time the class was first initialized.
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }

        private void file_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<studyresourceMore> listrm = new List<studyresourceMore>();
            // Only items whose IsCheck was set by CheckBox_Click are downloaded. With none
            // selected, a warning is shown and no folder dialog opens.
            foreach (studyresourceMore info in listView1.Items)
            {
                if (info.IsCheck)
                    listrm.Add(info);
            }
            if (listrm.Count > 0)
            {                
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();                

                HwndSource hs = HwndSource.FromVisual(this) as HwndSource;
                System.Windows.Forms.IWin32Window window = new SelectFolder(hs.Handle);

                dialog.ShowDialog(window);                
                string path = dialog.SelectedPath;
                if (string.IsNullOrEmpty(path))
                    return;
                else
                {                   
                    // With three files selected, the first two are raised with type 2 and the
                    // third with type 1, so a subscriber can recognise the final request of the
                    // batch.
                    for (int i = 0; i < listrm.Count; i++)
                    {
                        string filename = GetTargetFileName(path, listrm[i].Resou_Name, listrm[i].File_Ext);                        
                        if (i == listrm.Count - 1)
                            downloadfiledetail(listrm[i].DownUrl, filename, 1); //下载，事件传递
                        else
                            downloadfiledetail(listrm[i].DownUrl, filename, 2);
                    }
                }
            }
            else
            {                
                FrmMessage msg = new FrmMessage(MessageType.Warning, "请选择所要下载文件");
                msg.ShowDialog();
            }
        }          
        #endregion

        #region//搜索文本框
        public static void SearchTextSet(double w, double h, double px, double py, TextBox ttbox)
        {           
            // At 1920x1080 the box is 300x40 with font size 20, and Left = 4.3*(1920-300)/128 ≈
            // 54.4.
            ttbox.Width = 300.0 * w / width_d;
            ttbox.Height = 40.0 * h / heigth_d;
            ttbox.FontSize = 20.0 * w / width_d;
            ttbox.Margin = new Thickness()
            {
                Left = px * (w - ttbox.Width) / 128,
                Top = py * (h - ttbox.Height) / 256
            };
        }
        #endregion

        #region//listview点击标题列排序
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // Only header clicks are handled. The header's displayed text selects the sort key, so
            // these strings must match the column headers exactly.
            if (e.OriginalSource is GridViewColumnHeader)
            {
                GridViewColumn sortColumn = (e.OriginalSource as GridViewColumnHeader).Column;
                if (sortColumn != null && sortColumn.Header != null)
                { 
                    if (sortColumn.Header.ToString() == "文件名称")
                    {
                        if (m_sort1 == 1)
                        {                          
                            // Each branch builds a new sorted list and assigns it to DetaiList,
                            // which rebinds the ListView. The flag then flips, so the next click
                            // on the same header reverses the order.
                            DetaiList = (from p in DetaiList orderby p.File_Name descending select p).ToList();//递减
                            m_sort1 = 2;
                        }
                        else if (m_sort1 == 2)
                        {                            
                            DetaiList = (from p in DetaiList orderby p.File_Name ascending select p).ToList();//递增
                            m_sort1 = 1;
                        }
                    }
                    else if (sortColumn.Header.ToString() == "格式")
                    {
                        if (m_sort2 == 1)
                        {                            
                            DetaiList = (from p in DetaiList orderby p.File_Ext descending select p).ToList();//递减
                            m_sort2 = 2;
                        }
                        else if (m_sort2 == 2)
                        {
                            DetaiList = (from p in DetaiList orderby p.File_Ext ascending select p).ToList();//递增
                            m_sort2 = 1;
                        }
                    }
                    else if (sortColumn.Header.ToString() == "大小")
                    {
                        if (m_sort3 == 1)
                        {                            
                            DetaiList = (from p in DetaiList orderby p.Size descending select p).ToList();//递减
                            m_sort3 = 2;
                        }
                        else if (m_sort3 == 2)
                        {
                            DetaiList = (from p in DetaiList orderby p.Size ascending select p).ToList();//递增
                            m_sort3 = 1;
                        }
                    }
                    else if (sortColumn.Header.ToString() == "上传时间")
                    {
                        if (m_sort4 == 1)
                        {                            
                            DetaiList = (from p in DetaiList orderby p.Updated_At descending select p).ToList();//递减
                            m_sort4 = 2;
                        }
                        else if (m_sort4 == 2)
                        {
                            DetaiList = (from p in DetaiList orderby p.Updated_At ascending select p).ToList();//递增
                            m_sort4 = 1;
                        }
                    }
                }

            }
        }
        #endregion

        #region//屏幕的自适应
        /// <summary>
        /// These values are read once when the class is initialized, so a later change in screen
        /// resolution is not reflected in layouts computed by new instances.
        /// </summary>
        private static double width = SystemParameters.PrimaryScreenWidth; //屏幕的宽度
        private static double heigth = SystemParameters.PrimaryScreenHeight;
        private static string basePath = Environment.CurrentDirectory + "\\";

        /// <summary>
        /// 当页面设计时的宽度
        /// </summary>
        private static double width_d = 1920; //当页面设计时的宽度
        /// <summary>
        /// 当页面设计时的高度
        /// </summary>
        private static double heigth_d = 1080; //当页面设计时的高度

        #endregion
    }

    #region//文件夹选择对话框

    /// <summary>
    /// Adapts a raw window handle to the Windows Forms owner interface so
    /// FolderBrowserDialog.ShowDialog can be parented to the WPF window. Handle is implemented
    /// explicitly and can be reached only through the interface.
    /// </summary>
    public class SelectFolder : System.Windows.Forms.IWin32Window
    {
        IntPtr _handle;

        public SelectFolder(IntPtr handle)
        {
            _handle = handle;
        }

        IntPtr System.Windows.Forms.IWin32Window.Handle
        {
            get { return _handle; }
        }
    }

    #endregion
}
