/*
 * Drives the fund list form against the shared HTTP server: each test writes codes to the fixed
 * code file, builds the form and reads its ListView through reflection. The rows are checked
 * straight after the constructor, with no other call, so the code file has to be written first.
 * One test builds the form against a second server and then stops it, so the later refresh fails.
 * The drag test feeds mouse events to the private handlers in order: down, move, up, then move
 * again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WindowsFormsApplication1.Tests
{
    public class FundPanelTests : AppTest
    {
        public FundPanelTests(StubServer stub) : base(stub) { }

        /// <summary>
        /// Overwrites the file with one code per line; it must exist before the constructor runs,
        /// since the rows are read right after it.
        /// </summary>
        private static FormGatherJJ Open(params string[] codes)
        {
            File.WriteAllLines(@"D:\code.txt", codes);
            return new FormGatherJJ();
        }

        /// <summary>
        /// Turns each row into its subitem texts: column 0 is the name, 1 the change figure and 2
        /// the time.
        /// </summary>
        private static string[][] Rows(FormGatherJJ form)
        {
            return Field<ListView>(form, "listView1").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        [Fact]
        public void CodesInTheFileGiveOneRowEachInThatOrder()
        {
            using (var form = Open("110022", "000001"))
            {
                string[][] rows = Rows(form);
                Assert.Equal(new[] { "易方达消费行业股票", "华夏成长混合" }, rows.Select(r => r[0]));
                Assert.Equal(new[] { "-1.37", "0.52" }, rows.Select(r => r[1]));
                // The time must come through DateTime.Parse and then ToShortTimeString unchanged:
                // "14:05" passes, while "14:05:30" would come back as "14:05" and fail.
                Assert.All(rows, r => Assert.Equal(DateTime.Parse(r[2]).ToShortTimeString(), r[2]));
                Assert.Equal(new Size(212, 60), form.Size);
                Assert.False(Field<ListView>(form, "listView1").Enabled);
            }
        }

        [Fact]
        public void NoCodeFileShowsTheMessageAndEndsWithoutFetching()
        {
            // Any fetch would fail here, and the test expects only the one message.
            Environment.SetEnvironmentVariable("FUND_URL", Dead);
            var messages = Messages(() => RunMain());
            Assert.Equal(new[] { "请在D盘根目录下创建一个名为code的txt文档，然后把基金代码写入，每行一个" }, messages);
        }

        [Fact]
        public void AFailedFetchShowsTheErrorAndKeepsTheRows()
        {
            FormGatherJJ form;
            using (var server = new StubServer())
            {
                // The second server's addresses replace the shared ones, and disposing it stops
                // it, so the form is built online but refreshes against nothing.
                server.Point();
                form = Open("000001");
            }
            using (form)
            {
                // GatherContent is public and called directly; one error box is expected, and the
                // row from construction stays.
                var messages = Messages(form.GatherContent);
                Assert.StartsWith("采集过程中出现异常，异常原因：", Assert.Single(messages));
                Assert.Equal("华夏成长混合", Assert.Single(Rows(form))[0]);
            }
        }

        [Fact]
        public void LeftDragMovesTheWindowAndDoubleClickClosesIt()
        {
            // No using block: the double-click disposes the form.
            var form = Open("000001");
            form.Show();
            form.Location = new Point(100, 100);
            Call(form, "windowMove_MouseDown", form, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
            Call(form, "windowMove_MouseMove", form, new MouseEventArgs(MouseButtons.None, 0, 15, 20, 0));
            Assert.Equal(new Point(100, 100), form.Location);
            // Only the left button arms the drag: the point (10,10) is held, so the move to
            // (15,20) shifts the window by (5,10), from (100,100) to (105,110).
            Call(form, "windowMove_MouseDown", form, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Call(form, "windowMove_MouseMove", form, new MouseEventArgs(MouseButtons.Left, 0, 15, 20, 0));
            Assert.Equal(new Point(105, 110), form.Location);
            Call(form, "windowMove_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 15, 20, 0));
            Call(form, "windowMove_MouseMove", form, new MouseEventArgs(MouseButtons.None, 0, 30, 30, 0));
            Assert.Equal(new Point(105, 110), form.Location);
            Call(form, "FormGatherJJ_DoubleClick", form, EventArgs.Empty);
            Assert.True(form.IsDisposed);
        }
    }
}
