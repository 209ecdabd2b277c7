/*
 * Lays out and drives a paged grid of ten lesson tiles, with a book title, previous and next
 * arrows and a page number, all sized from the screen work area against a 1920x1080 design. The
 * caller sets Lib_id and then m_LesAll, a list of pages. That setter goes back to page 1 and
 * passes the first page through setLessonDefault and setLessonResourceAndViseble, which hide every
 * tile and then fill and show one tile per lesson. Each filled tile gets a download state by
 * comparing the lesson's version with the version stored in the book's config.ini. The arrow
 * handlers step NowPage and refill the tiles from m_LesAll, and a click on a tile is passed on
 * through the showppt event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common;

namespace UCChapter
{
    /// <summary>
    /// 前置课界面课时文件
    /// </summary>
    public partial class UCChapter : UserControl
    {
        #region 分辨率设置

        /// <summary>
        /// Read once, when the type initializes, so every element is sized for the work area at
        /// startup; a later change of resolution or taskbar is not picked up.
        /// </summary>
        static double width = SystemParameters.WorkArea.Width;//获取屏幕的宽度
        static double heigth = SystemParameters.WorkArea.Height;//获取屏幕的高度
        /// <summary>
        /// Also fixed at type initialization, so image paths and config.ini paths are built against
        /// the working directory as it was at that moment.
        /// </summary>
        static string basePath = Environment.CurrentDirectory + "\\";
        /// <summary>
        /// The design resolution that the size constants below are drawn for; an element's size is
        /// its design size times the ratio of the actual dimension to the design dimension.
        /// </summary>
        static double width_d = 1920;
        static double heigth_d = 1080;
        /// <summary>
        /// 图书名称label界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void bookLableSet(double w, double h, double px, double py, Label lb)
        {
            lb.Width = 180 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 28 * w / width_d;
            Thickness current_margin = new Thickness();
            // Margins are measured in units of 1/128 of the free width and 1/256 of the free
            // height, so px=128 or py=256 puts the element flush right or flush bottom. At
            // 1920x1080 with px=5 and py=7, left is 5*(1920-180)/128 ≈ 68 and top is
            // 7*(1080-48)/256 ≈ 28.
            current_margin.Left = px * (w - lb.Width) / 128;
            current_margin.Top = py * (h - lb.Height) / 256;
            lb.Margin = current_margin;
        }

        /// <summary>
        /// 图书第一个image界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void FirstbookimgSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 208 * w / width_d;
            img.Height = 284 * h / heigth_d;
            Thickness current_margin = new Thickness();
            current_margin.Left = px * (w - img.Width) / 128;
            current_margin.Top = py * (h - img.Height) / 256;
            img.Margin = current_margin;
        }

        /// <summary>
        /// 图书后面几个image界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void NextbookimgSet(double w, double h, double px, double py, Image img_before, Image img)
        {
            img.Width = 208 * w / width_d;
            img.Height = 284 * h / heigth_d;
            Thickness current_margin = new Thickness();
            // Left is relative to the previous image: its left plus px/128 of the free width. Top
            // is copied from it, so the previous image must already be placed, and calling these
            // in order builds a row.
            current_margin.Left = img_before.Margin.Left+ px * (w - img.Width) / 128;
            current_margin.Top = img_before.Margin.Top;
            img.Margin = current_margin;
        }

        /// <summary>
        /// 图书第一个KsUi界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void FirstbookUCSet(double w, double h, double px, double py, UCKeShi.UCKeShi uc)
        {
            uc.Width = 208 * w / width_d;
            uc.Height = 284 * h / heigth_d;
            Thickness current_margin = new Thickness();
            // At 1920x1080 a tile is 208x284, which leaves 1712 free horizontally and 796 free
            // vertically. So px=8 gives left 8*1712/128 = 107, and py=42 gives top 42*796/256 ≈
            // 130.6.
            current_margin.Left = px * (w - uc.Width) / 128;
            current_margin.Top = py * (h - uc.Height) / 256;
            uc.Margin = current_margin;
        }

        /// <summary>
        /// 图书后面几个KsUi界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void NextbookUCSet(double w, double h, double px, double py, UCKeShi.UCKeShi uc_pre, UCKeShi.UCKeShi uc)
        {
            uc.Width = 208 * w / width_d;
            uc.Height = 284 * h / heigth_d;
            Thickness current_margin = new Thickness();
            // Each further tile steps right by px/128 of the free width. With px=17 at 1920 that
            // step is 17*1712/128 ≈ 227.4, so the second tile sits near 334.4. uc_pre must be laid
            // out first, because its margin is read here.
            current_margin.Left = uc_pre.Margin.Left + px * (w - uc.Width) / 128;
            current_margin.Top = uc_pre.Margin.Top;
            uc.Margin = current_margin;
        }

        /// <summary>
        /// 上一页Image界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void PrePageimgSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 75 * w / width_d;
            img.Height = 75 * h / heigth_d;
            Thickness current_margin = new Thickness();
            // The arrow is 75x75 at design size; with px=35 at 1920, its left is 35*1845/128 ≈
            // 504.5.
            current_margin.Left = px * (w - img.Width) / 128;
            current_margin.Top = py * (h - img.Height) / 256;
            img.Margin = current_margin;
        }

        /// <summary>
        /// 下一页Image界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void NextPageimgSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 75 * w / width_d;
            img.Height = 75 * h / heigth_d;
            Thickness current_margin = new Thickness();
            // Same formula as the previous-page arrow; px=50 puts this arrow near 720.7 at 1920.
            current_margin.Left = px * (w - img.Width) / 128;
            current_margin.Top = py * (h - img.Height) / 256;
            img.Margin = current_margin;
        }

        /// <summary>
        /// 当前页码Image界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void PageNumimgSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 34 * w / width_d;
            img.Height = 36 * h / heigth_d;
            Thickness current_margin = new Thickness();
            current_margin.Left = px * (w - img.Width) / 128;
            current_margin.Top = py * (h - img.Height) / 256;
            img.Margin = current_margin;
        }

        /// <summary>
        /// 当前页码数字label界面设置
        /// </summary>
        /// <param name="w">界面宽度</param>
        /// <param name="h">界面高度</param>
        /// <param name="px">左边边距百分比</param>
        /// <param name="py">上边边距百分比</param>
        public static void LablePageNumimgSet(double w, double h, double px, double py, Label img)
        {
            // Uses the same width and px as the page image, so the number is drawn over it. It is
            // 4 design pixels taller and is placed with py one lower, so at 1080 it starts about 7
            // pixels higher (775.9 against 783).
            img.Width = 34 * w / width_d;
            img.Height = 40 * h / heigth_d;
            img.FontSize = 20 * w / width_d;
            Thickness current_margin = new Thickness();
            current_margin.Left = px * (w - img.Width) / 128;
            current_margin.Top = py * (h - img.Height) / 256;
            img.Margin = current_margin;
        }
        #endregion

        /// <summary>
        /// 获取图片资源
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static ImageSource getImageSourceByString(string path)
        {
            // Prefixes basePath, so path is relative to the working directory captured at startup;
            // a new bitmap is created on every call.
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// The number of pages in m_LesAll. It is assigned only when a non-empty list arrives, and
        /// it is compared with nowpage to decide whether the next arrow is active.
        /// </summary>
        private int allpage = 0;

        public UCChapter()
        {
            InitializeComponent();
            // In the designer, the images that depend on the runtime directory are not loaded, and
            // the layout stays as the XAML defines it.
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                ImageBrush brush = new ImageBrush();
                brush.ImageSource = getImageSourceByString("img/课时框.png");
                brush.Stretch = Stretch.Fill;
                this.Background = brush;
                // The tiles form two rows of five. Each row starts with FirstbookUCSet and then
                // chains NextbookUCSet in order, because each call reads the previous tile's
                // margin.
                bookLableSet(width, heigth, 5, 7, lb_bookname);
                FirstbookUCSet(width, heigth, 8, 42, uCKeShi1);
                NextbookUCSet(width, heigth, 17, 42, uCKeShi1, uCKeShi2);
                NextbookUCSet(width, heigth, 17, 42, uCKeShi2, uCKeShi3);
                NextbookUCSet(width, heigth, 17, 42, uCKeShi3, uCKeShi4);
                NextbookUCSet(width, heigth, 17, 42, uCKeShi4, uCKeShi5);
                FirstbookUCSet(width, heigth, 8, 143, uCKeShi6);
                NextbookUCSet(width, heigth, 17, 143, uCKeShi6, uCKeShi7);
                NextbookUCSet(width, heigth, 17, 143, uCKeShi7, uCKeShi8);
                NextbookUCSet(width, heigth, 17, 143, uCKeShi8, uCKeShi9);
                NextbookUCSet(width, heigth, 17, 143, uCKeShi9, uCKeShi10);
                pre_page.Source = getImageSourceByString("img/左.png");
                PrePageimgSet(width, heigth, 35, 197, pre_page);
                next_page.Source = getImageSourceByString("img/右.png");
                NextPageimgSet(width, heigth, 50, 197, next_page);
                page.Source = getImageSourceByString("img/页数选中.png");
                PageNumimgSet(width, heigth, 43, 192, page);
                LablePageNumimgSet(width, heigth, 43, 191, lb_page);
                // A click on any tile goes to clickles, which raises it again as showppt.
                uCKeShi1.clickles += clickles;
                uCKeShi2.clickles += clickles;
                uCKeShi3.clickles += clickles;
                uCKeShi4.clickles += clickles;
                uCKeShi5.clickles += clickles;
                uCKeShi6.clickles += clickles;
                uCKeShi7.clickles += clickles;
                uCKeShi8.clickles += clickles;
                uCKeShi9.clickles += clickles;
                uCKeShi10.clickles += clickles;
                // Runs the NowPage setter, so the page label reads 1 and the previous arrow gets
                // its page-1 image, which replaces the image set above.
                NowPage = 1;
            }
        }

        private int nowpage = 0;
        /// <summary>
        /// 当前页
        /// </summary>
        public int NowPage
        {
            get { return nowpage; }
            set
            {
                // Only the label and the previous arrow change here; refilling the tiles and
                // updating the next arrow are left to the caller.
                nowpage = value;
                lb_page.Content = nowpage.ToString();
                if (nowpage == 1)
                {
                    pre_page.Source = getImageSourceByString("img/左不.png");
                }
                else
                {
                    pre_page.Source = getImageSourceByString("img/左.png");
                }
            }
        }
        /// <summary>
        /// Names the folder under pptfile whose config.ini holds the downloaded versions. It must
        /// be set before lessons are assigned, because setchLesson reads it when filling tiles.
        /// </summary>
        private string lib_id;
        /// <summary>
        /// 图书id
        /// </summary>
        public string Lib_id
        {
            get { return lib_id; }
            set { lib_id = value; }
        }

        private string lib_name;
        /// <summary>
        /// 图书名称
        /// </summary>
        public string Lib_Name
        {
            get { return lib_name; }
            set
            {
                lib_name = value;
                lb_bookname.Content = lib_name;
            }
        }
        /// <summary>
        /// Only stored and returned here.
        /// </summary>
        private string oss_rrl;
        /// <summary>
        /// 文件获取的前url地址
        /// </summary>
        public string Oss_Url
        {
            get { return oss_rrl; }
            set { oss_rrl = value; }
        }

        /// <summary>
        /// The outer list holds pages and each inner list holds the lessons of one page; only the
        /// first ten lessons of a page are shown.
        /// </summary>
        private List<List<lesall>> m_lesall;
        /// <summary>
        /// 课时列表
        /// </summary>
        public List<List<lesall>> m_LesAll
        {
            get { return m_lesall; }
            set
            {
                m_lesall = value;
                // NowPage and allpage are set before m_LesallList, because its setter compares
                // them to decide the next arrow. A null or empty list hides every tile and
                // deactivates the next arrow, while allpage keeps its earlier value.
                NowPage = 1;
                if (m_lesall != null && m_lesall.Count > 0)
                {
                    allpage = m_lesall.Count;
                    m_LesallList = m_lesall[0];
                }
                else
                {
                    m_LesallList = null;
                }
            }
        }
       
        private List<lesall> m_lesallList;
        /// <summary>
        /// Assigning this hides and resets all tiles, then fills them from the list. The arrow
        /// handlers bypass it and call the same two methods directly, so it keeps the page last
        /// assigned here.
        /// </summary>
        public List<lesall> m_LesallList
        {
            get { return m_lesallList; }
            set
            {
                m_lesallList = value;
                setLessonDefault();
                setLessonResourceAndViseble(m_lesallList);

            }
        }
        private string lesid;
        /// <summary>
        /// 图书Chapterid
        /// </summary>
        public string Lesid
        {
            get { return lesid; }
            set
            {
                // Assigning an id marks every tile that shows that lesson as downloaded.
                lesid = value;
                updateDownLoad(lesid);
            }
        }
        /// <summary>
        /// 设置课程界面资源
        /// </summary>
        private void setLessonResourceAndViseble(List<lesall> bookList)
        {
            if (bookList == null)
            {
                next_page.Source = getImageSourceByString("img/右不.png");
                return;
            }

            // A page with fewer than ten lessons is treated as the last page, and a full page
            // enables the next arrow unless it is page allpage. With three pages of 10, 10 and 4
            // lessons, pages 1 and 2 show the active arrow and page 3 shows the inactive one.
            if (bookList.Count == 10)
            {
                if (nowpage == allpage)
                    next_page.Source = getImageSourceByString("img/右不.png");
                else
                    next_page.Source = getImageSourceByString("img/右.png");
            }
            else
            {
                next_page.Source = getImageSourceByString("img/右不.png");
            }
            
            // Lesson i goes to tile i+1. Entries past the tenth are ignored, and tiles without a
            // lesson stay hidden from setLessonDefault.
            for (int i = 0; i < bookList.Count; i++)
            {
                if (i == 0)
                {
                    setchLesson(uCKeShi1, bookList[i]);
                    
                }
                else if (i == 1)
                {
                    setchLesson(uCKeShi2, bookList[i]);
                    
                }
                else if (i == 2)
                {
                    setchLesson(uCKeShi3, bookList[i]);
                    
                }
                else if (i == 3)
                {
                    setchLesson(uCKeShi4, bookList[i]);
                    
                }
                else if (i == 4)
                {
                    setchLesson(uCKeShi5, bookList[i]);
                    
                }
                else if (i == 5)
                {
                    setchLesson(uCKeShi6, bookList[i]);
                    
                }
                else if (i == 6)
                {
                    setchLesson(uCKeShi7, bookList[i]);
                    
                }
                else if (i == 7)
                {
                    setchLesson(uCKeShi8, bookList[i]);
                    
                }
                else if (i == 8)
                {
                    setchLesson(uCKeShi9, bookList[i]);
                    
                }
                else if (i == 9)
                {
                    setchLesson(uCKeShi10, bookList[i]);
                    
                }
                
            }
        }

        
        private void setchLesson(UCKeShi.UCKeShi ucks, lesson less)
        {
            ucks.Visibility = System.Windows.Visibility.Visible;
            ucks.LessonName = less.Less_Name;
            ucks.PptName = less.Ppt_Name;
            // The path is a leading slash, then the download url and the file name, joined without
            // a separator.
            ucks.PptPath = "/" + less.Ppt_Downurl + less.Ppt_Name;
            ucks.Version = less.Ppt_Versions;
            ucks.ID = less.Id;

            // Looks up the lesson id in section version of the book's config.ini. IsDownload
            // becomes 0 when nothing is recorded, 1 when the recorded version equals Ppt_Versions,
            // and 2 when it differs.
            string path = basePath+"pptfile\\"+Lib_id + "\\config.ini";
            string ppt_version = Service.IniReadValue("version", less.Id, path);
            if (string.IsNullOrEmpty(ppt_version))
                ucks.IsDownload = 0;
            else
            {
                if (ppt_version == less.Ppt_Versions)
                {
                    ucks.IsDownload = 1;
                    
                }
                else
                {
                    ucks.IsDownload = 2;
                }
            }

        }
        /// <summary>
        /// 设置课程的下载情况
        /// </summary>
        /// <param name="id"></param>
        private void updateDownLoad(string id)
        {
            // Every tile whose ID matches is set to 1; tiles hidden by setLessonDefault keep their
            // old ID and can match as well.
            if (uCKeShi1.ID == id)
                uCKeShi1.IsDownload = 1;
            if (uCKeShi2.ID == id)
                uCKeShi2.IsDownload = 1;
            if (uCKeShi3.ID == id)
                uCKeShi3.IsDownload = 1;
            if (uCKeShi4.ID == id)
                uCKeShi4.IsDownload = 1;
            if (uCKeShi5.ID == id)
                uCKeShi5.IsDownload = 1;
            if (uCKeShi6.ID == id)
                uCKeShi6.IsDownload = 1;
            if (uCKeShi7.ID == id)
                uCKeShi7.IsDownload = 1;
            if (uCKeShi8.ID == id)
                uCKeShi8.IsDownload = 1;
            if (uCKeShi9.ID == id)
                uCKeShi9.IsDownload = 1;
            if (uCKeShi10.ID == id)
                uCKeShi10.IsDownload = 1;
        }

        /// <summary>
        /// 设置课程默认内容
        /// </summary>
        private void setLessonDefault()
        {
            // Called before each refill, so that tiles the new page does not reach are hidden and
            // lose the previous page's download state.
            uCKeShi1.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi1.IsDownload = 0;
            uCKeShi2.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi2.IsDownload = 0;
            uCKeShi3.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi3.IsDownload = 0;
            uCKeShi4.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi4.IsDownload = 0;
            uCKeShi5.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi5.IsDownload = 0;
            uCKeShi6.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi6.IsDownload = 0;
            uCKeShi7.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi7.IsDownload = 0;
            uCKeShi8.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi8.IsDownload = 0;
            uCKeShi9.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi9.IsDownload = 0;
            uCKeShi10.Visibility = System.Windows.Visibility.Hidden;
            uCKeShi10.IsDownload = 0;
        }


        #region 触发事件

        /// <summary>
        /// 点击课时显示PPT事件
        /// </summary>
        public event ShowPPT showppt;
        private void clickles(string pptname, string pptpath, string type,string version,string id)
        {
            // Invoked without a null check, so a handler must be attached to showppt before any
            // tile is clicked.
            showppt(pptname,pptpath,type,version,id);
        }
        private void next_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stops when there are no pages or the current page is already the last; Count <=
            // NowPage covers NowPage equal to Count and any larger value.
            if (m_LesAll == null || m_LesAll.Count <= NowPage)
            {
                return;
            }
            else
            {
                // The page is incremented first, so the index NowPage - 1 points to the new page;
                // with three pages, going from 2 to 3 shows m_LesAll[2].
                NowPage += 1;
                setLessonDefault();
                setLessonResourceAndViseble(m_LesAll[NowPage - 1]);
            }
        }

        private void pre_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // On page 1 nothing happens. Otherwise the page drops by one and its lessons are
            // shown, and setLessonResourceAndViseble recomputes the next arrow.
            if (NowPage < 2)
                return;
            else
                NowPage -= 1;
            setLessonDefault();
            setLessonResourceAndViseble(m_LesAll[NowPage-1]);
        }
        #endregion
    }

    /// <summary>
    /// // 定义委托
    /// </summary>
    /// <param name="str"></param>
    public delegate void PreNextPage(string str);

    /// <summary>
    /// // 定义委托
    /// </summary>
    /// <param name="pptname"></param>
    public delegate void ShowPPT(string pptname, string pptpath,string type,string version,string id);
}
