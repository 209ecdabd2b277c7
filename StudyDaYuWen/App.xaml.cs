/*
 * Startup runs a version check before any main window opens. When update downloads a newer
 * installer and starts it, the application shuts down. In every other case, including a failed
 * check or download, the login window opens.
 */
using System.Diagnostics;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows;
using Common;

namespace StudyDaYuWen
{
    /// <summary>
    /// App.xaml 的交互逻辑：先检查版本，有新版本时下载并启动安装程序，否则打开登录界面
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            //图片和下载的文件都在程序目录下，从别的目录启动时也一样
            System.Environment.CurrentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
            //检查版本时关闭提示框不退出程序
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (update())
            {
                this.Shutdown();
                return;
            }
            Login login = new Login();
            login.Show();
            // This is set only after Login is shown, so the program now ends when its last window
            // closes.
            this.ShutdownMode = ShutdownMode.OnLastWindowClose;
        }

        /// <summary>
        /// 有新版本时下载到程序目录并启动
        /// </summary>
        /// <returns>true：已启动新版本的安装程序</returns>
        private bool update()
        {
            baseinfo result = Service.GetVersion(Service.G_Sub_Id);
            if (result == null || result.Status != "1")
                return false;
            versionData data = new JavaScriptSerializer().Deserialize<versionData>(result.Msg);
            // A missing part in the reply, or NeedUpdate returning false for its version, keeps
            // the current version.
            if (data == null || data.Data == null || string.IsNullOrEmpty(data.Data.version) || !Service.NeedUpdate(data.Data.version))
                return false;

            FrmMessage msg = new FrmMessage(MessageType.Success, "发现新版本" + data.Data.version + "，点击知道了开始下载更新！");
            msg.ShowDialog();
            // The installer is saved under its URL's file name, so a downUrl ending in
            // "/setup.exe" goes to ComMethod.basePath + "setup.exe".
            string setup = ComMethod.basePath + Path.GetFileName(data.Data.downUrl);
            // Removes a leftover file of the same name first; File.Delete does nothing when the
            // file is absent.
            File.Delete(setup);
            if (!Service.HttpDownload(data.Data.downUrl, setup))
            {
                msg = new FrmMessage(MessageType.Warning, MessageInfo.msg0002);
                msg.ShowDialog();
                return false;
            }
            Process.Start(setup);
            return true;
        }
    }
}
