/*
 * Property holders for the login reply and the course tree it carries. LoginInfo adds Data to the
 * baseinfo status fields, and loginData holds the token, a QR-code address and a globalData
 * listing course categories. Each category holds its books in pages (an outer list of pages, each
 * an inner list of books), and each book holds its lessons the same way. lessonInfo returns such
 * lesson pages on their own. Every value, including ids and versions, is kept as a string.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 登录返回信息
    /// </summary>
    public class LoginInfo : baseinfo
    {
        private loginData data;
        public loginData Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    /// <summary>
    /// 登录返回的数据
    /// </summary>
    public class loginData
    {
        private string token;
        public string Token
        {
            get { return token; }
            set { token = value; }
        }
        private string qrcodeurl;
        public string QrCodeUrl
        {
            get { return qrcodeurl; }
            set { qrcodeurl = value; }
        }
        private globalData subinfo;
        public globalData SubInfo
        {
            get { return subinfo; }
            set { subinfo = value; }
        }
    }

    /// <summary>
    /// 项目的全部课程分类
    /// </summary>
    public class globalData
    {
        private string oss_url;
        public string Oss_Url
        {
            get { return oss_url; }
            set { oss_url = value; }
        }
        private List<licateall> sub_info;
        public List<licateall> Sub_Info
        {
            get { return sub_info; }
            set { sub_info = value; }
        }
    }

    /// <summary>
    /// 课程分类
    /// </summary>
    public class licate
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string lc_name;
        public string LC_NAME
        {
            get { return lc_name; }
            set { lc_name = value; }
        }
    }

    /// <summary>
    /// 课程分类及其书籍（每页十本）
    /// </summary>
    public class licateall : licate
    {
        /// <summary>
        /// The outer index is the page and the inner index is the book on that page, so
        /// Lib_Arr[1][3] is the fourth book on the second page.
        /// </summary>
        private List<List<teachbookall>> lib_arr;
        public List<List<teachbookall>> Lib_Arr
        {
            get { return lib_arr; }
            set { lib_arr = value; }
        }
    }

    /// <summary>
    /// 书籍及其课时（每页十个）
    /// </summary>
    public class teachbookall
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string lib_name;
        public string Lib_Name
        {
            get { return lib_name; }
            set { lib_name = value; }
        }
        private string img_url;
        public string Img_Url
        {
            get { return img_url; }
            set { img_url = value; }
        }
        private string img_name;
        public string Img_Name
        {
            get { return img_name; }
            set { img_name = value; }
        }
        /// <summary>
        /// Lesson pages for this book, in the same shape as Lib_Arr; Les_Arr[0] is the first page
        /// of lessons.
        /// </summary>
        private List<List<lesall>> les_arr;
        public List<List<lesall>> Les_Arr
        {
            get { return les_arr; }
            set { les_arr = value; }
        }
    }

    /// <summary>
    /// 书籍
    /// </summary>
    public class teachingbook : teachbookall
    {
    }

    /// <summary>
    /// 课时
    /// </summary>
    public class lesson
    {
        /// <summary>
        /// lesson names this member Id, while licate and teachbookall use ID; UCShiXunChapter reads
        /// it as less.Id.
        /// </summary>
        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string less_name;
        public string Less_Name
        {
            get { return less_name; }
            set { less_name = value; }
        }
        private string ppt_name;
        public string Ppt_Name
        {
            get { return ppt_name; }
            set { ppt_name = value; }
        }
        private string ppt_downurl;
        public string Ppt_Downurl
        {
            get { return ppt_downurl; }
            set { ppt_downurl = value; }
        }
        /// <summary>
        /// UCShiXunChapter compares this as plain text with the version stored in a local
        /// config.ini. Equal text means the lesson is downloaded, and different text means it has
        /// an update.
        /// </summary>
        private string ppt_versions;
        public string Ppt_Versions
        {
            get { return ppt_versions; }
            set { ppt_versions = value; }
        }
    }

    /// <summary>
    /// 课时及其师训视频、PDF教案
    /// </summary>
    public class lesall : lesson
    {
        /// <summary>
        /// UCShiXunChapter builds a tile path as "/" + Vedio_Downurl + Vedio_Name, so the URL part
        /// is a prefix that ends before the file name. The PDF pair is joined the same way.
        /// </summary>
        private string vedio_name;
        public string Vedio_Name
        {
            get { return vedio_name; }
            set { vedio_name = value; }
        }
        private string vedio_downurl;
        public string Vedio_Downurl
        {
            get { return vedio_downurl; }
            set { vedio_downurl = value; }
        }
        private string pdf_name;
        public string Pdf_Name
        {
            get { return pdf_name; }
            set { pdf_name = value; }
        }
        private string pdf_downurl;
        public string Pdf_Downurl
        {
            get { return pdf_downurl; }
            set { pdf_downurl = value; }
        }
    }

    /// <summary>
    /// 课时列表返回信息
    /// </summary>
    public class lessonInfo : baseinfo
    {
        /// <summary>
        /// Pages of lessons for one book, in the shape that UCShiXunChapter.m_LesAll accepts.
        /// </summary>
        private List<List<lesall>> data;
        public List<List<lesall>> Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
