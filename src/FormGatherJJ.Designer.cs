namespace WindowsFormsApplication1
{
    partial class FormGatherJJ
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ListView listView1;

        private System.Windows.Forms.ColumnHeader name;
        private System.Windows.Forms.ColumnHeader expectGrowth;
        private System.Windows.Forms.ColumnHeader expectWorthDate;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("");
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.listView1 = new System.Windows.Forms.ListView();
            this.name = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.expectGrowth = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.expectWorthDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name,
            this.expectGrowth,
            this.expectWorthDate});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Scrollable = false;
            this.listView1.Size = new System.Drawing.Size(212, 153);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // name
            // 
            this.name.Text = "名称";
            this.name.Width = 118;
            // 
            // expectGrowth
            // 
            this.expectGrowth.Text = "估值";
            this.expectGrowth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.expectGrowth.Width = 45;
            // 
            // expectWorthDate
            // 
            this.expectWorthDate.Text = "时间";
            this.expectWorthDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.expectWorthDate.Width = 45;
            // 
            // FormGatherJJ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(212, 153);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormGatherJJ";
            this.Load += new System.EventHandler(this.FormGatherJJ_Load);
            this.DoubleClick += new System.EventHandler(this.FormGatherJJ_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.windowMove_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.windowMove_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.windowMove_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
