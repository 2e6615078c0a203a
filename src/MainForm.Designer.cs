using System.ComponentModel;
using System.Windows.Forms;

namespace SMS_Sync_Viewer
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.ToolPanel = new FlowLayoutPanel();
            this.OpenButton = new Button();
            this.ConnectionLabel = new Label();
            this.ConnectionBox = new TextBox();
            this.TableLabel = new Label();
            this.TableBox = new TextBox();
            this.CreateTableCheck = new CheckBox();
            this.SaveButton = new Button();
            this.MessageGrid = new DataGridView();
            this.StatusLabel = new Label();
            this.OpenDialog = new OpenFileDialog();
            this.SaveWorker = new BackgroundWorker();

            this.ToolPanel.AutoSize = true;
            this.ToolPanel.Controls.AddRange(new Control[] {
                this.OpenButton, this.ConnectionLabel, this.ConnectionBox, this.TableLabel, this.TableBox, this.CreateTableCheck, this.SaveButton});
            this.ToolPanel.Dock = DockStyle.Top;
            this.OpenButton.Text = "Open...";
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            this.ConnectionLabel.Anchor = AnchorStyles.Left;
            this.ConnectionLabel.AutoSize = true;
            this.ConnectionLabel.Text = "Connection:";
            this.ConnectionBox.Text = "Data Source=localhost;Initial Catalog=SMS;User ID=sms;Password=sms";
            this.ConnectionBox.Width = 330;
            this.TableLabel.Anchor = AnchorStyles.Left;
            this.TableLabel.AutoSize = true;
            this.TableLabel.Text = "Table:";
            this.TableBox.Text = "Messages";
            this.CreateTableCheck.AutoSize = true;
            this.CreateTableCheck.Text = "Create table";
            this.SaveButton.Enabled = false;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            this.MessageGrid.AllowUserToAddRows = false;
            this.MessageGrid.Dock = DockStyle.Fill;
            this.MessageGrid.ReadOnly = true;
            this.StatusLabel.Dock = DockStyle.Bottom;
            this.StatusLabel.Text = "No file open";
            this.OpenDialog.Filter = "CSV files (*.csv)|*.csv";
            this.SaveWorker.WorkerReportsProgress = true;
            this.SaveWorker.DoWork += new DoWorkEventHandler(this.SaveWorker_DoWork);
            this.SaveWorker.ProgressChanged += new ProgressChangedEventHandler(this.SaveWorker_ProgressChanged);
            this.SaveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.SaveWorker_RunWorkerCompleted);

            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.MessageGrid);
            this.Controls.Add(this.ToolPanel);
            this.Controls.Add(this.StatusLabel);
            this.Text = "SMS Sync Viewer";
        }

        private FlowLayoutPanel ToolPanel;
        private Button OpenButton;
        private Label ConnectionLabel;
        private TextBox ConnectionBox;
        private Label TableLabel;
        private TextBox TableBox;
        private CheckBox CreateTableCheck;
        private Button SaveButton;
        private DataGridView MessageGrid;
        private Label StatusLabel;
        private OpenFileDialog OpenDialog;
        private BackgroundWorker SaveWorker;
    }
}
