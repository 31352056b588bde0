/*
 * Cuts one source image into a grid of equally sized tiles, saves each tile as its own file and
 * can write HTML pages that put the grid back together. The caller sets the write-only properties
 * (source path, output base name, grid counts, tile size, format and HTML flag) before the form's
 * message loop runs. A timer enabled in InitializeComponent fires after 500 ms and starts
 * SplitPicture. SplitPicture saves the tiles while it updates the label and progress bar, then may
 * call CreateHTML twice, and finally enables OK. Clicking OK can open the saved page in a
 * PreviewForm dialog before the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace PictureSplit
{
	/// <summary>
    /// 分割图片的窗口
	/// </summary>
    public class Split_Form : System.Windows.Forms.Form
    {
        //保存文件名
        string saveFileName;
        /// <summary>
        /// Output base path: each tile name appends "_RRxCC" and an extension to it, and the HTML
        /// page appends ".htm".
        /// </summary>
        public string SaveFileName
        {
            set { saveFileName = value; }
        }

        private int widthNumber = 0; //切分列数
        public int WidthNumber
        {
            set { widthNumber = value; }
        }

        private int heightNumber = 0; //切分行数
        public int HeightNumber
        {
            set { heightNumber = value; }
        }

        /// <summary>
        /// Tile width in pixels; column j starts at x = j × widthPixel, so with 100-pixel tiles
        /// column 2 starts at x = 200.
        /// </summary>
        private int widthPixel = 0; //切分宽度
        public int WidthPixel
        {
            set { widthPixel = value; }
        }

        private int heightPixel = 0;  //切分高度
        public int HeightPixel
        {
            set { heightPixel = value; }
        }

        //原始图片的地址
        string sourceFileName;

        public string SourceFileName
        {
            set { sourceFileName = value; }
        }

        //保存的文件格式
        string saveFileFormat;
        ImageFormat imageFormat;

        /// <summary>
        /// Maps a lowercase name to both the ImageFormat passed to Save and the extension used in
        /// tile and page names; the match is case-sensitive, so a value such as "JPG" or "jpeg"
        /// falls to the JPEG default.
        /// </summary>
        public string SaveImageFormat
        {
            set {
                switch (value)
                { 
                    case "bmp":
                        imageFormat = ImageFormat.Bmp;
                        saveFileFormat = ".bmp";
                        break;
                    case "jpg":
                        imageFormat = ImageFormat.Jpeg;
                        saveFileFormat = ".jpg";
                        break;
                    case "gif":
                        imageFormat = ImageFormat.Gif;
                        saveFileFormat = ".gif";
                        break;
                    case "png":
                        imageFormat = ImageFormat.Png;
                        saveFileFormat = ".png";
                        break;
                    case "tiff":
                        imageFormat = ImageFormat.Tiff;
                        saveFileFormat = ".tiff";
                        break;
                    default:
                        imageFormat = ImageFormat.Jpeg;
                        saveFileFormat = ".jpg";
                        break;
                }
            }
        }

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar pgbSplit;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.CheckBox chkOpenHTML;
        //生成HTML文件
        bool isCreateHtml = false;
        /// <summary>
        /// Decides both whether SplitPicture writes pages and whether OK can open a preview.
        /// </summary>
        public bool IsCreateHtml
        {
            set { isCreateHtml = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public Split_Form()
        {
            InitializeComponent();
        }

		/// <summary>
		/// OK is enabled only after SplitPicture finishes; ShowDialog blocks, so this form closes
		/// only after the preview is dismissed.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
            if (isCreateHtml && chkOpenHTML.Checked)
            {
                PreviewForm previewForm = new PreviewForm();
                previewForm.HtmlFileName = saveFileName + ".htm";
                previewForm.ShowDialog();

            }
            this.Close();
        }

        //生成HTML文件
        private void CreateHTML(string path, int row, int col, string pictureName, string expandName, bool isDisplaySplitGrid)
        {
            // Writes path + ".htm", replacing any existing file, as a row × col table whose cells
            // point to pictureName + "_RRxCC" + expandName; row 0, column 1 with ".png" gives
            // "_00x01.png", the same name SplitPicture saved.
            string start = "<html>\r\n<head>\r\n" +
                "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=gb2312\">\r\n" +
                "<title>ATOM图片分割器生成网页</title>\r\n</head>\r\n";
            System.IO.StreamWriter sw = new System.IO.StreamWriter(path + ".htm",
                                                                    false, System.Text.Encoding.UTF8);
            sw.Write(start);
            sw.WriteLine("<body>\r\n");

            if (isDisplaySplitGrid)  //显示HTML网格
            {
                sw.WriteLine("<table border=\"1\" id=\"table1\" cellspacing=\"0\" cellpadding=\"0\" bordercolor=\"#FF0000\">");
            }
            else
            {
                sw.WriteLine("<table border=\"0\" id=\"table1\" cellspacing=\"0\" cellpadding=\"0\">");
            }

            // Rows form the outer loop so that each tr holds one image row, although the tiles
            // were saved column by column.
            for (int i = 0; i < row; i++)
            {
                sw.WriteLine("<tr>");
                for (int j = 0; j < col; j++)
                {
                    sw.WriteLine("<td><img border=\"0\" src=\"" + pictureName + "_" +
                        i.ToString("00") + "x" + j.ToString("00") + expandName + "\"></td>");
                }
                sw.WriteLine("</tr>");
            }

            sw.WriteLine("</table>\r\n");
            sw.WriteLine("</body>");
            sw.WriteLine("</html>");
            sw.Close();
        }

        //分割图片
        private void SplitPicture()
        {
            int tileCount = 0;
            using (Bitmap bp = new Bitmap(sourceFileName))
            {
                System.Drawing.Imaging.PixelFormat pf = bp.PixelFormat;

                // The maximum equals the tile count, e.g. 4 columns × 3 rows = 12, so the bar is
                // full after the last tile.
                pgbSplit.Maximum = widthNumber * heightNumber;

                //按列切分

                for (int j = 0; j < widthNumber; j++)
                {
                    for (int i = 0; i < heightNumber; i++)
                    {
                        // The tile origin for column 2, row 1 with 100 × 80 tiles is (200, 80).
                        Point p = new Point(j * widthPixel, i * heightPixel);
                        string strSaveFileName = "_" + i.ToString("00") + "x" + j.ToString("00") + saveFileFormat;
                        lblMessage.Text = "正在分割图片... 保存为 [" + saveFileName + strSaveFileName + "]";
                        // Each clone keeps the source pixel format and is widthPixel × heightPixel
                        // wherever it sits in the grid.
                        using (Bitmap tile = bp.Clone(new Rectangle(p.X, p.Y, widthPixel, heightPixel), pf))
                        {
                            tile.Save(saveFileName + strSaveFileName, imageFormat);
                        }
                        tileCount++;
                        pgbSplit.Value = tileCount;
                        // The split runs on the UI thread inside the timer tick, so this lets the
                        // label and progress bar repaint between tiles.
                        Application.DoEvents();
                    }
                }
            }

            lblMessage.Text = "分割完毕";

            //生成HTML文件
            if (isCreateHtml)
            {
                // Takes the segment after the last separator, e.g. "C:\out\pic" gives "pic", so
                // the saved page refers to tiles beside it by a relative name.
                string[] pathString = this.saveFileName.Split('\\', '/');
                string pathPictureName = pathString[pathString.GetUpperBound(0)];

                CreateHTML(saveFileName, heightNumber, widthNumber, pathPictureName, saveFileFormat, false);
                // A second page with red grid borders is written as temp.htm in the startup
                // folder; its src values use the full saveFileName so it still finds the tiles.
                CreateHTML(Application.StartupPath + "\\temp", heightNumber, widthNumber, saveFileName, saveFileFormat, true);
                lblMessage.Text += ",相应HTML文档保存为 [" + saveFileName + ".htm]";
                // The checkbox appears only once a page exists to open.
                chkOpenHTML.Visible = true;
            }

            btnOK.Enabled = true;
        }

        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Disabling first makes the split run once; otherwise a later tick handled during
            // DoEvents could start a second split.
            timer1.Enabled = false;    
            SplitPicture();
        }

		/// <summary>
		/// Disposes the designer container, which owns timer1, before the base form cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pgbSplit = new System.Windows.Forms.ProgressBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblFileName = new System.Windows.Forms.Label();
            this.chkOpenHTML = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(12, 20);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(95, 12);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "正在分割图片...";
            // 
            // pgbSplit
            // 
            this.pgbSplit.Location = new System.Drawing.Point(14, 46);
            this.pgbSplit.Name = "pgbSplit";
            this.pgbSplit.Size = new System.Drawing.Size(398, 10);
            this.pgbSplit.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pgbSplit.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(318, 83);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(252, 20);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(0, 12);
            this.lblFileName.TabIndex = 3;
            // 
            // chkOpenHTML
            // 
            this.chkOpenHTML.AutoSize = true;
            this.chkOpenHTML.Checked = true;
            this.chkOpenHTML.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOpenHTML.Location = new System.Drawing.Point(14, 83);
            this.chkOpenHTML.Name = "chkOpenHTML";
            this.chkOpenHTML.Size = new System.Drawing.Size(132, 16);
            this.chkOpenHTML.TabIndex = 4;
            this.chkOpenHTML.Text = "打开生成的HTML文档";
            this.chkOpenHTML.UseVisualStyleBackColor = true;
            this.chkOpenHTML.Visible = false;
            // 
            // Split_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 118);
            this.Controls.Add(this.chkOpenHTML);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pgbSplit);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Split_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ATOM图片分割";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
