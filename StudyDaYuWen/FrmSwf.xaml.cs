using System;
using System.Windows;

namespace StudyDaYuWen
{
    /// <summary>
    /// Stand-in: the original Flash (SWF) player window is not part of this project. This plain stand-in navigates a
    /// WebBrowser to the SWF file or address, so it plays where the machine's browser has a Flash plug-in.
    /// 替身：原SWF播放窗口不在本工程中，这里用WebBrowser打开SWF文件或网址。
    /// </summary>
    public partial class FrmSwf : Window
    {
        public FrmSwf(string path)
        {
            InitializeComponent();
            Title = Common.Service.ProjectName;
            // RelativeOrAbsolute lets the same argument be a local file path or a web address.
            // What plays depends on what the embedded browser can render.
            browser.Navigate(new Uri(path, UriKind.RelativeOrAbsolute));
        }
    }
}
