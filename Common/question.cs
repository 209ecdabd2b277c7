/*
 * Property holders for feedback. questionInfo returns the feedback list, each question with a
 * title, content and read flag. questionreturnInfo returns one item's detail, whose Get_Has_Many
 * lists its replies as historyreturn entries. Both reply types add a Data member to the baseinfo
 * status fields, and all values are strings.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 反馈
    /// </summary>
    public class question
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string content;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private string is_read;
        public string Is_Read
        {
            get { return is_read; }
            set { is_read = value; }
        }
    }

    /// <summary>
    /// 反馈历史返回信息
    /// </summary>
    public class questionInfo : baseinfo
    {
        private List<question> data;
        public List<question> Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    /// <summary>
    /// 反馈的一条回复
    /// </summary>
    public class historyreturn
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// A status string for each reply, separate from the baseinfo.Status of the whole response.
        /// </summary>
        private string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Kept as the text received; nothing here parses it into a date.
        /// </summary>
        private string created_at;
        public string Created_at
        {
            get { return created_at; }
            set { created_at = value; }
        }
        private string rec_content;
        public string Rec_content
        {
            get { return rec_content; }
            set { rec_content = value; }
        }
    }

    /// <summary>
    /// 反馈明细返回信息
    /// </summary>
    public class questionreturnInfo : baseinfo
    {
        private questionreturn data;
        public questionreturn Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    /// <summary>
    /// 反馈明细
    /// </summary>
    public class questionreturn
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Replies to the feedback item named by ID, one historyreturn per reply.
        /// </summary>
        private List<historyreturn> get_has_many;
        public List<historyreturn> Get_Has_Many
        {
            get { return get_has_many; }
            set { get_has_many = value; }
        }
    }
}
