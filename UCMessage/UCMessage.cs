/*
 * Hosts a two-tab WPF panel for system messages and feedback. Setting m_Type runs
 * messageTabChanged, which shows one of four views: 1 message list, 2 new-feedback form, 3
 * feedback history, 4 feedback detail. The first three also call Common.Service. Every service
 * reply is handled the same way: null is ignored, Status "1" hands Msg to the loadsysmessage event
 * with a code, "0" shows Msg in a warning, and anything else shows MessageInfo.msg9001. Parsed
 * data can be pushed back in through the m_SysData, m_QuestionData and m_Has_Many setters, which
 * rebind the lists and text. Static helpers lay out every control by scaling design sizes from
 * 1920x1080 to the primary screen.
 */
namespace UCMessage
{
    // 分公司反馈-主界面用户控件。
    public partial class UCMessage : System.Windows.Controls.UserControl
    {
        // 消息类型
        private int m_type;

        // 是否有新回复
        private bool m_newreturn;

        // 反馈操作流程标签
        private int m_returntag;

        // 系统消息数据
        private Common.sysMessagedata m_sysdata;

        // 反馈列表
        private System.Collections.Generic.List<Common.question> m_questiondata;

        // 反馈具体内容
        private System.Collections.Generic.List<Common.historyreturn> m_has_many;

        // 消息主键ID
        private string m_msgid;

        // 通知开关。true-打开；false-关闭。
        private bool m_check;

        /// <summary>
        /// Primary screen width, read once in the static constructor. Every layout call in the
        /// constructor passes it as w, so positions are computed against the screen, not against
        /// the control's actual size.
        /// </summary>
        private static double width;

        /// <summary>
        /// Primary screen height, read once in the static constructor and passed as h to every
        /// layout helper. Vertical margins therefore scale with the screen height, not with the
        /// control's height.
        /// </summary>
        private static double heigth;

        // 真实宽
        private static double width_d;

        // 真实高
        private static double heigth_d;

        /// <summary>
        /// Working directory plus a trailing backslash, captured once when the type is initialized.
        /// Every image path, and every ImageUrl built in dealSysMessage, is prefixed with it.
        /// Images therefore resolve against the directory that was current when the type was first
        /// used, and later changes to the working directory are not seen.
        /// </summary>
        private static string basePath;

        /// <summary>
        /// Selects the visible view. The setter calls messageTabChanged on every assignment, even
        /// when the value is unchanged, so assigning 1, 2 or 3 again reloads from the server.
        /// Values other than 1 to 4 are stored but change nothing on screen.
        /// </summary>
        public int m_Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
                // Runs after the field is updated. This is why the refresh in
                // listView1_MouseDoubleClick, which passes m_type, reloads whichever view was last
                // selected.
                messageTabChanged(m_type);
            }
        }

        /// <summary>
        /// Shows or hides the badge image img_newreturn; Hidden rather than Collapsed keeps its
        /// layout slot. messageTabChanged also reads the stored flag when it shows the new-feedback
        /// view (type 2). Views 1, 3 and 4 hide the badge regardless of this value.
        /// </summary>
        public bool m_NewReturn
        {
            get
            {
                return m_newreturn;
            }
            set
            {
                m_newreturn = value;
                if (m_newreturn)
                {
                    img_newreturn.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    img_newreturn.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Drives two steps of the feedback flow. Value 1 clears the title, contact and content
        /// inputs of the new-feedback form. Value 2 refetches the reply thread for m_msgid, so
        /// m_Msgid must be set first. Other values are only stored.
        /// </summary>
        public int m_ReturnTag
        {
            get
            {
                return m_returntag;
            }
            set
            {
                m_returntag = value;
                if (m_returntag == 1)
                {
                    txt_MainSuggest1.Text = string.Empty;
                    txt_MainSuggest2.Text = string.Empty;
                    txt_MainSuggest.Text = string.Empty;
                }
                else if (m_returntag == 2)
                {
                    // 获取反馈明细
                    Common.baseinfo result = Common.Service.Post_ReturnDetail(Common.Service.G_token, m_msgid);
                    // A null reply is ignored without a message, and the reply box keeps its text.
                    if (result != null)
                    {
                        if (result.Status == "1")
                        {
                            // Code "4" is the same code listView2_MouseDown uses when it first
                            // loads a reply thread, so the refreshed thread reaches the same event
                            // handler.
                            loadsysmessage(result.Msg, "4");
                            // The typed reply is cleared only after a successful refresh; on
                            // Status "0" or any other status it stays in the box.
                            txt_backdetail.Text = string.Empty;
                        }
                        else if (result.Status == "0")
                        {
                            Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                            frmshow.ShowDialog();
                            return;
                        }
                        else
                        {
                            Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                            frmshow.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies a system-message payload. The mobile number is copied into the shared
        /// Common.Service.G_SystemMobile, which lb_systerm_MouseDown later reads to choose the
        /// dialog mode. The checkbox is ticked exactly when that number is non-empty. A null
        /// payload changes nothing, and a payload with null Data updates only the number and the
        /// checkbox. m_check is not touched here, only the checkbox.
        /// </summary>
        public Common.sysMessagedata m_SysData
        {
            get
            {
                return m_sysdata;
            }
            set
            {
                m_sysdata = value;
                if (m_sysdata != null)
                {
                    Common.Service.G_SystemMobile = m_sysdata.GetSystemMobile;
                    chk_systerm.IsChecked = !(string.IsNullOrEmpty(Common.Service.G_SystemMobile));
                    System.Collections.Generic.List<Common.sysMessage> data = m_sysdata.Data;
                    if (data != null)
                    {
                        // Clears the old binding before the mapped list from dealSysMessage is
                        // bound, so listView1 shows only the new rows.
                        listView1.ItemsSource = null;
                        listView1.ItemsSource = dealSysMessage(data);
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds the feedback history. Each item whose Is_Read is "1" gets "【有新回复】" appended to
        /// its Title on the object itself. The marker therefore also appears when lb_tag1 later
        /// shows the title; for example, Title "A" is shown as "反馈标题：A【有新回复】". A null or empty
        /// value is stored, but listView2 keeps the items it already had.
        /// </summary>
        public System.Collections.Generic.List<Common.question> m_QuestionData
        {
            get
            {
                return m_questiondata;
            }
            set
            {
                m_questiondata = value;
                System.Collections.Generic.List<Common.question> list = new System.Collections.Generic.List<Common.question>();
                if (m_questiondata != null && m_questiondata.Count > 0)
                {
                    for (int i = 0; i < m_questiondata.Count; i++)
                    {
                        if (m_questiondata[i].Is_Read == "1")
                        {
                            m_questiondata[i].Title = m_questiondata[i].Title + "【有新回复】";
                        }
                        list.Add(m_questiondata[i]);
                    }
                    listView2.ItemsSource = null;
                    listView2.ItemsSource = list;
                }
            }
        }

        /// <summary>
        /// Stores the reply thread and renders it into txt_returndetail through sethasMany, which
        /// replaces the whole text each time.
        /// </summary>
        public System.Collections.Generic.List<Common.historyreturn> m_Has_Many
        {
            get
            {
                return m_has_many;
            }
            set
            {
                m_has_many = value;
                sethasMany(m_has_many);
            }
        }

        /// <summary>
        /// Key of the feedback item that the reply button and the m_ReturnTag refresh act on. In
        /// this class only this setter writes the field; listView2_MouseDown uses question.ID for
        /// its own fetch without storing it here.
        /// </summary>
        public string m_Msgid
        {
            get
            {
                return m_msgid;
            }
            set
            {
                m_msgid = value;
            }
        }

        /// <summary>
        /// Notification switch mirrored into chk_systerm. The constructor seeds it from the
        /// checkbox. lb_systerm_MouseDown recomputes it when Common.Service.optype is 4 and then
        /// pushes it back to the checkbox.
        /// </summary>
        public bool m_Check
        {
            get
            {
                return m_check;
            }
            set
            {
                m_check = value;
            }
        }

        /// <summary>
        /// Builds the control. In the designer nothing below runs, so no image files are read and
        /// no screen-based sizes are set. At run time the background and button images are loaded,
        /// then each control is sized and placed from design coordinates by a layout helper. Each
        /// helper touches only the control it is given, so these calls can be reordered.
        /// </summary>
        public UCMessage()
        {
            this.InitializeComponent();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = getImageSourceByString("img/系统消息框.png");
                imageBrush.Stretch = System.Windows.Media.Stretch.Fill;
                // The initial background is the message-list frame, the same image
                // messageTabChanged uses for view 1.
                this.Background = imageBrush;
                // 消息
                bookLableSet(UCMessage.width, UCMessage.heigth, 32.0, 2, lb1);
                // 反馈
                bookLableSet(UCMessage.width, UCMessage.heigth, 50.0, 2, lb2);
                // 系统消息
                SysMessageListSet(UCMessage.width, UCMessage.heigth, 8, 60, listView1);
                // 问题反馈
                backMessageListSet(UCMessage.width, UCMessage.heigth, 8, 95, listView2);
                // 分公司通知
                SystermLableSet(UCMessage.width, UCMessage.heigth, 40, 176, chk_systerm);
                // 分公司通知
                bookLableSet1(UCMessage.width, UCMessage.heigth, 44.0, 162.0, lb_systerm);
                // Button that leads from the history list back to the new-feedback form; once
                // messageTabChanged runs, it is visible only in view 3.
                image_suggest.Source = getImageSourceByString("img/新增反馈.png");
                SuggestimgSet(UCMessage.width, UCMessage.heigth, 75, 30, image_suggest);
                // 反馈标题：
                MainSuguestLableSet(UCMessage.width, UCMessage.heigth, 9.0, 30.0, lb_MainSuggest1);
                // 反馈内容：
                MainSuguestLableSet(UCMessage.width, UCMessage.heigth, 9.0, 47.0, lb_MainSuggest2);
                // 必填
                LableBiTianSet1(UCMessage.width, UCMessage.heigth, 41.0, 131.0, lb_bitian3);
                // 联系方式：
                MainSuguestLableSet(UCMessage.width, UCMessage.heigth, 9.0, 130.0, lb_MainSuggest3);
                // 输入反馈标题：
                MainLableSet1(UCMessage.width, UCMessage.heigth, 32.0, 32.0, txt_MainSuggest1);
                // 输入反馈内容：
                MainLableSet2(UCMessage.width, UCMessage.heigth, 32.0, 65.0, txt_MainSuggest);
                // 输入联系方式：
                MainLableSet3(UCMessage.width, UCMessage.heigth, 20.0, 130.0, txt_MainSuggest2);
                // History button, submit button, and the badge that overlaps the history button;
                // NewReturnimgSet shows the overlap worked out at 1920x1080.
                img_MainSuggest1.Source = getImageSourceByString("img/历史反馈.png");
                img_MainSuggest2.Source = getImageSourceByString("img/提交反馈.png");
                img_newreturn.Source = getImageSourceByString("img/历史反馈有回复.png");
                // 历史反馈
                SuggestimgSet1(UCMessage.width, UCMessage.heigth, 32, 165, img_MainSuggest1);
                // 提交
                SuggestimgSet1(UCMessage.width, UCMessage.heigth, 52, 165, img_MainSuggest2);
                // 新反馈
                NewReturnimgSet(UCMessage.width, UCMessage.heigth, 40.8, 158.2, img_newreturn);
                // The return and send buttons of the detail view share one size; HistoryImgSet
                // shows their spacing.
                image_return.Source = getImageSourceByString("img/历史反馈返回.png");
                // 返回
                HistoryImgSet(UCMessage.width, UCMessage.heigth, 73, 175, image_return);
                image_ok.Source = getImageSourceByString("img/历史反馈反馈.png");
                // 反馈
                HistoryImgSet(UCMessage.width, UCMessage.heigth, 80, 175, image_ok);
                // 反馈标题
                TitleLableSet(UCMessage.width, UCMessage.heigth, 7, 6, lb_tag1);
                // lb_bitian1 and lb_bitian2 share the tall 408 design height of LableBiTianSet.
                // Their py values of 45.3 and 71.3 give tops of about 118.9 and 187.2 on a
                // 1920x1080 screen.
                LableBiTianSet(UCMessage.width, UCMessage.heigth, 3.5, 45.3, lb_bitian1);
                // 反馈内容
                TitleLableSet(UCMessage.width, UCMessage.heigth, 7, 20, lb_tag2);
                LableBiTianSet(UCMessage.width, UCMessage.heigth, 3.5, 71.3, lb_bitian2);
                // The detail-view boxes and title labels all use width 1200 and px 7, so their
                // left edges line up at 7*(1920-1200)/128 = 39.4 on a 1920x1080 screen.
                txtDetailSet(UCMessage.width, UCMessage.heigth, 7, 33, txt_detail);
                // 历史反馈
                TitleLableSet(UCMessage.width, UCMessage.heigth, 7, 55, lb_tag3);
                txtReturnDetailSet(UCMessage.width, UCMessage.heigth, 7, 95, txt_returndetail);
                txtgroupDetailSet(UCMessage.width, UCMessage.heigth, 7, 170, groupBox1);
                // Character counter for the feedback content; txt_MainSuggest_KeyUp writes its
                // text.
                LableBiTianSet2(UCMessage.width, UCMessage.heigth, 74.0, 114.0, lb_bitian4);
                // IsChecked is a nullable bool, so .Value requires the checkbox to hold true or
                // false at this point.
                m_Check = chk_systerm.IsChecked.Value;
            }
        }

        /// <summary>
        /// Sizes and places the question text box of the detail view. Like every helper below, it
        /// scales a design size by screen/design (1920x1080). It then sets the left margin to
        /// px/128 of the free horizontal space and the top margin to py/256 of the free vertical
        /// space. At 1920x1080 with px 7 and py 33: width 1200, height 86, left 7*(1920-1200)/128 =
        /// 39.4, top 33*(1080-86)/256 = 128.1. Font size scales with width only.
        /// </summary>
        public static void txtDetailSet(double w, double h, double px, double py, System.Windows.Controls.TextBox txt)
        {
            // 宽
            txt.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            txt.Height = 86.0 * h / UCMessage.heigth_d;
            // 字体
            txt.FontSize = 20.0 * w / UCMessage.width_d;
            // default(Thickness) starts all four sides at 0; only Left and Top are set below, so
            // Right and Bottom stay 0.
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - txt.Width) / 128.0;
            // y
            margin.Top = py * (h - txt.Height) / 256.0;
            // On a 1366x768 screen the same call gives width 853.75 and left 7*(1366-853.75)/128 =
            // 28.0. Height becomes 86*768/1080 = 61.2, and top becomes 33*(768-61.2)/256 = 91.1.
            txt.Margin = margin;
        }

        /// <summary>
        /// Same scaling for the reply thread box, which is much taller at 325 with font 18. At
        /// 1920x1080 with py 95 its top is 95*(1080-325)/256 = 280.2. That is below the question
        /// box, which ends near 214 (128.1 + 86).
        /// </summary>
        public static void txtReturnDetailSet(double w, double h, double px, double py, System.Windows.Controls.TextBox txt)
        {
            // 宽
            txt.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            txt.Height = 325.0 * h / UCMessage.heigth_d;
            // 字体
            txt.FontSize = 18.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - txt.Width) / 128.0;
            // y
            margin.Top = py * (h - txt.Height) / 256.0;
            txt.Margin = margin;
        }

        /// <summary>
        /// Same scaling for the group box framing the reply input. At 1920x1080 with py 170 its top
        /// is 170*(1080-140)/256 = 624.2, so with height 140 it spans about 624 to 764.
        /// </summary>
        public static void txtgroupDetailSet(double w, double h, double px, double py, System.Windows.Controls.GroupBox group)
        {
            // 宽
            group.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            group.Height = 140.0 * h / UCMessage.heigth_d;
            // 字体
            group.FontSize = 24.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - group.Width) / 128.0;
            // y
            margin.Top = py * (h - group.Height) / 256.0;
            group.Margin = margin;
        }

        /// <summary>
        /// Same scaling for a wide caption label, 1080 by 40 with font 24. Because px is a share of
        /// the free space out of 128, px 64 centres any element horizontally: at 1920x1080 it gives
        /// 64*840/128 = 420 on each side.
        /// </summary>
        public static void captionlableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 1080.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 40.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 24.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Scales a narrow, tall label (80 by 408) with font 22. Because the height is large, the
        /// free vertical space at 1920x1080 is only 672, so each py step moves the label 672/256 =
        /// 2.6 units.
        /// </summary>
        public static void LableBiTianSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 80.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 408.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 22.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        /// <summary>
        /// Scales a 160 by 48 label with font 22. The constructor places lb_bitian3 at px 41 and py
        /// 131, which at 1920x1080 gives left 41*1760/128 = 563.8 and top 131*1032/256 = 528.1.
        /// </summary>
        public static void LableBiTianSet1(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 160.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 48.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 22.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        /// <summary>
        /// Scales the 100 by 48 counter label with font 20. For lb_bitian4 at px 74 and py 114 on
        /// 1920x1080, the left margin is 74*1820/128 = 1052.2 and the top 114*1032/256 = 459.6.
        /// </summary>
        public static void LableBiTianSet2(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 100.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 48.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 20.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        /// <summary>
        /// Full-width title label, 1200 by 48 with font 24. lb_tag1, lb_tag2 and lb_tag3 all use it
        /// with px 7, so they share a left of 39.4 at 1920x1080 and differ only by py (6, 20, 55).
        /// </summary>
        public static void TitleLableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 48.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 24.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        // 消息 反馈
        public static void bookLableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 140.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 55.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 30.0 * w / UCMessage.width_d;
            // Tab labels lb1 and lb2 are 140 by 55 with font 30. At 1920x1080, lb1 at px 32 starts
            // at 32*1780/128 = 445 and lb2 at px 50 starts at 695.3, leaving about 110 between
            // them. Both tops are 2*1025/256 = 8.0.
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        // 系统通知
        public static void bookLableSet1(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 140.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 40.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 20.0 * w / UCMessage.width_d;
            // Label beside the notification checkbox, 140 by 40 with font 20. lb_systerm at px 44
            // and py 162 lands at left 44*1780/128 = 611.9 and top 162*1040/256 = 658.1 on
            // 1920x1080.
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        /// <summary>
        /// Label overload: 1200 by 48 with font 26. A second overload with the same name takes a
        /// CheckBox. The constructor's call with chk_systerm binds to that one, because the
        /// overload is chosen by the argument's static type.
        /// </summary>
        public static void SystermLableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 48.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 26.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }

        /// <summary>
        /// A 1200 by 48 label with font 26, the same numbers as the Label overload of
        /// SystermLableSet.
        /// </summary>
        public static void SuguestLableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 48.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 26.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Field captions of the new-feedback form, 130 by 48 with font 22. lb_MainSuggest1, 2 and
        /// 3 share px 9, a left of 9*1790/128 = 125.9 at 1920x1080. Their py values of 30, 47 and
        /// 130 give tops of 120.9, 189.5 and 524.1.
        /// </summary>
        public static void MainSuguestLableSet(double w, double h, double px, double py, System.Windows.Controls.Label lb)
        {
            // 宽
            lb.Width = 130.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 48.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 22.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// CheckBox overload used for chk_systerm. It is only 20 by 32, little more than the box
        /// itself. At px 40 and py 176 on 1920x1080, its left is 40*1900/128 = 593.8, near
        /// lb_systerm's left of 611.9, and its top is 176*1048/256 = 720.5.
        /// </summary>
        public static void SystermLableSet(double w, double h, double px, double py, System.Windows.Controls.CheckBox lb)
        {
            // 宽
            lb.Width = 20.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 32.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 20.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Single-line title input, 900 by 32 with font 20. At px 32 and py 32 on 1920x1080 it sits
        /// at left 32*1020/128 = 255 and top 32*1048/256 = 131.
        /// </summary>
        public static void MainLableSet1(double w, double h, double px, double py, System.Windows.Controls.TextBox lb)
        {
            // 宽
            lb.Width = 900.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 32.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 20.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Content input, 900 wide and 300 high. At px 32 and py 65 on 1920x1080 it sits at left
        /// 255, the same as the title input, and top 65*780/256 = 198.0.
        /// </summary>
        public static void MainLableSet2(double w, double h, double px, double py, System.Windows.Controls.TextBox lb)
        {
            // 宽
            lb.Width = 900.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 300.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 20.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Contact input, 300 by 32. At px 20 and py 130 on 1920x1080, its left is 20*1620/128 =
        /// 253.1 and its top 130*1048/256 = 532.2.
        /// </summary>
        public static void MainLableSet3(double w, double h, double px, double py, System.Windows.Controls.TextBox lb)
        {
            // 宽
            lb.Width = 300.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 32.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 20.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Scales a small 26 by 18 image. Image helpers set no font size, only size and margin.
        /// </summary>
        public static void SystermimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            // 宽
            img.Width = 26.0 * w / UCMessage.width_d;
            // 高
            img.Height = 18.0 * h / UCMessage.heigth_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - img.Width) / 128.0;
            // y
            margin.Top = py * (h - img.Height) / 256.0;

            img.Margin = margin;
        }

        /// <summary>
        /// Size shared by the return and send buttons of the detail view, 77 by 42. At 1920x1080,
        /// image_return at px 73 starts at 73*1843/128 = 1051.1 and image_ok at px 80 starts at
        /// 1151.9, a gap of about 23.8. Both tops are 175*1038/256 = 709.6.
        /// </summary>
        public static void HistoryImgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            // 宽
            img.Width = 77.0 * w / UCMessage.width_d;
            // 高
            img.Height = 42.0 * h / UCMessage.heigth_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - img.Width) / 128.0;
            // y
            margin.Top = py * (h - img.Height) / 256.0;

            img.Margin = margin;
        }

        /// <summary>
        /// A 137 by 42 button used for image_suggest. At px 75 and py 30 on 1920x1080 it sits at
        /// left 75*1783/128 = 1044.7 and top 30*1038/256 = 121.6.
        /// </summary>
        public static void SuggestimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            // 宽
            img.Width = 137.0 * w / UCMessage.width_d;
            // 高
            img.Height = 42.0 * h / UCMessage.heigth_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - img.Width) / 128.0;
            // y
            margin.Top = py * (h - img.Height) / 256.0;

            img.Margin = margin;
        }
        /// <summary>
        /// A 205 by 64 size for the history and submit buttons. At 1920x1080 with py 165, both have
        /// top 165*1016/256 = 654.8. Their px values of 32 and 52 put them at lefts of 428.8 and
        /// 696.7.
        /// </summary>
        public static void SuggestimgSet1(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            // 宽
            img.Width = 205.0 * w / UCMessage.width_d;
            // 高
            img.Height = 64.0 * h / UCMessage.heigth_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - img.Width) / 128.0;
            // y
            margin.Top = py * (h - img.Height) / 256.0;

            img.Margin = margin;
        }
        /// <summary>
        /// A 36 by 38 badge drawn over the history button. At 1920x1080, px 40.8 gives left
        /// 40.8*1884/128 = 600.5, against the button's span of 428.8 to 633.8. py 158.2 gives top
        /// 158.2*1042/256 = 643.9, about 11 above the button's top of 654.8. The badge therefore
        /// overlaps the button's upper right corner.
        /// </summary>
        public static void NewReturnimgSet(double w, double h, double px, double py, System.Windows.Controls.Image img)
        {
            // 宽
            img.Width = 36.0 * w / UCMessage.width_d;
            // 高
            img.Height = 38.0 * h / UCMessage.heigth_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - img.Width) / 128.0;
            // y
            margin.Top = py * (h - img.Height) / 256.0;

            img.Margin = margin;
        }
        /// <summary>
        /// System message list, 1200 by 600 with font 22. At px 8 and py 60 on 1920x1080 it starts
        /// at left 8*720/128 = 45 and top 60*480/256 = 112.5.
        /// </summary>
        public static void SysMessageListSet(double w, double h, double px, double py, System.Windows.Controls.ListView lb)
        {
            // 宽
            lb.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 600.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 22.0 * w / UCMessage.width_d;

            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;

            lb.Margin = margin;
        }
        /// <summary>
        /// Feedback history list, 570 high. At px 8 and py 95 on 1920x1080 it starts at left 45 and
        /// top 95*510/256 = 189.3.
        /// </summary>
        public static void backMessageListSet(double w, double h, double px, double py, System.Windows.Controls.ListView lb)
        {
            // 宽
            lb.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 570.0 * h / UCMessage.heigth_d;
            // 字体
            lb.FontSize = 22.0 * w / UCMessage.width_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }
        /// <summary>
        /// Scales a 1200 wide, 2 high separator; only size and margin are set.
        /// </summary>
        public static void splitSet(double w, double h, double px, double py, System.Windows.Controls.Separator lb)
        {
            // 宽
            lb.Width = 1200.0 * w / UCMessage.width_d;
            // 高
            lb.Height = 2.0 * h / UCMessage.heigth_d;
            System.Windows.Thickness margin = default(System.Windows.Thickness);
            // x
            margin.Left = px * (w - lb.Width) / 128.0;
            // y
            margin.Top = py * (h - lb.Height) / 256.0;
            lb.Margin = margin;
        }

        /// <summary>
        /// Clicking the message tab always refetches the list, even when that view is already
        /// showing, because the m_Type setter does not compare values.
        /// </summary>
        private void lb1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 消息
            this.m_Type = 1;
        }

        /// <summary>
        /// Opens the new-feedback form. The switch also fetches the history list and raises
        /// loadsysmessage with code "2", even though listView2 stays hidden in this view.
        /// </summary>
        private void lb2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 反馈
            this.m_Type = 2;
        }

        /// <summary>
        /// Shows one view and loads its data. Each branch sets the visibility of every view's
        /// controls, so the result does not depend on the previous view. The active tab label gets
        /// #a7793c and the other gets #f9eccb. Views 1, 2 and 3 each make one service call and show
        /// a modal warning on a bad status. View 4 makes no call and relies on data loaded before
        /// the switch, as listView2_MouseDown does. Other values do nothing.
        /// </summary>
        private void messageTabChanged(int type)
        {
            // 消息
            if (type == 1)
            {
                this.lb1.Visibility = System.Windows.Visibility.Visible;
                this.lb2.Visibility = System.Windows.Visibility.Visible;
                // ConvertFromString returns object, so its result is cast to Brush. The hex
                // strings are fixed, so the conversion does not depend on any input.
                System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
                this.lb2.Foreground = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#f9eccb");
                this.lb1.Foreground = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#a7793c");
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = getImageSourceByString("img/系统消息框.png");
                imageBrush.Stretch = System.Windows.Media.Stretch.Fill;
                this.Background = imageBrush;
                this.listView1.Visibility = System.Windows.Visibility.Visible;
                this.chk_systerm.Visibility = System.Windows.Visibility.Visible;
                this.lb_systerm.Visibility = System.Windows.Visibility.Visible;
                this.lb_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest3.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest.Visibility = System.Windows.Visibility.Hidden;
                this.img_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.img_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian3.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian4.Visibility = System.Windows.Visibility.Hidden;
                this.img_newreturn.Visibility = System.Windows.Visibility.Hidden;
                this.image_suggest.Visibility = System.Windows.Visibility.Hidden;
                this.listView2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag2.Visibility = System.Windows.Visibility.Hidden;
                this.txt_detail.Visibility = System.Windows.Visibility.Hidden;
                this.image_ok.Visibility = System.Windows.Visibility.Hidden;
                this.image_return.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag3.Visibility = System.Windows.Visibility.Hidden;
                this.txt_returndetail.Visibility = System.Windows.Visibility.Hidden;
                this.txt_backdetail.Visibility = System.Windows.Visibility.Hidden;
                this.groupBox1.Visibility = System.Windows.Visibility.Hidden;
                this.sp1.Visibility = System.Windows.Visibility.Hidden;
                this.sp2.Visibility = System.Windows.Visibility.Hidden;

                // 获取系统消息
                Common.baseinfo result = Common.Service.Post_SysMessageList(Common.Service.G_token);
                // Code "1" marks a system message list. On Status "0", the return ends the method
                // just as the return after this block does.
                if (result != null)
                {
                    if (result.Status == "1")
                    {
                        loadsysmessage(result.Msg, "1");
                    }
                    else if (result.Status == "0")
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                        frmshow.ShowDialog();
                        return;
                    }
                    else
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                        frmshow.ShowDialog();
                    }
                }
                return;
            }
            // The new-feedback form. Its badge follows the stored m_newreturn instead of being
            // forced hidden. sp1 and sp2 are hidden only after the history fetch and any warning
            // dialog it raises.
            if (type == 2)
            {
                this.lb1.Visibility = System.Windows.Visibility.Visible;
                this.lb2.Visibility = System.Windows.Visibility.Visible;
                System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
                this.lb2.Foreground = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#a7793c");
                this.lb1.Foreground = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#f9eccb");
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = getImageSourceByString("img/问题反馈框.png");
                imageBrush.Stretch = System.Windows.Media.Stretch.Fill;
                this.Background = imageBrush;
                this.listView1.Visibility = System.Windows.Visibility.Hidden;
                this.chk_systerm.Visibility = System.Windows.Visibility.Hidden;
                this.listView2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_systerm.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest1.Visibility = System.Windows.Visibility.Visible;
                this.lb_MainSuggest2.Visibility = System.Windows.Visibility.Visible;
                this.lb_MainSuggest3.Visibility = System.Windows.Visibility.Visible;
                this.txt_MainSuggest1.Visibility = System.Windows.Visibility.Visible;
                this.txt_MainSuggest2.Visibility = System.Windows.Visibility.Visible;
                this.txt_MainSuggest.Visibility = System.Windows.Visibility.Visible;
                this.img_MainSuggest1.Visibility = System.Windows.Visibility.Visible;
                this.img_MainSuggest2.Visibility = System.Windows.Visibility.Visible;
                this.lb_bitian1.Visibility = System.Windows.Visibility.Visible;
                this.lb_bitian2.Visibility = System.Windows.Visibility.Visible;
                this.lb_bitian3.Visibility = System.Windows.Visibility.Visible;
                this.lb_bitian4.Visibility = System.Windows.Visibility.Visible;
                // Only view 2 reads the flag; views 1, 3 and 4 hide the badge outright.
                this.img_newreturn.Visibility = m_newreturn ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                this.image_suggest.Visibility = System.Windows.Visibility.Hidden;
                this.listView2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag2.Visibility = System.Windows.Visibility.Hidden;
                this.txt_detail.Visibility = System.Windows.Visibility.Hidden;
                this.image_ok.Visibility = System.Windows.Visibility.Hidden;
                this.image_return.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag3.Visibility = System.Windows.Visibility.Hidden;
                this.txt_returndetail.Visibility = System.Windows.Visibility.Hidden;
                this.txt_backdetail.Visibility = System.Windows.Visibility.Hidden;
                this.groupBox1.Visibility = System.Windows.Visibility.Hidden;
                // 获取历史反馈列表（15条）
                Common.baseinfo result = Common.Service.Post_HistoryList("1", Common.Service.G_token, "15");
                if (result != null)
                {
                    if (result.Status == "1")
                    {
                        loadsysmessage(result.Msg, "2");
                    }
                    else if (result.Status == "0")
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                        frmshow.ShowDialog();
                    }
                    else
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                        frmshow.ShowDialog();
                    }
                }
                this.sp1.Visibility = System.Windows.Visibility.Hidden;
                this.sp2.Visibility = System.Windows.Visibility.Hidden;
                return;
            }
            // The history list. It uses the same background, tab colours and history fetch as view
            // 2, then hides the badge even when m_newreturn is true.
            if (type == 3)
            {
                this.lb1.Visibility = System.Windows.Visibility.Visible;
                this.lb2.Visibility = System.Windows.Visibility.Visible;
                System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
                this.lb2.Foreground = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#a7793c");
                this.lb1.Foreground = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#f9eccb");
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = getImageSourceByString("img/问题反馈框.png");
                imageBrush.Stretch = System.Windows.Media.Stretch.Fill;
                this.Background = imageBrush;
                this.listView1.Visibility = System.Windows.Visibility.Hidden;
                this.chk_systerm.Visibility = System.Windows.Visibility.Hidden;
                this.lb_systerm.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest3.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest.Visibility = System.Windows.Visibility.Hidden;
                this.img_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.img_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian3.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian4.Visibility = System.Windows.Visibility.Hidden;
                this.image_suggest.Visibility = System.Windows.Visibility.Visible;
                this.listView2.Visibility = System.Windows.Visibility.Visible;
                this.lb_tag1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag2.Visibility = System.Windows.Visibility.Hidden;
                this.txt_detail.Visibility = System.Windows.Visibility.Hidden;
                this.image_ok.Visibility = System.Windows.Visibility.Hidden;
                this.image_return.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag3.Visibility = System.Windows.Visibility.Hidden;
                this.txt_returndetail.Visibility = System.Windows.Visibility.Hidden;
                this.txt_backdetail.Visibility = System.Windows.Visibility.Hidden;
                this.groupBox1.Visibility = System.Windows.Visibility.Hidden;
                this.sp1.Visibility = System.Windows.Visibility.Hidden;
                this.sp2.Visibility = System.Windows.Visibility.Hidden;

                // 获取历史反馈列表（15条）
                Common.baseinfo result = Common.Service.Post_HistoryList("1", Common.Service.G_token, "15");
                if (result != null)
                {
                    if (result.Status == "1")
                    {
                        loadsysmessage(result.Msg, "2");
                    }
                    else if (result.Status == "0")
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                        frmshow.ShowDialog();
                    }
                    else
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                        frmshow.ShowDialog();
                    }
                }
                this.img_newreturn.Visibility = System.Windows.Visibility.Hidden;
                return;
            }
            // The detail view hides both tab labels, so they cannot be clicked from here. It shows
            // the question, the reply thread, the reply box, and the separators sp1 and sp2, which
            // no other view shows.
            if (type == 4)
            {
                this.lb1.Visibility = System.Windows.Visibility.Hidden;
                this.lb2.Visibility = System.Windows.Visibility.Hidden;
                System.Windows.Media.ImageBrush imageBrush = new System.Windows.Media.ImageBrush();
                imageBrush.ImageSource = getImageSourceByString("img/历史反馈详情.png");
                imageBrush.Stretch = System.Windows.Media.Stretch.Fill;
                this.Background = imageBrush;
                this.listView1.Visibility = System.Windows.Visibility.Hidden;
                this.chk_systerm.Visibility = System.Windows.Visibility.Hidden;
                this.lb_systerm.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_MainSuggest3.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.txt_MainSuggest.Visibility = System.Windows.Visibility.Hidden;
                this.img_MainSuggest1.Visibility = System.Windows.Visibility.Hidden;
                this.img_MainSuggest2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian1.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian3.Visibility = System.Windows.Visibility.Hidden;
                this.lb_bitian4.Visibility = System.Windows.Visibility.Hidden;
                this.img_newreturn.Visibility = System.Windows.Visibility.Hidden;
                this.image_suggest.Visibility = System.Windows.Visibility.Hidden;
                this.listView2.Visibility = System.Windows.Visibility.Hidden;
                this.lb_tag1.Visibility = System.Windows.Visibility.Visible;
                this.lb_tag2.Visibility = System.Windows.Visibility.Visible;
                this.txt_detail.Visibility = System.Windows.Visibility.Visible;
                this.image_ok.Visibility = System.Windows.Visibility.Visible;
                this.image_return.Visibility = System.Windows.Visibility.Visible;
                this.lb_tag3.Visibility = System.Windows.Visibility.Visible;
                this.txt_returndetail.Visibility = System.Windows.Visibility.Visible;
                this.txt_backdetail.Visibility = System.Windows.Visibility.Visible;
                this.groupBox1.Visibility = System.Windows.Visibility.Visible;
                this.sp1.Visibility = System.Windows.Visibility.Visible;
                this.sp2.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// The history button moves to view 3, which refetches the history list.
        /// </summary>
        private void img_MainSuggest1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 历史反馈
            this.m_Type = 3;
        }

        /// <summary>
        /// Leaves the history list for the new-feedback form. The inputs keep whatever text they
        /// had, because only m_ReturnTag 1 clears them.
        /// </summary>
        private void image_suggest_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 反馈
            this.m_Type = 2;
        }

        /// <summary>
        /// Submits a new feedback item. The checks run in order (title, content, length, contact),
        /// and the first failure shows a warning and stops, so each click shows at most one
        /// message. Emptiness is tested on trimmed text but the length limit on raw text, and the
        /// raw text is what gets sent. Example: 498 letters plus three trailing spaces pass the
        /// empty check but fail the 500 limit at 501.
        /// </summary>
        private void img_MainSuggest2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (string.IsNullOrEmpty(this.txt_MainSuggest1.Text.Trim()))
            {
                Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, "反馈标题不能为空！");
                frmshow.ShowDialog();
                return;
            }
            if (string.IsNullOrEmpty(this.txt_MainSuggest.Text.Trim()))
            {
                Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, "反馈内容不能为空！");
                frmshow.ShowDialog();
                return;
            }
            if (this.txt_MainSuggest.Text.Length > 500)
            {
                Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, "反馈内容不能超过500字！");
                frmshow.ShowDialog();
                return;
            }
            if (string.IsNullOrEmpty(this.txt_MainSuggest2.Text.Trim()))
            {
                Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, "联系方式不能为空！");
                frmshow.ShowDialog();
                return;
            }
            // 保存反馈
            Common.baseinfo result = Common.Service.Post_SaveReturnDetail("1", "", this.txt_MainSuggest1.Text, Common.Service.G_token, this.txt_MainSuggest2.Text, this.txt_MainSuggest.Text);
            // The call passes "1" and an empty string first, then title, token, contact and
            // content in that order. image_ok_MouseDown uses the same method with "2" and m_Msgid
            // to send a reply. A null reply shows nothing.
            if (result != null)
            {
                if (result.Status == "1")
                {
                    // Code "3" reports a saved new item. The form is not cleared here; setting
                    // m_ReturnTag to 1 is what empties its three inputs.
                    loadsysmessage(result.Msg, "3");
                    return;
                }
                if (result.Status == "0")
                {
                    Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                    frmshow.ShowDialog();
                    return;
                }
                Common.FrmMessage frmshow2 = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                frmshow2.ShowDialog();
            }
        }

        /// <summary>
        /// Maps server messages to display rows. Each row copies ID, content, read status and time,
        /// and prefixes the title with "系统消息：". It then picks an icon path: ReadStatus "0" gives
        /// the unread icon, and any other value, including null, gives the read icon. A null or
        /// empty input returns an empty list rather than null.
        /// </summary>
        private System.Collections.Generic.List<Common.sysMessageMore> dealSysMessage(System.Collections.Generic.List<Common.sysMessage> sysList)
        {
            System.Collections.Generic.List<Common.sysMessageMore> list = new System.Collections.Generic.List<Common.sysMessageMore>();
            if (sysList != null && sysList.Count > 0)
            {
                for (int i = 0; i < sysList.Count; i++)
                {
                    Common.sysMessageMore sysMessageMore = new Common.sysMessageMore();
                    sysMessageMore.ID = sysList[i].ID;
                    sysMessageMore.Msg_Title = "系统消息：" + sysList[i].Msg_Title;
                    sysMessageMore.Msg_Content = sysList[i].Msg_Content;
                    sysMessageMore.ReadStatus = sysList[i].ReadStatus;
                    sysMessageMore.Created_at = sysList[i].Created_at;
                    if (sysList[i].ReadStatus == "0")
                    {
                        sysMessageMore.ImageUrl = UCMessage.basePath + "img/未读消息.png";
                    }
                    else
                    {
                        sysMessageMore.ImageUrl = UCMessage.basePath + "img/已读消息.png";
                    }
                    list.Add(sysMessageMore);
                }
            }
            return list;
        }

        /// <summary>
        /// Opens the clicked system message in a modal dialog; the title shown already carries the
        /// prefix added by dealSysMessage. Only after the dialog closes, and only for an unread row
        /// (ReadStatus "0"), is the message marked read on the server. On success, the current view
        /// is reloaded through messageTabChanged(m_type), which refetches the list so the icon
        /// changes. Read rows make no server call.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 双击系统消息表格（明细）
            if (this.listView1.SelectedItem != null)
            {
                // The cast assumes the rows come from dealSysMessage; any other item type in
                // listView1 would throw here.
                Common.sysMessageMore sysMessageMore = (Common.sysMessageMore)this.listView1.SelectedItem;
                if (sysMessageMore != null)
                {
                    FrmMessageDetail frmMessageDetail = new FrmMessageDetail();
                    frmMessageDetail.m_Detail = sysMessageMore.Msg_Content;
                    // 发送时间
                    frmMessageDetail.m_Time = sysMessageMore.Created_at;
                    // 发送标题
                    frmMessageDetail.m_Title = sysMessageMore.Msg_Title;
                    // 显示系统消息明细界面
                    frmMessageDetail.ShowDialog();
                    if (sysMessageMore.ReadStatus == "0")
                    {
                        // 阅读变更
                        Common.baseinfo result = Common.Service.Post_ChangeStatus(Common.Service.G_token, sysMessageMore.ID);
                        if (result != null)
                        {
                            if (result.Status == "1")
                            {
                                // 重新获取数据
                                this.messageTabChanged(this.m_type);
                                return;
                            }
                            if (result.Status == "0")
                            {
                                Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                                frmshow.ShowDialog();
                                return;
                            }
                            Common.FrmMessage frmshow2 = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                            frmshow2.ShowDialog();
                        }
                    }
                }
            }
        }

        // 问题反馈列表
        private void listView2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 双击表格（明细）
            if (this.listView2.SelectedItem != null)
            {
                // Fills the detail view from the clicked row, then asks the server for that item's
                // reply thread. The switch to view 4 happens whatever the reply status, so after a
                // failed fetch the detail view shows the new question beside the thread text that
                // was already there. This method does not store question.ID in m_Msgid, which the
                // reply button and the m_ReturnTag refresh use.
                Common.question question = (Common.question)this.listView2.SelectedItem;
                if (question != null)
                {
                    // The title includes any "【有新回复】" marker that m_QuestionData appended.
                    this.lb_tag1.Content = "反馈标题：" + question.Title;
                    this.txt_detail.Text = question.Content;
                    Common.baseinfo result = Common.Service.Post_ReturnDetail(Common.Service.G_token, question.ID);
                    if (result != null)
                    {
                        if (result.Status == "1")
                        {
                            loadsysmessage(result.Msg, "4");
                        }
                        else if (result.Status == "0")
                        {
                            Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                            frmshow.ShowDialog();
                        }
                        else
                        {
                            Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                            frmshow.ShowDialog();
                        }
                    }
                }
                // Runs after the fetch, so any warning dialog appears before the detail view is
                // shown.
                this.m_Type = 4;
            }
        }

        /// <summary>
        /// Rebuilds the reply thread text from scratch. The box is emptied first, so a null or
        /// empty list, or one whose first ID is null or empty, leaves it blank; only the first
        /// item's ID is checked. Status "1" labels an entry "客服：" and "2" labels it "我：". Example:
        /// one item with Created_at "T", Status "2" and Rec_content "hi" yields 96 spaces, "T", a
        /// blank line, "我：hi", and another blank line.
        /// </summary>
        private void sethasMany(System.Collections.Generic.List<Common.historyreturn> haslist)
        {
            this.txt_returndetail.Text = string.Empty;
            if (haslist != null && haslist.Count != 0 && !string.IsNullOrEmpty(haslist[0].ID))
            {
                string history = string.Empty;
                string entry = string.Empty;
                for (int i = 0; i < haslist.Count; i++)
                {
                    if (haslist[i].Status == "1")
                    {
                        entry = "客服：";
                    }
                    else if (haslist[i].Status == "2")
                    {
                        entry = "我：";
                    }
                    // The padding from dealwithstring goes before the timestamp. Each CRLF pair
                    // leaves a blank line between the time, the text and the next entry.
                    entry = this.dealwithstring() + haslist[i].Created_at + "\r\n\r\n" + entry + haslist[i].Rec_content + "\r\n\r\n";
                    history += entry;
                }
                this.txt_returndetail.Text = history;
            }
        }

        /// <summary>
        /// Returns 96 spaces, built by 48 passes that each add two; they push each timestamp toward
        /// the right in txt_returndetail.
        /// </summary>
        private string dealwithstring()
        {
            string text = string.Empty;
            for (int i = 0; i < 48; i++)
            {
                text += "  ";
            }
            return text;
        }

        // 详情反馈
        private void image_ok_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Sends a reply on the open feedback item. Blank or whitespace-only text does nothing
            // and shows no warning. Otherwise the untrimmed text is sent with "2", m_Msgid, and an
            // empty title and contact. Success raises code "5" and leaves the box as it is; the
            // m_ReturnTag 2 path is what clears it after refreshing.
            if (!string.IsNullOrEmpty(this.txt_backdetail.Text.Trim()))
            {
                // 保存反馈
                Common.baseinfo result = Common.Service.Post_SaveReturnDetail("2", this.m_Msgid, "", Common.Service.G_token, "", this.txt_backdetail.Text);
                if (result != null)
                {
                    if (result.Status == "1")
                    {
                        loadsysmessage(result.Msg, "5");
                        return;
                    }
                    if (result.Status == "0")
                    {
                        Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                        frmshow.ShowDialog();
                        return;
                    }
                    Common.FrmMessage frmshow2 = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                    frmshow2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Leaves the detail view for the history list, which is refetched.
        /// </summary>
        private void image_return_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 历史反馈
            this.m_Type = 3;
        }

        private static System.Windows.Media.ImageSource getImageSourceByString(string path)
        {
            // basePath is built from Environment.CurrentDirectory, a full path, so the Uri is
            // absolute. A new BitmapImage is created on every call, including on each view switch.
            return new System.Windows.Media.Imaging.BitmapImage(new System.Uri(UCMessage.basePath + path, System.UriKind.RelativeOrAbsolute));
        }

        // 分公司通知
        private void lb_systerm_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the notification dialog prefilled with the shared mobile number: Type 1 when
            // none is stored, Type 2 when one is. After the modal dialog closes, a non-empty
            // Common.Service.g_phonereturndata is passed to the clickphone event. The system
            // message list is then refetched, whatever happened in the dialog.
            FrmGrantRole frmGrantRole = new FrmGrantRole();
            frmGrantRole.txt_phone.Text = Common.Service.G_SystemMobile;
            if (string.IsNullOrEmpty(Common.Service.G_SystemMobile))
            {
                frmGrantRole.Type = 1;
            }
            else
            {
                frmGrantRole.Type = 2;
            }
            frmGrantRole.ShowDialog();
            if (!string.IsNullOrEmpty(Common.Service.g_phonereturndata))
            {
                this.clickphone(Common.Service.g_phonereturndata);
            }
            // Same call and same code "1" as view 1 of messageTabChanged.
            Common.baseinfo result = Common.Service.Post_SysMessageList(Common.Service.G_token);
            if (result != null)
            {
                if (result.Status == "1")
                {
                    loadsysmessage(result.Msg, "1");
                }
                else if (result.Status == "0")
                {
                    Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, result.Msg);
                    frmshow.ShowDialog();
                }
                else
                {
                    Common.FrmMessage frmshow = new Common.FrmMessage(Common.MessageType.Warning, Common.MessageInfo.msg9001);
                    frmshow.ShowDialog();
                }
            }
            // m_Check is recomputed from the shared number only when Common.Service.optype is 4.
            // In every case the checkbox is then set from m_Check, so for other optype values it
            // reverts to the stored switch.
            if (Common.Service.optype == 4)
            {
                this.m_Check = !string.IsNullOrEmpty(Common.Service.G_SystemMobile);
            }
            this.chk_systerm.IsChecked = this.m_Check;
        }

        // 新增反馈-主界面（反馈文字）
        private void txt_MainSuggest_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Shows the raw content length out of 500, spaces included. This is the same measure
            // the submit check uses: 500 characters shows "500/500" and is accepted, while 501
            // shows "501/500" and is rejected. Empty text shows "0/500".
            this.lb_bitian4.Content = "";
            if (string.IsNullOrEmpty(this.txt_MainSuggest.Text))
            {
                this.lb_bitian4.Content = "0/500";
                return;
            }
            this.lb_bitian4.Content = this.txt_MainSuggest.Text.Length.ToString() + "/500";
        }

        private void listView1_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        // 真实
        static UCMessage()
        {
            // Runs once, before the first instance or static member is used. It reads the primary
            // screen size in device-independent units and fixes the design size at 1920x1080. On a
            // 1920x1080 screen at 100 % scaling, every helper therefore uses its base sizes
            // unchanged. At 1366x768, a 1200 wide control becomes 853.75 wide.
            UCMessage.width = System.Windows.SystemParameters.PrimaryScreenWidth;
            UCMessage.heigth = System.Windows.SystemParameters.PrimaryScreenHeight;
            UCMessage.width_d = 1920.0;
            UCMessage.heigth_d = 1080.0;
            UCMessage.basePath = System.Environment.CurrentDirectory + "\\";
        }

        /// <summary>
        /// Raised from lb_systerm_MouseDown after the notification dialog closes, carrying
        /// Common.Service.g_phonereturndata when that value is non-empty.
        /// </summary>
        public event ClickPhone clickphone;

        /// <summary>
        /// Receives the Msg of each Status "1" reply, with a code naming its source: "1" system
        /// message list, "2" history list, "3" new feedback saved, "4" reply thread of one item,
        /// "5" reply saved. The control does not parse Msg itself.
        /// </summary>
        public event LoadSysMessage loadsysmessage;
    }
}
