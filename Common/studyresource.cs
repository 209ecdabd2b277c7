/*
 * Property holders for teaching resources. resourcereturn carries the first-page data, an address
 * plus a resource list, and resourcedetailreturn carries one list under a parent id; both add Data
 * to the baseinfo status fields. studyresourceMore extends a resource with a selection flag and a
 * download address.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 教学资源
    /// </summary>
    public class studyresource
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string file_name;
        public string File_Name
        {
            get { return file_name; }
            set { file_name = value; }
        }
        private string file_ext;
        public string File_Ext
        {
            get { return file_ext; }
            set { file_ext = value; }
        }
        private string file_url;
        public string File_Url
        {
            get { return file_url; }
            set { file_url = value; }
        }
        private string resou_name;
        public string Resou_Name
        {
            get { return resou_name; }
            set { resou_name = value; }
        }
        private string resou_type;
        public string Resou_Type
        {
            get { return resou_type; }
            set { resou_type = value; }
        }
        /// <summary>
        /// Size and Updated_At are kept as received text, so they cannot be summed or compared as
        /// numbers or dates without parsing.
        /// </summary>
        private string size;
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        private string updated_at;
        public string Updated_At
        {
            get { return updated_at; }
            set { updated_at = value; }
        }
    }

    /// <summary>
    /// 教学资源及其勾选状态、下载地址
    /// </summary>
    public class studyresourceMore : studyresource
    {
        /// <summary>
        /// Unlike every other field here, this is a bool; it records whether the resource is ticked
        /// in a list.
        /// </summary>
        private bool ischeck;
        public bool IsCheck
        {
            get { return ischeck; }
            set { ischeck = value; }
        }
        /// <summary>
        /// A download address held in addition to the File_Url inherited from studyresource.
        /// </summary>
        private string downurl;
        public string DownUrl
        {
            get { return downurl; }
            set { downurl = value; }
        }
    }

    /// <summary>
    /// 教学资源首页数据
    /// </summary>
    public class resourcedata
    {
        private string oss_url;
        public string Oss_Url
        {
            get { return oss_url; }
            set { oss_url = value; }
        }
        /// <summary>
        /// Entries are plain studyresource objects; the selection flag and download address exist
        /// only on studyresourceMore.
        /// </summary>
        private List<studyresource> resou_list;
        public List<studyresource> Resou_List
        {
            get { return resou_list; }
            set { resou_list = value; }
        }
    }

    /// <summary>
    /// 教学资源首页返回信息
    /// </summary>
    public class resourcereturn : baseinfo
    {
        private resourcedata data;
        public resourcedata Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    /// <summary>
    /// 教学资源列表数据
    /// </summary>
    public class resourcedetaildata
    {
        /// <summary>
        /// Id of the parent that the listed resources belong to.
        /// </summary>
        private string pid;
        public string Pid
        {
            get { return pid; }
            set { pid = value; }
        }
        private List<studyresource> resou_list;
        public List<studyresource> Resou_List
        {
            get { return resou_list; }
            set { resou_list = value; }
        }
    }

    /// <summary>
    /// 教学资源列表返回信息
    /// </summary>
    public class resourcedetailreturn : baseinfo
    {
        private resourcedetaildata data;
        public resourcedetaildata Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
