/*
 * Shows one image at a time from the three-level folder tree under Valmelin\Image in the startup
 * folder, opening at the path held in CommonClass.G_SCOPE_Select_Image. On load, fGetDirectory
 * lists each third-level folder as "a-b-c" in strArrayDFName. fImageVideoLoad then gathers the
 * matching image files into strArrayAllPath and strArrayFileName, 1-based in the order they were
 * found. The left and right arrows step iArrayAllPathIdex through that list, and each step resizes
 * the form to fit the image and centres it on the primary screen. Clicking the image shows or
 * hides the arrows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DranoLor
{
    public partial class ImageForm : Form
    {
        public ImageForm()
        {
            InitializeComponent();

            // The three arrays have fixed lengths, and index 0 is never filled, so each list holds
            // entries from 1 up to its count.
            strArrayAllPath = new string[10000];
            strArrayDFName = new string[10000];
            strArrayFileName = new string[10000];
        }

        //---------------------------------------------------------------
        private void fImageVideoLoad()
        {
            // Only the path list is cleared. The file-name and folder lists are overwritten by
            // index.
            for (int i = 0; i < 10000; i++) strArrayAllPath[i] = "";

            string strPath, strOriginPath;
            strPath = Application.StartupPath + "\\\\Valmelin\\\\Image\\\\";
            strOriginPath = "";

            // fGetDirectory must run first, because it fills strArrayDFName and iArrayDFNameCount,
            // which the loop below reads.
            fGetDirectory(strPath, "Image");
            for (int j = 1; j <= iArrayDFNameCount; j++)
            {
                // Turns "a-b-c" back into its three folder names to rebuild the folder path.
                string[] arrStr = strArrayDFName[j].Split('-');

                DirectoryInfo di = new System.IO.DirectoryInfo(strPath + arrStr[0] + "\\" + arrStr[1] + "\\" + arrStr[2]);
                if (di.Exists == true)
                {
                    System.IO.FileInfo[] files = di.GetFiles("*.*");
                    if (files.Length != 0)
                    {
                        foreach (FileInfo findFile in di.GetFiles("*.*"))
                        {
                            // Case-insensitive match anywhere in the name, so ".JPG" is accepted
                            // as well as ".jpg".
                            string strLowerName = findFile.Name.ToLowerInvariant();
                            if (strLowerName.Contains(".png") || strLowerName.Contains(".jpg") || strLowerName.Contains(".bmp") || strLowerName.Contains(".gif"))
                            {
                                string[] arrStrT = findFile.Name.Split('-');
                                // Only names with exactly nine '-' separators, which split into
                                // ten parts, are listed. Other image files in the folder are
                                // skipped.
                                if (arrStrT.Length == 10)
                                {
                                    iArrayAllPathCount++;
                                    strOriginPath = strPath + arrStr[0] + "\\" + arrStr[1] + "\\" + arrStr[2] + "\\" + findFile.Name;
                                    strArrayAllPath[iArrayAllPathCount] = strOriginPath;
                                    strArrayFileName[iArrayAllPathCount] = findFile.Name;

                                    // The image is shown only when the built path matches the
                                    // selected path exactly. If nothing matches, the index stays 0
                                    // and no image is loaded.
                                    if (CommonClass.G_SCOPE_Select_Image == strArrayAllPath[iArrayAllPathCount])
                                    {
                                        iArrayAllPathIdex = iArrayAllPathCount;
                                        pic_Image_Size_View.Image = GetCopyImage(strArrayAllPath[iArrayAllPathIdex]);
                                        // pic_Image_Size_View uses AutoSize, so its size is
                                        // already the image size, and the form takes that size.
                                        this.Width = pic_Image_Size_View.Width;
                                        this.Height = pic_Image_Size_View.Height;

                                        pic_Image_Left.Left = 0;
                                        pic_Image_Left.Top = pic_Image_Size_View.Height / 2 - pic_Image_Left.Height / 2;

                                        // Keeps the right arrow inside the edge. For example, with
                                        // an image 1280 wide and a 50-wide arrow, its Left is 1280
                                        // - 68 = 1212. Both arrows are centred vertically, so a
                                        // 720-high image gives a Top of 335.
                                        pic_Image_Right.Left = pic_Image_Size_View.Width - (pic_Image_Right.Width + 18);
                                        pic_Image_Right.Top = pic_Image_Size_View.Height / 2 - pic_Image_Right.Height / 2;

                                        pic_Image_Left.Visible = false;
                                        pic_Image_Right.Visible = false;
                                        bLRButton = false;

                                        this.Text = "File Name : " + strArrayFileName[iArrayAllPathIdex];
                                        Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - Size.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - Size.Height / 2);
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the image into a new Bitmap and disposes the loaded one. Image.FromFile keeps the
        /// file open until it is disposed, so the copy lets the file go. The view is also reset to
        /// the top-left corner.
        /// </summary>
        private System.Drawing.Image GetCopyImage(string path)
        {
            this.pic_Image_Size_View.Top = 0;
            this.pic_Image_Size_View.Left = 0;

            using (System.Drawing.Image img = System.Drawing.Image.FromFile(path))
            {
                return new System.Drawing.Bitmap(img);
            }
        }
        /// <summary>
        /// Adds one "a-b-c" entry for each folder exactly three levels under the folder whose path
        /// contains strImageVideo, and increments iArrayDFNameCount for each entry.
        /// </summary>
        private void fGetDirectory(string path, string strImageVideo)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            if (info.Exists)
            {
                // Lists every folder under the path at all depths. Only the third-level ones are
                // kept.
                var folders = info.GetDirectories("*", SearchOption.AllDirectories);
                foreach (DirectoryInfo folder in folders)
                {
                    // Splits at the first "Image" in the full path; the part after it starts with
                    // '\', so arrName[0] is empty and [1] to [3] are the three levels. A deeper
                    // folder is skipped, since its third-level folder is listed on its own.
                    string[] name = folder.FullName.Split(new String[] { strImageVideo }, StringSplitOptions.None);

                    // Folders whose full path does not contain strImageVideo are skipped.
                    if (name.Length >= 2)
                    {
                        string[] arrName = name[1].Split('\\');
                        // For example, "\A\B\C" splits into "", "A", "B" and "C", which is stored
                        // as "A-B-C".
                        if (arrName.Length == 4)
                        {
                            iArrayDFNameCount++;
                            strArrayDFName[iArrayDFNameCount] = arrName[1] + "-" + arrName[2] + "-" + arrName[3];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The counts are not reset here, so the list is built once for each form instance.
        /// </summary>
        private void ImageForm_Load(object sender, EventArgs e)
        {
            fImageVideoLoad();
        }

        private void pic_Image_Left_Click(object sender, EventArgs e)
        {
            // The first listed image is at index 1, so stepping back stops there and shows the
            // first-image message.
            if (iArrayAllPathIdex > 1)
            {
                iArrayAllPathIdex--;
                Image imgPrevious = pic_Image_Size_View.Image;
                pic_Image_Size_View.Image = GetCopyImage(strArrayAllPath[iArrayAllPathIdex]);
                // The old image is disposed only after the view holds the new one, so the view
                // never points at a disposed image.
                imgPrevious?.Dispose();

                // Repeats the sizing, arrow placement and centring used on load, so each image
                // sets its own form size.
                this.Width = pic_Image_Size_View.Width;
                this.Height = pic_Image_Size_View.Height;

                pic_Image_Left.Left = 0;
                pic_Image_Left.Top = pic_Image_Size_View.Height / 2 - pic_Image_Left.Height / 2;

                pic_Image_Right.Left = pic_Image_Size_View.Width - (pic_Image_Right.Width + 18);
                pic_Image_Right.Top = pic_Image_Size_View.Height / 2 - pic_Image_Right.Height / 2;

                this.Text = "File Name : " + strArrayFileName[iArrayAllPathIdex];
                Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - Size.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - Size.Height / 2);
            }
            else
            {
                MessageBox.Show(LanguageClass.TFirstImage, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);
            }

        }

        private void pic_Image_Right_Click(object sender, EventArgs e)
        {
            // Stepping forward stops at iArrayAllPathCount, the last image listed, and shows the
            // last-image message instead.
            if (iArrayAllPathIdex < iArrayAllPathCount)
            {
                iArrayAllPathIdex++;
                Image imgPrevious = pic_Image_Size_View.Image;
                pic_Image_Size_View.Image = GetCopyImage(strArrayAllPath[iArrayAllPathIdex]);
                imgPrevious?.Dispose();

                this.Width = pic_Image_Size_View.Width;
                this.Height = pic_Image_Size_View.Height;

                pic_Image_Left.Left = 0;
                pic_Image_Left.Top = pic_Image_Size_View.Height / 2 - pic_Image_Left.Height / 2;

                pic_Image_Right.Left = pic_Image_Size_View.Width - (pic_Image_Right.Width + 18);
                pic_Image_Right.Top = pic_Image_Size_View.Height / 2 - pic_Image_Right.Height / 2;

                this.Text = "File Name : " + strArrayFileName[iArrayAllPathIdex];
                Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width / 2 - Size.Width / 2, Screen.PrimaryScreen.Bounds.Height / 2 - Size.Height / 2);
            }
            else
            {
                MessageBox.Show(LanguageClass.TLastImage, CommonClass.PROGRAM_NAME, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// bLRButton tracks whether the arrows are visible. Loading an image hides them, and each
        /// click here flips their state.
        /// </summary>
        private void pic_Image_Size_View_Click(object sender, EventArgs e)
        {
            if (bLRButton == false)
            {
                pic_Image_Left.Visible = true;
                pic_Image_Right.Visible = true;
                bLRButton = true;
            }
            else
            {
                pic_Image_Left.Visible = false;
                pic_Image_Right.Visible = false;
                bLRButton = false;
            }
        }

    }
}
