/*
 * Exercises the HtmlAgilityPackHelp helpers: a form-encoded POST answered by a one-request
 * listener, downloads and page loads from the shared server, images built from PNG bytes, and tag
 * and attribute lookups in a parsed snippet.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class HelperTests : AppTest
    {
        public HelperTests(StubServer stub) : base(stub) { }

        [Fact]
        public void PostDownloadAndLoad()
        {
            // The listener echoes the method, content type and body, so the result shows that the
            // body is sent as given, with the non-ASCII character not percent-encoded and read as
            // UTF-8 on both sides.
            Serve(1, request => request.HttpMethod + " " + request.ContentType + " " + new StreamReader(request.InputStream).ReadToEnd(),
                url => Assert.Equal("POST application/x-www-form-urlencoded a=1&b=中", new HtmlAgilityPackHelp().WebMethodPostData(url, "a=1&b=中")));
            // A page the server lacks is expected to give null rather than an exception.
            Assert.Null(HtmlAgilityPackHelp.DownloadData(Stub.Root + "missing.html"));
            Assert.Equal(3, HtmlAgilityPackHelp.LoadHtmlUrl(Stub.Root + "ddk150706/").DocumentNode.SelectNodes("//*[@id='list']/dl/dd").Count);
        }

        [Fact]
        public void ImageFromBytes()
        {
            using (var stream = new MemoryStream())
            {
                new Bitmap(3, 2).Save(stream, ImageFormat.Png);
                Assert.Equal(new Size(3, 2), HtmlAgilityPackHelp.GetImageByByte(stream.ToArray()).Size);
            }
            Assert.Null(HtmlAgilityPackHelp.GetImageByByte(null));
        }

        [Fact]
        public void FindHtmlNodeAndAttributeNames()
        {
            // The snippet has four spans: the outer SPAN, the one nested inside it, one with a
            // class, and y. An empty filter yields 3, so the nested span is not returned; the
            // filter "style| Class" drops the classed span, which leaves x and y.
            var doc = HtmlAgilityPackHelp.LoadHtmlDoc("<div><SPAN id='x'><span id='inner'></span></SPAN><p><span class='skip'></span><span id='y'></span></p></div>");
            Assert.Equal(new[] { "x", "y" }, HtmlAgilityPackHelp.FindHtmlNode(doc, "span", "style| Class").Select(n => n.Id));
            Assert.Equal(3, HtmlAgilityPackHelp.FindHtmlNode(doc, "Span", "").Count);
            // The attribute name is matched after trimming and without regard to case.
            Assert.True(HtmlAgilityPackHelp.IsExistsHtmlNodeAttributeName(doc.GetElementbyId("x"), " ID "));
            Assert.False(HtmlAgilityPackHelp.IsExistsHtmlNodeAttributeName(doc.GetElementbyId("x"), "class"));
        }
    }
}
