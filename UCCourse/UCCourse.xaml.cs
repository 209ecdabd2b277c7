/*
 * Shows a two-row bookshelf of up to ten book covers per page, with up to four course tabs above
 * it and previous/next page arrows below. Every control is sized and placed in code from the
 * screen work area, scaled against a 1920×1040 design, so layout runs in the constructor and again
 * when a tab is clicked. Assigning m_TeachingInfo is the main entry: it counts the pages, names
 * the tabs, picks the shelf background, hides every slot, downloads missing covers for the current
 * page and then fills the slots. Page and tab state is mirrored into the shared Service globals
 * (G_PageNum, G_TabType, G_Type, G_Teachinfo), and clicking a cover raises showBook with the ID
 * stored for that slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Common;
using System.IO;
using System.Net;
using System.ComponentModel;

namespace UCCourse
{
    /// <summary>
    /// UCCourse.xaml 的交互逻辑
    /// </summary>
    public partial class UCCourse : UserControl
    {
        #region 声明
        /// <summary>
        /// Read once when the class is first used; every size and margin in this control scales
        /// against this work area, which is the screen area without the taskbar.
        /// </summary>
        private static double width = SystemParameters.WorkArea.Width;//屏幕宽度
        private static double heigth = SystemParameters.WorkArea.Height;//屏幕高度

        /// <summary>
        /// Captured once when the class is first used; covers are cached under basePath\bookimg and
        /// the placeholder cover is read from basePath\img.
        /// </summary>
        private static string basePath = Environment.CurrentDirectory;
        /// <summary>
        /// Design reference size: a control drawn N px wide in the design gets N * width / width_d,
        /// so 140 stays 140 on a 1920 wide work area and becomes about 93.3 on 1280.
        /// </summary>
        private static double width_d = 1920;//设计稿宽度
        private static double heigth_d = 1040;//设计稿高度

        /// <summary>
        /// 1-based page index into m_teachinginfo.Lib_Arr; set it through NowPage so the page
        /// label, the left arrow and Service.G_PageNum stay in step.
        /// </summary>
        private int nowpage = 0;

        /// <summary>
        /// Static, so shared by every UCCourse instance; slot n's ID is written by
        /// setTeachingBookResourceAndViseble and sent by the matching image MouseDown handler
        /// through showBook.
        /// </summary>
        private static string bookid1 = string.Empty;
        private static string bookid2 = string.Empty;
        private static string bookid3 = string.Empty;
        private static string bookid4 = string.Empty;
        private static string bookid5 = string.Empty;
        private static string bookid6 = string.Empty;
        private static string bookid7 = string.Empty;
        private static string bookid8 = string.Empty;
        private static string bookid9 = string.Empty;
        private static string bookid10 = string.Empty;

        public string bookid = string.Empty;
        private string m_licatetype;
        /// <summary>
        /// Number of pages in Lib_Arr; setTeachingBookResourceAndViseble compares it with nowpage
        /// to decide whether a full page may be followed by another.
        /// </summary>
        private int allpage = 0;
        private int m_type;
        private licateall m_teachinginfo;
        /// <summary>
        /// 当前页码
        /// </summary>
        public int NowPage
        {
            get
            {
                return nowpage;
            }
            set
            {
                // Writes the page back to Service.G_PageNum, which the constructor reads, so a
                // UCCourse created later resumes on the same page; then shows the number and uses
                // img/左不.png for the left arrow on page 1 and img/左.png otherwise.
                nowpage = value;
                Service.G_PageNum = nowpage;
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
        /// 栏目类型(0:数学课程,1:语文课程,2:绘本故事,3:自然探索)
        /// </summary>
        public string LicateType
        {
            get { return m_licatetype; }
            set { m_licatetype = value; }
        }

        /// <summary>
        /// 教材类型
        /// </summary>
        public int m_Type
        {
            get
            {
                return m_type;
            }
            set
            {
                // Every assignment re-runs setlog, so the corner logo is shown for type 1 and
                // hidden for any other value.
                m_type = value;
                setlog(m_type);
            }
        }

        /// <summary>
        /// 教材类型
        /// </summary>
        public licateall m_TeachingInfo
        {
            get { return m_teachinginfo; }
            set
            {
                
                // Published to Service.G_Teachinfo even when null or without pages; everything
                // after this only runs when Lib_Arr exists.
                m_teachinginfo = value;
                Service.G_Teachinfo = m_teachinginfo;
                if (m_teachinginfo != null && m_teachinginfo.Lib_Arr != null)
                {
                    // Lib_Arr holds one book list per page, so its count is the page count used by
                    // the next-arrow check.
                    allpage = m_teachinginfo.Lib_Arr.Count();//当前页面总数
                    // Tab labels are named first, then setimage1source picks the background and
                    // highlights the tab whose ID equals Service.G_TabType.
                    setLiCaTeByType(Service.G_Licateall);
                    setimage1source(Service.G_TabType.ToString());//设置背景图片
                    // All twenty images and ten labels are hidden before filling, so slots beyond
                    // the page's book count stay empty.
                    setTeachingBookDefault();
                    // Guards the Lib_Arr[nowpage - 1] index: with 3 pages and nowpage 2 it loads
                    // Lib_Arr[1]; with nowpage 4 nothing is loaded.
                    if (m_teachinginfo.Lib_Arr.Count >= nowpage)
                    {
                        // Covers are downloaded before the slots are filled because filling looks
                        // for the local file and falls back to the placeholder when it is absent.
                        saveImgToLocal(Service.G_DataALL.Oss_Url, m_teachinginfo.Lib_Arr[nowpage - 1]);//保存图片地址
                        setTeachingBookResourceAndViseble(m_teachinginfo.Lib_Arr[nowpage-1]);//加载
                    }
                    lb_page.Content = nowpage;
                }
            }
        }
        #endregion

        #region 构造函数
        public UCCourse()
        {
            InitializeComponent();

            //DesignerProperties.GetIsInDesignMode,判断当前文件视图是否设计模式
            if (!DesignerProperties.GetIsInDesignMode(this))//运行正常模式
            {
                //(控件总宽，总高，控件X方向位置，控件Y方向位置，控件图片) width：屏幕宽度  heigth:屏幕高度
                bookLableSet(width, heigth, 6, 2, lb_book1);
                // Tabs share one row (py 2) and step right by 15 or 16 units of 1/128 of the free
                // width; on 1920×1040 tab 1 sits at Left 6 * (1920 - 140) / 128 ≈ 83.4 and Top 2 *
                // 992 / 256 = 7.75.
                bookLableSet(width, heigth, 22, 2, lb_book2);
                bookLableSet(width, heigth, 37, 2, lb_book3);
                bookLableSet(width, heigth, 53, 2, lb_book4);

                // Books, shadows and name labels are placed here once; each tab handler runs
                // setBookPosition again after loading its course.
                setBookPosition(1);

                //左箭头图片设置
                pre_page.Source = getImageSourceByString("img/左.png");
                // Both arrows and the page badge share a band near the bottom (py 190 to 199),
                // with the badge between the arrows at px 43.
                PrePageimgSet(width, heigth, 35, 199, pre_page);
                //右箭头图片设置
                next_page.Source = getImageSourceByString("img/右.png");
                NextPageimgSet(width, heigth, 50, 199, next_page);

                //页数背景图片设置
                page.Source = getImageSourceByString("img/页数选中.png");
                PageNumimgSet(width, heigth, 43, 190, page);
                // The number label is 42 design px tall against the badge's 36 and one unit lower,
                // so its text overlaps the badge image.
                LablePageNumimgSet(width, heigth, 43, 191, lb_page);

                //页数数字设置
                if (Service.G_PageNum > 1)
                {
                    // Resumes the page stored in Service.G_PageNum; values of 1 or less fall back
                    // to page 1, and either assignment writes the value back to the global.
                    NowPage = Service.G_PageNum;
                }
                else
                {
                    NowPage = 1;

                }
            }

        }
        /// <summary>
        /// 设置书籍、阴影及书名的位置
        /// </summary>
        /// <param name="type">课程的类型数（具体查询是哪个课程）</param>
        private void setBookPosition(int type)
        {
            // Horizontal step between neighbouring books in 1/128 of the free width: on 1920 wide,
            // 15.9 * (1920 - 168) / 128 ≈ 217.6 px between left edges.
            double offset = 15.9;//组件位置
            double pi1y = 32;//第一排书籍位置Y坐标
            double pi1y_back = 33.5;//第一排书籍阴影位置Y坐标
            double pi2y = 134;//第二排书籍位置Y坐标
            double pi2y_back = 136.5;//第二排书籍阴影位置Y坐标

            // Each row is built left to right: the first shadow and book get absolute positions,
            // and every Next* call adds the step to the previous control's Left and copies its
            // Top, so these calls cannot be reordered.
            FirstbookimgBackSet(width, heigth, 9.4, pi1y_back, image101);//第一排 先设置第一本阴影
            // Book 1 on 1920×1040: Width 168, Height 226, Left 9.3 * 1752 / 128 ≈ 127.3, Top 32 *
            // 814 / 256 = 101.75.
            FirstbookimgSet(width, heigth, 9.3, pi1y, image1);//第一排 设置第一本书图片位置

            // The shadow chain steps by offset + 0.1 here and offset + 0.05 afterwards, applied to
            // the 174 px shadow width, while books step by offset on the 168 px book width;
            // shadows chain off shadows and books off books.
            NextbookimgBackSet(width, heigth, offset + 0.1, pi1y_back, image101, image102);
            NextbookimgSet(width, heigth, offset, pi1y, image1, image2);

            NextbookimgBackSet(width, heigth, offset + 0.05, 33.5, image102, image103);
            NextbookimgSet(width, heigth, offset, pi1y, image2, image3);

            NextbookimgBackSet(width, heigth, offset + 0.05, 33.5, image103, image104);
            NextbookimgSet(width, heigth, offset, pi1y, image3, image4);

            NextbookimgBackSet(width, heigth, offset + 0.05, 33.5, image104, image105);
            NextbookimgSet(width, heigth, offset, pi1y, image4, image5);


            //第二排
            FirstbookimgBackSet(width, heigth, 9.4, pi2y_back, image106);//第二排 先设置第一本阴影
            // The second row repeats the same chain with Top taken from pi2y and pi2y_back.
            FirstbookimgSet(width, heigth, 9.3, pi2y, image6);//第二排 设置第一本书图片位置

            NextbookimgBackSet(width, heigth, offset + 0.1, pi2y_back, image106, image107);
            NextbookimgSet(width, heigth, offset, pi2y, image6, image7);

            NextbookimgBackSet(width, heigth, offset + 0.05, 136.5, image107, image108);
            NextbookimgSet(width, heigth, offset, pi2y, image7, image8);

            NextbookimgBackSet(width, heigth, offset + 0.05, 136.5, image108, image109);
            NextbookimgSet(width, heigth, offset, pi2y, image8, image9);

            NextbookimgBackSet(width, heigth, offset + 0.05, 136.5, image109, image110);
            NextbookimgSet(width, heigth, offset, pi2y, image9, image10);

            //book名字
            double name_y = 0.8;
            // Name labels read their book's Margin and Height, so they must follow the book
            // placement; label 1 on 1920×1040: Left 127.3 + 0.8 * 1752 / 128 ≈ 138.2, Top 101.75 +
            // 226 + 7.5 * 814 / 256 ≈ 351.6.
            bookimgnamelableSet(width, heigth, name_y, 7.5, image1, img_lb1);
            bookimgnamelableSet(width, heigth, name_y, 7.5, image2, img_lb2);
            bookimgnamelableSet(width, heigth, 1.0, 7.5, image3, img_lb3);
            bookimgnamelableSet(width, heigth, 1.2, 7.5, image4, img_lb4);
            bookimgnamelableSet(width, heigth, 1.2, 7.5, image5, img_lb5);
            bookimgnamelableSet(width, heigth, name_y, 6.8, image6, img_lb6);
            bookimgnamelableSet(width, heigth, name_y, 6.8, image7, img_lb7);
            bookimgnamelableSet(width, heigth, 1.0, 6.8, image8, img_lb8);
            bookimgnamelableSet(width, heigth, 1.2, 6.8, image9, img_lb9);
            bookimgnamelableSet(width, heigth, 1.2, 6.8, image10, img_lb10);

        }

        #region 绑定事件
        /// <summary>
        /// Raised by the cover MouseDown handlers with the ID stored for the clicked slot.
        /// </summary>
        public event ShowBooKDetail showBook;
        #endregion

        /// <summary>
        /// 鼠标点击图片
        /// </summary>
        private void image1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The ID comes from the static bookid1 set when this slot was last filled; hidden
            // slots take no mouse input, so only slots shown for the current page can raise the
            // event.
            showBook(bookid1);
        }
        private void image2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid2);
        }
        private void image3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid3);
        }
        private void image4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid4);
        }
        private void image5_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid5);

        }
        private void image6_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid6);
        }
        private void image7_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid7);
        }
        private void image8_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid8);
        }
        private void image9_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid9);
        }
        private void image10_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showBook(bookid10);
        }
        /// <summary>
        /// 绘本tab按下事件
        /// </summary>
        private void lb_book1_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // Both arrows first get their alternate images; NowPage = 1 sets the left arrow again,
            // and the m_TeachingInfo assignment sets the right arrow again from the first page's
            // book count.
            pre_page.Source = getImageSourceByString("img/左不.png");
            next_page.Source = getImageSourceByString("img/右不.png");
            // The tab ID is stored first because the m_TeachingInfo setter reads Service.G_TabType
            // to choose the background and highlight.
            Service.G_TabType = Service.G_Licateall[0].ID;
            // Page must be reset before m_TeachingInfo is assigned, since the setter loads
            // Lib_Arr[nowpage - 1].
            NowPage = 1;
            m_TeachingInfo = Service.G_Licateall[0];
            setBookPosition(1);
        }

        private void lb_book2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same sequence as lb_book1_MouseDown, using the second entry of Service.G_Licateall.
            pre_page.Source = getImageSourceByString("img/左不.png");
            next_page.Source = getImageSourceByString("img/右不.png");
            Service.G_TabType = Service.G_Licateall[1].ID;
            NowPage = 1;
            m_TeachingInfo = Service.G_Licateall[1];
            setBookPosition(1);
        }

        private void lb_book3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same sequence as lb_book1_MouseDown, using the third entry of Service.G_Licateall.
            pre_page.Source = getImageSourceByString("img/左不.png");
            next_page.Source = getImageSourceByString("img/右不.png");
            Service.G_TabType = Service.G_Licateall[2].ID;
            NowPage = 1;
            m_TeachingInfo = Service.G_Licateall[2];
            setBookPosition(2);
        }

        private void lb_book4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Same sequence as lb_book1_MouseDown, using the fourth entry of Service.G_Licateall.
            pre_page.Source = getImageSourceByString("img/左不.png");
            next_page.Source = getImageSourceByString("img/右不.png");
            Service.G_TabType = Service.G_Licateall[3].ID;
            NowPage = 1;
            m_TeachingInfo = Service.G_Licateall[3];
            setBookPosition(2);

        }
        #endregion

        #region 设置控件位置
        /// <summary>
        /// 设置课程标签的大小和位置
        /// </summary>
        /// <param name="w">总宽度</param>
        /// <param name="h">总高度</param>
        /// <param name="px">X位置的百分比增加</param>
        /// <param name="py">Y位置的百分比增加</param>
        /// <param name="lb">lable控件存储值</param>
        public static void bookLableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // Size scales with the design ratio, and the margin places px in 1/128 and py in 1/256
            // of the space left after the control's own size; every setter in this region uses
            // this scheme.
            lb.Width = 140 * w / width_d;
            lb.Height = 48 * h / heigth_d;
            lb.FontSize = 30 * w / width_d;
            Thickness th = new Thickness();
            th.Left = px * (w - lb.Width) / 128;
            th.Top = py * (h - lb.Height) / 256;

            lb.Margin = th;
        }

        /// <summary>
        /// 设置每排第一本书的大小和位置
        /// </summary>
        /// <param name="w">总宽度</param>
        /// <param name="h">总高度</param>
        /// <param name="px">X位置的百分比增加</param>
        /// <param name="py">Y位置的百分比增加</param>
        /// <param name="img">img控件存储值</param>
        public static void FirstbookimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            img.Width = 168 * w / width_d;
            img.Height = 226 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = (px * (w - img.Width)) / 128;
            th.Top = (py * (h - img.Height)) / 256;

            img.Margin = th;
        }
        /// <summary>
        /// 书籍的阴影向上平移2像素，向大了放大2个像素
        /// </summary>
        /// <param name="w">总宽度</param>
        /// <param name="h">总高度</param>
        /// <param name="px">X位置的百分比增加</param>
        /// <param name="py">Y位置的百分比增加</param>
        /// <param name="img">img控件存储值</param>
        public static void FirstbookimgBackSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            // A shadow is 174×234 design px against a book's 168×226, 6 px wider and 8 px taller.
            img.Width = 174 * w / width_d;
            img.Height = 234 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = px * (w - img.Width) / 128;
            th.Top = py * (h - img.Height) / 256;

            img.Margin = th;
        }

        /// <summary>
        /// Places a book's name label under that book: Left is the book's Left plus px units of the
        /// free width, Top is the book's bottom edge plus py units of the free height, so the book
        /// must already be sized and placed.
        /// </summary>
        public static void bookimgnamelableSet(double w, double h, double px, double py, System.Windows.Controls.Image img, System.Windows.Controls.Label lb)
        {
            lb.Width = 142 * w / width_d;
            lb.Height = 44 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = img.Margin.Left + (px * (w - img.Width) / 128);
            th.Top = img.Margin.Top + img.Height + (py * (h - img.Height) / 256);
            lb.FontSize = 22 * w / width_d;

            lb.Margin = th;
        }
        /// <summary>
        /// Places the 122×104 corner logo used by setlog; at 1920×1040 with px 83.2 and py 16 it
        /// lands at Left 83.2 * 1798 / 128 ≈ 1168.7 and Top 16 * 936 / 256 = 58.5.
        /// </summary>
        public static void BookLogSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {

            img.Width = 122 * w / width_d;
            img.Height = 104 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = px * (w - img.Width) / 128;
            th.Top = py * (h - img.Height) / 256;

            img.Margin = th;
        }
        /// <summary>
        /// Sizes a book like FirstbookimgSet but places it px units right of img_before at
        /// img_before's Top, so img_before must already have its Margin set.
        /// </summary>
        public static void NextbookimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img_before, System.Windows.Controls.Image img)
        {
            img.Width = 168 * w / width_d;
            img.Height = 226 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = img_before.Margin.Left + (px * (w - img.Width) / 128);
            th.Top = img_before.Margin.Top;

            img.Margin = th;
        }
        /// <summary>
        /// Shadow counterpart of NextbookimgSet; it chains off the previous shadow, not the
        /// previous book.
        /// </summary>
        public static void NextbookimgBackSet(double w, double h, double px, double py, System.Windows.Controls.Image img_before, System.Windows.Controls.Image img)
        {
            img.Width = 174 * w / width_d;
            img.Height = 234 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = img_before.Margin.Left + (px * (w - img.Width) / 128);
            th.Top = img_before.Margin.Top;


            img.Margin = th;
        }
        /// <summary>
        /// Arrow buttons are 75×75 design px; at 1920×1040, px 35 gives Left 35 * 1845 / 128 ≈
        /// 504.5 and py 199 gives Top 199 * 965 / 256 ≈ 750.1.
        /// </summary>
        public static void PrePageimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            img.Width = 75 * w / width_d;
            img.Height = 75 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = px * (w - img.Width) / 128;
            th.Top = py * (h - img.Height) / 256;


            img.Margin = th;
        }
        /// <summary>
        /// Same size and scheme as the previous-page arrow; only px differs (50 against 35),
        /// putting it right of the page badge.
        /// </summary>
        public static void NextPageimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            img.Width = 75 * w / width_d;
            img.Height = 75 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = px * (w - img.Width) / 128;
            th.Top = py * (h - img.Height) / 256;


            img.Margin = th;
        }
        public static void PageNumimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            img.Width = 34 * w / width_d;
            img.Height = 36 * h / heigth_d;

            Thickness th = new Thickness();
            th.Left = px * (w - img.Width) / 128;
            th.Top = py * (h - img.Height) / 256;

            img.Margin = th;
        }

        /// <summary>
        /// Sizes the page-number label at 34×42 design px with a 20 px design font, placed with the
        /// same 1/128 and 1/256 scheme.
        /// </summary>
        public static void LablePageNumimgSet(double w, double h, double px, double py, System.Windows.Controls.Label img)
        {
            img.Width = 34 * w / width_d;
            img.Height = 42 * h / heigth_d;
            img.FontSize = 20 * w / width_d;

            Thickness th = new Thickness();
            th.Left = px * (w - img.Width) / 128;
            th.Top = py * (h - img.Height) / 256;

            img.Margin = th;
        }

        #endregion

        #region 下一页事件，上一页事件
        private void next_page_MouseDown(object sender, MouseButtonEventArgs e)
        {

            //绘本
            if (m_teachinginfo.Lib_Arr != null && m_teachinginfo.Lib_Arr.Count > NowPage)
            {
                // Runs only while pages remain: with Lib_Arr.Count 3, pages 1 and 2 move forward
                // and page 3 does nothing.
                NowPage++;
                // The background is refreshed from Service.G_Type, which setimage1source set to
                // the current tab's ID; then the hide, download and fill steps of the
                // m_TeachingInfo setter run for the new page.
                setimage1source(Service.G_Type + "");
                setTeachingBookDefault();
                saveImgToLocal(Service.G_DataALL.Oss_Url, m_teachinginfo.Lib_Arr[NowPage - 1]);
                setTeachingBookResourceAndViseble(m_teachinginfo.Lib_Arr[NowPage - 1]);

            }
        }
        private void pre_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Page 1 has no previous page, so the handler returns without reloading anything.
            if (NowPage >= 2)
            {
                NowPage--;
            }
            else { return; }

            //绘本
            setimage1source(Service.G_Type + "");
            // Reload mirrors next_page_MouseDown: hide every slot, download missing covers for the
            // new page, then fill.
            setTeachingBookDefault();
            saveImgToLocal(Service.G_DataALL.Oss_Url, m_teachinginfo.Lib_Arr[NowPage - 1]);
            setTeachingBookResourceAndViseble(m_teachinginfo.Lib_Arr[NowPage - 1]);
        }
        /// <summary>
        /// 设置课程类型
        /// </summary>
        /// <param name="licatelist"></param>
        private void setLiCaTeByType(List<licateall> licatelist)
        {
            // Only the first four courses get a tab label; further entries are skipped, and a null
            // or empty list leaves the labels unchanged.
            if (licatelist != null && licatelist.Count > 0)
            {
                for (int i = 0; i < licatelist.Count; i++)
                {
                    if (i == 0)
                    {
                        lb_book1.Content = licatelist[i].LC_NAME;
                    }
                    else if (i == 1)
                    {
                        lb_book2.Content = licatelist[i].LC_NAME;
                    }
                    else if (i == 2)
                    {
                        lb_book3.Content = licatelist[i].LC_NAME;
                    }
                    else if (i == 3)
                    {
                        lb_book4.Content = licatelist[i].LC_NAME;
                    }

                }
            }
        }
        /// <summary>
        /// 设置界面呈现类型
        /// </summary>
        /// <param name="type">1:教案2:课件3.物料4.绘本讲解</param>
        private void setimage1source(string type)
        {
            // Null or empty returns before anything changes; any other text must be numeric,
            // because Convert.ToInt32 throws FormatException otherwise.
            if (string.IsNullOrEmpty(type))
            {
                return;
            }
            // Stored as an int so the page handlers can later pass Service.G_Type back in as text.
            Service.G_Type = Convert.ToInt32(type);
            ImageBrush myImageBrush = new ImageBrush();

            //课程按钮
            if (Service.G_Licateall.Count == 4)//存在4个课程
            {
                // With four tabs, the IDs of tabs 2 to 4 select img/书架2.png to img/书架4.png; any
                // other value, tab 1's ID included, reaches the last branch with img/书架1.png and
                // tab 1 highlighted.
                lb_book1.Visibility = System.Windows.Visibility.Visible;
                lb_book2.Visibility = System.Windows.Visibility.Visible;
                lb_book3.Visibility = System.Windows.Visibility.Visible;
                lb_book4.Visibility = System.Windows.Visibility.Visible;


                if (type == Service.G_Licateall[1].ID)//第二个课程是否存在
                {
                    // The selected tab's text is drawn in #a7793c and the others in #f9eccb; every
                    // branch uses this pair.
                    myImageBrush.ImageSource = getImageSourceByString("img/书架2.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book4.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                }
                else if (type == Service.G_Licateall[2].ID)//第三个课程是否存在
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架3.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                    lb_book4.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                }

                else if (type == Service.G_Licateall[3].ID)//第四个课程是否存在
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架4.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book4.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                }
                else
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架1.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book4.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                }
            }
            else if (Service.G_Licateall.Count == 3)//存在3个课程
            {
                // With three tabs the fourth label is collapsed and img/书架9.png to img/书架11.png
                // are used; a type matching none of the three IDs leaves the brush with no image.
                lb_book1.Visibility = System.Windows.Visibility.Visible;
                lb_book2.Visibility = System.Windows.Visibility.Visible;
                lb_book3.Visibility = System.Windows.Visibility.Visible;
                lb_book4.Visibility = System.Windows.Visibility.Collapsed;
                if (type == Service.G_Licateall[0].ID)
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架9.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                }
                else if (type == Service.G_Licateall[1].ID)
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架10.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                }
                else if (type == Service.G_Licateall[2].ID)
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架11.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book3.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                }
            }
            else if (Service.G_Licateall.Count == 2)//存在2个课程
            {
                // Two tabs use img/书架7.png and img/书架8.png, and a type matching neither ID again
                // leaves the brush without an image.
                lb_book1.Visibility = System.Windows.Visibility.Visible;
                lb_book2.Visibility = System.Windows.Visibility.Visible;
                lb_book3.Visibility = System.Windows.Visibility.Collapsed;
                lb_book4.Visibility = System.Windows.Visibility.Collapsed;
                if (type == Service.G_Licateall[0].ID)
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架7.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                }
                else if (type == Service.G_Licateall[1].ID)
                {
                    myImageBrush.ImageSource = getImageSourceByString("img/书架8.png");
                    BrushConverter bc = new BrushConverter();
                    lb_book1.Foreground = (Brush)bc.ConvertFromString("#f9eccb");
                    lb_book2.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                }
            }
            else if (Service.G_Licateall.Count == 1)//存在1课程
            {
                // With a single tab, type is not compared: tab 1 is always highlighted and
                // img/书架6.png is used.
                lb_book1.Visibility = System.Windows.Visibility.Visible;
                lb_book2.Visibility = System.Windows.Visibility.Collapsed;
                lb_book3.Visibility = System.Windows.Visibility.Collapsed;
                lb_book4.Visibility = System.Windows.Visibility.Collapsed;
                myImageBrush.ImageSource = getImageSourceByString("img/书架6.png");
                BrushConverter bc = new BrushConverter();
                lb_book1.Foreground = (Brush)bc.ConvertFromString("#a7793c");
                
            }
            // Fill stretches the shelf image over the whole control whatever the screen's aspect
            // ratio; a course count outside 1 to 4 reaches here with no image set.
            myImageBrush.Stretch = Stretch.Fill;
            this.Background = myImageBrush;
        }
        /// <summary>
        /// 转化stirng类型为连接类型
        /// </summary>
        public ImageSource getImageSourceByString(string path)
        {
            // Resolves path against the current directory at call time, unlike basePath, which is
            // read once; RelativeOrAbsolute accepts the resulting absolute file path.
            return new BitmapImage(new Uri(Environment.CurrentDirectory + "\\" + path, UriKind.RelativeOrAbsolute));
        }


        /// <summary>
        /// 设置绘本
        /// </summary>
        /// <param name="booklist">绘本集合</param>
        private void setTeachingBookResourceAndViseble(List<teachbookall> bookList)
        {
            // A null page shows img/右不.png and leaves the slots as setTeachingBookDefault left
            // them.
            if (bookList == null)
            {
                next_page.Source = getImageSourceByString("img/右不.png");
                return;
            }
            else if (bookList.Count == 10)
            {
                // Only a full page of ten can have a successor: with allpage 3, a full page 2
                // keeps img/右.png, while page 3 or any page with fewer than ten books shows
                // img/右不.png.
                if (nowpage == allpage)
                    next_page.Source = getImageSourceByString("img/右不.png");
                else
                    next_page.Source = getImageSourceByString("img/右.png");
            }
            else
            {
                next_page.Source = getImageSourceByString("img/右不.png");
            }
            for (int i = 0; i < bookList.Count; i++)
            {
                // The cover path prefers the cached copy in basePath\bookimg written by
                // saveImgToLocal and falls back to the placeholder cover in basePath\img when that
                // file is missing, for example after a failed download.
                string imgurl = basePath + "\\bookimg\\";

                if (!File.Exists(imgurl + bookList[i].Img_Name))
                {
                    imgurl = basePath + "\\img\\书籍素材.png";
                }
                else
                {
                    imgurl += bookList[i].Img_Name;
                }

                // Index i fills slot i + 1 with its cover, its shadow (image101 to image110), its
                // name label and its static ID; indexes past 9 match no branch and are not shown.
                if (i == 0)
                {
                    image1.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image101.Visibility = System.Windows.Visibility.Visible;
                    image1.Visibility = System.Windows.Visibility.Visible;
                    img_lb1.Content = bookList[i].Lib_Name;
                    img_lb1.Visibility = Visibility.Visible;
                    bookid1 = bookList[i].ID;
                }
                else if (i == 1)
                {
                    image2.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image102.Visibility = System.Windows.Visibility.Visible;
                    image2.Visibility = System.Windows.Visibility.Visible;
                    img_lb2.Content = bookList[i].Lib_Name;
                    img_lb2.Visibility = Visibility.Visible;
                    bookid2 = bookList[i].ID;
                }
                else if (i == 2)
                {
                    image3.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image103.Visibility = System.Windows.Visibility.Visible;
                    image3.Visibility = System.Windows.Visibility.Visible;
                    img_lb3.Content = bookList[i].Lib_Name;
                    img_lb3.Visibility = Visibility.Visible;
                    bookid3 = bookList[i].ID;
                }
                else if (i == 3)
                {
                    image4.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image104.Visibility = System.Windows.Visibility.Visible;
                    image4.Visibility = System.Windows.Visibility.Visible;
                    img_lb4.Content = bookList[i].Lib_Name;
                    img_lb4.Visibility = Visibility.Visible;
                    bookid4 = bookList[i].ID;
                }
                else if (i == 4)
                {
                    image5.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image105.Visibility = System.Windows.Visibility.Visible;
                    image5.Visibility = System.Windows.Visibility.Visible;
                    img_lb5.Content = bookList[i].Lib_Name;
                    img_lb5.Visibility = Visibility.Visible;
                    bookid5 = bookList[i].ID;
                }
                else if (i == 5)
                {
                    image6.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image106.Visibility = System.Windows.Visibility.Visible;
                    image6.Visibility = System.Windows.Visibility.Visible;
                    img_lb6.Content = bookList[i].Lib_Name;
                    img_lb6.Visibility = Visibility.Visible;
                    bookid6 = bookList[i].ID;
                }
                else if (i == 6)
                {
                    image7.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image107.Visibility = System.Windows.Visibility.Visible;
                    image7.Visibility = System.Windows.Visibility.Visible;
                    img_lb7.Content = bookList[i].Lib_Name;
                    img_lb7.Visibility = Visibility.Visible;
                    bookid7 = bookList[i].ID;
                }
                else if (i == 7)
                {
                    image8.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image108.Visibility = System.Windows.Visibility.Visible;
                    image8.Visibility = System.Windows.Visibility.Visible;
                    img_lb8.Content = bookList[i].Lib_Name;
                    img_lb8.Visibility = Visibility.Visible;
                    bookid8 = bookList[i].ID;
                }
                else if (i == 8)
                {
                    image9.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image109.Visibility = System.Windows.Visibility.Visible;
                    image9.Visibility = System.Windows.Visibility.Visible;
                    img_lb9.Content = bookList[i].Lib_Name;
                    img_lb9.Visibility = Visibility.Visible;
                    bookid9 = bookList[i].ID;
                }
                else if (i == 9)
                {
                    image10.Source = new BitmapImage(new Uri(imgurl, UriKind.Absolute));
                    image110.Visibility = System.Windows.Visibility.Visible;
                    image10.Visibility = System.Windows.Visibility.Visible;
                    img_lb10.Content = bookList[i].Lib_Name;
                    img_lb10.Visibility = Visibility.Visible;
                    bookid10 = bookList[i].ID;
                }
            }
        }

        /// <summary>
        /// Called before every fill so that slots the next page does not reach stay empty; Hidden
        /// keeps the elements in layout with their computed margins.
        /// </summary>
        private void setTeachingBookDefault()
        {
            image1.Visibility = Visibility.Hidden;
            image2.Visibility = Visibility.Hidden;
            image3.Visibility = Visibility.Hidden;
            image4.Visibility = Visibility.Hidden;
            image5.Visibility = Visibility.Hidden;
            image6.Visibility = Visibility.Hidden;
            image7.Visibility = Visibility.Hidden;
            image8.Visibility = Visibility.Hidden;
            image9.Visibility = Visibility.Hidden;
            image10.Visibility = Visibility.Hidden;
            image101.Visibility = Visibility.Hidden;
            image102.Visibility = Visibility.Hidden;
            image103.Visibility = Visibility.Hidden;
            image104.Visibility = Visibility.Hidden;
            image105.Visibility = Visibility.Hidden;
            image106.Visibility = Visibility.Hidden;
            image107.Visibility = Visibility.Hidden;
            image108.Visibility = Visibility.Hidden;
            image109.Visibility = Visibility.Hidden;
            image110.Visibility = Visibility.Hidden;
            img_lb1.Visibility = Visibility.Hidden;
            img_lb2.Visibility = Visibility.Hidden;
            img_lb3.Visibility = Visibility.Hidden;
            img_lb4.Visibility = Visibility.Hidden;
            img_lb5.Visibility = Visibility.Hidden;
            img_lb6.Visibility = Visibility.Hidden;
            img_lb7.Visibility = Visibility.Hidden;
            img_lb8.Visibility = Visibility.Hidden;
            img_lb9.Visibility = Visibility.Hidden;
            img_lb10.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// For type 1 the img/教案log.png logo is shown and placed again on every call; any other
        /// value hides it.
        /// </summary>
        private void setlog(int type)
        {
            if (type == 1)
            {
                log.Visibility = Visibility.Visible;
                log.Source = getImageSourceByString("img/教案log.png");
                BookLogSet(width, heigth, 83.2, 16, log);
            }
            else
            {
                log.Visibility = Visibility.Hidden;
            }
        }

        /// <param name="basepath">oss基本路径</param>
        /// <param name="booklist">图片列表</param>
        private static void saveImgToLocal(string basepath, List<teachbookall> booklist)
        {
            // A null or empty list does nothing.
            if (booklist == null || booklist.Count == 0)
                return;
            for (int i = 0; i < booklist.Count; i++)
            {
                teachbookall item = booklist[i];
                if (item != null)
                {
                    // The download URL joins the OSS base (the basepath parameter) with the item's
                    // Img_Url and Img_Name, while the local check uses the static basePath field;
                    // the two names differ only in case.
                    string url = basepath + "/" + item.Img_Url + item.Img_Name;
                    // Covers already in the local folder are skipped, so each file name is
                    // downloaded at most once; a different book with the same Img_Name is also
                    // treated as cached.
                    if (File.Exists(basePath + "\\bookimg\\" + item.Img_Name))
                    {
                        continue;
                    }
                    else
                    {
                        // Downloads run one after another, and each call blocks until its file is
                        // written or fails.
                        DownLoadUpdateFile(url, item.Img_Name, basePath + "\\bookimg");
                    }
                }
            }

        }

        /// <summary>
        /// 从oss下载文件并且存储到本地
        /// </summary>
        /// <param name="url">oss请求地址</param>
        /// <param name="saveName">保存到本地的文件名</param>
        /// <param name="savepath">本地保存路径</param>
        /// <returns>返回本地保存文件的文件路径</returns>
        private static string DownLoadUpdateFile(string url, string saveName, string savepath)
        {
            // Any empty argument returns string.Empty without touching the disk or the network.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(saveName) || string.IsNullOrEmpty(savepath))
            {
                return string.Empty;
            }
            if (!Directory.Exists(savepath))//如果不存在就创建file文件夹
            {
                Directory.CreateDirectory(savepath);
            }
            // From here saveName holds the full local path, which is also the value returned on
            // success.
            saveName = savepath + "\\" + saveName;
            try
            {
                // WebClient.DownloadFile writes to saveName, replacing a file of that name, and
                // the using block disposes the client whether the download ends or throws.
                using (WebClient client = new WebClient())
                    client.DownloadFile(url, saveName);
            }
            catch (Exception exp)
            {
                // Any failure shows a modal error dialog with the exception message and returns
                // string.Empty; saveImgToLocal then moves on to the next item, so several failures
                // show several dialogs.
                FrmMessage mes = new FrmMessage(MessageType.Error, exp.Message);
                mes.ShowDialog();
                return string.Empty;
            }

            return saveName;
        }
        #endregion

        #region 图片下放文字效果
        /// <summary>
        /// Hovering a cover bolds its name label and leaving restores normal weight; each of the
        /// ten slots has its own pair of handlers.
        /// </summary>
        private void image1_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb1.FontWeight = FontWeights.Bold;
        }

        private void image1_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb1.FontWeight = FontWeights.Normal;
        }
        private void image2_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb2.FontWeight = FontWeights.Bold;
        }

        private void image2_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb2.FontWeight = FontWeights.Normal;
        }
        private void image3_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb3.FontWeight = FontWeights.Bold;
        }

        private void image3_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb3.FontWeight = FontWeights.Normal;
        }
        private void image4_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb4.FontWeight = FontWeights.Bold;
        }

        private void image4_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb4.FontWeight = FontWeights.Normal;
        }
        private void image5_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb5.FontWeight = FontWeights.Bold;
        }

        private void image5_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb5.FontWeight = FontWeights.Normal;
        }
        private void image6_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb6.FontWeight = FontWeights.Bold;
        }

        private void image6_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb6.FontWeight = FontWeights.Normal;
        }
        private void image7_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb7.FontWeight = FontWeights.Bold;
        }

        private void image7_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb7.FontWeight = FontWeights.Normal;
        }
        private void image8_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb8.FontWeight = FontWeights.Bold;
        }

        private void image8_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb8.FontWeight = FontWeights.Normal;
        }
        private void image9_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb9.FontWeight = FontWeights.Bold;
        }

        private void image9_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb9.FontWeight = FontWeights.Normal;
        }
        private void image10_MouseEnter(object sender, MouseEventArgs e)
        {
            img_lb10.FontWeight = FontWeights.Bold;
        }

        private void image10_MouseLeave(object sender, MouseEventArgs e)
        {
            img_lb10.FontWeight = FontWeights.Normal;
        }
        #endregion
    }
}
