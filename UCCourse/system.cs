namespace UCCourse
{
    //点击书籍，显示书籍课时
    public delegate void ShowBooKDetail(string bookid);
}
