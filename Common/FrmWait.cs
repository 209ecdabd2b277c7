/*
 * A borderless, centered wait window whose only content is a large label, and which closes itself
 * when the given BackgroundWorker completes. The caller must start the worker before showing the
 * window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Common
{
    /// <summary>
    /// 等待框：后台任务完成后自行关闭
    /// </summary>
    public class FrmWait : Window
    {
        public FrmWait(BackgroundWorker worker)
        {
            this.Title = Service.ProjectName;
            this.Width = 500;
            this.Height = 160;
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            this.ShowInTaskbar = false;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Label lb = new Label();
            lb.Content = "请稍候……";
            lb.FontSize = 32;
            lb.HorizontalContentAlignment = HorizontalAlignment.Center;
            lb.VerticalContentAlignment = VerticalAlignment.Center;
            this.Content = lb;
            worker.RunWorkerCompleted += delegate { this.Close(); };
            this.Loaded += delegate
            {
                // Covers a worker that finished before the window loaded. Its RunWorkerCompleted
                // has already fired by then, so without this check the window would stay open.
                if (!worker.IsBusy)
                {
                    this.Close();
                }
            };
        }
    }
}
