/*
 * Writes a three-row export to a temp file and checks what CSVParser makes of it. A newline inside
 * a quoted field disappears from the message, and a field with a bare inner quote makes its row
 * count as a failure.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace SMS_Sync_Viewer.Tests
{
    public class CSVParserTests
    {
        [Fact]
        public void ReadsMessagesAndCountsFailures()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path,
                "\"Folder\",\"From\",\"From Number\",\"To\",\"To Number\",\"Date\",\"Message\"\n" +
                "\"inbox\",\"Ann\",\"555\",\"Me\",\"111\",\"2011-05-03 14:22:10\",\"Hi\nthere\"\n" +
                "\"sent\",\"Me\",\"111\",\"Bob\",\"666\",\"2011-05-04 09:00:00\",\"Plain\"\n" +
                "\"sent\",\"Me\",\"111\",\"Bob\",\"666\",\"2011-05-05 09:00:00\",\"He said \"no\", twice\"\n");
            CSVParser parser = new CSVParser(path);
            DataTable table = parser.GetData();
            File.Delete(path);

            Assert.Equal(2, parser.Success);
            Assert.Equal(1, parser.Failure);
            Assert.Equal(new DateTime(2011, 5, 3, 14, 22, 10), table.Rows[0]["Date"]);
            Assert.Equal("Hithere", table.Rows[0]["Message"]);
            Assert.Equal("Plain", table.Rows[1]["Message"]);
            // The file was deleted above, so GetData rereads the path on each call instead of
            // keeping the rows.
            Assert.Throws<FileNotFoundException>(() => parser.GetData());
        }
    }
}
