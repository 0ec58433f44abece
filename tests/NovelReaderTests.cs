/*
 * Tests the novel reader form. Its constructor fills the chapter drop-down from the shared server,
 * the button click fetches the picked chapter into the rich text box, failures appear as message
 * boxes, and a double-click appends a bookmark line to a fixed file and closes the form. Main is
 * started with the form's name as its argument, with NOVEL_URL aimed either at a dead address or
 * at a page without the chapter list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class NovelReaderTests : AppTest
    {
        public NovelReaderTests(StubServer stub) : base(stub) { }

        [Fact]
        public void ChapterTitlesFillTheDropDown_NoSiteClosesTheReader()
        {
            using (var form = new FormGatherXS())
            {
                Assert.Equal(new object[] { "第一章 山村少年", "第二章 初入宗门", "第三章 夜半钟声" }, Field<ComboBox>(form, "fmChapter").Items.Cast<object>());
            }
            Environment.SetEnvironmentVariable("NOVEL_URL", Dead);
            // A dead address gives two boxes in order: the exception text first, then the failure
            // notice.
            var messages = Messages(() => RunMain("FormGatherXS"));
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("采集过程中出现异常，异常原因：", messages[0]);
            Assert.Equal("获取失败", messages[1]);
            // The fund API's answer: a page without the chapter list.
            Environment.SetEnvironmentVariable("NOVEL_URL", Stub.Root + "v1/fund?code=");
            Assert.Equal(new[] { "获取失败" }, Messages(() => RunMain("FormGatherXS")));
        }

        /// <summary>
        /// Selects a chapter by its index in the drop-down, clicks the button and returns the texts
        /// of the boxes shown.
        /// </summary>
        private static List<string> Get(FormGatherXS form, int index)
        {
            Field<ComboBox>(form, "fmChapter").SelectedIndex = index;
            return Messages(() => Call(form, "button1_Click", form, EventArgs.Empty));
        }

        [Fact]
        public void GetShowsThePickedChapter_NothingPickedChangesNothing_FailuresAreShown()
        {
            using (var form = new FormGatherXS())
            {
                var text = Field<RichTextBox>(form, "richTextBox1");
                // This call runs outside Messages, so any box shown here would stay open; with
                // nothing picked, the text is expected to stay empty.
                Call(form, "button1_Click", form, EventArgs.Empty);
                Assert.Equal("", text.Text);
                Assert.Empty(Get(form, 1));
                Assert.Equal("山门高耸入云，石阶一级一级延伸到看不见的地方。", text.Text);
                // The caret is expected back at the start of the loaded chapter.
                Assert.Equal(0, text.SelectionStart);
            }
            FormGatherXS offline;
            using (var server = new StubServer())
            {
                // As in the fund tests, the form is built against a second server that is then
                // stopped, so only the fetch fails.
                server.Point();
                offline = new FormGatherXS();
            }
            using (offline)
            {
                Assert.StartsWith("采集过程中出现异常，异常原因：", Assert.Single(Get(offline, 1)));
            }
            // With a query in the site root every page is the chapter list, which has no #content.
            Environment.SetEnvironmentVariable("NOVEL_URL", Stub.Root + "ddk150706/?");
            using (var form = new FormGatherXS())
            {
                Assert.Equal(new[] { "获取失败" }, Get(form, 1));
            }
        }

        [Fact]
        public void DoubleClickAppendsTheBookmarkAndCloses()
        {
            // The bookmark file's path is fixed; the test creates its folder and seeds one line so
            // that the append can be checked.
            const string path = @"C:\Users\admin\Desktop\文件总集\日常\其他\write.txt";
            Directory.CreateDirectory(@"C:\Users\admin\Desktop\文件总集\日常\其他");
            File.WriteAllText(path, "old\r\n");
            // No using block: the double-click disposes the form.
            var form = new FormGatherXS();
            form.Show();
            // Index 2 picks the third title, yet the line records 2, so the bookmark holds the
            // drop-down index. The pattern requires the old line to be kept and exactly one line
            // appended: an eight-digit date, a time and that index.
            Field<ComboBox>(form, "fmChapter").SelectedIndex = 2;
            Call(form, "button1_Click", form, EventArgs.Empty);
            Call(form, "richTextBox1_DoubleClick", form, EventArgs.Empty);
            Assert.Matches(@"^old\r\n【\d{8} \d\d:\d\d:\d\d】 第：2 章。\r\n$", File.ReadAllText(path));
            Assert.True(form.IsDisposed);
        }
    }
}
