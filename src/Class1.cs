/*
 * Two borderless, always-on-top windows fetch web data on the UI thread and show it. The fund form
 * reads codes from a text file, requests them all in one call, cuts the response array into
 * objects by hand and deserializes each into InfoModel for a list view. A one-minute timer repeats
 * that request only inside two daily time windows. The chapter form loads an index page, lists its
 * chapter entries in a combo box, shows the chosen chapter's text, and on double-click appends the
 * chosen index to a log file. Each form moves by left-button drag using its own drag-state fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using HtmlAgilityPack;
using Newtonsoft.Json;
using System.Drawing;
namespace WindowsFormsApplication1
{
    /// <summary>
    /// 基金
    /// </summary>
    public partial class FormGatherJJ : Form
    {
        #region 字段
        /// <summary>
        /// 窗口是否移动
        /// </summary>
        private bool isMouse = false;
        /// <summary>
        /// Drag state: originX and originY keep the form's screen location when the left button
        /// went down, and mouseX and mouseY keep the cursor's screen position then, the location
        /// plus the client offset in e.X and e.Y.
        /// </summary>
        private int originX = 0;
        private int originY = 0;
        private int mouseX = 0;
        private int mouseY = 0;
        /// <summary>
        /// 刷新时间，1分钟
        /// </summary>
        private int flashTime = 1000 * 60;
        /// <summary>
        /// 基金代码
        /// </summary>
        private List<string> listCode = new List<string>();
        #endregion
        /// <summary>
        /// 基金请求链接，环境变量FUND_URL可改
        /// </summary>
        string Url = Environment.GetEnvironmentVariable("FUND_URL") ?? "https://api.doctorxiong.club/v1/fund?code=";
        /// <summary>
        /// Codes are read before InitializeComponent, and with none the form closes in its own
        /// constructor; Program.Main checks IsDisposed before running it.
        /// </summary>
        public FormGatherJJ()
        {
            this.TopMost = true;
            this.ShowInTaskbar = false;
            // ReadTxt returns an empty list for a missing file, so a missing file and an empty
            // file both reach the Count check below; lines are taken as they stand, blank ones
            // included.
            listCode = ReadTxt(@"D:\code.txt");
            this.InitializeComponent();
            if (listCode.Count == 0)
            {
                MessageBox.Show("请在D盘根目录下创建一个名为code的txt文档，然后把基金代码写入，每行一个");
                this.Close();
                return;
            }
            // The Tick handler is attached here, and the timer is started only in Load, so the
            // first data comes from the direct GatherContent call below and the next a full
            // interval after loading.
            this.timer1.Interval = flashTime;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // Disabled, the list view takes no clicks or selection.
            this.listView1.Enabled = false;
            // Height is 30 pixels per code: 4 codes give a 212 by 120 window.
            this.changeSize();
            // This first fetch runs at any time of day; only timer ticks check the trading
            // windows.
            this.GatherContent();
        }
        #region  方法
        /// <summary>
        /// 请求数据并并显示
        /// </summary>
        public void GatherContent()
        {
            string str = null;
            WebClient myWebClient = new WebClient();
            // The protocol setting is process-wide and is set again before every request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Codes 000001 and 110022 become Url followed by 000001,110022.
            var requestCode = Url + string.Join(",", listCode);
            try
            {
                // DownloadData blocks the UI thread; any failure here or in parsing lands in the
                // catch, and the list keeps its previous rows.
                str = Encoding.UTF8.GetString(myWebClient.DownloadData(requestCode));
                if (!string.IsNullOrEmpty(str))
                {
                    List<InfoModel> models = new List<InfoModel>();
                    // Takes the text between the first '[' and the next ']' and splits it on ",{"
                    // and "{": x[{"a":1},{"a":2}]y gives "a":1} and "a":2}, and the "{" prepended
                    // below restores each object. Items must be flat objects without brackets or
                    // braces of their own, and a body with no '[' makes the [1] index throw.
                    var itemsStr = str.Split(new char[] { '[' })[1].Split(new char[] { ']' })[0].Split(new string[] { ",{", "{" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in itemsStr)
                    {
                        // Json.NET fills properties by key name; a missing key keeps the
                        // property's default, and a date that does not parse throws.
                        var model = JsonConvert.DeserializeObject<InfoModel>("{" + item);
                        models.Add(model);
                    }
                    // Rows follow the order of objects in the response.
                    this.listView1.Items.Clear();
                    this.listView1.BeginUpdate();
                    foreach (var item in models)
                    {
                        ListViewItem viewItem = new ListViewItem();
                        viewItem.Text = item.name;
                        viewItem.SubItems.Add(item.expectGrowth);
                        // Only the time part is shown, in the current culture's short format.
                        viewItem.SubItems.Add(item.expectWorthDate.ToShortTimeString());
                        listView1.Items.Add(viewItem);
                    }
                    this.listView1.EndUpdate();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("采集过程中出现异常，异常原因：" + exception.Message);
            }
            finally
            {
                // Runs whether the download succeeded or threw.
                myWebClient.Dispose();
            }
        }
        /// <summary>
        /// 根据查询数量改变窗口大小
        /// </summary>
        public void changeSize()
        {
            // Width stays 212, the designer's list view width.
            int count = listCode.Count * 30;
            this.Size = new Size(212, count);
        }

        /// <summary>
        /// 读取相关txt文件，获取数据
        /// </summary>
        /// <param name="path">txt文件物理路径</param>
        /// <returns>txt文件中存储的数据</returns>
        public List<string> ReadTxt(string path)
        {
            List<string> result = new List<string>();
            if (!File.Exists(path))
            {
                return result;
            }
            //声明文件流
            StreamReader streamReader = new StreamReader(path, Encoding.Default);
            string line;//声明行
                        //获取文件流
            while ((line = streamReader.ReadLine()) != null)
            {
                result.Add(line);
            }
            streamReader.Close();
            return result;
        }
        #endregion

        #region 事件
        private void FormGatherJJ_Load(object sender, EventArgs e)
        {
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // MessageBox runs its own message loop, so without the stop further ticks could
            // re-enter GatherContent while an error box is open.
            this.timer1.Stop();
            //设置时间
            DateTime dt = DateTime.Now;
            //获取年份
            int year = dt.Year;
            int month = dt.Month;
            int day = dt.Day;
            //获取日期
            DateTime setTime = new DateTime(year, month, day, 9, 30, 0);
            // The windows are 09:30 to 11:40 and 13:00 to 15:10 on today's date, both ends
            // included; the day of the week is not checked.
            DateTime setTime1 = new DateTime(year, month, day, 11, 40, 0);
            DateTime setTime2 = new DateTime(year, month, day, 13, 00, 0);
            DateTime setTime3 = new DateTime(year, month, day, 15, 10, 0);
            // && binds tighter than ||, so the first pair groups without brackets: 12:15 fetches
            // nothing, 14:00 fetches.
            if (dt >= setTime && dt <= setTime1 || (dt >= setTime2 && dt <= setTime3))
            {
                this.GatherContent();
            }
            // Restarting here makes the next tick a full interval after this one finishes.
            this.timer1.Start();
        }
        #region 窗口移动相关
        /// <summary>
        /// 窗口按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMove_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button == MouseButtons.Left)
            {
                isMouse = true;
                originX = this.Location.X;
                originY = this.Location.Y;
                mouseX = originX + e.X;
                mouseY = originY + e.Y;
            }
        }

        /// <summary>
        /// 鼠标悬停移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMove_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouse)
            {
                // e.X is relative to the current location, so e.X plus Location.X is the cursor's
                // screen x and the result is origin plus cursor movement since the press. Form at
                // 100, press at client 10: mouseX is 110; cursor at screen 130 gives currentX 20
                // and changeX 120, and at the new location the same cursor gives 120 again, so the
                // form stays put.
                int currentX = e.X + this.Location.X - mouseX;
                int currentY = e.Y + this.Location.Y - mouseY;
                int changeX = originX + currentX;
                int changeY = originY + currentY;
                this.Location = new Point(changeX, changeY);
            }
        }

        /// <summary>
        /// 窗口鼠标抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMove_MouseUp(object sender, MouseEventArgs e)
        {
            if (isMouse)
            {
                isMouse = false;
            }
        }
        #endregion


        #endregion

        /// <summary>
        /// Closing this form ends the program's message loop.
        /// </summary>
        private void FormGatherJJ_DoubleClick(object sender, EventArgs e)
        {
            this.Close();
        }
        #region 分割线
        /// <summary>
        /// Json.NET maps response keys onto these properties by name; expectWorthDate must be a
        /// parsable date.
        /// </summary>
        [Serializable]
        public class InfoModel
        {
            public string code
            {
                get;
                set;
            }

            public string name
            {
                get;
                set;
            }

            public DateTime expectWorthDate
            {
                get;
                set;
            }

            public string expectWorth
            {
                get;
                set;
            }

            public string expectGrowth
            {
                get;
                set;
            }

        }
        #endregion
    }

    public partial class FormGatherXS : Form
    {
        #region 字段
        /// <summary>
        /// 窗口是否移动
        /// </summary>
        private bool isMouse = false;
        /// <summary>
        /// Drag state with the same meaning as in the fund form.
        /// </summary>
        private int originX = 0;
        private int originY = 0;
        private int mouseX = 0;
        private int mouseY = 0;
        #endregion
        /// <summary>
        /// 章节链接
        /// </summary>
        private string Chapter = string.Empty;
        /// <summary>
        /// 站点根地址（以/结尾），环境变量NOVEL_URL可改
        /// </summary>
        private string SiteUrl = Environment.GetEnvironmentVariable("NOVEL_URL") ?? "http://www.xdingdiann.com/";
        /// <summary>
        /// The dd entries of the chapter list, in document order, so index i here matches combo box
        /// item i.
        /// </summary>
        private HtmlNodeCollection nodes;
        /// <summary>
        /// Zero-based index of the last chapter loaded; it stays 0 until a chapter is loaded and is
        /// what the double-click writes out.
        /// </summary>
        private int index;
        public FormGatherXS()
        {
            this.ShowInTaskbar = false;
            //初始化参数
            this.InitializeComponent();
            // GatherContent has already shown its own message when it returns null, so a failed
            // fetch shows two messages before closing.
            Chapter = GatherContent();
            if (string.IsNullOrEmpty(Chapter))
            {
                MessageBox.Show("获取失败");
                this.Close();
                return;
            }
            var doc = LoadHtmlDoc(Chapter);
            // SelectNodes returns null, not an empty collection, when nothing matches.
            nodes = doc.DocumentNode.SelectNodes("//*[@id='list']/dl/dd");
            // A page without the chapter list, e.g. an error page, fails the same way.
            if (nodes == null)
            {
                MessageBox.Show("获取失败");
                this.Close();
                return;
            }
            List<string> titles = nodes.Select(c => c.InnerText).ToList();//取结点个所有内容
            foreach (var item in titles)
            {
                fmChapter.Items.Add(item);
            }
        }

        /// <summary>
        /// 采集章节
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while nothing is chosen.
            if (fmChapter.SelectedIndex < 0)
            {
                return;
            }
            index = fmChapter.SelectedIndex;
            // The last child of each dd must carry an href, which is appended to SiteUrl; SiteUrl
            // ends with '/', so a relative href joins directly.
            var hrefUrl = SiteUrl + nodes[index].LastChild.Attributes["href"].Value;
            var chapterContentHtml = GatherChapterContent(hrefUrl);
            // A failed download has shown its message already.
            if (string.IsNullOrEmpty(chapterContentHtml))
            {
                return;
            }
            var doc = LoadHtmlDoc(chapterContentHtml);
            var contentNodes = doc.DocumentNode.SelectNodes("//*[@id='content']");
            if (contentNodes == null)
            {
                MessageBox.Show("获取失败");
                return;
            }
            // Only the first content element is shown.
            richTextBox1.Text = contentNodes[0].InnerText;
            // Puts the caret at the start and scrolls back to the top for the new chapter.
            richTextBox1.SelectionStart = 0;
            richTextBox1.ScrollToCaret();
           
        }
        #region 方法
        /// <summary>
        /// 第一次采集，获取章节目录
        /// </summary>
        public string GatherContent()
        {
            string str = null;
            WebClient myWebClient = new WebClient();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                // The index page path is appended to SiteUrl.
                str = Encoding.UTF8.GetString(myWebClient.DownloadData(SiteUrl + "ddk150706/"));
            }
            catch (Exception exception)
            {
                MessageBox.Show("采集过程中出现异常，异常原因：" + exception.Message);
                return null;
            }
            finally
            {
                myWebClient.Dispose();
            }
            // An empty body counts as a failure, like an exception.
            if (string.IsNullOrEmpty(str))
            {
                MessageBox.Show("没有采集到网址信息");
                return null;
            }
            return str;
        }

        /// <summary>
        /// 采集章节内容
        /// </summary>
        /// <param name="url">章节地址</param>
        public string GatherChapterContent(string url)
        {
            string str = null;
            WebClient myWebClient = new WebClient();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                str = Encoding.UTF8.GetString(myWebClient.DownloadData(url));
            }
            catch (Exception exception)
            {
                MessageBox.Show("采集过程中出现异常，异常原因：" + exception.Message);
                return null;
            }
            finally
            {
                myWebClient.Dispose();
            }
            // Same empty-body rule as the index page fetch.
            if (string.IsNullOrEmpty(str))
            {
                MessageBox.Show("没有采集到网址信息");
                return null;
            }
            return str;
        }

        /// <summary>
        /// HTML解析
        /// </summary>
        /// <param name="htmlFileOrData"></param>
        /// <returns></returns>
        public static HtmlAgilityPack.HtmlDocument LoadHtmlDoc(string htmlFileOrData)
        {
            // Parses the given text itself as markup; it does not read a file or URL.
            HtmlAgilityPack.HtmlDocument htmlDoc = new HtmlAgilityPack.HtmlDocument();
            htmlDoc.LoadHtml(htmlFileOrData);
            return htmlDoc;
        }
        #endregion
        #region 窗口移动相关
        /// <summary>
        /// 窗口按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMove_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouse = true;
                originX = this.Location.X;
                originY = this.Location.Y;
                mouseX = originX + e.X;
                mouseY = originY + e.Y;
            }
        }

        /// <summary>
        /// 鼠标悬停移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMove_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouse)
            {
                int currentX = e.X + this.Location.X - mouseX;
                int currentY = e.Y + this.Location.Y - mouseY;
                int changeX = originX + currentX;
                int changeY = originY + currentY;
                this.Location = new Point(changeX, changeY);
            }
        }

        /// <summary>
        /// 窗口鼠标抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMove_MouseUp(object sender, MouseEventArgs e)
        {
            if (isMouse)
            {
                isMouse = false;
            }
        }
        #endregion

        private void richTextBox1_DoubleClick(object sender, EventArgs e)
        {
            // Writes the zero-based index, so the first chapter is logged as 0.
            WriteTxt(index.ToString(), @"C:\Users\admin\Desktop\文件总集\日常\其他\write.txt");
            this.Close();
        }
        /// <summary>
        /// 写入txt文件
        /// </summary>
        /// <param name="log"></param>
        /// <param name="filepath"></param>
        /// <returns></returns>
        private static bool WriteTxt(string log, string filepath)
        {
            try
            {
                //判断当前路径是否存在，不存在则创建
                string logDirPath = filepath.Substring(0, filepath.LastIndexOf('\\'));
                // The directory is everything before the last backslash: C:\a\b\write.txt gives
                // C:\a\b. A path with no backslash makes Substring throw, which returns false.
                if (!Directory.Exists(logDirPath))
                {
                    Directory.CreateDirectory(logDirPath);
                }
                if (!File.Exists(filepath))
                {
                    FileStream myFile = File.Create(filepath);
                    myFile.Close();
                }
                // Each call adds one line: a bracketed yyyyMMdd HH:mm:ss timestamp, the index, and
                // CRLF.
                File.AppendAllText(filepath, "【" + DateTime.Now.ToString("yyyyMMdd HH:mm:ss") + "】 第：" + log + " 章。\r\n", Encoding.Default);
                return true;
            }
            catch
            {
                // Any failure returns false; the double-click handler closes the form either way.
                return false;
            }
        }
    }
}
