/*
 * Property holders for system messages. sysMessageinfo adds Data to the baseinfo status fields,
 * and that data pairs the message list with a mobile number for text messages. sysMessageMore
 * extends a message with the address of its read or unread icon.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 系统消息
    /// </summary>
    public class sysMessage
    {
        private string id;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string msg_title;
        public string Msg_Title
        {
            get { return msg_title; }
            set { msg_title = value; }
        }
        private string msg_content;
        public string Msg_Content
        {
            get { return msg_content; }
            set { msg_content = value; }
        }
        /// <summary>
        /// The read state as received text; sysMessageMore.ImageUrl holds the matching icon.
        /// </summary>
        private string readstatus;
        public string ReadStatus
        {
            get { return readstatus; }
            set { readstatus = value; }
        }
        private string created_at;
        public string Created_at
        {
            get { return created_at; }
            set { created_at = value; }
        }
    }

    /// <summary>
    /// 系统消息及其已读/未读图标
    /// </summary>
    public class sysMessageMore : sysMessage
    {
        private string imageurl;
        public string ImageUrl
        {
            get { return imageurl; }
            set { imageurl = value; }
        }
    }

    /// <summary>
    /// 系统消息列表及接收短信的手机号
    /// </summary>
    public class sysMessagedata
    {
        /// <summary>
        /// The phone number for receiving text messages, sent next to the list rather than on each
        /// message.
        /// </summary>
        private string getsystemmobile;
        public string GetSystemMobile
        {
            get { return getsystemmobile; }
            set { getsystemmobile = value; }
        }
        /// <summary>
        /// Entries are plain sysMessage objects; the icon address lives only on sysMessageMore.
        /// </summary>
        private List<sysMessage> data;
        public List<sysMessage> Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    /// <summary>
    /// 系统消息返回信息
    /// </summary>
    public class sysMessageinfo : baseinfo
    {
        private sysMessagedata data;
        public sysMessagedata Data
        {
            get { return data; }
            set { data = value; }
        }
    }
}
