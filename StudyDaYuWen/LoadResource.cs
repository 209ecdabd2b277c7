/*
 * A FrmWait used for resource downloads; it closes when the given worker completes.
 */
using System.ComponentModel;
using Common;

namespace StudyDaYuWen
{
    /// <summary>
    /// 下载资源时的等待框，下载完成后自行关闭
    /// </summary>
    public class LoadResource : FrmWait
    {
        public LoadResource(BackgroundWorker worker) : base(worker)
        {
        }
    }
}
