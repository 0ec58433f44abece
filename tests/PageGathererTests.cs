/*
 * Tests the page gathering form and its static helpers: the registry value its constructor writes,
 * the two-line message from the proxy button, GatherInfo on an item page whose script holds a
 * runParams object, downloads that bind a chosen local address, and a JSON round trip. Downloads
 * go either to the shared server or to a one-off listener that reports each caller's address.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class PageGathererTests : AppTest
    {
        public PageGathererTests(StubServer stub) : base(stub) { }

        [Fact]
        public void OpeningWritesTheIE11EmulationValue()
        {
            // Constructing the form is enough; the value is read back under the test process's own
            // executable name, as an int.
            using (new Form2())
            {
                string exe = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                Assert.Equal(11000, Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", exe, null));
            }
        }

        [Fact]
        public void ProxyButtonShowsSumAndLastIncrement_BlankThrows()
        {
            using (var form = new Form2())
            {
                var box = Field<TextBox>(form, "fmUrl");
                // Spaces around the number are accepted; the expected message is two numbers on
                // lines separated by CRLF.
                box.Text = " 3 ";
                Assert.Equal(new[] { "262488\r\n11232" }, Messages(() => Call(form, "button3_Click", form, EventArgs.Empty)));
                box.Text = "";
                // A blank box throws FormatException, which Call rethrows unwrapped.
                Assert.Throws<FormatException>(() => Call(form, "button3_Click", form, EventArgs.Empty));
            }
        }

        [Fact]
        public void GatherInfoParsesAnItemPage_WithoutRunParamsThrows()
        {
            // This is a minimal item page: runParams holds each module as a small literal, with
            // two SKUs whose attributes pair with the two property values, and another statement
            // follows the object.
            const string page = "<html><script> window.runParams = {data:{"
                + "\"breadCrumbPathList\":[{\"name\":\"Home\"},{\"name\":\"Phones\"}],\"crossLinkGroupList\":[],"
                + "\"freightItemModule\":{\"company\":\"EMS\",\"deliveryDateDisplay\":\"Dec 20\",\"discount\":0},\"groupShareModule\":{},"
                + "\"imageModule\":{\"imagePathList\":[\"a.jpg\"],\"summImagePathList\":[\"s.jpg\"]},\"middleBannerModule\":{},"
                + "\"priceModule\":{\"multiUnitName\":\"pieces\"},\"quantityModule\":{},"
                + "\"skuModule\":{\"productSKUPropertyList\":[{\"skuPropertyValues\":[{\"propertyValueDefinitionName\":\"Red\",\"skuPropertyImagePath\":\"r.jpg\"},"
                + "{\"propertyValueDefinitionName\":\"Blue\",\"skuPropertyImagePath\":\"b.jpg\"}]}],"
                + "\"skuPriceList\":[{\"skuAttr\":\"14:1\",\"skuId\":1,\"skuVal\":{\"availQuantity\":5}},{\"skuAttr\":\"14:2\",\"skuId\":2,\"skuVal\":{\"availQuantity\":3}}],"
                + "\"warrantyDetailJson\":\"\"},"
                + "\"storeModule\":{\"productId\":1,\"storeName\":\"S\",\"storeNum\":9},\"titleModule\":{\"subject\":\"Phone\",\"tradeCount\":7},\"webEnv\":{}}};\n"
                + "var GaData = {};</script></html>";
            using (var form = new Form2())
            {
                // Only the absence of exceptions is checked. The full page passes, and so does a
                // page on another host without runParams, while the item host with no script
                // throws IndexOutOfRangeException.
                form.GatherInfo(page, "https://www.aliexpress.com/item/1.html");
                form.GatherInfo("<html><body>old layout</body></html>", "https://example.com/");
                Assert.Throws<IndexOutOfRangeException>(() => form.GatherInfo("<html></html>", "https://www.aliexpress.com/item/1.html"));
            }
        }

        [Fact]
        public void DownloadAndJsonHelpers()
        {
            Assert.Contains("夜半钟声", Form2.DownloadFile(Stub.Root + "ddk150706/3.html", IPAddress.Loopback));
            // An empty address gives a notice string rather than an exception.
            Assert.Equal("下载地址为空", Form2.DownloadFile("", IPAddress.Loopback));
            // Each client goes out from its own local address, also to a host another one reached.
            string[] locals = { "127.0.0.2", "127.0.0.3", "127.0.0.2" };
            // The listener answers each of the three requests with the caller's address, so each
            // result must equal the address its client bound; every 127.x address is loopback and
            // can be bound locally.
            Serve(locals.Length, request => request.RemoteEndPoint.Address.ToString(),
                url => Assert.Equal(locals, locals.Select(ip => Form2.DownloadFile(url, IPAddress.Parse(ip))).ToArray()));
            // A missing page gives null, whereas an unreachable host throws WebException.
            Assert.Null(Form2.DownloadData(Stub.Root + "missing.html"));
            Assert.Contains("夜半钟声", System.Text.Encoding.UTF8.GetString(Form2.DownloadData(Stub.Root + "ddk150706/3.html")));
            Assert.Throws<WebException>(() => Form2.DownloadData(Dead));

            var store = new Form2.ItemCodeAndShopCode { productId = 42, storeName = "店", storeNum = 7 };
            var back = Form2.GetObjectByJson<Form2.ItemCodeAndShopCode>(Form2.GetJsonByObject(store));
            // productId comes back as a long and storeNum as an int, so the expected array boxes
            // the same types, as 42L shows; otherwise the equality would fail.
            Assert.Equal(new object[] { 42L, "店", 7 }, new object[] { back.productId, back.storeName, back.storeNum });
            Assert.Throws<ArgumentNullException>(() => Form2.GetObjectByJson<Form2.Unit>(""));
        }
    }
}
