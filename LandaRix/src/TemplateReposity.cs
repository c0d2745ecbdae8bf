/*
 * Gives one shared instance that resolves the application's template and document folders,
 * creating them when missing, and stores the user's chosen folders in application settings. The
 * template folder path is built once under the common program files folder and cached in a static
 * field. The default template is the first file there whose path contains defaultLabelName.
 */
using System;
using System.Windows.Forms;
using System.IO;
using LandaRix.Properties;

namespace LandaRix
{
    public class TemplateReposity
    {
        #region Variables
        private static String defaultLabelName = "CompuLabel Std.plt";
        public static String DIR_SEPARATOR = "\\";
        private static String appTemplateDirectory = null;
        #endregion

        /// <summary>
        /// Built at type initialization; the private constructor keeps this the only instance.
        /// </summary>
        public static TemplateReposity GetInstance = new TemplateReposity();

        #region Constructor
        private TemplateReposity()
        {
        }
        #endregion

        public String[] GetTemplateFiles()
        {
            return System.IO.Directory.GetFiles(GetTemplateDirectory());
        }
        public String GetDefaultLabelTemplate()
        {
            String[] files = GetTemplateFiles();
            foreach (String file in files)
            {
                // Matches anywhere in the full path, ignoring case; the first hit in GetFiles
                // order wins.
                if (file.IndexOf(defaultLabelName, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return file;
                }
            }
            // Also reached when the folder holds no files at all.
            throw new Exception("Unable to find template files");
        }
        public String GetTemplateDirectory()
        {
            if (appTemplateDirectory == null )
            {
                String programFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                // Cached after the first call, so a later change to AppFolderName has no effect
                // while the process runs.
                appTemplateDirectory = MakeFolder(programFiles + DIR_SEPARATOR + LandaRix.Properties.Settings.Default.AppFolderName + "\\Templates");
            }
            return appTemplateDirectory;
        }
        public void SaveTemplateDirectory(String folder)
        {
            // A folder that does not exist is ignored, leaving the stored setting as it was.
            if (!Directory.Exists(folder))
            {
                return;
            }
            Properties.Settings.Default.TemplateDirectory = folder;
            Properties.Settings.Default.Save();
            
        }
        public void SaveDocDirectory(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            Properties.Settings.Default.OpenFileDirectory = folder;
            Properties.Settings.Default.Save();
        }
        public string GetDocDirectory()
        {
            // An unset or empty setting falls back to the user's documents folder plus
            // AppFolderName, created if needed; that fallback is not written back to the settings.
            if (Properties.Settings.Default.OpenFileDirectory == null || Properties.Settings.Default.OpenFileDirectory.Length == 0)
            {
                String docsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                return MakeFolder(docsFolder + DIR_SEPARATOR + Properties.Settings.Default.AppFolderName );
            }
            return Properties.Settings.Default.OpenFileDirectory;
        }


        /// <summary>
        /// Returns the path either way; CreateDirectory also creates any missing parent folders.
        /// </summary>
        public string MakeFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                return folder;
            }
            Directory.CreateDirectory(folder);
            return folder;
        }

        public string GetHelpPath()
        {
            return Application.StartupPath + "\\help";
        }
    }
}
