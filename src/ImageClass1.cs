/*
 * Keeps one loaded image together with the folder, file name and extension it came from, and uses
 * that file as the anchor for batch work on the other files in the same folder. Load fills the
 * path fields and the shared bitmap. Change resizes each matching file and overwrites it through
 * the private Save, and Thumbnail draws the matching files into one grid sheet named "sum". Before
 * a new bitmap is assigned, the previous one is disposed. Load must run before Change or
 * Thumbnail, because both read the folder, name and extension that it sets.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

namespace ImageChanger
{
    ///
    /// Image class
    public class ImageClass1
    {
        private const string strVersion = "05.11.21";
        private Bitmap dstBitmap;
        private string strImageFullPath;    // e.g. c:\windows\desktop\xxx.jpg
        private string strImageFolder;      // e.g. c:\windows\desktop
        private string strImageFile;        // e.g. xxx.jpg
        private string strImageFileEx;      // e.g. .jpg
        /// <summary>
        /// Save recognises only "JPEG" and "BITMAP"; any other value makes it write nothing and
        /// return false.
        /// </summary>
        private string strImageFormat = "JPEG";
        /// <summary>
        /// With "S", batch targets are limited to files whose names begin with the same
        /// iTopStringNum characters as the loaded file; any other value matches every file with the
        /// loaded extension.
        /// </summary>
        private string strPattern = "S";        
        /// <summary>
        /// Passed to the JPEG encoder as its quality parameter; it has no effect when saving as a
        /// bitmap.
        /// </summary>
        private int iChangeQuality = 75;        
        /// <summary>
        /// Width of the target box; in Change a zero width or height copies images unscaled, and in
        /// Thumbnail this is the cell width, where a value above 200 makes Thumbnail do nothing.
        /// </summary>
        private int iChangeWidth;
        private int iChangeHeight;
        /// <summary>
        /// When true, Change keeps images that already fit inside the box in both directions at
        /// their own size instead of enlarging them.
        /// </summary>
        private bool bNoChangeToLarge = true;

        private const int iColCount = 4;
        /// <summary>
        /// With pattern "S", Substring throws if the loaded file name is shorter than this.
        /// </summary>
        private const int iTopStringNum = 2;
        /// <summary>
        /// Base name of the thumbnail sheet; Thumbnail leaves files with this name out of its
        /// input.
        /// </summary>
        private const string strThumFileName = "sum";
        /// <summary>
        /// A value containing 昇順 sorts the thumbnail inputs by full path, 降順 sorts them in reverse
        /// order, and anything else keeps the order Directory.GetFiles returned.
        /// </summary>
        private string strThumSort = "昇順";

        /// constructor
        public ImageClass1()
        {
        }

        /// load image
        /// bitmap full path
        /// true: success / false: fail
        public bool Load(string strFileName)
        {
            // For example, "c:\pics\ab01.jpg" gives the folder "c:\pics", the file "ab01.jpg" and
            // the extension ".jpg".
            strImageFullPath = strFileName;
            strImageFolder = Path.GetDirectoryName(strFileName);
            strImageFile = Path.GetFileName(strImageFullPath);
            strImageFileEx = Path.GetExtension(strImageFile);

            // The previous image is released before loading so its file handle and memory are
            // freed; on failure Bmp is null, while the path fields keep the failed file so that
            // stepping to the next image moves past it.
            if (dstBitmap != null) 
            {
                dstBitmap.Dispose();
            }
            try 
            {
                // A Bitmap opened from a path keeps that file locked until it is disposed.
                dstBitmap = new Bitmap(strImageFullPath);
            }
            catch 
            {
                dstBitmap = null;
                return false;
            }
            return true;
        }

        /// get version
        public string Version
        {
            get { return strVersion; }
        }

        /// get bitmap
        public Bitmap Bmp
        {
            get { return dstBitmap; }
            set { dstBitmap = value; }
        }


        /// get bitmap path
        public string FullPath
        {
            get
            {
                return strImageFullPath;
            }
            set { strImageFullPath = value; }
        }

        /// get image folder
        public string Folder
        {
            get { return strImageFolder; }
            set { strImageFolder = value; }
        }

        /// get image file name
        public string FileName
        {
            get { return strImageFile; }
            set { strImageFile = value; }
        }

        /// get image file extension
        public string FileNameEx
        {
            get { return strImageFileEx; }
            set { strImageFileEx = value; }
        }

        /// get image format
        public string Format
        {
            get { return strImageFormat; }
            set { strImageFormat = value; }
        }

        /// file extension pattern when changing or making thumbnails
        ///  default:'S'
        public string FilePattern
        {
            get { return strPattern; }
            set { strPattern = value; }
        }

        /// quality when changing or making thumbnails
        public int ChangeQuality
        {
            get { return iChangeQuality; }
            set { iChangeQuality = value; }
        }

        /// width when changing or making thumbnails
        public int ChangeWidth
        {
            get { return iChangeWidth; }
            set { iChangeWidth = value; }
        }

        /// height when changing or making thumbnails
        public int ChangeHeight
        {
            get { return iChangeHeight; }
            set { iChangeHeight = value; }
        }

        /// thumbnails sort when making thumbnails
        public string ThumbnailSort
        {
            get { return strThumSort; }
            set { strThumSort = value; }
        }

        /// not change when changing size is larger than bitmap size
        public bool NoChangeToLarge
        {
            get { return bNoChangeToLarge; }
            set { bNoChangeToLarge = value; }
        }

        /// top string num for change or thumbnail 
        public int TopStringNum
        {
            get { return iTopStringNum; }
        }


        /// save
        /// true: success /  false: fail
        bool Save()
        {
            // Returns false before anything is loaded, because the output name is derived from
            // this path.
            if (strImageFullPath == null) { return false; }            
            string strFullName = "";
            try
            {
                // A Format other than "JPEG" or "BITMAP" writes nothing and returns false.
                switch (strImageFormat)
                {
                    case "JPEG":
                        ImageCodecInfo jpgEncoder = GetEncoderInfo("image/jpeg");
                        Encoder myEncoder = Encoder.Quality;
                        EncoderParameters myEncoderParameters = new EncoderParameters(1);
                        EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (long)iChangeQuality);
                        myEncoderParameters.Param[0] = myEncoderParameter;
                        // Builds the output path from the source folder and base name, so
                        // "c:\pics\ab01.png" saves to "c:\pics\ab01.jpg" as a new file beside it,
                        // while a .jpg source is overwritten.
                        strFullName = Path.GetDirectoryName(strImageFullPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(strImageFullPath) + ".jpg";

                        try
                        {
                            // The existing output is removed first; if the delete fails, a message
                            // is shown and nothing is written.
                            File.Delete(strFullName);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            return false;
                        }
                        // A null bitmap or a failed write lands in the outer catch, which shows
                        // the message and returns false.
                        dstBitmap.Save(strFullName, jpgEncoder, myEncoderParameters);
                        break;
                    case "BITMAP":
                        strFullName = Path.GetDirectoryName(strImageFullPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(strImageFullPath) + ".bmp";
                        try
                        {
                            File.Delete(strFullName);
                        }
                        catch
                        {
                            return false;
                        }
                        dstBitmap.Save(strFullName, ImageFormat.Bmp);
                        break;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        /// save  temporary edit image data
        public bool Save(Bitmap bmp)
        {
            // Stores a copy, so the caller keeps ownership of the bitmap it passed in, and the
            // copy becomes Bmp.
            if (dstBitmap != null) 
            {
                dstBitmap.Dispose();
            }
            dstBitmap = new Bitmap(bmp);
            return Save();
        }

        /// <summary>
        /// Searches the installed encoders in order and returns the first one whose MIME type
        /// matches exactly, or null.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();

            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        ///
        /// file change
        public void Change()
        {
            // Nothing is done until Load has set the path fields.
            if (strImageFullPath == null) { return; }

            string strCurBitmapFullPath = strImageFullPath;

            //get extension pattern
            string strTargetPattern = "*" + strImageFileEx;
            // For the loaded file "ab01.jpg", "S" gives the search pattern "ab*.jpg"; otherwise
            // the pattern is "*.jpg".
            if (strPattern == "S" )
            {
                strTargetPattern = strImageFile.Substring(0, iTopStringNum) + strTargetPattern;
            }

            //get target image list
            string[] strListTarget = System.IO.Directory.GetFiles(strImageFolder, strTargetPattern);

            Bitmap curBitmap;
            float fWidthRatio;
            float fHeightRatio;

            foreach (string strTarget in strListTarget)
            {
                if (dstBitmap != null) 
                {
                    dstBitmap.Dispose();
                }
                curBitmap = new Bitmap(strTarget);
                
                // Each ratio is the box size divided by the source size, and the smaller one
                // decides the scale, so the aspect ratio is kept. For example, an 800x600 source
                // in a 400x400 box has ratios 0.5 and 0.667, so the result is 400x300.
                fWidthRatio = (float)iChangeWidth / (float)curBitmap.Width;
                fHeightRatio = (float)iChangeHeight / (float)curBitmap.Height;

                if (iChangeWidth == 0 || iChangeHeight == 0)
                {
                    dstBitmap = new Bitmap(curBitmap);
                }
                else if (fWidthRatio > 1.0f && fHeightRatio > 1.0f)
                {
                    // Both ratios above 1 means the source already fits inside the box; it is
                    // enlarged by the same rule only when bNoChangeToLarge is false.
                    if ( ! bNoChangeToLarge )
                    {
                        if (fWidthRatio < fHeightRatio)
                        {
                            dstBitmap = new Bitmap(curBitmap, iChangeWidth, (int)(fWidthRatio * (float)curBitmap.Height));
                        }
                        else
                        {
                            dstBitmap = new Bitmap(curBitmap, (int)(fHeightRatio * (float)curBitmap.Width), iChangeHeight);
                        }
                    }
                    else
                    {
                        dstBitmap = new Bitmap(curBitmap);
                    }
                }
                else
                {
                    // At least one ratio is 1 or below, so the image is fitted inside the box. For
                    // example, a 300x800 source has ratios 1.333 and 0.5, so the height limits it
                    // and the result is 150x400.
                    if (fWidthRatio < fHeightRatio)
                    {
                        dstBitmap = new Bitmap(curBitmap, iChangeWidth, (int)(fWidthRatio * (float)curBitmap.Height));
                    }
                    else
                    {
                        dstBitmap = new Bitmap(curBitmap, (int)(fHeightRatio * (float)curBitmap.Width), iChangeHeight);
                    }
                }

                // Save derives its output name from this field, so it is pointed at the current
                // target.
                strImageFullPath = strTarget;
                // Disposing the source here releases its file lock before Save deletes and
                // rewrites a file that may be the same one.
                if (curBitmap != null) 
                {
                    curBitmap.Dispose();
                }
                Save();
            }

            // The loaded path is restored and its bitmap reopened, so Bmp shows the loaded file
            // afterwards, which has itself been resized when it matched the pattern and was saved
            // under its own name.
            strImageFullPath = strCurBitmapFullPath;
            if (dstBitmap != null)
            {
                dstBitmap.Dispose();
            }
            dstBitmap = new Bitmap(strImageFullPath);
        }

        /// make thumbnail
        public void Thumbnail()
        {
            // Does nothing before Load or when the cell width is above 200.
            if (strImageFullPath == null || iChangeWidth > 200) { return; }

            //get extension pattern
            string strTargetPattern = "*" + strImageFileEx;
            if (strPattern == "S")
            {
                strTargetPattern = strImageFile.Substring(0, iTopStringNum) + strTargetPattern;
            }
            //get target image list; a sheet written by an earlier run is not a thumbnail
            string[] strListTarget = Array.FindAll(System.IO.Directory.GetFiles(strImageFolder, strTargetPattern),
                strFile => Path.GetFileNameWithoutExtension(strFile) != strThumFileName);
            // With no input files, Bmp is left as it was.
            if (strListTarget.Length == 0) { return; }

            //sort
            if (strThumSort.IndexOf("昇順") >= 0)
            {
                Array.Sort(strListTarget);
            }
            else if (strThumSort.IndexOf("降順") >= 0)
            {
                Array.Sort(strListTarget);
                Array.Reverse(strListTarget);
            }

            //sum image total
            int cnt = 0;

            if (dstBitmap != null) 
            {
                dstBitmap.Dispose();
            }
            // The sheet has iColCount columns, and (n - 1) / iColCount + 1 rows, which is n
            // divided by the column count, rounded up. For example, nine files in 150x100 cells
            // need 3 rows, giving a 600x300 sheet.
            dstBitmap = new Bitmap(iChangeWidth * iColCount, iChangeHeight * ((strListTarget.Length - 1) / iColCount + 1));
            int iLocaleX;
            int iLocaleY;
            // The Graphics object is disposed after the loop, before the sheet is saved.
            Graphics g = Graphics.FromImage(dstBitmap);

            int iTemWidth = 0;
            int iTemHeight = 0;
            
            Rectangle rect;
            Bitmap curBitmap = null;
            float fWidthRatio;
            float fHeightRatio;

            foreach (string strTarget in strListTarget)
            {
                // Disposing the previous source at the top of each pass keeps only one source file
                // open at a time; the last one is disposed after the loop.
                if (curBitmap != null) { curBitmap.Dispose(); }
                curBitmap = new Bitmap(strTarget);

                fWidthRatio = (float)iChangeWidth / (float)curBitmap.Width;
                fHeightRatio = (float)iChangeHeight / (float)curBitmap.Height;

                // Uses the same fitting rule as Change but always applies it, so small images are
                // enlarged to fill their cell.
                if (fWidthRatio < fHeightRatio)
                {
                    iTemWidth = iChangeWidth;
                    iTemHeight = (int)(fWidthRatio * (float)curBitmap.Height);
                }
                else
                {
                    iTemWidth = (int)(fHeightRatio * (float)curBitmap.Width);
                    iTemHeight = iChangeHeight;
                }

                // The column is cnt % iColCount and the row is cnt / iColCount, and half of the
                // unused space centres the image. For example, with cnt 5, 150x100 cells and a
                // 150x75 image, the image is drawn at x = 150, y = 112.
                iLocaleX = cnt % iColCount * iChangeWidth + (iChangeWidth - iTemWidth) / 2;
                iLocaleY = cnt / iColCount * iChangeHeight + (iChangeHeight - iTemHeight) / 2;
                rect = new Rectangle(iLocaleX, iLocaleY, iTemWidth, iTemHeight);
                
                g.DrawImage(curBitmap, rect);
                ++cnt;
            }
            g.Dispose();
            if (curBitmap != null) 
            {
                curBitmap.Dispose();
            }

            if (cnt == 0) { return; }


            // The sheet is written as "sum" in the same folder with the extension that Save gives
            // the Format (.jpg or .bmp), so it is reopened from the file that Save wrote.
            strImageFullPath = strImageFolder + Path.DirectorySeparatorChar + strThumFileName + (strImageFormat == "BITMAP" ? ".bmp" : ".jpg");
            // From here on FileName is the sheet's name, so a later run with pattern "S" matches
            // names starting with "su", while Folder and FileNameEx stay the same.
            strImageFile = Path.GetFileName(strImageFullPath);

            // Writes the sheet through Save, which first deletes any sheet left by an earlier run.
            Save();            

            if (dstBitmap != null) 
            {
                dstBitmap.Dispose();
            }
            // Bmp becomes the sheet reopened from disk.
            dstBitmap = new Bitmap(strImageFullPath);
        }
    }
}
