using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImageChanger.Tests
{
	/// <summary>
	/// The main window as Main creates it, in a temporary folder of test images. Click answers each
	/// dialog that the click opens, in turn, with the next answer, from a timer that ticks inside
	/// the dialog's modal loop, as a user would answer it.
	/// </summary>
	internal sealed class Session : IDisposable
	{
		public readonly ImageChanger Form = new ImageChanger();
		public readonly string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>The texts of the message boxes answered, in order.</summary>
		public readonly List<string> Messages = new List<string>();

		public Session()
		{
			Directory.CreateDirectory(Dir);
			// Mono's file dialog opens in the folder of the last session, which is gone, and falls back
			// to the desktop folder, warning where that is missing too.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			Form.Show();
		}

		public MenuItem Item(int iMenu, int iItem) { return Form.Menu.MenuItems[iMenu].MenuItems[iItem]; }
		public T Control<T>(string strName) where T : Control { return (T)Form.Controls[strName]; }
		public PictureBox Picture { get { return Control<PictureBox>("pictureBox1"); } }
		public string Info { get { return Control<TextBox>("textBox1").Text; } }

		/// <summary>Writes a one-colour image, as JPEG or BMP by its extension.</summary>
		public string Image(string strName, int iWidth, int iHeight, Color color)
		{
			string strPath = Path.Combine(Dir, strName);
			using (Bitmap bmp = new Bitmap(iWidth, iHeight))
			{
				using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
				bmp.Save(strPath, strName.EndsWith(".bmp") ? System.Drawing.Imaging.ImageFormat.Bmp : System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			return strPath;
		}

		/// <summary>ファイル > 開く, answered with the path.</summary>
		public void Open(string strPath) { Click(Item(0, 0), FileName(strPath)); }

		public void Click(MenuItem item, params Action<Form>[] answers) { Run(item.PerformClick, answers); }
		public void Click(string strButton, params Action<Form>[] answers) { Run(Control<Button>(strButton).PerformClick, answers); }

		private void Run(Action click, Action<Form>[] answers)
		{
			Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
			Form last = null;
			int iUnanswered = 0;
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (top == null || top == last) return;
				string strText = top.GetType().Name == "MessageBoxForm" ? (string)top.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(top) : null;
				if (queue.Count > 0)
				{
					last = top;
					if (strText != null) Messages.Add(strText);
					Action<Form> answer = queue.Dequeue();
					// Posted, not run in the tick: Mono fires no tick while one runs, and an answer may
					// open the next dialog.
					top.BeginInvoke(new Action(() =>
					{
						try { answer(top); }
						catch (Exception ex)
						{
							Messages.Add("not answered: " + ex.Message);
							top.DialogResult = DialogResult.Cancel;
						}
					}));
				}
				else if (++iUnanswered > 20)
				{
					// A dialog nobody expected: close it, so that the test fails instead of hanging.
					Messages.Add("unexpected: " + (strText ?? top.Text));
					top.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
			try { click(); }
			finally { timer.Dispose(); }
			Assert.Empty(queue);
			Assert.DoesNotContain(Messages, m => m.StartsWith("unexpected: ") || m.StartsWith("not answered: "));
		}

		/// <summary>Presses the dialog's button that shows this text (OK, Yes, 実行…).</summary>
		public static Action<Form> Press(string strText)
		{
			return f => Buttons(f).First(b => b.Text.Replace("&", "") == strText).PerformClick();
		}

		/// <summary>Types the path into a file dialog's name box and presses Open or Save.</summary>
		public static Action<Form> FileName(string strPath)
		{
			return f =>
			{
				f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strPath;
				((Button)f.AcceptButton).PerformClick();
			};
		}

		private static IEnumerable<Button> Buttons(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Button) yield return (Button)c;
				foreach (Button b in Buttons(c)) yield return b;
			}
		}

		public void Dispose()
		{
			Form.Dispose();
			Directory.Delete(Dir, true);
		}
	}
}
