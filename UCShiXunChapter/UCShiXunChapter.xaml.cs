/*
 * A chapter panel for teacher-training lessons that shows one book's lessons ten at a time on
 * UCShiXunKeShi tiles, with previous and next page images and a page number. Assigning m_LesAll
 * resets the panel to page 1 and fills the tiles. Each page change sets NowPage first and then
 * refills, because the next-page image reads the new page. Tile clicks are forwarded through
 * showvideo. Lib_id must be set before m_LesAll, because filling a tile reads that book's
 * config.ini.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common;

namespace UCShiXunChapter
{
    /// <summary>
    /// 点击师训课时：type 1 播放视频，2 下载PDF教案，3 下载视频
    /// </summary>
    public delegate void ShowVideo(string pptname, string pptpath, string type, string version, string id, string lessonname);

    /// <summary>
    /// 师训界面课时文件，每页十个课时
    /// </summary>
    public partial class UCShiXunChapter : UserControl
    {
        /// <summary>
        /// The work-area size and the current directory are read once, when the type is first used.
        /// </summary>
        static double width = SystemParameters.WorkArea.Width;//获取屏幕的宽度
        static double heigth = SystemParameters.WorkArea.Height;//获取屏幕的高度
        static string basePath = Environment.CurrentDirectory + "\\";
        static double width_d = 1920;
        static double heigth_d = 1080;

        /// <summary>
        /// The ten tiles in display order; tile i shows lesson i of the current page.
        /// </summary>
        private UCShiXunKeShi.UCShiXunKeShi[] m_tiles;
        /// <summary>
        /// The number of pages in m_LesAll, or 0 when it is null.
        /// </summary>
        private int allpage = 0;

        /// <summary>
        /// 点击课时事件
        /// </summary>
        public event ShowVideo showvideo;

        public UCShiXunChapter()
        {
            InitializeComponent();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                ImageBrush brush = new ImageBrush();
                brush.ImageSource = getImageSourceByString("img/课时框.png");
                brush.Stretch = Stretch.Fill;
                this.Background = brush;
                controlSet(180, 48, 5, 7, lb_bookname);
                lb_bookname.FontSize = 28 * width / width_d;
                m_tiles = new UCShiXunKeShi.UCShiXunKeShi[] { uCShiXunKeShi1, uCShiXunKeShi2, uCShiXunKeShi3, uCShiXunKeShi4, uCShiXunKeShi5,
                    uCShiXunKeShi6, uCShiXunKeShi7, uCShiXunKeShi8, uCShiXunKeShi9, uCShiXunKeShi10 };
                // Five tiles per row: px is 8 + 17*(i%5), giving 8, 25, 42, 59 and 76 across, and
                // py is 42 for the first row and 143 for the second. So tile 6 sits at px 25, py
                // 143.
                for (int i = 0; i < m_tiles.Length; i++)
                {
                    //每排五个课时
                    controlSet(208, 284, 8 + 17 * (i % 5), i < 5 ? 42 : 143, m_tiles[i]);
                    m_tiles[i].Visibility = Visibility.Hidden;
                    m_tiles[i].clickles += clickles;
                }
                pre_page.Source = getImageSourceByString("img/左.png");
                controlSet(75, 75, 35, 197, pre_page);
                next_page.Source = getImageSourceByString("img/右.png");
                controlSet(75, 75, 50, 197, next_page);
                page.Source = getImageSourceByString("img/页数选中.png");
                controlSet(34, 36, 43, 192, page);
                controlSet(34, 40, 43, 191, lb_page);
                lb_page.FontSize = 20 * width / width_d;
                // Setting page 1 here replaces the left image just loaded with the disabled one.
                NowPage = 1;
            }
        }

        /// <summary>
        /// 按设计稿（1920*1080）设置控件大小和位置
        /// </summary>
        private static void controlSet(double w, double h, double px, double py, FrameworkElement element)
        {
            // At a 1920×1080 work area, controlSet(75, 75, 35, 197, pre_page) gives a 75×75
            // control placed (1920−75)*35/128 ≈ 504.5 from the left and (1080−75)*197/256 ≈ 773.4
            // from the top.
            element.Width = w * width / width_d;
            element.Height = h * heigth / heigth_d;
            element.Margin = new Thickness(px * (width - element.Width) / 128, py * (heigth - element.Height) / 256, 0, 0);
        }

        private static ImageSource getImageSourceByString(string path)
        {
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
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
                nowpage = value;
                lb_page.Content = nowpage.ToString();
                // The previous-page image shows as disabled on page 1; setLessonResourceAndViseble
                // updates the next-page image, not this setter.
                pre_page.Source = getImageSourceByString(nowpage == 1 ? "img/左不.png" : "img/左.png");
            }
        }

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

        private string oss_url;
        /// <summary>
        /// 文件获取的前url地址
        /// </summary>
        public string Oss_Url
        {
            get { return oss_url; }
            set { oss_url = value; }
        }

        private List<List<lesall>> m_lesall;
        /// <summary>
        /// 课时列表（每页十个）
        /// </summary>
        public List<List<lesall>> m_LesAll
        {
            get { return m_lesall; }
            set
            {
                m_lesall = value;
                // A null list counts as no pages, so every tile is hidden and the next image is
                // disabled; three inner lists give three pages.
                allpage = m_lesall == null ? 0 : m_lesall.Count;
                NowPage = 1;
                setLessonResourceAndViseble(allpage > 0 ? m_lesall[0] : null);
            }
        }

        private string lesid;
        /// <summary>
        /// 刚下载完视频的课时id
        /// </summary>
        public string Lesid
        {
            get { return lesid; }
            set
            {
                lesid = value;
                // Only tiles currently holding that ID are marked; this does not touch lessons on
                // other pages.
                foreach (UCShiXunKeShi.UCShiXunKeShi ucks in m_tiles)
                {
                    if (ucks.ID == lesid)
                        ucks.IsDownload = 1;
                }
            }
        }

        /// <summary>
        /// 设置一页课时
        /// </summary>
        private void setLessonResourceAndViseble(List<lesall> lessonList)
        {
            // Next stays enabled while nowpage < allpage: page 2 of 3 enables it, and page 3 of 3
            // disables it.
            next_page.Source = getImageSourceByString(nowpage < allpage ? "img/右.png" : "img/右不.png");
            for (int i = 0; i < m_tiles.Length; i++)
            {
                // Lessons past the tenth on a page are not shown, and a short page hides the
                // remaining tiles.
                if (lessonList != null && i < lessonList.Count)
                    setchLesson(m_tiles[i], lessonList[i]);
                else
                    m_tiles[i].Visibility = Visibility.Hidden;
            }
        }

        private void setchLesson(UCShiXunKeShi.UCShiXunKeShi ucks, lesall less)
        {
            ucks.Visibility = Visibility.Visible;
            ucks.LessonName = less.Less_Name;
            ucks.VedioName = less.Vedio_Name;
            // Paths are "/" + download prefix + file name, so prefix "v/1/" and name "a.mp4" give
            // "/v/1/a.mp4".
            ucks.VedioPath = "/" + less.Vedio_Downurl + less.Vedio_Name;
            ucks.PdfName = less.Pdf_Name;
            ucks.PdfPath = "/" + less.Pdf_Downurl + less.Pdf_Name;
            ucks.Version = less.Ppt_Versions;
            ucks.ID = less.Id;

            // Reads this lesson's stored version from shixun\<Lib_id>\config.ini under basePath.
            // Nothing stored gives 0, the same text as Ppt_Versions gives 1, and different text
            // gives 2.
            string version = Service.IniReadValue("version", less.Id, basePath + "shixun\\" + Lib_id + "\\config.ini");
            if (string.IsNullOrEmpty(version))
                ucks.IsDownload = 0;
            else if (version == less.Ppt_Versions)
                ucks.IsDownload = 1;
            else
                ucks.IsDownload = 2;
        }

        private void clickles(string pptname, string pptpath, string type, string version, string id, string lessonname)
        {
            // Passes the tile's arguments on unchanged; the owner handles showvideo.
            showvideo(pptname, pptpath, type, version, id, lessonname);
        }

        private void next_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stops on the last page: with 3 pages and NowPage at 3, Count <= NowPage holds.
            if (m_LesAll == null || m_LesAll.Count <= NowPage)
                return;
            NowPage += 1;
            setLessonResourceAndViseble(m_LesAll[NowPage - 1]);
        }

        private void pre_page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NowPage < 2)
                return;
            NowPage -= 1;
            setLessonResourceAndViseble(m_LesAll[NowPage - 1]);
        }
    }
}
