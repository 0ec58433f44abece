/*
 * Loads product pages and pulls product data out of their HTML. The visible webGather browser
 * opens the login page, and the collect button sends the URL typed in fmUrl through GetHtml.
 * GetHtml loads the page in a second WebBrowser and spins the message pump until
 * browser_DocumentCompleted fills the shared html field and clears the loading flag. GatherInfo
 * then cuts JSON fragments out of the page's embedded script by marker strings and deserializes
 * them into the nested data classes with Json.NET, or runs XPath queries for other URLs. The file
 * also holds WebClient helpers for downloads, a wininet proxy call and registry writes that pick
 * the browser emulation mode.
 */
using HtmlAgilityPack;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            // The emulation mode is written to the registry before InitializeComponent creates the
            // WebBrowser controls. The version 11 is passed directly, so GetEmulationMode returns
            // 11000 here.
            SetWebBrowserFeatures(11);
            InitializeComponent();
            // The visible browser starts on the login page. Later scraping in GetHtml uses the
            // separate browser field, not this control.
            webGather.Navigate("https://login.aliexpress.com/");
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 采集页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Only the single trimmed URL from fmUrl is passed. GetHtml blocks this click handler
            // until that page has loaded and GatherInfo has run.
            GetHtml(new List<string> { fmUrl.Text.Trim() });
        }
        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {

            // Convert.ToInt32 throws FormatException when fmUrl holds non-numeric text. A zero or
            // negative count skips the loop, so the box shows 0 and 6500.
            int qty = Convert.ToInt32(fmUrl.Text.Trim()); 
            int qtyInc = 6500;
            int qtySum = 0;
            for (int i = 0; i < qty; i++)
            {
                // Each pass grows qtyInc by 20%, and the result is rounded back to an int. For
                // example, 6500 becomes 7800.
                qtyInc = Convert.ToInt32(qtyInc + qtyInc *0.2);
                if (qtyInc > 20000)
                {
                    qtyInc = 20000;
                }
                // Trace for qty = 1: qtyInc is 7800, so qtySum = 7800 * 14 - 45000 = 64200. Once
                // qtyInc reaches the 20000 cap, each further pass adds 20000 * 14 - 45000 =
                // 235000.
                qtySum = qtySum + qtyInc * 14;
                qtySum -= 45000;
            }
            // The message shows the final running total on the first line and the last increment
            // on the second.
            MessageBox.Show(qtySum.ToString() + "\r\n" + qtyInc.ToString());
        }
        /// <summary>
        /// 恢复大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button4_Click(object sender, EventArgs e)
        {
            // Every exception is swallowed by the empty catch. That includes a null Document
            // before any page has loaded, and a null result from GetElementById.
            try
            {

                var htmlResult = "";
                System.Windows.Forms.HtmlDocument doc = webGather.Document;
                HtmlElementCollection elements = doc.All;//构造网页元素的集合

                foreach (HtmlElement vElement in elements)
                {
                    // The class names gathered into htmlResult are only kept in this local string.
                    var sClassName = vElement.GetAttribute("className");
                    if (!string.IsNullOrEmpty(sClassName))
                    {
                        htmlResult += "\r\n" + sClassName;
                    }

                    // The match is exact on InnerHtml, so whitespace or markup inside the element
                    // prevents it. Every match is sent a submit call.
                    if (vElement.InnerHtml == "Sign In")
                    {
                        vElement.InvokeMember("submit");
                    }
                }
                // This runs after the loop whether or not a match was found. It looks up an
                // element whose id is literally "Sign In".
                webGather.Document.GetElementById("Sign In").InvokeMember("submit");
            }
            catch
            { }
        }
        /// <summary>
        /// 代理设置微软API
        /// </summary>
        /// <param name="strProxy"></param>
        private void InternetSetOption(String strProxy)
        {
            // The struct is filled in managed memory first and then copied into unmanaged memory,
            // because the native call takes a raw pointer.
            Struct_INTERNET_PROXY_INFO struct_IPI;

            // Filling in structure 
            struct_IPI.dwAccessType = 3;
            // Both strings are allocated on the unmanaged heap before the empty-proxy check. They
            // are freed with FreeHGlobal in the last lines whichever access type is sent.
            struct_IPI.proxy = Marshal.StringToHGlobalAnsi(strProxy);
            struct_IPI.proxyBypass = Marshal.StringToHGlobalAnsi("local");

            // Allocating memory 
            IntPtr intptrStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(struct_IPI));
            // An empty or whitespace-only proxy only changes dwAccessType. The proxy pointer
            // already written above is left in the struct.
            if (string.IsNullOrEmpty(strProxy) || strProxy.Trim().Length == 0)
            {
                strProxy = string.Empty;
                struct_IPI.dwAccessType = 1;
            }
            // Converting structure to IntPtr 
            Marshal.StructureToPtr(struct_IPI, intptrStruct, true);

            // The call targets IntPtr.Zero rather than a specific handle. Its bool result is not
            // checked.
            InternetSetOption(IntPtr.Zero, 38, intptrStruct, Marshal.SizeOf(struct_IPI));
            // The release order matters: the string buffers are freed first, then the block that
            // held the copied struct. Native code keeps no reference past the call.
            Marshal.FreeHGlobal(struct_IPI.proxy);
            Marshal.FreeHGlobal(struct_IPI.proxyBypass);
            Marshal.FreeCoTaskMem(intptrStruct);
        }

        /// <param name="urls"></param>
        public void GetHtml(List<string> urls)
        {
            // The handler is added again on every call to GetHtml, so after several calls it runs
            // several times per page load. Each run writes the same values.
            this.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumentCompleted);
            foreach (string url in urls)
            {
                // loading is set before Navigate, so a completion that fires during the pump is
                // never lost to a stale false.
                this.loading = true;
                this.browser.Navigate(url);
                // This spins the message pump until browser_DocumentCompleted clears the flag.
                // Without DoEvents the event could never fire on this thread, and the loop would
                // hang.
                while (this.loading)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                // GatherInfo receives the DocumentText of the loaded page.
                this.GatherInfo(this.html, url);
            }
        }

        /// <summary>
        /// html and loading are the only state shared between GetHtml and
        /// browser_DocumentCompleted. Both are touched only on the UI thread.
        /// </summary>
        string html = string.Empty;
        bool loading = true;

        /// <summary>
        /// This browser is created in code and is separate from the visible webGather control, so
        /// scraping does not disturb the page shown on the form.
        /// </summary>
        WebBrowser browser = new WebBrowser();

        private void browser_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // This runs on the UI thread during DoEvents, once the page has loaded. It is the
            // only place that ends the wait in GetHtml.
            this.html = this.browser.DocumentText;
            this.loading = false;
        }



        /// <summary>
        /// 采集页面
        /// </summary>
        /// <param name="htmlContent"></param>
        public void GatherInfo(string htmlContent, string url)
        {

            // The HtmlAgilityPack document is used only by the XPath branch. The item-page branch
            // works on the raw text instead.
            HtmlAgilityPack.HtmlDocument doc = HtmlAgilityPackHelp.LoadHtmlDoc(htmlContent);
            if (url.IndexOf("www.aliexpress.com/item/") != -1)
            {

                // The embedded runParams script is cut out as raw text. If the marker is missing,
                // runParams1 has one element and runParams1[1] throws IndexOutOfRangeException.
                string[] runParams1 = htmlContent.Split(new string[] { " window.runParams = {" }, StringSplitOptions.RemoveEmptyEntries);
                // runParams2[0] holds everything between runParams and the GaData script. Every
                // module below is searched only inside this slice.
                string[] runParams2 = runParams1[1].Split(new string[] { "var GaData =" }, StringSplitOptions.RemoveEmptyEntries);

                // Each module follows the same pattern: split on its opening key, take the part
                // after it, then split on the key that follows it and keep the JSON between them.
                // The module order inside runParams must therefore match these start and end keys.
                string[] logistics1 = runParams2[0].Split(new string[] { "\"freightItemModule\":" }, StringSplitOptions.RemoveEmptyEntries);
                string[] logistics2 = logistics1[1].Split(new string[] { ",\"groupShareModule" }, StringSplitOptions.RemoveEmptyEntries);
                // The fragment must be a complete JSON object. A missing end marker leaves
                // trailing script text, and deserialization then fails.
                var logisticsResult = GetObjectByJson<LogisName>(logistics2[0]);
                string[] categ = runParams2[0].Split(new string[] { "\"breadCrumbPathList\":[" }, StringSplitOptions.RemoveEmptyEntries);
                string[] categ1 = categ[1].Split(new string[] { "],\"crossLinkGroupList" }, StringSplitOptions.RemoveEmptyEntries);
                // Splitting the breadcrumb list on the separator between objects removes the
                // opening of every item except the first. Items after the first need that prefix
                // added back before parsing.
                string[] categ2 = categ1[0].Split(new string[] { ",{\"name\":" }, StringSplitOptions.RemoveEmptyEntries);
                var i = 1;
                var categResult = new CategoryName();
                foreach (string names in categ2)
                {
                    // Only the last breadcrumb item is parsed. For example,
                    // {"name":"A"},{"name":"B"} splits into two pieces; at i = 2 the piece "B"}
                    // gets the prefix and becomes {"name":"B"}. A single-item list (i = 1) is
                    // parsed as it stands.
                    if (i == categ2.Count())
                    {
                        categResult = GetObjectByJson<CategoryName>((i == 1 ? "" : "{\"name\":") + names);
                    }
                    i++;
                }

                string[] mainImgurl1 = runParams2[0].Split(new string[] { "\"imageModule\":" }, StringSplitOptions.RemoveEmptyEntries);
                string[] mainImgurl2 = mainImgurl1[1].Split(new string[] { ",\"middleBannerModule" }, StringSplitOptions.RemoveEmptyEntries);
                var mainImgResult = GetObjectByJson<MainImg>(mainImgurl2[0]);

                string[] price1 = runParams2[0].Split(new string[] { "\"priceModule\":" }, StringSplitOptions.RemoveEmptyEntries);
                string[] price2 = price1[1].Split(new string[] { ",\"quantityModule" }, StringSplitOptions.RemoveEmptyEntries);
                // Only multiUnitName is mapped from the price module. Every other key is ignored
                // by Json.NET.
                var singlePriceResult = GetObjectByJson<Unit>(price2[0]);




                string[] shopInfo1 = runParams2[0].Split(new string[] { "\"storeModule\":" }, StringSplitOptions.RemoveEmptyEntries);
                string[] shopInfo2 = shopInfo1[1].Split(new string[] { ",\"titleModule" }, StringSplitOptions.RemoveEmptyEntries);
                var shopInfoResult = GetObjectByJson<ItemCodeAndShopCode>(shopInfo2[0]);

                string[] skuImg1 = runParams2[0].Split(new string[] { "\"skuPropertyValues\":[" }, StringSplitOptions.RemoveEmptyEntries);
                string[] skuImg2 = skuImg1[1].Split(new string[] { "]}],\"skuPriceList" }, StringSplitOptions.RemoveEmptyEntries);
                // This works like the breadcrumb split: the first piece keeps its own opening, and
                // later pieces have the propertyValueDefinitionName key restored.
                string[] skuImg3 = skuImg2[0].Split(new string[] { ",{\"propertyValueDefinitionName\":" }, StringSplitOptions.RemoveEmptyEntries);
                var j = 0;
                var skuImgList = new SingleGoodsImage();
                foreach (string imgs in skuImg3)
                {
                    // Each pass overwrites skuImgList, so only the final variant's image is
                    // kept.
                    if (j == 0)
                    {

                        skuImgList = GetObjectByJson<SingleGoodsImage>(imgs);
                        j++;
                    }
                    else
                    {
                        skuImgList = GetObjectByJson<SingleGoodsImage>("{\"propertyValueDefinitionName\":" + imgs);
                    }
                }


                string[] saleAtr1 = runParams2[0].Split(new string[] { "\"skuPriceList\":[" }, StringSplitOptions.RemoveEmptyEntries);
                string[] saleAtr2 = saleAtr1[1].Split(new string[] { "],\"warrantyDetailJson" }, StringSplitOptions.RemoveEmptyEntries);
                // Every SKU price entry after the first lost its leading key in the split, which
                // the else branch restores.
                string[] saleAtr3 = saleAtr2[0].Split(new string[] { ",{\"skuAttr\":" }, StringSplitOptions.RemoveEmptyEntries);

                var k = 0;
                var saleAtrList = new SkuAttr();
                foreach (var sales in saleAtr3)
                {
                    // Only the first piece is parsed without a prefix. k then stays at 1 for all
                    // later pieces.
                    if (k == 0)
                    {
                        saleAtrList = GetObjectByJson<SkuAttr>(sales);
                        k++;
                    }
                    else
                    {
                        saleAtrList = GetObjectByJson<SkuAttr>("{\"skuAttr\":" + sales);
                    }
                }

                string[] subtrade1 = runParams2[0].Split(new string[] { "\"titleModule\":" }, StringSplitOptions.RemoveEmptyEntries);
                string[] subtrade2 = subtrade1[1].Split(new string[] { ",\"webEnv" }, StringSplitOptions.RemoveEmptyEntries);
                // titleModule is searched in the same slice as storeModule, whose end marker is
                // also titleModule's opening key.
                var subtradeResult = GetObjectByJson<TradeAndSubject>(subtrade2[0]);
            }
            else
            {
                //主图
                HtmlNodeCollection mainImgNodes = doc.DocumentNode.SelectNodes("//*[@id='magnifier']/div/a/img");
                //title
                HtmlNodeCollection subjectNodes = doc.DocumentNode.SelectNodes("//*[@id='j-product-detail-bd']/div[1]/div/h1");
                //交易量
                HtmlNodeCollection tradeCountNodes = doc.DocumentNode.SelectNodes("//*[@id='j-order-num']");
                //单品图 sku属性
                HtmlNodeCollection saleAttrValueNodes = doc.DocumentNode.SelectNodes("//*[@id='j-product-detail-bd']/div[1]/div/script[2]/text()");

                //shopCode
                HtmlNodeCollection productCodeNodes = doc.DocumentNode.SelectNodes("//input[@name='objectId']");
                //市场价格
                HtmlNodeCollection yaoMarketPriceNodes = doc.DocumentNode.SelectNodes("//*[@id='j-price-extra-wrap']/div/div");
                //批量促销
                HtmlNodeCollection bulkOrderNodes = doc.DocumentNode.SelectNodes("//span[@class='p-unit-lot-disc']");
                //单价 sku数量
                HtmlNodeCollection availQuantityNodes = doc.DocumentNode.SelectNodes("//*[@id='j-product-detail-bd']/div[1]/div/script[1]/text()");

                //购买单位


                HtmlNodeCollection unitNodes = doc.DocumentNode.SelectNodes("//span[@class='p-unit']");
                //卖家名称
                HtmlNodeCollection storeNameNodes = doc.DocumentNode.SelectNodes("//*[@id='j-store-header']/div/div/span[1]/a");
                // SelectNodes returns null when nothing matches, so a second XPath is tried for a
                // different page layout.
                if (storeNameNodes == null)
                    storeNameNodes = doc.DocumentNode.SelectNodes("//*[@id='content']/div[1]/div[1]/div[2]/div/div/div[1]/span");
                //发货时间
                HtmlNodeCollection deliveryDateDisplayNodes = doc.DocumentNode.SelectNodes("//*[@id='content']//b");
                // Delivery date uses the same null-then-fallback pattern as the store name.
                if (deliveryDateDisplayNodes == null)
                    deliveryDateDisplayNodes = doc.DocumentNode.SelectNodes("//div[@class='container']/h2/a");
            }
        }


        /// <summary>
        /// 使用指定的本地IP下载页面内容
        /// </summary>
        /// <returns></returns>
        public static string DownloadFile(string urlPath, IPAddress ipAddress)
        {
            // exceptionTips is returned to the caller only in the empty-URL case. After a download
            // failure it is just overwritten, and the method returns htmlContent.
            string exceptionTips = null;
            string htmlContent = string.Empty;
            if (string.IsNullOrEmpty(urlPath))
            {
                // For an empty URL, the caller gets the error message text in place of page
                // content.
                return exceptionTips = "下载地址为空";
            }
            MyWebClient service = new MyWebClient(ipAddress);
            // Up to three attempts are made with a 500 ms pause between them. If all three fail,
            // an empty string is returned. Only WebException is caught, and any other exception
            // leaves the loop at once.
            for (int i = 1; i <= 3; i++)
            {
                try
                {
                    byte[] result = service.DownloadData(urlPath);
                    // Pages are decoded as UTF-8, as the program's other downloads are.
                    htmlContent = Encoding.UTF8.GetString(result);
                    // A successful retry clears the message left by an earlier failed attempt.
                    exceptionTips = null;
                    break;
                }
                catch (WebException ex)
                {
                    exceptionTips = string.Format("下载文件失败,地址:{0},原因:{1}", urlPath, ex.Message);
                    Thread.Sleep(500);
                }
            }
            service.Dispose();
            return htmlContent;
        }




        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="urlPath"></param>
        /// <returns></returns>
        public static byte[] DownloadData(string urlPath)
        {
            // A null or empty URL returns null without creating a client.
            if (String.IsNullOrEmpty(urlPath))
                return null;

            var wc = new WebClientEx();
            byte[] result = null;
            try
            {
                // The request uses WebClientEx, so a response has up to 200 seconds to arrive.
                result = wc.DownloadData(urlPath);
                return result;
            }
            catch (WebException ex)
            {

                // With no HTTP response at all, such as a DNS or connection failure, the original
                // exception is rethrown.
                HttpWebResponse Res = ex.Response as HttpWebResponse;
                if (Res == null)
                {
                    //程序没有获取到Response，表示出现了网络错误
                    Debug.Write(urlPath);
                    throw;
                }

                // Every HTTP status other than 404 is rethrown. A 404 falls through and returns
                // null, because result was never assigned.
                if (Res.StatusCode != HttpStatusCode.NotFound)
                {
                    Debug.Write("status:" + urlPath);
                    throw;
                }
                //程序走到这里，表示没有发生网络错误，但远程目标文件不存在，这边的程序应该直接返回，想办法触发业务层的操作
                Debug.Write("returen:" + urlPath);

                return result;

            }
            finally
            {
                // The finally block disposes the client on success, on the 404 return, and on
                // every rethrow.
                wc.Dispose();
            }
        }

        /// <summary>
        /// 超时类   WebClientEx  
        /// </summary>
        public class WebClientEx : WebClient
        {
            /// <summary>
            /// The timeout is stored in seconds and converted to milliseconds per request: 200 *
            /// 1000 = 200000 ms.
            /// </summary>
            private int timeOut = 200;

            protected override WebRequest GetWebRequest(Uri address)
            {

                WebRequest req = base.GetWebRequest(address);
                // The timeout is applied to each request WebClient builds, because DownloadData
                // gets its request through this override.
                req.Timeout = this.timeOut * 1000;

                return req;

            }
        }


        /// <summary>
        /// 绑定本地IP的WebClient
        /// </summary>
        public class MyWebClient : WebClient
        {
            /// <summary>
            /// The address must be non-null. GetWebRequest calls ToString on it and passes it to
            /// the IPEndPoint constructor.
            /// </summary>
            private IPAddress ipAddress;

            public MyWebClient(IPAddress ipAddress)
            {
                this.ipAddress = ipAddress;
            }
            protected override WebRequest GetWebRequest(Uri address)
            {
                // The cast assumes an HTTP or HTTPS address. Other URI schemes produce a request
                // that is not an HttpWebRequest, and the cast throws.
                var request = (HttpWebRequest)base.GetWebRequest(address);
                // Connections are pooled per local address, so a kept-alive connection from
                // another address is not reused.
                request.ConnectionGroupName = this.ipAddress.ToString();
                ServicePoint servicePoint = request.ServicePoint;
                // The ServicePoint is shared by all requests to the same host: the delegate is
                // set, not added, so each new connection binds the current client's address.
                servicePoint.BindIPEndPointDelegate =
                        delegate (ServicePoint sPoint, IPEndPoint remoteEndPoint, int retryCount)
                        {
                            // Port 0 lets the system pick any free local port on the bound
                            // address.
                            return new IPEndPoint(this.ipAddress, /* port no */ 0);
                        };
                return request;
            }
            /// <summary>
            /// Building a request here only sets up the connection group and the binding delegate
            /// on the host's ServicePoint. The request itself is discarded.
            /// </summary>
            public void setAddress(Uri uri)
            {
                GetWebRequest(uri);
            }
        }

        /// <summary>
        /// 获取采集页面的json
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        public static T GetObjectByJson<T>(string jsonData)
        {
            // Both null and empty input throw, so callers get ArgumentNullException rather than a
            // null result from Json.NET.
            if (string.IsNullOrEmpty(jsonData))
                throw new ArgumentNullException("jsonData");

            // Keys with no matching property are ignored, and properties missing from the JSON
            // keep their defaults.
            return JsonConvert.DeserializeObject<T>(jsonData);
        }

        /// <summary>
        /// 获取采集页面的json
        /// </summary>
        /// <param name="objData"></param>
        /// <returns></returns>
        public static string GetJsonByObject(object objData)
        {
            // The output uses Json.NET's default settings, so property names come out exactly as
            // declared on the class.
            return JsonConvert.SerializeObject(objData);
        }

        /// <summary>
        /// 设置强制IE浏览器
        /// </summary>
        private static void SetWebBrowserFeatures(int ieVersion)
        {
            // In design mode inside the form designer, nothing is written to the registry.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
                return;

            // The values are keyed by the executable's file name, so they apply to this program
            // wherever it is launched from.
            var fileName = System.IO.Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);

            var featureControlRegKey = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\";

            // The write goes under HKEY_CURRENT_USER, so it needs no administrator rights. It is
            // repeated every time the form is constructed.
            Registry.SetValue(featureControlRegKey + "FEATURE_BROWSER_EMULATION",
                fileName, GetEmulationMode(ieVersion), RegistryValueKind.DWord);

            // enable the features which are "On" for the full Internet Explorer browser
            Registry.SetValue(featureControlRegKey + "FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION",
                fileName, 1, RegistryValueKind.DWord);
        }

        /// <summary>
        /// 获取浏览器的版本
        /// </summary>
        /// <returns></returns>
        private static int GetBrowserVersion()
        {
            // browserVersion stays 0 if TryParse fails, and the check below then throws.
            int browserVersion = 0;
            using (var ieKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer",
                    RegistryKeyPermissionCheck.ReadSubTree,
                    RegistryRights.QueryValues))
            {
                // svcVersion is preferred. Version is read only when svcVersion is absent.
                var version = ieKey.GetValue("svcVersion");
                if (null == version)
                {
                    version = ieKey.GetValue("Version");
                    if (null == version)
                        throw new ApplicationException("Microsoft Internet Explorer is required!");
                }
                // Only the major part is kept. For example, "11.0.9600" splits on '.' and parses
                // to 11.
                int.TryParse(version.ToString().Split('.')[0], out browserVersion);
            }

            // Any major version below 7, including a failed parse, ends in an exception instead of
            // a value.
            if (browserVersion < 7)
            {
                throw new ApplicationException("不支持的浏览器版本!");
            }
            return browserVersion;
        }

        /// <summary>
        /// 强制浏览器指定的版本
        /// </summary>
        /// <param name="browserVersion"></param>
        /// <returns></returns>
        static UInt32 GetEmulationMode(int browserVersion)
        {
            var mode = 11000; // Internet Explorer 11. Webpages containing standards-based !DOCTYPE directives are displayed in IE11 Standards mode. 
            // Any version outside 7 to 11, such as 12 or 6, keeps the 11000 default. Passing 9
            // returns 9000.
            switch (browserVersion)
            {
                case 7:
                    mode = 7000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE7 Standards mode
                    break;
                case 8:
                    mode = 8000; // Webpages containing standards-based !DOCTYPE directives are displayed in IE8 mode. 
                    break;
                case 9:
                    mode = 9000; // Internet Explorer 9. Webpages containing standards-based !DOCTYPE directives are displayed in IE9 mode. 				
                    break;
                case 10:
                    mode = 10000; // Internet Explorer 10.Webpages containing standards-based !DOCTYPE directives are displayed in IE10 mode. 
                    break;
                case 11:
                    mode = 11000; // Internet Explorer 11. Webpages containing standards-based !DOCTYPE directives are displayed in IE11 Standards mode. 				
                    break;
            }
            return Convert.ToUInt32(mode);
        }

        /// <summary>
        /// Sequential layout keeps the field order, so the struct matches the native structure that
        /// the wininet call reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Struct_INTERNET_PROXY_INFO
        {
            public int dwAccessType;
            public IntPtr proxy;
            public IntPtr proxyBypass;
        };

        /// <summary>
        /// Retargeting every link and form to _self keeps navigation inside this control. The loops
        /// read Document.Links and Document.Forms fresh on each completion.
        /// </summary>
        private void webGather_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            foreach (HtmlElement link in webGather.Document.Links)
            {
                link.SetAttribute("target", "_self");
            }
            foreach (HtmlElement form in webGather.Document.Forms)
            {
                form.SetAttribute("target", "_self");
            }
        }

        private void webGather_NewWindow(object sender, CancelEventArgs e)
        {
            // Cancelling NewWindow stops any remaining popup. It is the counterpart to the _self
            // retargeting above.
            e.Cancel = true;
        }
        /// <summary>
        /// SetLastError = true lets the error code be read with Marshal.GetLastWin32Error after a
        /// failed call. The call site shown does not read it.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength);


        /// <summary>
        /// The class has one property because only the name key of a breadcrumb item is read.
        /// </summary>
        public class CategoryName
        {
            public string name { get; set; }
        }

        /// <summary>
        /// These property names match the freightItemModule keys in the embedded script. Json.NET
        /// matches names case-insensitively.
        /// </summary>
        public class LogisName
        {
            public string company { get; set; }

            public string deliveryDateDisplay { get; set; }

            public int discount { get; set; }
        }

        /// <summary>
        /// Both image lists deserialize from JSON arrays. A null array means the key was absent.
        /// </summary>
        public class MainImg
        {
            public string[] imagePathList { get; set; }

            public string[] summImagePathList { get; set; }
        }

        public class Unit
        {
            public string multiUnitName { get; set; }
        }

        /// <summary>
        /// productId is a long to hold large item ids without overflow.
        /// </summary>
        public class ItemCodeAndShopCode
        {
            public long productId { get; set; }

            public string storeName { get; set; }

            public int storeNum { get; set; }
        }

        /// <summary>
        /// Each instance maps one skuPropertyValues entry. GatherInfo keeps only the last one.
        /// </summary>
        public class SingleGoodsImage
        {
            public string propertyValueDisplayName { get; set; }

            public string skuPropertyImagePath { get; set; }

            public string skuPropertyImageSummPath { get; set; }
        }

        /// <summary>
        /// skuVal is a nested object, deserialized into Skuval in the same call.
        /// </summary>
        public class SkuAttr
        {
            public string skuAttr { get; set; }

            public long skuId { get; set; }

            public string skuPropIds { get; set; }

            public Skuval skuVal { get; set; }
        }

        /// <summary>
        /// The prices are kept as strings, exactly as they appear in the script. Quantities and
        /// flags are typed as int and bool.
        /// </summary>
        public class Skuval
        {
            public string actSkuBulkCalPrice { get; set; }

            public string actSkuCalPrice { get; set; }

            public string actSkuDisplayBulkPrice { get; set; }

            public string actSkuMultiCurrencyBulkPrice { get; set; }

            public string actSkuMultiCurrencyCalPrice { get; set; }

            public string actSkuMultiCurrencyDisplayPrice { get; set; }

            public int availQuantity { get; set; }

            public int bulkOrder { get; set; }

            public int inventory { get; set; }

            public bool isActivity { get; set; }

            /// <summary>
            /// The property is an object array, so the element types are whatever Json.NET produces
            /// for the JSON values.
            /// </summary>
            public object[] optionalWarrantyPrice { get; set; }

            public string skuBulkCalPrice { get; set; }

            public string skuCalPrice { get; set; }

            public string skuDisplayBulkPrice { get; set; }

            public string skuMultiCurrencyBulkPrice { get; set; }

            public string skuMultiCurrencyCalPrice { get; set; }

            public string skuMultiCurrencyDisplayPrice { get; set; }
        }

        /// <summary>
        /// subject and tradeCount are read from titleModule. A non-numeric tradeCount makes
        /// deserialization throw.
        /// </summary>
        public class TradeAndSubject
        {
            public string subject { get; set; }


            public int tradeCount { get; set; }
        }
    }
}
