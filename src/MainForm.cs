using System;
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
            }
            catch (FileNotFoundException ex)
            {
                MessageBox.Show(this, ex.Message + "\n" + ex.FileName, Text);
            }
        }
    }
}
