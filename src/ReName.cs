using System;
using System.IO;
using System.Windows.Forms;

namespace ImageChanger
{
	/// <summary>
	/// 「ファイル名付替え」ダイアログ
	/// フォルダ内の指定拡張子のファイルを、キー＋連番（001から）＋拡張子に付け替えます。
	/// </summary>
	public class ReName : System.Windows.Forms.Form
	{
		#region プロパティ宣言
		/// <summary>
		/// 付け替え後の先頭ファイル。付け替えるまでは null です。
		/// </summary>
		private string strFullPath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region コンストラクタ、デストラクタ
		/// <summary>
		/// 起動
		/// </summary>
		public ReName()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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
		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "フォルダ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(72, 8);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(288, 19);
			this.textBox1.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(368, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "参照(&R)";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "拡張子";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(72, 36);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(64, 19);
			this.textBox2.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 5;
			this.label3.Text = "キー";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(72, 64);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(128, 19);
			this.textBox3.TabIndex = 6;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(288, 96);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(64, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = "実行(&E)";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(360, 96);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(72, 23);
			this.button3.TabIndex = 8;
			this.button3.Text = "キャンセル";
			// 
			// ReName
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button3;
			this.ClientSize = new System.Drawing.Size(440, 128);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.textBox3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReName";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ファイル名付替え";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 付け替えるフォルダ
		/// </summary>
		public string FolderName
		{
			get { return textBox1.Text; }
			set { textBox1.Text = value; }
		}

		/// <summary>
		/// 付け替えるファイルの拡張子（例 .jpg）
		/// </summary>
		public string FileEx
		{
			get { return textBox2.Text; }
			set { textBox2.Text = value; }
		}

		/// <summary>
		/// 新しいファイル名の先頭文字列
		/// </summary>
		public string Key
		{
			get { return textBox3.Text; }
			set { textBox3.Text = value; }
		}

		/// <summary>
		/// 付け替え後の先頭ファイルのフルパス。付け替えるまでは null です。
		/// </summary>
		public string FullPath
		{
			get { return strFullPath; }
		}
		#endregion

		#region ボタンイベント
		/// <summary>
		/// 「参照」フォルダを選択する
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				ClasseSfogliaCartelle csc = new ClasseSfogliaCartelle();
				csc.Inizializza();
				string strPath = csc.SfogliaCartelle("フォルダを選択してください", textBox1.Text);
				if (strPath.Length > 0)
				{
					textBox1.Text = strPath;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 「実行」ファイル名をキー＋001、002…＋拡張子に付け替える
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			if (textBox3.Text.Length == 0)
			{
				MessageBox.Show("キーを入力してください", "警告");
				return;
			}
			if (!Directory.Exists(textBox1.Text))
			{
				MessageBox.Show("フォルダが存在しません", "警告");
				return;
			}

			// Files are numbered in name order; one already named as its target is left alone.
			string[] files = Directory.GetFiles(textBox1.Text, "*" + textBox2.Text);
			Array.Sort(files);
			try
			{
				for (int i = 0; i < files.Length; i++)
				{
					string strNew = Path.Combine(textBox1.Text, textBox3.Text + (i + 1).ToString("000") + textBox2.Text);
					if (files[i] != strNew)
					{
						File.Move(files[i], strNew);
					}
					if (i == 0)
					{
						strFullPath = strNew;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
