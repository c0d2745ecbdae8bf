/*
 * Shows the open and save dialogs for template files, each starting in the directory
 * TemplateReposity reports and filtered by the template filter from the settings. On OK the chosen
 * path is wrapped in a FilePathParser, and its directory is written to the TemplateDirectory
 * setting. The settings are saved before the parser is returned. Cancelling returns null, and any
 * exception is shown in a message box and also returns null, so callers must treat null as no file
 * chosen.
 */
using System;
using System.Windows.Forms;

namespace LandaRix
{
    public class FileDialogUtil
    {
        /*
       * Open Template File
       * filename = filename initialization
       */
        public static FilePathParser TemplateFileOpenDialog(string filename)
        {
            try
            {
                OpenFileDialog filedlg = new OpenFileDialog();
                filedlg.Title = Properties.Settings.Default.OpenTemplateTitle;
                filedlg.InitialDirectory = TemplateReposity.GetInstance.GetTemplateDirectory();
                filedlg.Filter = Properties.Settings.Default.TemplateFilter;
                filedlg.FilterIndex = 1;
                if (filedlg.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                FilePathParser parser = new FilePathParser(filedlg.FileName);
                Properties.Settings.Default.TemplateDirectory = parser.Directory;
                // Save writes the changed setting to the user settings store.
                Properties.Settings.Default.Save();
                return parser;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /*
         * Save Template File
         * filename = filename initialization
         */
        public static FilePathParser TemplateFileSaveDialog(string filename)
        {
            try
            {
                SaveFileDialog filedlg = new SaveFileDialog();
                filedlg.InitialDirectory = TemplateReposity.GetInstance.GetTemplateDirectory();
                filedlg.Title = Properties.Settings.Default.SaveTemplateTitle;
                // The dialog itself rejects missing folders and asks before replacing an existing
                // file.
                filedlg.CheckPathExists = true;
                filedlg.OverwritePrompt = true;
                filedlg.Filter = Properties.Settings.Default.TemplateFilter;
                filedlg.FilterIndex = 1;
                // Pre-fills the name box with the caller's filename.
                filedlg.FileName = filename;

                if (filedlg.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                FilePathParser parser = new FilePathParser(filedlg.FileName);
                Properties.Settings.Default.TemplateDirectory = parser.Directory;
                Properties.Settings.Default.Save();
                return parser;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.AppTitle, MessageBoxButtons.OK);
                return null;
            }
        }
    }
}
