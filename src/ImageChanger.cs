/*
 * A Windows Forms viewer and batch tool for one loaded image and the other files of its folder. It
 * is built around an ImageClass1 instance that holds the loaded original and the conversion
 * settings. Menus write settings into that instance, and the Tools commands hand batch conversion
 * and thumbnail work to it. A displayed result passes through two bitmaps: bmpTemp, a working copy
 * that size cycling, cutting and colour shifts change, and bmpDisplay, a copy of bmpTemp or of a
 * scrolled section of it that the picture box shows. Saving writes bmpTemp, and the size, cut and
 * colour handlers here only read ImageClass1's own bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace ImageChanger
{
	public class ImageChanger : System.Windows.Forms.Form
	{
		#region プロパティ宣言
		public const string strVersion = "07.03.30";
		
		/// <summary>
		/// Shown in the version box, and passed as the argument when the home page item starts its
		/// external program.
		/// </summary>
		private const string strInternet = "http://www.imagetool.example";
		private const string strEmail = "support@imagetool.example";
		/// <summary>
		/// Horizontal padding added to the image width in imageDisplayA, used only when the image
		/// is at least 640 pixels wide; narrower images get a fixed client width of 670.
		/// </summary>
		private const int iPlusX = 30;			//　ウィンドウサイズ微調整
		/// <summary>
		/// Vertical padding always added to the image height in imageDisplayA, leaving room for the
		/// controls above the picture box and the scroll bar below it.
		/// </summary>
		private const int iPlusY = 110;			//　ウィンドウサイズ微調整

		/// <summary>
		/// Holds the loaded original, its path parts and the conversion settings; menus write its
		/// properties and the Tools commands call into it.
		/// </summary>
		private ImageClass1 myImage;
		/// <summary>
		/// Working copy that edits apply to and that saving writes; imageDisplay and the clear
		/// button rebuild it from myImage.Bmp, and the size-cycle and cut handlers replace it.
		/// </summary>
		private Bitmap bmpTemp;
		/// <summary>
		/// The bitmap assigned to the picture box, always a fresh copy of bmpTemp or of a scrolled
		/// section, so disposing and replacing bmpTemp does not pull the image out from under the
		/// control.
		/// </summary>
		private Bitmap bmpDisplay;
		/// <summary>
		/// Width/height pairs at even/odd indexes: 200x150, 640x480, 800x600, 1024x768, 1400x1050;
		/// button2_Click steps through them by the current width.
		/// </summary>
		private int[] iaImageSize = {200,150,640,480,800,600,1024,768,1400,1050};
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mmuFile;
		private System.Windows.Forms.MenuItem mmnFileOpen;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.OpenFileDialog ofd;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem mnuQt25;
		private System.Windows.Forms.MenuItem mnuQt50;
		private System.Windows.Forms.MenuItem mnuQt75;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuSize1024;
		private System.Windows.Forms.MenuItem mnuSize800;
		private System.Windows.Forms.MenuItem mnuSize640;
		private System.Windows.Forms.MenuItem mnuSize200;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuJPEG;
		private System.Windows.Forms.MenuItem mnuBITMAP;
		private System.Windows.Forms.MenuItem mnuSave;
		private System.Windows.Forms.MenuItem mnuTool;
		private System.Windows.Forms.MenuItem mnuChange;
		private System.Windows.Forms.MenuItem mnuThmbnail;
		private System.Windows.Forms.MenuItem mnuSizeNochange;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuPatternJALVORIA;
		private System.Windows.Forms.MenuItem mnuPatternPic;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem mnuThumSortUP;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem mnuThumSortDown;
		private System.Windows.Forms.MenuItem mnuNoToLarge;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem17;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem mnuSet;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// Cut anchor 1 to 9 in reading order (1 top left, 5 centre, 9 bottom right), set from the
		/// menu item index plus one; it starts at the centre.
		/// </summary>
		private int iCutPos = 5;
		private System.Windows.Forms.MenuItem mnuQt100;
		private System.Windows.Forms.MenuItem menuItem22;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem mnuQt05;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.Button button10;
		private System.Windows.Forms.VScrollBar vScrollBar1;
		private System.Windows.Forms.HScrollBar hScrollBar1;
		private System.Windows.Forms.Button button12;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.TextBox textBox7;
		private System.Windows.Forms.TextBox textBox6;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private MenuItem menuBase64Open;
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		public static void Main() 
		{
			// Runs the message loop on this form until it closes or Application.Exit is called;
			// STAThread gives the UI thread the single-threaded apartment that the file dialogs
			// need.
			Application.Run(new ImageChanger());
		}

		#region コンストラクタ、デストラクタ
		/// <summary>
		/// 起動
		/// </summary>
		public ImageChanger()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			
			// The settings start at whatever ImageClass1's constructor gives them; the Settings
			// menu reads them back each time it opens.
			myImage = new ImageClass1();	
		}
		
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components, including the main menu, are disposed only on an explicit
			// dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageChanger));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.mmuFile = new System.Windows.Forms.MenuItem();
			this.mmnFileOpen = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.menuItem22 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuSet = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuQt05 = new System.Windows.Forms.MenuItem();
			this.mnuQt25 = new System.Windows.Forms.MenuItem();
			this.mnuQt50 = new System.Windows.Forms.MenuItem();
			this.mnuQt75 = new System.Windows.Forms.MenuItem();
			this.mnuQt100 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuSizeNochange = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.mnuSize1024 = new System.Windows.Forms.MenuItem();
			this.mnuSize800 = new System.Windows.Forms.MenuItem();
			this.mnuSize640 = new System.Windows.Forms.MenuItem();
			this.mnuSize200 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuJPEG = new System.Windows.Forms.MenuItem();
			this.mnuBITMAP = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuPatternJALVORIA = new System.Windows.Forms.MenuItem();
			this.mnuPatternPic = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuThumSortUP = new System.Windows.Forms.MenuItem();
			this.mnuThumSortDown = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.mnuNoToLarge = new System.Windows.Forms.MenuItem();
			this.mnuTool = new System.Windows.Forms.MenuItem();
			this.mnuChange = new System.Windows.Forms.MenuItem();
			this.mnuThmbnail = new System.Windows.Forms.MenuItem();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.ofd = new System.Windows.Forms.OpenFileDialog();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.button11 = new System.Windows.Forms.Button();
			this.button10 = new System.Windows.Forms.Button();
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.button12 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.textBox7 = new System.Windows.Forms.TextBox();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.menuBase64Open = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mmuFile,
            this.mnuSet,
            this.mnuTool,
            this.menuItem5});
			// 
			// mmuFile
			// 
			this.mmuFile.Index = 0;
			this.mmuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mmnFileOpen,
            this.menuBase64Open,
            this.mnuSave,
            this.menuItem22,
            this.mnuFileExit});
			this.mmuFile.Text = "ファイル(&F)";
			// 
			// mmnFileOpen
			// 
			this.mmnFileOpen.Index = 0;
			this.mmnFileOpen.Text = "開く(&O)";
			this.mmnFileOpen.Click += new System.EventHandler(this.mmnFileOpen_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Index = 2;
			this.mnuSave.Text = "上書き保存(&S)";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// menuItem22
			// 
			this.menuItem22.Index = 3;
			this.menuItem22.Text = "名前を付けて保存(&A)";
			this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 4;
			this.mnuFileExit.Text = "終了(&X)";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuSet
			// 
			this.mnuSet.Index = 1;
			this.mnuSet.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem2,
            this.menuItem1,
            this.menuItem3,
            this.menuItem4,
            this.menuItem6,
            this.menuItem8,
            this.mnuNoToLarge});
			this.mnuSet.Text = "設定(&S)";
			this.mnuSet.Popup += new System.EventHandler(this.mnuSet_Popup);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuQt05,
            this.mnuQt25,
            this.mnuQt50,
            this.mnuQt75,
            this.mnuQt100});
			this.menuItem2.Text = "画像品質(&Q)";
			// 
			// mnuQt05
			// 
			this.mnuQt05.Index = 0;
			this.mnuQt05.Text = "&05";
			this.mnuQt05.Click += new System.EventHandler(this.mnuQt05_Click);
			// 
			// mnuQt25
			// 
			this.mnuQt25.Index = 1;
			this.mnuQt25.Text = "&25";
			this.mnuQt25.Click += new System.EventHandler(this.mnuQt25_Click);
			// 
			// mnuQt50
			// 
			this.mnuQt50.Index = 2;
			this.mnuQt50.Text = "&50";
			this.mnuQt50.Click += new System.EventHandler(this.mnuQt50_Click);
			// 
			// mnuQt75
			// 
			this.mnuQt75.Index = 3;
			this.mnuQt75.Text = "&75";
			this.mnuQt75.Click += new System.EventHandler(this.mnuQt75_Click);
			// 
			// mnuQt100
			// 
			this.mnuQt100.Index = 4;
			this.mnuQt100.Text = "&100";
			this.mnuQt100.Click += new System.EventHandler(this.mnuQt100_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSizeNochange,
            this.menuItem20,
            this.mnuSize1024,
            this.mnuSize800,
            this.mnuSize640,
            this.mnuSize200});
			this.menuItem1.Text = "出力サイズ(&S)";
			// 
			// mnuSizeNochange
			// 
			this.mnuSizeNochange.Index = 0;
			this.mnuSizeNochange.Text = "&NoChange";
			this.mnuSizeNochange.Click += new System.EventHandler(this.mnuSizeNochange_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 1;
			this.menuItem20.Text = "1400X&1050";
			this.menuItem20.Click += new System.EventHandler(this.menuItem20_Click);
			// 
			// mnuSize1024
			// 
			this.mnuSize1024.Index = 2;
			this.mnuSize1024.Text = "1024X&768";
			this.mnuSize1024.Click += new System.EventHandler(this.mnuSize1024_Click);
			// 
			// mnuSize800
			// 
			this.mnuSize800.Index = 3;
			this.mnuSize800.Text = "&800X600";
			this.mnuSize800.Click += new System.EventHandler(this.mnuSize800_Click);
			// 
			// mnuSize640
			// 
			this.mnuSize640.Index = 4;
			this.mnuSize640.Text = "&640X480";
			this.mnuSize640.Click += new System.EventHandler(this.mnuSize640_Click);
			// 
			// mnuSize200
			// 
			this.mnuSize200.Index = 5;
			this.mnuSize200.Text = "&200X150";
			this.mnuSize200.Click += new System.EventHandler(this.mnuSize200_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuJPEG,
            this.mnuBITMAP});
			this.menuItem3.Text = "出力フォーマット(&F)";
			// 
			// mnuJPEG
			// 
			this.mnuJPEG.Index = 0;
			this.mnuJPEG.Text = "&JPEG";
			this.mnuJPEG.Click += new System.EventHandler(this.mnuJPEG_Click);
			// 
			// mnuBITMAP
			// 
			this.mnuBITMAP.Index = 1;
			this.mnuBITMAP.Text = "&BITMAP";
			this.mnuBITMAP.Click += new System.EventHandler(this.mnuBITMAP_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPatternJALVORIA,
            this.mnuPatternPic});
			this.menuItem4.Text = "ファイルパターン(&P)";
			// 
			// mnuPatternJALVORIA
			// 
			this.mnuPatternJALVORIA.Index = 0;
			this.mnuPatternJALVORIA.Text = "先頭二文字と拡張子(&S)";
			this.mnuPatternJALVORIA.Click += new System.EventHandler(this.mnuPatternJALVORIA_Click);
			// 
			// mnuPatternPic
			// 
			this.mnuPatternPic.Index = 1;
			this.mnuPatternPic.Text = "拡張子のみ(&E)";
			this.mnuPatternPic.Click += new System.EventHandler(this.mnuPatternPic_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuThumSortUP,
            this.mnuThumSortDown,
            this.menuItem7});
			this.menuItem6.Text = "サムネイルソート(&N)";
			// 
			// mnuThumSortUP
			// 
			this.mnuThumSortUP.Index = 0;
			this.mnuThumSortUP.Text = "昇順(&S)";
			this.mnuThumSortUP.Click += new System.EventHandler(this.mnuThumSortUP_Click);
			// 
			// mnuThumSortDown
			// 
			this.mnuThumSortDown.Index = 1;
			this.mnuThumSortDown.Text = "降順(&D)";
			this.mnuThumSortDown.Click += new System.EventHandler(this.mnuThumSortDown_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "無し(&N)";
			this.menuItem7.Click += new System.EventHandler(this.mnuThumSortNo_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 5;
			this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem9,
            this.menuItem10,
            this.menuItem11,
            this.menuItem12,
            this.menuItem13,
            this.menuItem14,
            this.menuItem15,
            this.menuItem16,
            this.menuItem17});
			this.menuItem8.Text = "切り取り位置(&C)";
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 0;
			this.menuItem9.Text = "左上(&1)";
			this.menuItem9.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "中上(&2)";
			this.menuItem10.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 2;
			this.menuItem11.Text = "右上(&3)";
			this.menuItem11.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 3;
			this.menuItem12.Text = "中左(&4)";
			this.menuItem12.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 4;
			this.menuItem13.Text = "中央(&5)";
			this.menuItem13.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 5;
			this.menuItem14.Text = "中右(&6)";
			this.menuItem14.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 6;
			this.menuItem15.Text = "左下(&7)";
			this.menuItem15.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 7;
			this.menuItem16.Text = "中下(&8)";
			this.menuItem16.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 8;
			this.menuItem17.Text = "右下(&9)";
			this.menuItem17.Click += new System.EventHandler(this.mnuCutPos_Click);
			// 
			// mnuNoToLarge
			// 
			this.mnuNoToLarge.Index = 6;
			this.mnuNoToLarge.Text = "拡大禁止(&K)";
			this.mnuNoToLarge.Click += new System.EventHandler(this.mnuNoToLarge_Click);
			// 
			// mnuTool
			// 
			this.mnuTool.Index = 2;
			this.mnuTool.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuChange,
            this.mnuThmbnail,
            this.mnuCut,
            this.menuItem23});
			this.mnuTool.Text = "ツール(&T)";
			// 
			// mnuChange
			// 
			this.mnuChange.Index = 0;
			this.mnuChange.Text = "一括変換(&T)";
			this.mnuChange.Click += new System.EventHandler(this.mnuChange_Click);
			// 
			// mnuThmbnail
			// 
			this.mnuThmbnail.Index = 1;
			this.mnuThmbnail.Text = "サムネイル処理(&S)";
			this.mnuThmbnail.Click += new System.EventHandler(this.mnuThmbnail_Click);
			// 
			// mnuCut
			// 
			this.mnuCut.Index = 2;
			this.mnuCut.Text = "切り取り(&C)";
			this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 3;
			this.menuItem23.Text = "ファイル名付替え(&F)";
			this.menuItem23.Click += new System.EventHandler(this.menuItem23_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem18,
            this.menuItem21,
            this.menuItem19});
			this.menuItem5.Text = "ヘルプ(&H)";
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 0;
			this.menuItem18.Text = "ヘルプ(&H)";
			this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 1;
			this.menuItem21.Text = "ホームページへ(&U)";
			this.menuItem21.Click += new System.EventHandler(this.menuItem21_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 2;
			this.menuItem19.Text = "バージョン情報(&V)";
			this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Location = new System.Drawing.Point(4, 80);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(640, 480);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(8, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(79, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "次の画像(&N)";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(88, 8);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(136, 23);
			this.button2.TabIndex = 1;
			this.button2.Text = "サイズサイクリック変換(&C)";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 56);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(640, 19);
			this.textBox1.TabIndex = 3;
			this.textBox1.TabStop = false;
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(8, 32);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(78, 23);
			this.button3.TabIndex = 2;
			this.button3.Text = "前の画像(&P)";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(224, 8);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(66, 23);
			this.button4.TabIndex = 4;
			this.button4.Text = "+White(&A)";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(224, 32);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(66, 23);
			this.button5.TabIndex = 5;
			this.button5.Text = "-White(&B)";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button7
			// 
			this.button7.BackColor = System.Drawing.Color.Red;
			this.button7.ForeColor = System.Drawing.Color.White;
			this.button7.Location = new System.Drawing.Point(340, 32);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(66, 23);
			this.button7.TabIndex = 7;
			this.button7.Text = "-Red(&E)";
			this.button7.UseVisualStyleBackColor = false;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// button6
			// 
			this.button6.BackColor = System.Drawing.Color.Red;
			this.button6.ForeColor = System.Drawing.Color.White;
			this.button6.Location = new System.Drawing.Point(340, 8);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(66, 23);
			this.button6.TabIndex = 6;
			this.button6.Text = "+Red(&D)";
			this.button6.UseVisualStyleBackColor = false;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button9
			// 
			this.button9.BackColor = System.Drawing.Color.Green;
			this.button9.ForeColor = System.Drawing.Color.White;
			this.button9.Location = new System.Drawing.Point(458, 32);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(70, 23);
			this.button9.TabIndex = 9;
			this.button9.Text = "-Green(&J)";
			this.button9.UseVisualStyleBackColor = false;
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// button8
			// 
			this.button8.BackColor = System.Drawing.Color.Green;
			this.button8.ForeColor = System.Drawing.Color.White;
			this.button8.Location = new System.Drawing.Point(458, 8);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(70, 23);
			this.button8.TabIndex = 8;
			this.button8.Text = "+Green(&I)";
			this.button8.UseVisualStyleBackColor = false;
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// button11
			// 
			this.button11.BackColor = System.Drawing.Color.Blue;
			this.button11.ForeColor = System.Drawing.Color.White;
			this.button11.Location = new System.Drawing.Point(578, 32);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(66, 23);
			this.button11.TabIndex = 11;
			this.button11.Text = "-Blue(&M)";
			this.button11.UseVisualStyleBackColor = false;
			this.button11.Click += new System.EventHandler(this.button11_Click);
			// 
			// button10
			// 
			this.button10.BackColor = System.Drawing.Color.Blue;
			this.button10.ForeColor = System.Drawing.Color.White;
			this.button10.Location = new System.Drawing.Point(578, 8);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(66, 23);
			this.button10.TabIndex = 10;
			this.button10.Text = "+Blue(&L)";
			this.button10.UseVisualStyleBackColor = false;
			this.button10.Click += new System.EventHandler(this.button10_Click);
			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vScrollBar1.Location = new System.Drawing.Point(646, 80);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(17, 480);
			this.vScrollBar1.TabIndex = 13;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.hScrollBar1.Location = new System.Drawing.Point(8, 565);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(638, 17);
			this.hScrollBar1.TabIndex = 14;
			this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			// 
			// button12
			// 
			this.button12.Location = new System.Drawing.Point(88, 32);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(136, 24);
			this.button12.TabIndex = 3;
			this.button12.Text = "画像クリア(&K)";
			this.button12.Click += new System.EventHandler(this.button12_Click);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(315, 8);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(24, 19);
			this.textBox2.TabIndex = 17;
			this.textBox2.TabStop = false;
			this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(315, 32);
			this.textBox3.Name = "textBox3";
			this.textBox3.ReadOnly = true;
			this.textBox3.Size = new System.Drawing.Size(24, 19);
			this.textBox3.TabIndex = 18;
			this.textBox3.TabStop = false;
			this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(433, 32);
			this.textBox5.Name = "textBox5";
			this.textBox5.ReadOnly = true;
			this.textBox5.Size = new System.Drawing.Size(24, 19);
			this.textBox5.TabIndex = 20;
			this.textBox5.TabStop = false;
			this.textBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox4
			// 
			this.textBox4.Location = new System.Drawing.Point(433, 8);
			this.textBox4.Name = "textBox4";
			this.textBox4.ReadOnly = true;
			this.textBox4.Size = new System.Drawing.Size(24, 19);
			this.textBox4.TabIndex = 19;
			this.textBox4.TabStop = false;
			this.textBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox7
			// 
			this.textBox7.Location = new System.Drawing.Point(553, 32);
			this.textBox7.Name = "textBox7";
			this.textBox7.ReadOnly = true;
			this.textBox7.Size = new System.Drawing.Size(24, 19);
			this.textBox7.TabIndex = 22;
			this.textBox7.TabStop = false;
			this.textBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// textBox6
			// 
			this.textBox6.Location = new System.Drawing.Point(553, 8);
			this.textBox6.Name = "textBox6";
			this.textBox6.ReadOnly = true;
			this.textBox6.Size = new System.Drawing.Size(24, 19);
			this.textBox6.TabIndex = 21;
			this.textBox6.TabStop = false;
			this.textBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(290, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 23);
			this.label1.TabIndex = 23;
			this.label1.Text = "Min";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(290, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 23);
			this.label2.TabIndex = 24;
			this.label2.Text = "Max";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(408, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(25, 23);
			this.label3.TabIndex = 26;
			this.label3.Text = "Max";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(408, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(25, 23);
			this.label4.TabIndex = 25;
			this.label4.Text = "Min";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(528, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(25, 23);
			this.label5.TabIndex = 28;
			this.label5.Text = "Max";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(528, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(25, 23);
			this.label6.TabIndex = 27;
			this.label6.Text = "Min";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// menuBase64Open
			// 
			this.menuBase64Open.Index = 1;
			this.menuBase64Open.Text = "Base64を開く(&B)";
			this.menuBase64Open.Click += new System.EventHandler(this.menuBase64Open_Click);
			// 
			// ImageChanger
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(662, 586);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox7);
			this.Controls.Add(this.textBox6);
			this.Controls.Add(this.textBox5);
			this.Controls.Add(this.textBox4);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.button12);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.vScrollBar1);
			this.Controls.Add(this.button11);
			this.Controls.Add(this.button10);
			this.Controls.Add(this.button9);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(670, 310);
			this.Name = "ImageChanger";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ImageChanger";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		#region ファイルメニュー
		/// <summary>
		/// 「ファイルを開く」
		/// </summary>
		private void mmnFileOpen_Click(object sender, System.EventArgs e)
		{
			// Reopens the dialog at the current file name when an image has been loaded.
			if (myImage.FileName != null) 
			{
				ofd.FileName = myImage.FileName;
			}
			ofd.DefaultExt = "jpg";
			ofd.Filter = "JPEGファイル|*.jpg;*.jpeg|BMPファイル|*.bmp|TIFFファイル|*.tif|GIFファイル|*.gif|PNGファイル|*.png|すべてのファイル|*.*";
			DialogResult dr = ofd.ShowDialog();
			if(dr != DialogResult.OK)
				return;
			
			//　オープンした場合Revertに設定しておく
			myImage.Load(ofd.FileName);
			imageDisplay();
			
			// A newly loaded image may be shifted either way in any channel, so the colour buttons
			// are enabled and the min/max boxes read 0 until setPix measures real values.
			button4.Enabled = true;
			button5.Enabled = true;
			button6.Enabled = true;
			button7.Enabled = true;
			button8.Enabled = true;
			button9.Enabled = true;
			button10.Enabled = true;
			button11.Enabled = true;

			textBox2.Text = "0";
			textBox3.Text = "0";
			textBox4.Text = "0";
			textBox5.Text = "0";
			textBox6.Text = "0";
			textBox7.Text = "0";
		}
		
		/// <summary>
		/// 「名前を付けて保存」
		/// </summary>

		private void menuItem22_Click(object sender, System.EventArgs e)
		{
			// FullPath is null until an image has been loaded; the Save As, convert, thumbnail,
			// cut and navigation commands all test it.
			if (myImage.FullPath == null)
			{
				MessageBox.Show("画像が読み込まれていません！", "警告");
				return;
			}
			saveFileDialog1.FileName = myImage.FullPath;
			// GetExtension keeps the leading dot, so a path ending in photo.jpg gives ".jpg".
			saveFileDialog1.DefaultExt = Path.GetExtension(myImage.FullPath);
			saveFileDialog1.Filter = "JPEGファイル|*.jpg;*.jpeg|BMPファイル|*.bmp|すべてのファイル|*.*";
			DialogResult dr = saveFileDialog1.ShowDialog();
			if (dr != DialogResult.OK)
				return;
			// The path is changed before saving, so Save writes to the chosen name, and later
			// saves and navigation use it too.
			myImage.FullPath = saveFileDialog1.FileName;
			// Writes the working bitmap bmpTemp, with its size, cut and colour edits, not the
			// original held by myImage.
			myImage.Save(bmpTemp);
			this.Text = myImage.FullPath;
		}
		
		/// <summary>
		/// 「終了」
		/// </summary>
		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		#endregion
		
		#region 設定メニュー
		/// <summary>
		/// メニュー開く前処理
		/// </summary>		
		private void mnuSet_Popup(object sender, System.EventArgs e)
		{
			// The sender is the Settings menu itself, and its children are reached by position, so
			// the submenu order from InitializeComponent (quality, size, format, pattern, sort,
			// cut position, no-enlarge) must not change.
			MenuItem mnu = (MenuItem) sender;

			//  変換品質設定
			mnu.MenuItems[0].MenuItems[0].Checked = false;
			mnu.MenuItems[0].MenuItems[1].Checked = false;
			mnu.MenuItems[0].MenuItems[2].Checked = false;
			mnu.MenuItems[0].MenuItems[3].Checked = false;
			mnu.MenuItems[0].MenuItems[4].Checked = false;
			// Each group is cleared first and then at most one item is checked; a value outside
			// the listed cases leaves the whole group unchecked.
			switch (myImage.ChangeQuality)
			{
				case 5:
					mnu.MenuItems[0].MenuItems[0].Checked = true;
					break;
				case 25:
					mnu.MenuItems[0].MenuItems[1].Checked = true;
					break;
				case 50:
					mnu.MenuItems[0].MenuItems[2].Checked = true;
					break;
				case 75:
					mnu.MenuItems[0].MenuItems[3].Checked = true;
					break;
				case 100:
					mnu.MenuItems[0].MenuItems[4].Checked = true;
					break;
			}
			
			//  変換サイズ設定
			mnu.MenuItems[1].MenuItems[0].Checked = false;
			mnu.MenuItems[1].MenuItems[1].Checked = false;
			mnu.MenuItems[1].MenuItems[2].Checked = false;
			mnu.MenuItems[1].MenuItems[3].Checked = false;
			mnu.MenuItems[1].MenuItems[4].Checked = false;
			mnu.MenuItems[1].MenuItems[5].Checked = false;
			// Matching is on width alone; 0 is what the NoChange item stores.
			switch (myImage.ChangeWidth)
			{
				case 0:
					mnu.MenuItems[1].MenuItems[0].Checked = true;
					break;
				case 1400:
					mnu.MenuItems[1].MenuItems[1].Checked = true;
					break;
				case 1024:
					mnu.MenuItems[1].MenuItems[2].Checked = true;
					break;
				case 800:
					mnu.MenuItems[1].MenuItems[3].Checked = true;
					break;
				case 640:
					mnu.MenuItems[1].MenuItems[4].Checked = true;
					break;
				case 200:
					mnu.MenuItems[1].MenuItems[5].Checked = true;
					break;
			}

			//  変換フォーマット
			mnu.MenuItems[2].MenuItems[0].Checked = false;
			mnu.MenuItems[2].MenuItems[1].Checked = false;
			// These are the strings the two format items parse from their captions.
			switch(myImage.Format)
			{
				case "JPEG":
					mnu.MenuItems[2].MenuItems[0].Checked = true;
					break;
				case "BITMAP":
					mnu.MenuItems[2].MenuItems[1].Checked = true;
					break;
			}
			
			//  ファイルの置き換えパターン
			mnu.MenuItems[3].MenuItems[0].Checked = false;
			mnu.MenuItems[3].MenuItems[1].Checked = false;
			// "S" is the leading-characters-plus-extension pattern and "E" the extension-only
			// pattern, as the batch confirmation messages show.
			switch (myImage.FilePattern)
			{
				case "S":
					mnu.MenuItems[3].MenuItems[0].Checked = true;
					break;
				case "E":
					mnu.MenuItems[3].MenuItems[1].Checked = true;
					break;
			}

			//  サムネイルソート
			mnu.MenuItems[4].MenuItems[0].Checked = false;
			mnu.MenuItems[4].MenuItems[1].Checked = false;
			mnu.MenuItems[4].MenuItems[2].Checked = false;
			switch (myImage.ThumbnailSort)
			{
				case "昇順":
					mnu.MenuItems[4].MenuItems[0].Checked = true;
					break;
				case "降順":
					mnu.MenuItems[4].MenuItems[1].Checked = true;
					break;
				case "無し":
					mnu.MenuItems[4].MenuItems[2].Checked = true;
					break;
			}

			//  Cut位置
			mnu.MenuItems[5].MenuItems[0].Checked = false;
			mnu.MenuItems[5].MenuItems[1].Checked = false;
			mnu.MenuItems[5].MenuItems[2].Checked = false;
			mnu.MenuItems[5].MenuItems[3].Checked = false;
			mnu.MenuItems[5].MenuItems[4].Checked = false;
			mnu.MenuItems[5].MenuItems[5].Checked = false;
			mnu.MenuItems[5].MenuItems[6].Checked = false;
			mnu.MenuItems[5].MenuItems[7].Checked = false;
			mnu.MenuItems[5].MenuItems[8].Checked = false;
			
			// Positions 1..9 map to items 0..8, the inverse of mnuCutPos_Click.
			switch (iCutPos)
			{
				case 1:
					mnu.MenuItems[5].MenuItems[0].Checked = true;
					break;
				case 2:
					mnu.MenuItems[5].MenuItems[1].Checked = true;
					break;
				case 3:
					mnu.MenuItems[5].MenuItems[2].Checked = true;
					break;
				case 4:
					mnu.MenuItems[5].MenuItems[3].Checked = true;
					break;
				case 5:
					mnu.MenuItems[5].MenuItems[4].Checked = true;
					break;
				case 6:
					mnu.MenuItems[5].MenuItems[5].Checked = true;
					break;
				case 7:
					mnu.MenuItems[5].MenuItems[6].Checked = true;
					break;
				case 8:
					mnu.MenuItems[5].MenuItems[7].Checked = true;
					break;
				case 9:
					mnu.MenuItems[5].MenuItems[8].Checked = true;
					break;
			}

			//  拡大禁止
			if (myImage.NoChangeToLarge)
			{
				// Index 6 is the no-enlarge item, which has no submenu.
				mnu.MenuItems[6].Checked = true;
			}
			else
			{
				mnu.MenuItems[6].Checked = false;
			}
		}
		
		/// <summary>
		/// 「品質5」
		/// </summary>
		private void mnuQt05_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// The value is cut from the caption: "&05".Substring(1,2) gives "05", so quality 5;
			// changing the caption changes or breaks the parse.
			myImage.ChangeQuality = int.Parse(mnu.Text.Substring(1,2));
		}
		
		/// <summary>
		/// 「品質25」
		/// </summary>
		private void mnuQt25_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			myImage.ChangeQuality = int.Parse(mnu.Text.Substring(1,2));
		}
		
		/// <summary>
		/// 「品質50」
		/// </summary>
		private void mnuQt50_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			myImage.ChangeQuality = int.Parse(mnu.Text.Substring(1,2));
		}
		
		/// <summary>
		/// 「品質75」
		/// </summary>
		private void mnuQt75_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			myImage.ChangeQuality = int.Parse(mnu.Text.Substring(1,2));
		}
		
		/// <summary>
		/// 「品質100」
		/// </summary>
		private void mnuQt100_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// Three digits here: "&100".Substring(1,3) gives 100.
			myImage.ChangeQuality = int.Parse(mnu.Text.Substring(1,3));
		}
		
		/// <summary>
		/// 「サイズ無変換」
		/// </summary>
		private void mnuSizeNochange_Click(object sender, System.EventArgs e)
		{
			myImage.ChangeWidth = 0;
			myImage.ChangeHeight = 0;
		}
		
		/// <summary>
		///  「サイズ1400X1050」
		/// </summary>
		private void menuItem20_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// "1400X&1050" gives 1400 from characters 0..3 and 1050 from 6..9, skipping the X and
			// the ampersand.
			myImage.ChangeWidth = int.Parse(mnu.Text.Substring(0,4));
			myImage.ChangeHeight = int.Parse(mnu.Text.Substring(6,4));
		}
		
		/// <summary>
		///  「サイズ1024X768」
		/// </summary>
		private void mnuSize1024_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// "1024X&768" gives 1024 and, from index 6, 768.
			myImage.ChangeWidth = int.Parse(mnu.Text.Substring(0,4));
			myImage.ChangeHeight = int.Parse(mnu.Text.Substring(6,3));
		}
		
		/// <summary>
		/// 「サイズ800X600」
		/// </summary>
		private void mnuSize800_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// Here the ampersand comes first: "&800X600" gives 800 from index 1 and 600 from index
			// 5; the 640 and 200 items use the same offsets.
			myImage.ChangeWidth = int.Parse(mnu.Text.Substring(1,3));
			myImage.ChangeHeight = int.Parse(mnu.Text.Substring(5,3));
		}
		
		/// <summary>
		/// 「サイズ640X480」
		/// </summary>
		private void mnuSize640_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			myImage.ChangeWidth = int.Parse(mnu.Text.Substring(1,3));
			myImage.ChangeHeight = int.Parse(mnu.Text.Substring(5,3));
		}
		
		/// <summary>
		/// 「サイズ200X150」
		/// </summary>
		private void mnuSize200_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			myImage.ChangeWidth = int.Parse(mnu.Text.Substring(1,3));
			myImage.ChangeHeight = int.Parse(mnu.Text.Substring(5,3));
		}
		
		/// <summary>
		/// 「JPEGフォーマット」
		/// </summary>
		private void mnuJPEG_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// "&JPEG" gives "JPEG", the value the popup and the batch messages compare against.
			myImage.Format = mnu.Text.Substring(1,4);
		}
		
		/// <summary>
		/// 「BITMAPフォーマット」
		/// </summary>
		private void mnuBITMAP_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// "&BITMAP" gives "BITMAP".
			myImage.Format = mnu.Text.Substring(1,6);
		}
		
		/// <summary>
		/// 「先頭二文字＋拡張子」
		/// </summary>
		private void mnuPatternJALVORIA_Click(object sender, System.EventArgs e)
		{
			myImage.FilePattern = "S";
		}
		
		/// <summary>
		/// 「ファイル拡張子」
		/// </summary>
		private void mnuPatternPic_Click(object sender, System.EventArgs e)
		{
			myImage.FilePattern = "E";
		}

		/// <summary>
		/// 「上書き保存」
		/// </summary>
		private void mnuSave_Click(object sender, System.EventArgs e)
		{
			// Short-circuit evaluation skips the confirmation dialog when no image is loaded.
			if ((myImage.FullPath != null)&&(DialogResult.Yes == MessageBox.Show("上書き保存してよろしいですか？", "上書き保存確認", MessageBoxButtons.YesNo)))
			{
				// Saves bmpTemp, the edited working copy, over the current path; only a false
				// result is reported.
				if (myImage.Save(bmpTemp) == false)
				{
					MessageBox.Show("上書き保存に失敗しました！", "警告");
				}
			}
		}
		
		#endregion
		
		#region 共通処理
		/// <summary>
		/// 画像表示共通処理
		/// </summary>
		private void imageDisplay()
		{
			// Releases the old working copy before taking a fresh one from the original, so
			// earlier size, cut and colour edits are discarded.
			if (bmpTemp != null)
			{
				bmpTemp.Dispose();
			}
			
			try 
			{
				//　保存台帳への画像設定
				bmpTemp = new Bitmap(myImage.Bmp);
			}
			catch
			{
				// If copying fails, for example with no image loaded, the method stops and the
				// picture box keeps whatever it showed.
				return;
			}

			imageDisplayA();
		}

		/// <summary>
		/// 「画像表示共通処理A」
		/// BITMAP保存済
		/// </summary>
		private void imageDisplayA()
		{
			if (bmpDisplay != null)
			{
				bmpDisplay.Dispose();
			}
			
			//　保存台帳への画像設定
			try
			{
				// A separate copy for the control, so later changes to bmpTemp, such as setPix
				// makes pixel by pixel, stay off screen until this runs again.
				bmpDisplay = new Bitmap(bmpTemp);
			}
			catch
			{
				return;
			}

			//　ウィンドウサイズ変更及び画像設定
			if (bmpDisplay.Width >= 640)
			{
				// Example: an 800x600 image gives a client area of 830x710.
				this.ClientSize = new Size(bmpDisplay.Width + iPlusX, bmpDisplay.Height + iPlusY);
			}
			else
			{
				// Example: a 320x240 image gives a client area of 670x350.
				this.ClientSize = new Size(670, bmpDisplay.Height + iPlusY);
			}
			
			pictureBox1.Image = bmpDisplay;
			
			//　画像表示共通処理
			this.textBox1.Text = "サイズ：" + bmpDisplay.Width + "X" + bmpDisplay.Height 
				+ " JPEG保存時画像品質：" + myImage.ChangeQuality + "%";
			// The caption shows the loaded path, which Save As can change.
			this.Text = myImage.FullPath;
		}
		
		/// <summary>
		/// 「一括変換」実施
		/// </summary>
		private void mnuChange_Click(object sender, System.EventArgs e)
		{
			if(myImage.FullPath == null)
			{
				MessageBox.Show("画像が読み込まれていません！", "警告");
				return;
			}
				
			//　メッセージボックスへ設定するメッセージ
			string strMessage = "実施フォルダ：" + myImage.Folder;

			if(myImage.FilePattern == "S")
			{
				// With pattern "S" the message shows the first TopStringNum characters of the
				// current name, then * and the extension.
				strMessage = strMessage + "\nファイルパターン：" + myImage.FileName.Substring(0, myImage.TopStringNum) + "*" + myImage.FileNameEx;
			}
			else
			{
				strMessage = strMessage + "\nファイルパターン：*" + myImage.FileNameEx;
			}
			
			//　サイズ反映
			if(myImage.ChangeWidth > 0)
			{
				// ChangeWidth 0 means no resizing, so the size line then reads as unchanged.
				strMessage = strMessage + "\n出力サイズ：" + myImage.ChangeWidth + "X" + myImage.ChangeHeight;
			}
			else
			{
				strMessage = strMessage + "\n出力サイズ：無変換";
			}

			//　フォーマット反映
			strMessage = strMessage + "\n出力フォーマット：" + myImage.Format;
			
			//　チェック
			if(myImage.Format == "JPEG")
			{
				strMessage = strMessage + "\n画像品質：" + myImage.ChangeQuality;
			}
			
			// Nothing runs until the user confirms with OK; Cancel leaves settings and image as
			// they were.
			if(DialogResult.OK == MessageBox.Show("一括変換を実行してよろしいですか？\n\n" + strMessage, "確認", MessageBoxButtons.OKCancel))
			{
				// The wait cursor covers only the synchronous Change call; imageDisplay then
				// rebuilds the working copy from myImage.Bmp.
				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				myImage.Change();
				Cursor.Current = System.Windows.Forms.Cursors.Arrow;
				imageDisplay();
			}
				
		}

		/// <summary>
		/// 「サムネイル」実施
		/// </summary>
		private void mnuThmbnail_Click(object sender, System.EventArgs e)
		{
			if(myImage.FullPath == null)
			{
				MessageBox.Show("画像ファイルが読み込まれていません！", "警告");
				return;
			}

			// Only widths from 1 to 200 pass; among the size menu choices that is just 200X150,
			// and 0 (no change) is refused.
			if(myImage.ChangeWidth > 200 || myImage.ChangeWidth == 0)
			{
				MessageBox.Show("出力サイズを[200X150]以下にしてください", "警告");
				return;
			}
			
			//　メッセージボックスへ設定するメッセージ
			string strMessage = "実施フォルダ：" + myImage.Folder;

			if(myImage.FilePattern == "S")
			{
				strMessage = strMessage + "\nファイルパターン：" + myImage.FileName.Substring(0, myImage.TopStringNum) + "*" + myImage.FileNameEx;
			}
			else
			{
				strMessage = strMessage + "\nファイルパターン：*" + myImage.FileNameEx;
			}
			
			//　フォーマット反映
			strMessage = strMessage + "\n出力フォーマット：" + myImage.Format;
			
			//　チェック
			if(myImage.Format == "JPEG")
			{
				strMessage = strMessage + "\n画像品質：" + myImage.ChangeQuality;
			}
			
			if(DialogResult.OK == MessageBox.Show("サムネイル処理を実行してよろしいですか？\n\n" + strMessage, "確認", MessageBoxButtons.OKCancel))
			{
				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				myImage.Thumbnail();
				Cursor.Current = System.Windows.Forms.Cursors.Arrow;
				imageDisplay();
			}
		}
		
		/// <summary>
		/// 「サムネイルソート昇順」
		/// </summary>
		private void mnuThumSortUP_Click(object sender, System.EventArgs e)
		{
			myImage.ThumbnailSort = "昇順";
		}

		/// <summary>
		/// 「サムネイルソート降順」
		/// </summary>
		private void mnuThumSortDown_Click(object sender, System.EventArgs e)
		{
			myImage.ThumbnailSort = "降順";
		}
		
		/// <summary>
		/// 「サムネイルソート無し」
		/// </summary>
		private void mnuThumSortNo_Click(object sender, System.EventArgs e)
		{
			myImage.ThumbnailSort = "無し";
		}
		
		/// <summary>
		/// 「切り取り位置」のメニューユーザイベント
		/// </summary>
		private void mnuCutPos_Click(object sender, System.EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			// Designer indexes 0..8 become positions 1..9, so the centre item at index 4 sets 5.
			iCutPos = mnu.Index + 1;
		}
		
		#endregion
		
		#region 拡大禁止
		/// <summary>
		/// 「拡大禁止」
		/// </summary>
		private void mnuNoToLarge_Click(object sender, System.EventArgs e)
		{
			// Toggles the flag; mnuSet_Popup shows its state as a check mark the next time the
			// menu opens.
			if(myImage.NoChangeToLarge)
			{
				myImage.NoChangeToLarge = false;
			}
			else
			{
				myImage.NoChangeToLarge = true;
			}
		}
		#endregion
		
		#region 切り取り
		/// <summary>
		/// 「切り取り」
		/// </summary>
		private void mnuCut_Click(object sender, System.EventArgs e)
		{
			if(myImage.FullPath == null)
			{
				MessageBox.Show("画像ファイルが読み込まれていません！", "警告");
				return;
			}

			// A width and a height must both be set, so the NoChange size (0x0) is refused.
			if(myImage.ChangeHeight == 0 || myImage.ChangeWidth == 0)
			{
				MessageBox.Show("画像サイズを設定してください", "警告");
				return;
			}

			// The comparison is strict, so a crop equal to the image in either dimension is
			// refused too.
			if(myImage.Bmp.Width <= myImage.ChangeWidth || myImage.Bmp.Height <= myImage.ChangeHeight)
			{
				MessageBox.Show("切り取りサイズが元画像より大きい", "警告");
				return;
			}
			
			if(bmpTemp != null)
			{
				bmpTemp.Dispose();
			}

			// The new bitmap has exactly the target size; drawing into it clips anything outside.
			bmpTemp = new Bitmap(myImage.ChangeWidth, myImage.ChangeHeight);
			Graphics g = Graphics.FromImage(bmpTemp);
			Rectangle baseRect = new Rectangle(0,0,0,0);
			// Half the spare space on each axis, used for the centred positions: a 1000x800 image
			// cut to 640x480 gives offsets 180 and 160.
			int iWidth = (myImage.Bmp.Width - myImage.ChangeWidth) / 2;
			int iHeight = (myImage.Bmp.Height - myImage.ChangeHeight) / 2;

			// The rectangle's X and Y pick where copying starts; right and bottom positions start
			// at image size minus crop size, for example 1000-640=360 for the right column.
			switch(iCutPos)
			{
				case 1:	//　左上

					baseRect = new Rectangle(0,0,bmpTemp.Width, bmpTemp.Height);
					break;
				case 2:	//　中上

					baseRect = new Rectangle(iWidth,0,iWidth+bmpTemp.Width, bmpTemp.Height);
					break;
				case 3:	//　右上

					baseRect = new Rectangle(myImage.Bmp.Width - bmpTemp.Width,0,myImage.Bmp.Width, bmpTemp.Height);
					break;
				case 4:	//　中左

					baseRect = new Rectangle(0,iHeight,bmpTemp.Width, iHeight+bmpTemp.Height);
					break;
				case 5:	//　中央

					baseRect = new Rectangle(iWidth,iHeight,iWidth+bmpTemp.Width, iHeight+bmpTemp.Height);
					break;
				case 6:	//　中右

					baseRect = new Rectangle(myImage.Bmp.Width - bmpTemp.Width,iHeight,myImage.Bmp.Width, iHeight+bmpTemp.Height);
					break;
				case 7:	//　左下

					baseRect = new Rectangle(0,myImage.Bmp.Height - bmpTemp.Height,bmpTemp.Width, myImage.Bmp.Height);
					break;
				case 8:	//　中下

					baseRect = new Rectangle(iWidth,myImage.Bmp.Height - bmpTemp.Height,iWidth+bmpTemp.Width, myImage.Bmp.Height);
					break;
				case 9:	//　右下

					baseRect = new Rectangle(myImage.Bmp.Width - bmpTemp.Width,myImage.Bmp.Height - bmpTemp.Height,myImage.Bmp.Width, myImage.Bmp.Height);
					break;

			}
			// Draws from myImage.Bmp into the crop bitmap at its top left; the original is only
			// read, so the clear button can bring back the full image.
			g.DrawImage(myImage.Bmp,0,0,baseRect,GraphicsUnit.Pixel);
			g.Dispose();
			// Shows the crop through imageDisplayA, which also resizes the window to the crop
			// size.
			imageDisplayA();
		}
		#endregion
		
		#region ヘルプ
		/// <summary>
		/// 「バージョン情報」
		/// </summary>
		private void menuItem19_Click(object sender, System.EventArgs e)
		{
			// The version comes from the assembly's ProductVersion, and the caption is the form's
			// Name.
			MessageBox.Show("Version:" + this.ProductVersion + "\nInternet:" + strInternet + 
				"\nEmail:" + strEmail, this.Name);
		}
		
		/// <summary>
		///  「ヘルプ」
		/// </summary>
		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			// Opens a compiled help file by relative name, with the picture box as parent control.
			Help.ShowHelp(pictureBox1, "help.chm");
		}

		/// <summary>
		/// 「ホームページへ」
		/// </summary>
		private void menuItem21_Click(object sender, System.EventArgs e)
		{
			// Starts an external program with the home page constant as its argument.
			Process.Start("iexplore.exe", strInternet);
		}
		#endregion

		#region 左右ボタンイベント　前の画像・次の画像
		/// <summary>
		/// 　「次の画像ボタン」のユーザイベント
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (myImage.FullPath == null)
			{
				MessageBox.Show("画像が読み込まれていません");
				return;
			}
			
			// Lists the folder's files that end in the current extension, for example "*.jpg".
			string[] files = Directory.GetFiles(myImage.Folder, "*" + myImage.FileNameEx);
			// IndexOf gives -1 when the current path is not in the list, and the increment below
			// then moves to index 0.
			int i = Array.IndexOf(files, myImage.FullPath);
			// Wraps around: from the last of 3 files (index 2) it moves to index 0.
			if (i >= files.Length - 1)
			{
				i = 0;
			}
			else
			{
				i++;
			}
			// The image is displayed only if Load reports success; otherwise a warning names the
			// file.
			if(myImage.Load(files[i]))
			{
				imageDisplay();
			}
			else
			{
				MessageBox.Show(files[i] + "が読み込めません！", "警告");				
			}
		}
		
		/// <summary>
		/// 　「前の画像ボタン」のユーザイベント
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			if (myImage.FullPath == null)
			{
				MessageBox.Show("画像が読み込まれていません", "警告");
				return;
			}
			
			string[] files = Directory.GetFiles(myImage.Folder, "*" + myImage.FileNameEx);
			int i = Array.IndexOf(files, myImage.FullPath);
			// Wraps backward: index 0, or -1 when the current path is not found, moves to the last
			// file.
			if (i <= 0)
			{
				i = files.Length - 1;
			}
			else
			{
				i--;
			}
			if(myImage.Load(files[i]))
			{
				imageDisplay();
			}
			else
			{
				MessageBox.Show(files[i] + "が読み込めません！", "警告");				
			}
		}

		#endregion

		#region サイズサイクリック変換
		/// <summary>
		/// 　「サイズサイクリック変換ボタン」のユーザイベント
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Needs a working copy, so before the first load there is nothing to resize.
			if (bmpTemp == null)
			{
				return;
			}
			
			int iWidth = 0;
			int iHeight = 0;
			// Cycle by the current working width: 200 to 640x480, 640 to 800x600, 800 to 1024x768,
			// 1024 to 1400x1050, 1400 to 200x150.
			switch (bmpTemp.Width)
			{
				case 200:
					iWidth = iaImageSize[2];
					iHeight = iaImageSize[3];
					break;
				case 640:
					iWidth = iaImageSize[4];
					iHeight = iaImageSize[5];
					break;
				case 800:
					iWidth = iaImageSize[6];
					iHeight = iaImageSize[7];
					break;
				case 1024:
					iWidth = iaImageSize[8];
					iHeight = iaImageSize[9];
					break;
				case 1400:
					iWidth = iaImageSize[0];
					iHeight = iaImageSize[1];
					break;
				// Any other width, such as a 1920-wide photo, jumps to 1400x1050.
				default:
					iWidth = iaImageSize[8];
					iHeight = iaImageSize[9];
					break;
			}
			bmpTemp.Dispose();
			// Scales from the original myImage.Bmp to the exact pair, whatever its aspect ratio;
			// colour shifts made on bmpTemp are dropped, and repeated cycling does not stack
			// resampling.
			bmpTemp = new Bitmap(myImage.Bmp, iWidth, iHeight);
			imageDisplayA();
		}

		#endregion

		#region ファイル名付替え
		/// <summary>
		/// 「ファイル名付替え」
		/// </summary>
		private void menuItem23_Click(object sender, System.EventArgs e)
		{
			ReName testRn = new ReName();

			if (myImage.Folder != null)
			{
				testRn.FolderName = myImage.Folder;
			}
			
			if (myImage.FileNameEx != null)
			{
				testRn.FileEx = myImage.FileNameEx;
			}
			
			//　ImageClass1のロックを解除
			if (myImage.Bmp != null)
			{
				myImage.Bmp.Dispose();
			}

			if (myImage.FileName != null)
			{
				string strF = Path.GetFileNameWithoutExtension(myImage.FileName);
				if (strF.Length > 5)
				{
					// The rename key is at most the first five characters of the bare name:
					// "IMG_0012.jpg" gives "IMG_0".
					testRn.Key = strF.Substring(0,5);
				}
				else
				{
					testRn.Key = strF;
				}
			}
			
			// Modal, with this form as owner; the lines below run only after the dialog closes.
			testRn.ShowDialog(this);
			// A new image is loaded only when the dialog leaves a path. Otherwise the file the Bmp
			// disposed above came from is reloaded, so clear, cut and size cycling can use it again.
			if ((testRn.FullPath != null)&&(myImage != null))
			{
				myImage.Load(testRn.FullPath);
				imageDisplay();
			}
			else if (myImage.FullPath != null)
			{
				myImage.Load(myImage.FullPath);
			}
			testRn.Dispose();
		}
		#endregion

		#region 色調整
		/// <summary>
		/// カラー調整サブ
		/// </summary>
		private void setPix(int ired, int igreen, int iblue)
		{
			// Nothing to adjust before an image has been loaded.
			if (bmpTemp == null)
			{
				return;
			}
			
			// Minimums start high and maximums low, so the first pixel sets both; after the loop
			// they hold each channel's range in the adjusted image.
			int iMinR = 255;
			int iMinG = 255;
			int iMinB = 255;
			int iMaxR = 0;
			int iMaxG = 0;
			int iMaxB = 0;
			int iR;
			int iG;
			int iB;
			// The colour and clear buttons are disabled during the slow pixel-by-pixel pass and
			// re-enabled afterwards from the measured ranges.
			button4.Enabled = false;
			button5.Enabled = false;
			button6.Enabled = false;
			button7.Enabled = false;
			button8.Enabled = false;
			button9.Enabled = false;
			button10.Enabled = false;
			button11.Enabled = false;
			button12.Enabled = false;
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			for (int x=0;x<bmpTemp.Width;x++)
			{
				for (int y=0;y<bmpTemp.Height;y++)
				{
					//　システムに負荷がかかると、失敗することがある。
					Color color = bmpTemp.GetPixel(x, y);
					// Each channel is clamped to 0..255: red 240 plus 32 gives 272, stored as 255,
					// and red 20 minus 32 gives -12, stored as 0.
					iR = Math.Min(color.R + ired, 255);
					iR = Math.Max(iR, 0);
					iG = Math.Min(color.G + igreen, 255);
					iG = Math.Max(iG, 0);
					iB = Math.Min(color.B + iblue, 255);
					iB = Math.Max(iB, 0);
					// FromArgb with three arguments gives full alpha, so transparency in the
					// working copy becomes opaque colour.
					Color colorA = Color.FromArgb(iR, iG, iB);
					bmpTemp.SetPixel(x, y, colorA);
					iMinR = Math.Min(iMinR, iR);
					iMinG = Math.Min(iMinG, iG);
					iMinB = Math.Min(iMinB, iB);
					iMaxR = Math.Max(iMaxR, iR);
					iMaxG = Math.Max(iMaxG, iG);
					iMaxB = Math.Max(iMaxB, iB);
				}
			}
			// Shows the changed pixels; bmpTemp itself was edited in place.
			imageDisplayA();
			// A plus button comes back only if some pixel can still grow in its channel (minimum
			// below 255), a minus button only if some pixel can still shrink (maximum above 0);
			// +White and -White need this in any channel.
			if (iMinR < 255 || iMinG < 255 || iMinB < 255)
			{
				button4.Enabled = true;
			}
			if (iMaxR > 0 || iMaxG > 0 || iMaxB > 0)
			{
				button5.Enabled = true;
			}
			if (iMinR < 255)
			{
				button6.Enabled = true;
			}
			if (iMaxR > 0)
			{
				button7.Enabled = true;
			}
			if (iMinG < 255)
			{
				button8.Enabled = true;
			}
			if (iMaxG > 0)
			{
				button9.Enabled = true;
			}
			if (iMinB < 255)
			{
				button10.Enabled = true;
			}
			if (iMaxB > 0)
			{
				button11.Enabled = true;
			}
			// The red, green and blue minimum and maximum fill the box pairs beside the Min/Max
			// labels next to each colour's buttons.
			textBox2.Text = iMinR.ToString("##0");
			textBox3.Text = iMaxR.ToString("##0");
			textBox4.Text = iMinG.ToString("##0");
			textBox5.Text = iMaxG.ToString("##0");
			textBox6.Text = iMinB.ToString("##0");
			textBox7.Text = iMaxB.ToString("##0");
			button12.Enabled = true;
			Cursor.Current = System.Windows.Forms.Cursors.Arrow;
		}

		/// <summary>
		/// 　「+White」
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			// Each click moves 32 per channel, so eight clicks take a channel from 0 to the 255
			// limit.
			setPix(32, 32, 32);
		}
		
		/// <summary>
		/// 　「-White」
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			setPix(-32, -32, -32);
		}
		
		/// <summary>
		/// 　「+Red」
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			setPix(32, 0, 0);
		}
		
		/// <summary>
		/// 　「-Red」
		/// </summary>
		private void button7_Click(object sender, System.EventArgs e)
		{
			setPix(-32, 0, 0);
		}
		
		/// <summary>
		/// 　「+Green」
		/// </summary>
		private void button8_Click(object sender, System.EventArgs e)
		{
			setPix(0, 32, 0);
		}
		
		/// <summary>
		/// 　「-Green」
		/// </summary>
		private void button9_Click(object sender, System.EventArgs e)
		{
			setPix(0, -32, 0);
		}
		
		/// <summary>
		/// 　「+Blue」
		/// </summary>
		private void button10_Click(object sender, System.EventArgs e)
		{
			setPix(0, 0, 32);
		}
		
		/// <summary>
		/// 　「-Blue」
		/// </summary>
		private void button11_Click(object sender, System.EventArgs e)
		{
			setPix(0, 0, -32);
		}
		#endregion

		#region SCROLL
		/// <summary>
		/// SCROLLバーの共通処理
		/// </summary>
		private void imageScroll()
		{
			try
			{
				// An offset stays 0 on an axis where the image fits in the picture box.
				int iX = 0;
				int iY = 0;
				if (bmpTemp.Width > pictureBox1.Width)
				{
					int iH = bmpTemp.Width - pictureBox1.Width;
					// Maps the scroll value onto the hidden width: with the default range (Maximum
					// 100, LargeChange 10, top value 91), a 1000-pixel image in a 640-pixel box
					// gives iH 360, value 45 gives 180 and value 91 gives 364.
					iX = hScrollBar1.Value * iH / (hScrollBar1.Maximum - hScrollBar1.LargeChange);
					// Clamps overshoot such as 364 back to 360, so the view never runs past the
					// right edge.
					if ((iX + pictureBox1.Width) > bmpTemp.Width)
					{
						iX = bmpTemp.Width - pictureBox1.Width;
					}
				}
				
				if (bmpTemp.Height > pictureBox1.Height)
				{
					int iV = bmpTemp.Height - pictureBox1.Height;
					iY = vScrollBar1.Value * iV / (vScrollBar1.Maximum - vScrollBar1.LargeChange);
					if ((iY + pictureBox1.Height) > bmpTemp.Height)
					{
						iY = bmpTemp.Height - pictureBox1.Height;
					}
				}

				if (bmpDisplay != null)
				{
					bmpDisplay.Dispose();
				}
				// A bitmap the size of the box, so only the visible section is drawn and anything
				// beyond it is clipped.
				bmpDisplay = new Bitmap(pictureBox1.Width, pictureBox1.Height);
				Graphics g = Graphics.FromImage(bmpDisplay);
				Rectangle baseRect = new Rectangle(iX,iY,iX+pictureBox1.Width, iY+pictureBox1.Height);
				// Copies the section of bmpTemp that starts at (iX, iY) to the top left of the
				// display bitmap; bmpTemp keeps its full size for saving and later scrolling.
				g.DrawImage(bmpTemp,0,0,baseRect,GraphicsUnit.Pixel);
				g.Dispose();
				pictureBox1.Image = bmpDisplay;
			}
			catch(Exception eq)
			{
				// Any failure here, including scrolling before an image is loaded, is shown as a
				// message box instead of ending the program.
				MessageBox.Show(eq.Message);
			}
			
		}
		
		/// <summary>
		/// 「横スクロール」
		/// </summary>
		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			imageScroll();
		}
		
		/// <summary>
		/// 「縦スクロール」
		/// </summary>
		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			imageScroll();
		}

		#endregion

		#region 画像クリア
		/// <summary>
		/// 「画像クリアボタン」のユーザイベント
		/// ImageClass1の画像を復元する。
		/// </summary>
		private void button12_Click(object sender, System.EventArgs e)
		{
			// Discards edits by replacing the working copy with a fresh copy of the original held
			// by myImage, then shows it again.
			if (bmpTemp != null)
			{
				bmpTemp.Dispose();
			}
			if (myImage.Bmp != null)
			{
				bmpTemp = new Bitmap(myImage.Bmp);
				imageDisplayA(); 
			}
		}

		#endregion

		/// <summary>
		/// Decodes a Base64 text file into an image file beside it, then loads that file as a
		/// normal open does. The extension comes from the output format setting, JPEG giving .JPG
		/// and anything else .BMP, whatever the decoded bytes are.
		/// </summary>
		private void menuBase64Open_Click(object sender, System.EventArgs e)
		{
			if (myImage.FileName != null)
			{
				ofd.FileName = myImage.FileName;
			}
			ofd.Filter = "すべてのファイル|*.*";
			if (ofd.ShowDialog() != DialogResult.OK)
				return;
			StreamReader sr;
			string strBase64;
			try
			{
				// Reads the whole file as ASCII into a char array sized by the stream length,
				// which for ASCII equals the character count.
				sr = new StreamReader(ofd.FileName, Encoding.ASCII);
				char[] cFile = new char[sr.BaseStream.Length];
				sr.Read(cFile, 0, (int)sr.BaseStream.Length);
				sr.Close();
				strBase64 = new string(cFile);
			}
			catch(Exception eq)
			{
				MessageBox.Show(eq.Message);
				return;
			}
			byte[] b;
			try
			{
				 // FromBase64String ignores whitespace such as line breaks, so wrapped text
				 // decodes; bad characters or a bad length raise FormatException.
				 b = Convert.FromBase64String(strBase64);
			} 
			catch (ArgumentNullException) 
			{
				MessageBox.Show("Base 64 string is null.");
				return;
			} 
			catch (FormatException) 
			{
				MessageBox.Show("Base 64 string length is not 4 or is not "
					+ "an even multiple of 4.");
				return;
			}
			FileStream fs;
			string strFile = "";
			try
			{
				if (myImage.Format == "JPEG")
				{
					// For example, a chosen file report.txt becomes report.JPG in the same folder.
					strFile = Path.GetDirectoryName(ofd.FileName) + Path.DirectorySeparatorChar
						+ Path.GetFileNameWithoutExtension(ofd.FileName) + ".JPG";
				}
				else
				{
					strFile = Path.GetDirectoryName(ofd.FileName) + Path.DirectorySeparatorChar
						+ Path.GetFileNameWithoutExtension(ofd.FileName) + ".BMP";
				}
				// FileMode.Create replaces an existing file of that name.
				fs = new FileStream(strFile,FileMode.Create,FileAccess.Write);
				fs.Write(b, 0, b.Length);
				fs.Close();
			}
			catch(Exception eq)
			{
				MessageBox.Show(eq.Message);
				return;
			}
			//　オープンした場合Revertに設定しておく
			myImage.Load(strFile);
			imageDisplay();
			
			// Same reset as after a normal open: colour buttons enabled and min/max boxes at 0.
			button4.Enabled = true;
			button5.Enabled = true;
			button6.Enabled = true;
			button7.Enabled = true;
			button8.Enabled = true;
			button9.Enabled = true;
			button10.Enabled = true;
			button11.Enabled = true;

			textBox2.Text = "0";
			textBox3.Text = "0";
			textBox4.Text = "0";
			textBox5.Text = "0";
			textBox6.Text = "0";
			textBox7.Text = "0";
		}
	}
}
