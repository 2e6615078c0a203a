/*
 * Runs SaveToDatabaseHelper end to end against a Python script on a loopback port, which SqlClient
 * connects to and which stores rows in a SQLite file. The file is then read back with Python, so
 * python3 must be on the PATH.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace SMS_Sync_Viewer.Tests
{
    public class SaveToDatabaseHelperTests
    {
        static Process Run(string arguments)
        {
            return Process.Start(new ProcessStartInfo("python3", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        [Fact]
        public void SavesMessagesThroughTheStandIn()
        {
            string csv = Path.GetTempFileName(), db = Path.GetTempFileName();
            File.WriteAllText(csv,
                "\"Folder\",\"From\",\"From Number\",\"To\",\"To Number\",\"Date\",\"Message\"\n" +
                "\"inbox\",\"Ann\",\"555\",\"Me\",\"111\",\"2011-05-03 14:22:10\",\"Hi\"\n" +
                "\"sent\",\"Me\",\"111\",\"Bob\",\"666\",\"31/02/2020\",\"Bye\"\n");
            DataTable table = new CSVParser(csv).GetData();
            // Binding to port 0 lets the OS pick a free port, and the listener is stopped so the
            // script can take that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/sqlserver.py");
            Process server = Run("\"" + stub + "\" " + port + " \"" + db + "\"");
            try
            {
                string connection = "Data Source=127.0.0.1," + port + ";Initial Catalog=SMS;User ID=sms;Password=sms";
                // Polls until the script accepts connections, giving up after 51 attempts about
                // 100 ms apart.
                for (int tries = 0; ; tries++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { if (tries == 50) throw; Thread.Sleep(100); }
                }
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
                List<object> counts = new List<object>();
                worker.ProgressChanged += (sender, e) => counts.Add(e.UserState);

                Assert.Equal(2, new SaveToDatabaseHelper(connection, "Messages", true).Save(table, worker));
                // Progress is reported once per row, with the running count as UserState.
                Assert.Equal(new object[] { 1, 2 }, counts);
                Process dump = Run("-c \"import sqlite3; print(sqlite3.connect('" + db + "').execute('select * from Messages').fetchall())\"");
                // The second row's impossible date 31/02/2020 is still saved, as 1753-01-01
                // 00:00:00, the earliest SQL Server datetime value.
                Assert.Equal("[('inbox', 'Ann', '555', 'Me', '111', '2011-05-03 14:22:10', 'Hi'), ('sent', 'Me', '111', 'Bob', '666', '1753-01-01 00:00:00', 'Bye')]",
                    dump.StandardOutput.ReadToEnd().Trim());
                // With the table now present, constructing with the create flag set fails at once,
                // so the constructor itself creates the table.
                Assert.Contains("already exists", Assert.Throws<SqlException>(() => new SaveToDatabaseHelper(connection, "Messages", true)).Message);
            }
            finally
            {
                // Killing the script in finally frees the port and the files even when an
                // assertion fails.
                server.Kill();
                File.Delete(csv);
                File.Delete(db);
            }
        }
    }
}
