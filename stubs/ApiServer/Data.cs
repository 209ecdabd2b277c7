using System.Collections.Generic;

namespace ApiServer
{
    // The stand-in's data, read from data.json and kept in memory while it runs.
    // Field names are the API's keys, so answers serialize with them as they are.
    public class Data
    {
        public string sub_id;
        public string sub_name;
        public string sub_tel;
        public string version;
        public string downurl;
        public List<string> sayings;
        public List<User> users;
        public List<Category> categories;
        public List<Message> messages;
        public List<Feedback> feedback;
        public List<Resource> resources;
    }

    public class User
    {
        public string username;
        public string password;
        public bool stopped;
        public string mobile;
    }

    public class Category
    {
        public string id;
        public string lc_name;
        public List<Book> books;
    }

    public class Book
    {
        public string id;
        public string lib_name;
        public string img_url;
        public string img_name;
        public List<Lesson> lessons;
    }

    public class Lesson
    {
        public string id;
        public string less_name;
        public string ppt_name;
        public string ppt_downurl;
        public string ppt_versions;
        public string vedio_name;
        public string vedio_downurl;
        public string pdf_name;
        public string pdf_downurl;
    }

    public class Message
    {
        public string id;
        public string msg_title;
        public string msg_content;
        public string created_at;
        public List<string> read_by;
    }

    public class Feedback
    {
        public string id;
        public string username;
        public string title;
        public string content;
        public string mobile;
        public string is_read;
        public List<Reply> get_has_many;
    }

    public class Reply
    {
        public string id;
        public string status;
        public string created_at;
        public string rec_content;
    }

    public class Resource
    {
        public string id;
        public string pid;
        public string file_name;
        public string file_ext;
        public string file_url;
        public string resou_name;
        public string resou_type;
        public string size;
        public string updated_at;
    }
}
