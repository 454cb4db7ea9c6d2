using System.Windows.Forms.Design;
using System.ComponentModel;
namespace ImageChanger
{
	/// Classe per sfogliare cartelle
	public class ClasseSfogliaCartelle : System.Windows.Forms.Design.FolderNameEditor
	{
		private FolderBrowser miaFinestra;

		/// Metodo di inizializzazione
		public void Inizializza()
		{
			miaFinestra = new FolderBrowser();
		}

		/// Metodo per sfogliare cartelle
		/// titolo della finestra
		/// path iniziale (non utilizzato)
		/// path della cartella restituita
		public string SfogliaCartelle(string titolo, string strPath)
		{
			//inizializzazione del titolo
			miaFinestra.Description = titolo;
			
			//mostra la finestra di dialogo; se annullata ritorna un path vuoto
			if (miaFinestra.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return "";

			//ritorna il nuovo path
			string path = miaFinestra.DirectoryPath;
			// A trailing backslash is ensured so callers can append a file name directly; an empty
			// path is returned empty.
			if (path.Length > 0 && path.Substring(path.Length - 1, 1) != "\\")
				path += "\\";
			return path;
		}

		/// <summary>
		/// The dialog is released when the object is finalized; Inizializza must run before
		/// SfogliaCartelle, which uses miaFinestra.
		/// </summary>
		~ClasseSfogliaCartelle()
		{
			if (miaFinestra != null)
				miaFinestra.Dispose();
		}
	}
}
