/*
 * Loads an SMS export CSV into a grid and writes it to a SQL database on a background worker. Save
 * packs the connection text, table name, create flag and table into one array that DoWork unpacks
 * by position, so both orders must match.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace SMS_Sync_Viewer
{
    public partial class MainForm : Form
    {
        // The messages on view; the save job writes this table.
        private DataTable Messages;

        public MainForm()
        {
            InitializeComponent();
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            if (OpenDialog.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                CSVParser parser = new CSVParser(OpenDialog.FileName);
                Messages = parser.GetData();
                MessageGrid.DataSource = Messages;
                StatusLabel.Text = parser.Success + " messages read, " + parser.Failure + " failed";
                // A save still running keeps Save disabled; the completion handler turns it back
                // on.
                SaveButton.Enabled = !SaveWorker.IsBusy;
            }
            catch (FileNotFoundException ex)
            {
                // This catch must come before IOException, which it derives from, and it adds the
                // missing path to the message.
                MessageBox.Show(this, ex.Message + "\n" + ex.FileName, Text);
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, ex.Message, Text);
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            SaveButton.Enabled = false;
            // The current table reference goes into the array, so opening another file mid-save
            // does not change what gets written.
            SaveWorker.RunWorkerAsync(new object[] { ConnectionBox.Text, TableBox.Text, CreateTableCheck.Checked, Messages });
        }

        private void SaveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            using (SaveToDatabaseHelper helper = new SaveToDatabaseHelper((string)args[0], (string)args[1], (bool)args[2]))
                e.Result = helper.Save((DataTable)args[3], (BackgroundWorker)sender);
        }

        private void SaveWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            StatusLabel.Text = e.UserState + " messages saved so far";
        }

        private void SaveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading Result after a failed DoWork throws.
            StatusLabel.Text = e.Error != null ? "Save failed: " + e.Error.Message : e.Result + " messages saved";
            SaveButton.Enabled = true;
        }
    }
}
