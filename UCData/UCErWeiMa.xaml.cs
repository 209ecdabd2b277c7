/*
 * Sets the control's background to a QR code picture, stretched to fill. When Service has no QR
 * address a local page image is used; otherwise the picture is downloaded, and a different local
 * image replaces it if the download yields nothing. The choice is made once in the constructor, so
 * later changes to Service.G_QrCodeUrl do not affect an existing control.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Common;

namespace UCData
{
    /// <summary>
    /// UCErWeiMa.xaml 的交互逻辑
    /// </summary>
    public partial class UCErWeiMa : UserControl
    {
        public UCErWeiMa()
        {
            this.InitializeComponent();
            // Skipped in the designer, so no network or file access happens there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                ImageSource imgs = null;
                ImageBrush imgs_brush = new ImageBrush();
                if (string.IsNullOrEmpty(Service.G_QrCodeUrl))
                {
                    imgs_brush.ImageSource = getImageSourceByString("img/二维码页面.png");
                }
                else
                {
                    imgs = getImageSourceByUrl(Service.G_QrCodeUrl);
                    if (imgs != null)
                    {
                        imgs_brush.ImageSource = imgs;
                    }
                    else
                    {
                        imgs_brush.ImageSource = getImageSourceByString("img/二维码.png");
                    }
                }
                imgs_brush.Stretch = Stretch.Fill;
                this.Background = imgs_brush;
            }
        }

        static double width = SystemParameters.WorkArea.Width;
        static double heigth = SystemParameters.WorkArea.Height;
        static double width_d = 1920;
        static double heigth_d = 1080;
        /// <summary>
        /// Local images resolve against the process's current directory.
        /// </summary>
        static string basePath = System.Environment.CurrentDirectory + "\\";
        private static ImageSource getImageSourceByString(string path)
        {
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }
        /// <summary>
        /// 下载网络图片，下载不到时返回null
        /// </summary>
        private static ImageSource getImageSourceByUrl(string path)
        {
            try
            {
                BitmapImage img = new BitmapImage();
                using (WebClient client = new WebClient())
                {
                    img.BeginInit();
                    // OnLoad decodes the whole stream during EndInit, so the image is complete
                    // before the WebClient is disposed and needs no stream afterwards.
                    img.CacheOption = BitmapCacheOption.OnLoad;
                    // DownloadData blocks until the full response arrives, so the constructor
                    // waits on the network.
                    img.StreamSource = new MemoryStream(client.DownloadData(path));
                    img.EndInit();
                }
                return img;
            }
            catch (Exception)
            {
                // Any failure, from network errors to undecodable data, becomes null so the caller
                // can fall back to the local image.
                return null;
            }
        }
    }
}
