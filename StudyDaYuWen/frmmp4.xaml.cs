/*
 * Plays a video by giving the path, either a local file or a web address, to the window's media
 * control as its Source.
 */
using System;
using System.Windows;

namespace StudyDaYuWen
{
    /// <summary>
    /// frmmp4.xaml 的交互逻辑：播放MP4视频（本地文件或网址）
    /// </summary>
    public partial class frmmp4 : Window
    {
        public frmmp4(string path)
        {
            InitializeComponent();
            Title = Common.Service.ProjectName;
            media.Source = new Uri(path, UriKind.RelativeOrAbsolute);
        }
    }
}
