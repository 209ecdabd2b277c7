/*
 * Static helpers for a WPF client. Most methods size and place one control by scaling pixel sizes
 * from a 1920×1080 design to the actual area (w, h), then set its Margin from px and py. Others
 * download files over HTTP into folders under basePath, build image sources, pass files to DESFile
 * to encrypt or decrypt, and read or write INI keys through kernel32. Both download methods check
 * their target path with IsInsideFolder before writing, and they show errors in a modal FrmMessage
 * instead of throwing. basePath and the design size in width_d and heigth_d are static state
 * shared by these methods; no setup call is needed because static initializers run before any
 * member is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using UCChapter;
using Common;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using UCData;
using UCCourse;
using UCMessage;
using UCShiXunChapter;
using System.Runtime.InteropServices;
namespace StudyDaYuWen
{
    /// <summary>
    /// Holds no instance state: every member is static, and callers pass in the control or path to
    /// act on.
    /// </summary>
    public class ComMethod
    {
         /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="def"></param>
        /// <param name="retVal"></param>
        /// <param name="size"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// 设置图片的宽高和位置
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="img"></param>
        public static void setImageBtn(double width, double height, double left, double top, Image img)
        {
            // Applies the values as given, with no scaling against the design size.
            img.Width = width;
            img.Height = height;
            // A new Thickness has Right and Bottom at 0, so any earlier Right or Bottom margin on
            // the control is replaced rather than kept.
            Thickness td = new Thickness();
            td.Left = left;
            td.Top = top;
            img.Margin = td;
        }
        /// <summary>
        /// 设置文本框的属性
        /// </summary>
        /// <param name="size"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="tb"></param>
        public static void setTextBoxBtn(double size, double width, double height, double left, double top, TextBox tb)
        {
            // Like setImageBtn, this applies an absolute font size, size and Left/Top offset with
            // no scaling; the margin it builds sets only Left and Top.
            tb.FontSize = size;
            tb.Width = width;
            tb.Height = height;
            Thickness td = new Thickness();
            td.Left = left;
            td.Top = top;
            tb.Margin = td;
        }
        /// <summary>
        /// 设置密码框的属性
        /// </summary>
        /// <param name="size"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="pswBox"></param>
        public static void setPasswordBoxBtn(double size, double width, double height, double left, double top, PasswordBox pswBox)
        {
            // Same unscaled pattern as setTextBoxBtn, applied to a PasswordBox.
            pswBox.FontSize = size;
            pswBox.Width = width;
            pswBox.Height = height;
            Thickness td = new Thickness();
            td.Left = left;
            td.Top = top;
            pswBox.Margin = td;
        }
        /// <summary>
        /// 设置项目名称的属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void ProjectNameSet(double w, double h, double px, double py, Image img)
        {
            // Scales the 212×77 design size to the target area. On a 1280×720 area the image
            // becomes 212*1280/1920 ≈ 141.3 wide and 77*720/1080 ≈ 51.3 high.
            img.Width = 212d * w / width_d;
            img.Height = 77d * h / heigth_d;
            Thickness td = new Thickness();
            // px is a share of the leftover width in 128ths, and py is a share of the leftover
            // height in 256ths. px = 64 centres horizontally, px = 128 puts the image flush right,
            // and py = 128 centres vertically. At w = 1920 the width is 212, so left =
            // 64*(1920-212)/128 = 854. Width and Height must be set above first because these
            // lines read them back.
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置顶部功能菜单的属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void TopBtnSet(double w, double h, double px, double py, Image img)
        {
            img.Width = 85d * w / width_d;
            img.Height = 87d * h / heigth_d;
            Thickness td = new Thickness();
            // Unlike ProjectNameSet this sets Right, so px counts 128ths of the leftover width in
            // from the right edge rather than from the left.
            td.Right = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置新消息的属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void NewMessage(double w, double h, double px, double py, Image img)
        {
            // Same right-anchored formula as TopBtnSet with a 35×31 design size; at 1920×1080 with
            // px = 0 and py = 0 the margin is all zeros.
            img.Width = 35d * w / width_d;
            img.Height = 31d * h / heigth_d;
            Thickness td = new Thickness();
            td.Right = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置顶部按钮的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void TopBtnWenZiSet(double w, double h, double px, double py, Image img)
        {
            // Right-anchored like TopBtnSet, keeping its 85-unit design width but with a 34-unit
            // height.
            img.Width = 85d * w / width_d;
            img.Height = 34d * h / heigth_d;
            Thickness td = new Thickness();
            td.Right = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// Same as TopBtnWenZiSet except for a 105-unit design width.
        /// </summary>
        public static void TopBtnWenZiSet1(double w, double h, double px, double py, Image img)
        {
            img.Width = 105d * w / width_d;
            img.Height = 34d * h / heigth_d;
            Thickness td = new Thickness();
            td.Right = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// Left-anchored with a 90×88 design size; the margin formula matches ProjectNameSet.
        /// </summary>
        public static void TopExit(double w, double h, double px, double py, Image img)
        {
            img.Width = 90d * w / width_d;
            img.Height = 88d * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// Same as TopExit apart from an 89-unit design width.
        /// </summary>
        public static void LoginExit(double w, double h, double px, double py, Image img)
        {
            img.Width = 89d * w / width_d;
            img.Height = 88d * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置顶部学生头像的属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void TopHeadSet(double w, double h, double px, double py, Image img)
        {
            // Image overload of TopHeadSet. The Label overload below shares the name and margin
            // formula but uses a different design size and also sets FontSize.
            img.Width = 397d * w / width_d;
            img.Height = 142d * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 返回按钮属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void imageReturnSet(double w, double h, double px, double py, Image img)
        {
            // Left-anchored with a 118×56 design size and the shared 128ths/256ths margin rule.
            img.Width = 118d * w / width_d;
            img.Height = 56d * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置顶部学生名称标签的属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void TopHeadSet(double w, double h, double px, double py, Label lb)
        {
            // Label overload: besides the 260×60 box, it scales the font by width alone, so 34
            // becomes 34*1280/1920 ≈ 22.7 at 1280 wide, whatever the height.
            lb.Width = 260d * w / width_d;
            lb.Height = 60d * h / heigth_d;
            lb.FontSize = 34d * w / width_d;
            Thickness td = new Thickness();
            td.Left = px * (w - lb.Width) / 128d;
            td.Top = py * (h - lb.Height) / 256d;
            lb.Margin = td;
        }
        /// <summary>
        /// 设置顶部学生说明标签的属性
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="lb"></param>
        public static void TopHeadNoteSet(double w, double h, double px, double py, Label lb)
        {
            // Same as the Label TopHeadSet but with a 660×44 box and a base font of 28, also
            // scaled by width only.
            lb.Width = 660d * w / width_d;
            lb.Height = 44d * h / heigth_d;
            lb.FontSize = 28d * w / width_d;
            Thickness td = new Thickness();
            td.Left = px * (w - lb.Width) / 128d;
            td.Top = py * (h - lb.Height) / 256d;
            lb.Margin = td;
        }
        /// <summary>
        /// 设置课件中间图片按钮格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="uc"></param>
        public static void setbtnUc(double w, double h, double px, double py, UCCourse.UCCourse uc)
        {
            // Scales the course control to 164×202 design units and places it by the shared
            // 128ths/256ths margin rule.
            uc.Width = 164d * w / width_d;
            uc.Height = 202d * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - uc.Width) / 128d;
            td.Top = py * (h - uc.Height) / 256d;
            uc.Margin = td;
        }
        /// <summary>
        /// 设置错误图片的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void setbtnUc(double w, double h, double px, double py, Image img)
        {
            // This Image overload of setbtnUc sets a fixed 241×78 size without scaling, so only
            // the margin adapts to w and h. At w = 1280 and px = 64 the left margin is
            // 64*(1280-241)/128 = 519.5.
            img.Width = 241;
            img.Height = 78;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置课件按钮的文本框格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="tb"></param>
        public static void setbtnTextBox(double w, double h, double px, double py, TextBox tb)
        {
            // Font size uses the mean of the horizontal and vertical scale factors. At 1280×720
            // both are 2/3, giving 36*(2/3+2/3)/2 = 24; on a stretched 1920×720 area it gives
            // 36*(1+2/3)/2 = 30.
            tb.FontSize = 36 * (w / width_d + h / heigth_d) / 2;
            tb.Width = 320 * w / width_d;
            tb.Height = 58 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - tb.Width) / 128d;
            // Top divides by 512 here, not 256, so py = 256 centres vertically in this method,
            // while py = 128 moves the box down only a quarter of the spare height.
            td.Top = py * (h - tb.Height) / 512d;
            tb.Margin = td;
        }
        /// <summary>
        /// 设置课件界面错误提示的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void setbtnPsw(double w, double h, double px, double py, Image img)
        {
            // Scales a 119×29 design size; the margin follows the common 128ths/256ths rule.
            img.Width = 119 * w / width_d;
            img.Height = 29 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置课件界面错误提示的PSW格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pswBox"></param>
        public static void setbtnPswbox(double w, double h, double px, double py, PasswordBox pswBox)
        {
            // Mirrors setbtnTextBox for a PasswordBox: averaged font scale, a 320×58 box, and a
            // Top offset in 512ths of the spare height.
            pswBox.FontSize = 36 * (w / width_d + h / heigth_d) / 2;
            pswBox.Width = 320 * w / width_d;
            pswBox.Height = 58 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - pswBox.Width) / 128d;
            td.Top = py * (h - pswBox.Height) / 512d;
            pswBox.Margin = td;
        }
        /// <summary>
        /// 设置学生学习界面的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void StudentStudyBookTab(double w, double h, double px, double py, UCCourse.UCCourse img)
        {
            // Because the width is a fixed fraction of w (1302/1920), the spare width w - Width is
            // always w*618/1920, so the margin grows in proportion to the area too.
            img.Width = 1302 * w / width_d;
            img.Height = 826 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置学生学习界面的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void StudentStudyBookTab(double w, double h, double px, double py, UCChapter.UCChapter img)
        {
            // Same margin rule; the chapter control takes 1328×853 design units, leaving a spare
            // width of w*592/1920.
            img.Width = 1328 * w / width_d;
            img.Height = 853 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置学生学习界面的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void StudentStudyShiXunBookTab(double w, double h, double px, double py, UCShiXunChapter.UCShiXunChapter img)
        {
            // Identical sizing to the UCChapter overload of StudentStudyBookTab, applied to the
            // UCShiXunChapter control.
            img.Width = 1328 * w / width_d;
            img.Height = 853 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置学生学习资料集模块格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void StudentStudyData(double w, double h, double px, double py, UCData.UCData img)
        {
            // The data control uses the same 1328×853 design size as the chapter views.
            img.Width = 1328 * w / width_d;
            img.Height = 853 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置学生查看消息界面的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void StudentStudyMessage(double w, double h, double px, double py, UCMessage.UCMessage img)
        {
            // Message control scaled to 1278×808. With px = 64 and py = 128 at 1920×1080 it is
            // centred, with margins (642*64/128, 272*128/256) = (321, 136).
            img.Width = 1278 * w / width_d;
            img.Height = 808 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 设置扫一扫的格式
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="img"></param>
        public static void StudentStudyErWeiMa(double w, double h, double px, double py, UCData.UCErWeiMa img)
        {
            // Scales the UCErWeiMa control to 187×200 design units, with the shared margin rule.
            img.Width = 187 * w / width_d;
            img.Height = 200 * h / heigth_d;
            Thickness td = new Thickness();
            td.Left = px * (w - img.Width) / 128d;
            td.Top = py * (h - img.Height) / 256d;
            img.Margin = td;
        }
        /// <summary>
        /// 从服务器上下载文件
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="saveName"></param>
        /// <param name="savepath">保存的路径</param>
        /// <returns></returns>
        public static String DownLoadUpdateFile(string url, string saveName, string savepath)
        {
            // Returns string.Empty rather than throwing when any argument is null or empty. An
            // empty result signals failure; a non-empty one is the full saved path.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(saveName) || string.IsNullOrEmpty(savepath))
            {
                return string.Empty;
            }
            // The folder is created before the try block, so an exception from CreateDirectory
            // reaches the caller instead of the error dialog.
            if (!Directory.Exists(savepath))
            {
                Directory.CreateDirectory(savepath);
            }
            // Joins the parts with a backslash. saveName may carry subfolder parts or '..', which
            // is why the check below runs on the joined path.
            saveName = savepath + "\\" + saveName;
            try
            {
                // Refuses a saveName that resolves outside savepath, such as ..\x.png, and returns
                // empty without downloading. The check sits inside try because GetFullPath can
                // throw on a malformed path, and that exception then goes to the dialog.
                if (!IsInsideFolder(savepath, saveName))
                {
                    return string.Empty;
                }
                // DownloadFile blocks until the file is written and overwrites an existing file of
                // that name; the using block disposes the client either way.
                using (WebClient wc = new WebClient())
                    wc.DownloadFile(url, saveName);
            }
            catch (Exception ex)
            {
                // Any failure, whether network or file, is shown in a modal FrmMessage and
                // swallowed. The caller waits until the dialog closes and then gets string.Empty.
                FrmMessage fm = new FrmMessage(MessageType.Error, ex.Message);
                fm.ShowDialog();
                return string.Empty;
            }
            return saveName;
        }
        /// <summary>
        /// 从服务器上下载图片保存到本地
        /// </summary>
        /// <param name="basepath"></param>
        /// <param name="booklist"></param>
        public static void saveImgToLocal(string basepath, List<teachbookall> booklist)
        {
            // A null or empty list does nothing.
            if (booklist == null || booklist.Count == 0)
            {
                return;
            }
            for (int i = 0; i < booklist.Count; i++)
            {
                teachbookall book = booklist[i];
                if (book != null)
                {
                    // basepath is joined with '/', but Img_Url and Img_Name are appended with no
                    // separator, so Img_Url has to end with its own slash.
                    string url = basepath + "/" + book.Img_Url + book.Img_Name;
                    // Skips images already cached under basePath\bookimg, so repeated calls fetch
                    // only the missing ones.
                    if (File.Exists(ComMethod.basePath + "bookimg\\" + book.Img_Name))
                    {
                        continue;
                    }
                    // The result is ignored. Each failing book opens its own modal dialog, and the
                    // loop continues with the next book once it is closed.
                    DownLoadUpdateFile(url, book.Img_Name, ComMethod.basePath + "bookimg");
                }
            }
        }
        /// <summary>
        /// 下载pdf文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="savepath"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string downLoadPDF(string url, string savepath, string name)
        {
            // Returns empty when url or savepath is null or empty. The destination is basePath,
            // then the pdffile folder, then name.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(savepath))
            {
                return string.Empty;
            }
            #region
            // Creates the pdffile folder on first use; as in DownLoadUpdateFile, this runs outside
            // the try block.
            if (!Directory.Exists(ComMethod.basePath + "pdffile"))
            {
                Directory.CreateDirectory(ComMethod.basePath + "pdffile");
            }
            try
            {
                // Rejects a name that escapes pdffile, such as one containing ..\, before anything
                // is downloaded.
                if (!IsInsideFolder(ComMethod.basePath + "pdffile", ComMethod.basePath + "pdffile\\" + name))
                {
                    return string.Empty;
                }
                using (WebClient wc = new WebClient())
                    wc.DownloadFile(url, ComMethod.basePath + "pdffile\\" + name);
            }
            catch (Exception ex)
            {
                // A failure shows a modal error dialog and yields string.Empty; on success the
                // method returns the same path that was written.
                FrmMessage fm = new FrmMessage(MessageType.Error, ex.Message);
                fm.ShowDialog();
                return string.Empty;
            }
            #endregion
            return ComMethod.basePath + "pdffile\\" + name;
        }
        private static bool IsInsideFolder(string folder, string file)
        {
            // Normalises the folder and appends exactly one backslash, so C:\a\pdffile does not
            // also match C:\a\pdffile2\x.pdf by prefix. The comparison ignores case, as Windows
            // paths do.
            string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + "\\";
            // GetFullPath resolves '.' and '..', so C:\a\bookimg\..\x.png becomes C:\a\x.png and
            // fails the prefix test.
            string full = Path.GetFullPath(file);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 本地加载图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ImageSource getImageSourceByString(string path)
        {
            // Prefixes basePath, so path must be relative to the working folder captured there,
            // for example bookimg\a.png.
            return new BitmapImage(new Uri(basePath + path, UriKind.RelativeOrAbsolute));
        }
        /// <summary>
        /// 通过图片的URL地址获取图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ImageSource getImageSourceByUrl(string path)
        {
            // Uses path as given; RelativeOrAbsolute accepts both http URLs and local or relative
            // paths.
            return new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }
        /// <summary>
        /// 解密文件
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outFile"></param>
        public static void DescFile(string inFile, string outFile)
        {
            // This key literal matches the one in EncryptFile; both methods pass it unchanged to
            // DESFile.
            string key = "<DES_FILE_KEY>";
            DESFile.DecryptFile(inFile, outFile, key);
        }
        /// <summary>
        /// 加密文件
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outFile"></param>
        public static void EncryptFile(string inFile, string outFile)
        {
            // Same key literal as DescFile.
            string key = "<DES_FILE_KEY>";
            DESFile.EncryptFile(inFile, outFile, key);
        }
        /// <summary>
        /// 写入文件
        /// </summary>
        /// <param name="Section">区头</param>
        /// <param name="Key">键值</param>
        /// <param name="Value">值</param>
        /// <param name="path">路径</param>
        public static void IniWriteValue(string Section, string Key, string Value,string path)
        {
            // WritePrivateProfileString creates the file and section when they are missing,
            // replaces an existing key's value, and deletes the key when Value is null. Its result
            // is discarded, so the caller cannot tell whether a write failed.
            WritePrivateProfileString(Section, Key, Value, path);
        }
        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string IniReadValue(string Section, string Key,string path)
        {
            // The buffer holds 500 characters, so a longer value is cut to 499 by
            // GetPrivateProfileString.
            StringBuilder temp = new StringBuilder(500);
            // A missing file skips the call and returns an empty string, the same result as a
            // missing key, which gets the "" default.
            if (File.Exists(path))
            {
                GetPrivateProfileString(Section, Key, "", temp, 500, path);
            }
            return temp.ToString();
        }
        /// <summary>
        /// Design resolution that the scaled layout methods divide by, so a control laid out at w =
        /// 1920 and h = 1080 keeps its design pixels. Static initializers run before first use even
        /// though these fields are declared last.
        /// </summary>
        private static double width_d = 1920d;
        private static double heigth_d = 1080d;

        /// <summary>
        /// 基础数据的路径，一般是文件存放的路径和配置文件的存放路径
        /// </summary>
        public static string basePath = System.Environment.CurrentDirectory + "\\";
    }
}
