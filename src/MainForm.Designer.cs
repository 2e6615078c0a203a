namespace SMS_Sync_Viewer
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.ToolPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.OpenButton = new System.Windows.Forms.Button();
            this.MessageGrid = new System.Windows.Forms.DataGridView();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
            //
            // ToolPanel
            //
            this.ToolPanel.AutoSize = true;
            this.ToolPanel.Controls.Add(this.OpenButton);
            this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Top;
            //
            // OpenButton
            //
            this.OpenButton.Text = "Open...";
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            //
            // MessageGrid
            //
            this.MessageGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MessageGrid.AllowUserToAddRows = false;
            this.MessageGrid.ReadOnly = true;
            //
            // StatusLabel
            //
            this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusLabel.Text = "No file open";
            //
            // OpenDialog
            //
            this.OpenDialog.Filter = "CSV files (*.csv)|*.csv";
            //
            // MainForm
            //
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.MessageGrid);
            this.Controls.Add(this.ToolPanel);
            this.Controls.Add(this.StatusLabel);
            this.Text = "SMS Sync Viewer";
        }

        private System.Windows.Forms.FlowLayoutPanel ToolPanel;
        private System.Windows.Forms.Button OpenButton;
        private System.Windows.Forms.DataGridView MessageGrid;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.OpenFileDialog OpenDialog;
    }
}
