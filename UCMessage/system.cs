namespace UCMessage
{
    //点击拨打电话
    public delegate void ClickPhone(string phonedata);

    //接收消息代理
    public delegate void LoadSysMessage(string retstring, string type);
}
