using System.Windows.Forms;

namespace LinkOtter.actionXaml
{
    /// <summary>
    /// Lets the user choose the folder that the server shares.
    /// </summary>
    public class fileHandling
    {
        /// <summary>
        /// Shows the folder dialog. Returns the chosen folder's path, or an empty string when the
        /// user cancels.
        /// </summary>
        public string OpenButton_Click()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }
            return string.Empty;
        }
    }
}
