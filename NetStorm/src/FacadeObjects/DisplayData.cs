using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace NetStorm.FacadeObjects
{
    /// <summary>
    /// Shared file dialogs, file checks and the result viewer of the forms. The settings are shared
    /// state: a form sets them before each call.
    /// </summary>
    public static class DisplayData
    {
        public static bool MultiSelect;
        public static string TitleDialog = "";
        public static string Filter = "";
        public static int FilterIndex = 1;
        public static string FileName = "";
        public static TextBox TxtBox;
        public static bool IsDataFile;
        public static string HeaderText = "";
        public static Form ThisForm;
        public static string OutputFilePath = "";

        /// <summary>
        /// Open dialog; the chosen path, or with MultiSelect the paths joined by '|', goes into TxtBox.
        /// </summary>
        public static DialogResult ShowDialog()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Multiselect = MultiSelect;
                dlg.CheckFileExists = IsDataFile;
                return RunDialog(dlg);
            }
        }

        /// <summary>
        /// Save dialog; the chosen path goes into TxtBox.
        /// </summary>
        public static DialogResult ShowDialogSave()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.OverwritePrompt = IsDataFile;
                return RunDialog(dlg);
            }
        }

        private static DialogResult RunDialog(FileDialog dlg)
        {
            dlg.Title = TitleDialog;
            dlg.Filter = Filter;
            dlg.FilterIndex = FilterIndex;
            if (FileName.Length > 0)
            {
                // After a MultiSelect pick, FileName holds the '|'-joined paths; the first one is used.
                string first = FileName.Split('|')[0];
                dlg.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(first));
                dlg.FileName = Path.GetFileName(first);
            }
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                TxtBox.Text = string.Join("|", dlg.FileNames);
            }
            // The index is for one dialog only.
            FilterIndex = 1;
            return result;
        }

        /// <summary>
        /// Shows the text file OutputFilePath, titled HeaderText, in a read-only window beside ThisForm.
        /// </summary>
        public static bool ShowData()
        {
            if (!FileExists(OutputFilePath))
            {
                return false;
            }
            dlgResults viewer = new dlgResults();
            viewer.Text = HeaderText + " - " + OutputFilePath;
            viewer.textBox1.Text = File.ReadAllText(OutputFilePath);
            viewer.StartPosition = FormStartPosition.Manual;
            if (ThisForm != null)
            {
                viewer.MdiParent = ThisForm.MdiParent;
                viewer.Location = new Point(ThisForm.Right, ThisForm.Top);
                viewer.Size = new Size(Math.Max(400, ThisForm.Width), ThisForm.Height);
            }
            viewer.Show();
            return true;
        }

        /// <summary>
        /// Checks an input file; an empty or missing one is reported and gives false.
        /// </summary>
        public static bool FileExists(string path)
        {
            if (path.Length > 0 && File.Exists(path))
            {
                return true;
            }
            string flag = path.Length == 0 ? Global.errorAcroInputFileRequired : Global.errorAcroFileNotFound;
            MessageBox.Show(new NetSTORMIOException(path, flag, Path.GetFileName(path)).Message, Global.errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        /// <summary>
        /// Checks an output file; a missing one is created when the user agrees.
        /// </summary>
        public static bool FileExist(string path)
        {
            if (File.Exists(path))
            {
                return true;
            }
            string message = new NetSTORMIOException(path, Global.errorAcroFileNotFoundCreateOne, Path.GetFileName(path)).Message;
            if (path.Length > 0 && MessageBox.Show(message, Global.errorCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                File.Create(path).Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when one of the first nIn paths is also one of the nOut paths after them.
        /// </summary>
        public static bool Compare_OP_IP_FileNames(ArrayList fileNames, int nIn, int nOut)
        {
            for (int i = 0; i < nIn; i++)
            {
                for (int j = nIn; j < nIn + nOut; j++)
                {
                    if (string.Equals(Path.GetFullPath((string)fileNames[i]), Path.GetFullPath((string)fileNames[j]), StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// The first dropped file goes into TxtBox.
        /// </summary>
        public static void DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                TxtBox.Text = files[0];
            }
        }

        public static bool IsFileLocked(string path)
        {
            try
            {
                using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static string Left(string str, int length)
        {
            return Strings.Left(str, length);
        }

        public static string Mid(string str, int start, int length)
        {
            return Strings.Mid(str, start, length);
        }

        public static string Right(string str, int length)
        {
            return Strings.Right(str, length);
        }

        /// <summary>
        /// Splits a time series line at blanks, tabs, commas, '/' and ':'. A line of fewer than six
        /// fields gives a null first field; a value that is not a number reads "junk". The value is
        /// field 6, or field 5 where field 2 is a year (m/d/y lines).
        /// </summary>
        public static string[] GetTimeSeriesArray(string line)
        {
            string[] result = new string[11];
            string[] fields = (line ?? "").Split(new char[] { ' ', '\t', ',', '/', ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 6)
            {
                return result;
            }
            Array.Copy(fields, result, Math.Min(fields.Length, result.Length));
            int value = int.TryParse(fields[2], out int year) && year > 1000 ? 5 : 6;
            if (!double.TryParse(result[value], out _))
            {
                result[value] = "junk";
            }
            return result;
        }

        public static void GrowArrayDouble(ref double[] array, int size)
        {
            Array.Resize(ref array, size);
        }

        public static void GrowArrayDateTime(ref DateTime[] array, int size)
        {
            Array.Resize(ref array, size);
        }

        /// <summary>
        /// Asks for one line of text; value holds the default and, after OK, the answer.
        /// </summary>
        public static DialogResult InputBox(string title, string prompt, ref string value)
        {
            using (Form dlg = new Form())
            {
                Label label = new Label { Text = prompt, Location = new Point(10, 10), Size = new Size(360, 60) };
                TextBox box = new TextBox { Text = value, Location = new Point(10, 75), Width = 360 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 105) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(295, 105) };
                dlg.Text = title;
                dlg.ClientSize = new Size(380, 140);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.Controls.AddRange(new Control[] { label, box, ok, cancel });
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = box.Text;
                }
                return result;
            }
        }
    }
}
