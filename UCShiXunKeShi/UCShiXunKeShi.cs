/*
 * A WPF user control that draws one lesson card: a name split over two labels, a play image, a
 * lesson-plan image and a download-state image, all sized and placed from the screen work area
 * scaled against a 1920x1080 layout. Setting LessonName refills the labels and moves them and the
 * play image; setting IsDownload swaps the download icon. Clicks on the name, lesson-plan and
 * download images raise clickles with a type code "1", "2" or "3" plus the stored names, paths,
 * version and id. Handlers read the backing fields, so those properties must be set before the
 * user clicks.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Common;

namespace UCShiXunKeShi
{
    /// <summary>
    /// 课程控件
    /// </summary>
    public delegate void ClickLesson(string pptname, string pptpath, string type, string version, string id, string lessonname);
    public partial class UCShiXunKeShi : UserControl
    {


        private String lessonname;

        /// <summary>
        /// 课程名字
        /// </summary>
        public String LessonName
        {
            get { return lessonname; }
            set
            {
                lessonname = value;
                // Names over four characters are split, e.g. "ABCDEFG" gives "ABCD" on the first
                // label and "EFG" on the second. The labels then sit at vertical factors 30 and 38
                // and the play image moves up to 16. Shorter names use one label at 35, with the
                // play image at 20.
                if (lessonname.Length > 4)
                {
                    lb_name1.Content = lessonname.Substring(0, 4);
                    lb_name2.Content = lessonname.Substring(4, lessonname.Length - 4);
                    lb_name2.Visibility = Visibility.Visible;
                    imgBtnStart(width, heigth, 5, 16, image1);
                    imgLbSet(width, heigth, 1, 30, lb_name1);
                    imgLbSet(width, heigth, 1, 38, lb_name2);

                }
                else
                {
                    lb_name1.Content = lessonname;
                    lb_name2.Visibility = Visibility.Hidden;
                    imgLbSet(width, heigth, 1, 35, lb_name1);
                    imgBtnStart(width, heigth, 5, 20, image1);

                }

            }
        }

        private String pptname;

        /// <summary>
        /// pptname
        /// </summary>
        public String PptName
        {
            get { return pptname; }
            set { pptname = value; }
        }

        private String pptpath;

        /// <summary>
        /// pptpath
        /// </summary>
        public String PptPath
        {
            get { return pptpath; }
            set { pptpath = value; }
        }

        private String pdfname;

        /// <summary>
        /// pdfname
        /// </summary>
        public String PdfName
        {
            get { return pdfname; }
            set { pdfname = value; }
        }

        private String pdfpath;

        /// <summary>
        /// pdfpath
        /// </summary>
        public String PdfPath
        {
            get { return pdfpath; }
            set { pdfpath = value; }
        }

        private String vedioname;

        /// <summary>
        /// vedioname
        /// </summary>
        public String VedioName
        {
            get { return vedioname; }
            set { vedioname = value; }
        }

        private String vediopath;

        /// <summary>
        /// vediopath
        /// </summary>
        public String VedioPath
        {
            get { return vediopath; }
            set { vediopath = value; }
        }

        private String version;

        /// <summary>
        /// version
        /// </summary>
        public String Version
        {
            get { return version; }
            set { version = value; }
        }


        private String id;

        /// <summary>
        /// id
        /// </summary>
        public String ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Read once when the type is initialised, so every card uses the work area as it was then.
        /// </summary>
        private static double width = SystemParameters.WorkArea.Width;
        private static double heigth = SystemParameters.WorkArea.Height;

        /// <summary>
        /// Captured once at type initialisation; image paths are resolved against it, so a later
        /// change of the current directory does not affect them.
        /// </summary>
        private static string basePath = Environment.CurrentDirectory + "\\";

        /// <summary>
        /// Reference resolution that all pixel sizes below are written for.
        /// </summary>
        private static double width_d = 1920;
        private static double heigth_d = 1080;

        private int isdownload;
        /// <summary>
        /// 是否下载
        /// </summary>
        public int IsDownload
        {
            get { return isdownload; }
            set
            {
                isdownload = value;
                // Only 0, 1 and 2 change the icon; any other value keeps whatever icon is already
                // shown.
                if (isdownload == 1)
                {
                   
                    this.image3.Source = getImageSourceByString("img/已下载.png");
                    
                }
                else if (isdownload == 2)
                {
                    this.image3.Source = getImageSourceByString("img/更新.png");
                    
                }
                else if (isdownload == 0)
                {
                    this.image3.Source = getImageSourceByString("img/下载.png");
                }
            }
        }
        
        //定义事件
        public event ClickLesson clickles;

        public UCShiXunKeShi()
        {
            this.InitializeComponent();
            // Skips loading image files in the designer, where the working directory would not
            // hold the img folder.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                //读取资源图片
                ImageBrush ib = new ImageBrush();
                ib.ImageSource = getImageSourceByString("img/课时册子.png");
                ib.Stretch = Stretch.Fill;
                this.Background = ib;

                this.image1.Source = getImageSourceByString("img/播放按钮.png");
                this.image2.Source = getImageSourceByString("img/教案按钮.png");
                this.image3.Source = getImageSourceByString("img/下载.png");

                // Both buttons share vertical factor 55 and differ only in horizontal factor, 1
                // versus 7.
                imgBtnSet(width, heigth, 1, 55, this.image2);
                imgBtnSet(width, heigth, 7, 55, this.image3);

            }

        }

        public static void imgLbSet(double w, double h, double px, double py, Label lb)
        {

            // On a 1920x1080 work area the label is 180x46 with font 22; on a 1280-wide area it
            // becomes 120 wide with font about 14.67. The margin spreads the free space: with px=1
            // and py=30 at 1920x1080, left is (1920-180)/128 ≈ 13.6 and top is 30*(1080-46)/256 ≈
            // 121.2.
            lb.Width = 180 * w / width_d;
            lb.Height = 46 * h / heigth_d;
            lb.FontSize = 22 * w / width_d;
            lb.Margin = new Thickness(px * (w - lb.Width) / 128, py * (h - lb.Height) / 256, 0, 0);
         
        }

       

        /// <summary>
        /// Same placement rule as imgLbSet, with an 88x49 reference size for the lesson-plan and
        /// download images.
        /// </summary>
        public static void imgBtnSet(double w, double h, double px, double py, Image img)
        {

            img.Width = 88 * w / width_d;
            img.Height = 49 * h / heigth_d;
            img.Margin = new Thickness(px * (w - img.Width) / 128, py * (h - img.Height) / 256, 0, 0);

        }

        /// <summary>
        /// The 62x62 reference size is scaled separately on each axis, so the play image only stays
        /// square when the work area is 16:9.
        /// </summary>
        public static void imgBtnStart(double w, double h, double px, double py, Image img)
        {

            img.Width = 62 * w / width_d;
            img.Height = 62 * h / heigth_d;
            img.Margin = new Thickness(px * (w - img.Width) / 128, py * (h - img.Height) / 256, 0, 0);

        }

        /// <summary>
        /// Builds an absolute file path under basePath, such as the working directory plus
        /// "img/下载.png", and loads it as a bitmap.
        /// </summary>
        private static System.Windows.Media.ImageSource getImageSourceByString(String path)
        {
            //读取资源图片
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Type "1" passes the video name and path, with an empty lesson name.
        /// </summary>
        private void lb_name_MouseDown(object sender, MouseButtonEventArgs e)
        {
            clickles(vedioname, vediopath, "1", version, id, String.Empty);
        }

        private void image3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Status 1 shows a warning dialog and raises no event; status 0, 2 or any other value
            // raises type "3" with the video fields.
            if (isdownload == 1)
            {
                FrmMessage mess = new FrmMessage(MessageType.Warning, MessageInfo.msg0006);
                mess.ShowDialog();
            }
            else
                clickles(vedioname, vediopath, "3", version, id, String.Empty);
        }

        /// <summary>
        /// Type "2" passes the pdf name and path and is the only click that also passes the lesson
        /// name.
        /// </summary>
        private void image2_MouseDown(object sender, MouseButtonEventArgs e)
        {
             clickles(pdfname, pdfpath, "2", version, id,lessonname);

        }
    }
}
