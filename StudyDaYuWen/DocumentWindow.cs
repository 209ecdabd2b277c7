using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Common;

namespace StudyDaYuWen
{
    /// <summary>
    /// Stand-in: the original presentation viewer window is not part of this project. This plain stand-in hands the
    /// decrypted lesson file to the program that Windows associates with it (PowerPoint or another viewer), then closes.
    /// 替身：原课件查看窗口不在本工程中，这里用Windows关联的程序打开解密后的课件。
    /// </summary>
    public class DocumentWindow : Window
    {
        /// <summary>
        /// A one-pixel borderless window kept off the taskbar, used only to launch the file. It
        /// closes itself after Loaded runs, whether or not the launch worked.
        /// </summary>
        public DocumentWindow(string name, string folder)
        {
            this.Title = Service.ProjectName;
            this.Width = 1;
            this.Height = 1;
            this.WindowStyle = WindowStyle.None;
            this.ShowInTaskbar = false;
            this.Loaded += delegate
            {
                try
                {
                    // Opens the file with whatever program Windows associates with it. A missing
                    // file or a missing association lands in the catch and is reported modally
                    // before the close.
                    Process.Start(Path.Combine(folder, name));
                }
                catch (Exception ex)
                {
                    FrmMessage fm = new FrmMessage(MessageType.Error, ex.Message);
                    fm.ShowDialog();
                }
                this.Close();
            };
        }
    }
}
