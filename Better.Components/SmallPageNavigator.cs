/*
 * Pages through data fetched by a caller-supplied delegate and shows each page through a
 * BindingSource. The caller sets BindingSrc and GetPagerDataExternal, then calls GetData. GetData
 * asks the delegate for one page by page size and page number and takes the total record count
 * from its out parameter. It then works out the page count, refreshes both labels and enables only
 * the navigation buttons that lead somewhere. The first, previous, next, last and go buttons move
 * _CurrentPageNum, reload through GetData and then raise SearchComplete with the clicked button as
 * sender.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
namespace Better.Components
{
    /// <summary>
    /// 小型分页控件
    /// </summary>
    public class SmallPageNavigator : UserControl
    {
        /// <summary>
        /// GetData replaces this source's DataSource with each page the delegate returns.
        /// </summary>
        private BindingSource _BindingSource;

        private int _PagesCount = 1;//总的页数
        private int _CurrentPageNum = 1;//当前页
        private int _RecordsCountPerPage = 10;//设置每页中显示的记录条数
        private int _RecordsCount = 0;//记录条数
        /// <summary>
        /// {0} takes the page size and {1} the total, matching the argument order in
        /// SetPageAndRecordPrompt; 25 records at 10 per page reads "共25条,10条/页".
        /// </summary>
        private string _promptRecordsFormat = "共{1}条,{0}条/页";
        private string _promptPagesFormat = "/{0}页";
        private GetPagerData _GetExternalPagerData = null;//外部传入的数据源
        private IContainer components = null;
        private Panel panel1;
        protected Button btnNext;
        protected Button btnLast;
        protected Button btnPre;
        protected Button btnFirst;
        private Button btnGo;
        protected Label lblPages;
        private Label lblPrompt;
        private BetterTextBox txtPageNum;

        /// <summary>
        /// 总的页数
        /// </summary>
        public int PagesCount
        {
            get { return this._PagesCount; }
        }
        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrentPageNum
        {
            set { this._CurrentPageNum = value; }
            get { return this._CurrentPageNum; }
        }
        /// <summary>
        /// 每页中显示的记录条数
        /// </summary>
        public int RecordsCountPerPage
        {
            set { this._RecordsCountPerPage = value; }
            get { return this._RecordsCountPerPage; }
        }

        /// <summary>
        /// 最大可输入的每页条数
        /// </summary>
        public int MaxPageSize { get; set; }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int RecordsCount
        {
            get { return this._RecordsCount; }
        }

        /// <summary>
        /// pager事件
        /// </summary>
        public event EventHandler SearchComplete = null;

        /// <summary>
        /// 绑定的表数据源
        /// </summary>
        public BindingSource BindingSrc
        {
            set { _BindingSource = value; }
            get { return _BindingSource; }
        }

        private void DisabledNavigatorBtn()
        {
            this.btnFirst.Enabled = false;
            this.btnPre.Enabled = false;
            this.btnNext.Enabled = false;
            this.btnLast.Enabled = false;
            this.btnGo.Enabled = false;
            this.txtPageNum.ReadOnly = true;
        }

        /// <summary>
        /// 外部提供的数据获取方法
        /// </summary>
        public GetPagerData GetPagerDataExternal
        {
            // Each assignment adds the delegate with += rather than replacing it; if several are
            // attached, the call returns the last one's data and record count.
            set { this._GetExternalPagerData += value; }
        }

        /// <summary>
        /// 控件的初始化
        /// </summary>
        public SmallPageNavigator()
        {
            InitializeComponent();
            this.RecordsCountPerPage = 10;
            this.BindingSrc = null;//初始化欠数据源

            // With no data yet, the labels show zero records and one page.
            this.SetPageAndRecordPrompt();
        }

        /// <summary>
        /// 使用小尺寸样式。
        /// </summary>
        public void SetSmallSize()
        {
            // Leaves icon-only buttons 24 pixels wide, then rechains every following control 1
            // pixel to the right of the one before, so the labels and page box follow the narrower
            // buttons.
            btnFirst.Width = 24;
            btnFirst.Text = "";
            btnPre.Width = 24;
            btnPre.Text = "";
            btnNext.Text = "";
            btnLast.Text = "";
            btnNext.Width = 24;
            btnLast.Width = 24;

            btnPre.Left = btnFirst.Left + btnFirst.Size.Width + 1;
            btnNext.Left = btnPre.Left + btnPre.Width + 1;
            btnLast.Left = btnNext.Left + btnNext.Width + 1;
            lblPrompt.Left = btnLast.Left + btnLast.Width + 1;
            btnGo.Left = lblPrompt.Left + lblPrompt.Width + 1;
            txtPageNum.Left = btnGo.Left + btnGo.Width + 1;
            lblPages.Left = txtPageNum.Left + txtPageNum.Width + 1;
        }

        /// <summary>
        /// 设置记录及页码提示
        /// </summary>
        private void SetPageAndRecordPrompt()
        {
            lblPrompt.Text = string.Format(this._promptRecordsFormat, this._RecordsCountPerPage, this._RecordsCount);
            lblPages.Text = string.Format(this._promptPagesFormat, this._PagesCount);
        }

        #region 按钮事件
        //第一页(首页)
        private void btnFirst_Click(object sender, EventArgs e)
        {
            this._CurrentPageNum = 1;
            FindDataAndShow();
            if (SearchComplete != null)
                this.SearchComplete(this.btnFirst, e);
        }
        //上一页
        private void btnPre_Click(object sender, EventArgs e)
        {
            // Stays at page 1 rather than going to 0, but still reloads and raises SearchComplete.
            if (this._CurrentPageNum > 1)
                this._CurrentPageNum -= 1;
            FindDataAndShow();
            if (SearchComplete != null)
                this.SearchComplete(this.btnPre, e);
        }
        // 下一页
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Stops at the last page; the reload and the event still happen.
            if (this._CurrentPageNum < this._PagesCount)
                this._CurrentPageNum += 1;
            FindDataAndShow();
            if (SearchComplete != null)
                this.SearchComplete(this.btnNext, e);
        }
        // 尾页
        private void btnLast_Click(object sender, EventArgs e)
        {
            this._CurrentPageNum = this._PagesCount;
            FindDataAndShow();
            if (SearchComplete != null)
                this.SearchComplete(this.btnLast, e);
        }
        // 获取数据并显示
        private void FindDataAndShow()
        {
            this.GetData();
        }
        #endregion 按钮事件

        /// <summary>
        /// 外部调用时使用的获取数据方法。
        /// </summary>
        public void GetData()
        {
            // Without both the delegate and a binding source, nothing is fetched and all
            // navigation is disabled. DataSource is cleared before the delegate runs, so if the
            // delegate throws, the source is left empty rather than showing the previous page.
            if (this._GetExternalPagerData != null && this._BindingSource != null)//获取数据源中的数据
            {
                this._BindingSource.DataSource = null;
                int RecordCount = 0;

                //当外部未传值时，采用为控件指定的最大输入值作为每页数据条数
                if (this.RecordsCountPerPage == 0)
                {
                    // A page size of 0 falls back to MaxPageSize when that is positive; otherwise
                    // 0 reaches the delegate and the page count below stays 1.
                    if (this.MaxPageSize > 0) this.RecordsCountPerPage = this.MaxPageSize;
                }
                //获得外部数据源
                this._BindingSource.DataSource = this._GetExternalPagerData(this._RecordsCountPerPage, this.CurrentPageNum, out RecordCount);
                // The count is used as the total over all pages: it feeds both the prompt and the
                // page count.
                this._RecordsCount = RecordCount;//获得记录总数
                //计算分页总页数：
                if (this.RecordsCountPerPage > 0)//避免除零异常
                {
                    // Ceiling division: 25 records at 10 per page gives 25 % 10 = 5, so 2 + 1 = 3
                    // pages; 20 records gives exactly 2. Zero records gives 0 pages, which takes
                    // the disabled branch below and shows "/0页".
                    if (this._RecordsCount % this.RecordsCountPerPage > 0)//总的页数
                        this._PagesCount = (this._RecordsCount / this.RecordsCountPerPage) + 1;//有余数时应加一页
                    else
                        this._PagesCount = this._RecordsCount / this.RecordsCountPerPage;
                }
                else this._PagesCount = 1;

                this.txtPageNum.Text = this._CurrentPageNum.ToString();
                this.txtPageNum.IntMaxValue = this._PagesCount;
                this.SetPageAndRecordPrompt();

                //分页控制
                if (this._PagesCount > 1)
                {
                    // Example: page 1 of 3 disables first and previous and enables next and last;
                    // page 3 does the reverse.
                    btnFirst.Enabled = this._CurrentPageNum != 1;
                    btnPre.Enabled = this._CurrentPageNum > 1;
                    btnNext.Enabled = this._CurrentPageNum < this._PagesCount;
                    btnLast.Enabled = this._CurrentPageNum != this._PagesCount;
                    btnGo.Enabled = true;
                    this.txtPageNum.ReadOnly = false;
                }
                else
                {
                    // With one page or none, every button is disabled and the page box becomes
                    // read-only.
                    DisabledNavigatorBtn();//禁用导航按钮
                }
            }
            else//不能获取数据源中的数据
            {
                DisabledNavigatorBtn();//禁用导航按钮
            }
        }

        /// <summary>
        /// 外部调用时使用的获取数据方法。
        /// </summary>
        /// <param name="pageNum">页号</param>
        public void GetData(int pageNum)
        {
            // The page number is not checked against PagesCount; the delegate receives it as
            // given.
            this._CurrentPageNum = pageNum;
            this.GetData();
        }

        #region 设置作为输入框时的事件

        private void btnGo_Click(object sender, EventArgs e)
        {
            // Loads the page typed in the box, then raises SearchComplete with btnGo as sender, as
            // the arrow buttons do.
            this._CurrentPageNum = txtPageNum.IntValue;
            //清空BingingSource的数据源
            this.GetData();
            //执行事件
            if (SearchComplete != null)
                this.SearchComplete(this.btnGo, e);
        }

        private void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            if (btnGo.Enabled == false) btnGo.Enabled = true;
        }

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtPageNum = new Better.Components.BetterTextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.lblPages = new System.Windows.Forms.Label();
            this.btnGo = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnPre = new System.Windows.Forms.Button();
            this.btnFirst = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtPageNum);
            this.panel1.Controls.Add(this.lblPrompt);
            this.panel1.Controls.Add(this.lblPages);
            this.panel1.Controls.Add(this.btnGo);
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Controls.Add(this.btnLast);
            this.panel1.Controls.Add(this.btnPre);
            this.panel1.Controls.Add(this.btnFirst);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(396, 32);
            this.panel1.TabIndex = 0;
            // 
            // txtPageNum
            // 
            this.txtPageNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.txtPageNum.Border.Class = "TextBoxBorder";
            this.txtPageNum.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtPageNum.DoubleMaxValue = 0D;
            this.txtPageNum.DoubleMinValue = 0D;
            this.txtPageNum.FiledType = Better.Components.InputType.Normal;
            this.txtPageNum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtPageNum.IntMaxValue = 0;
            this.txtPageNum.IntMinValue = 0;
            this.txtPageNum.Location = new System.Drawing.Point(308, 4);
            this.txtPageNum.Name = "txtPageNum";
            this.txtPageNum.NeedNumValid = false;
            this.txtPageNum.NullChecked = false;
            this.txtPageNum.PerErrorMsg = "";
            this.txtPageNum.PreventEnterBeep = true;
            this.txtPageNum.Size = new System.Drawing.Size(33, 21);
            this.txtPageNum.TabIndex = 13;
            this.txtPageNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblPrompt
            // 
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new System.Drawing.Point(121, 10);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(41, 12);
            this.lblPrompt.TabIndex = 11;
            this.lblPrompt.Text = "记录数";
            // 
            // lblPages
            // 
            this.lblPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPages.AutoSize = true;
            this.lblPages.Location = new System.Drawing.Point(341, 8);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(53, 12);
            this.lblPages.TabIndex = 10;
            this.lblPages.Text = "/10000页";
            // 
            // btnGo
            // 
            this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGo.Location = new System.Drawing.Point(282, 2);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(25, 23);
            this.btnGo.TabIndex = 9;
            this.btnGo.Text = "go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnNext
            // 
            this.btnNext.Image = global::Better.Components.Properties.Resources.next16;
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNext.Location = new System.Drawing.Point(62, 4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(24, 23);
            this.btnNext.TabIndex = 6;
            this.btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Image = global::Better.Components.Properties.Resources.last16;
            this.btnLast.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLast.Location = new System.Drawing.Point(92, 4);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(25, 23);
            this.btnLast.TabIndex = 3;
            this.btnLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnPre
            // 
            this.btnPre.Image = global::Better.Components.Properties.Resources.previous16;
            this.btnPre.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPre.Location = new System.Drawing.Point(31, 4);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(24, 23);
            this.btnPre.TabIndex = 4;
            this.btnPre.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Image = global::Better.Components.Properties.Resources.first16;
            this.btnFirst.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFirst.Location = new System.Drawing.Point(1, 4);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(24, 23);
            this.btnFirst.TabIndex = 5;
            this.btnFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // SmallPageNavigator
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SmallPageNavigator";
            this.Size = new System.Drawing.Size(396, 32);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion
	}

}
