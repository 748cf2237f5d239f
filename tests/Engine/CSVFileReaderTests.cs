/*
 * Writes a CSV file into the folder the reader loads from, reads it back by file name, and checks
 * its quoting and its row and column accessors; it then reloads the reader from a string and
 * checks that the encrypted path and a missing file answer false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalvoVio.FileInOut;
using Xunit;

namespace Tests.Engine
{
    public class CSVFileReaderTests
    {
        [Fact]
        public void ReadsACsvFromTheContentFolder()
        {
            // Read gets only a file name and loads it from Content/CSV under the base directory.
            string folder = Path.Combine(AppContext.BaseDirectory, "Content", "CSV");
            Directory.CreateDirectory(folder);
            string made = CSVFileReader.ConvertStringToCSVFormat("Hi \"you\", there");
            // The header and three rows: a quoted "1,500" keeps its comma, doubled quotes become
            // one, a trailing comma leaves an empty cell, and the last row has four cells.
            File.WriteAllText(Path.Combine(folder, "engine_items.csv"), "Id,Name,Price\n1,Sword,\"1,500\"\n2,\"Say \"\"hi\"\" now\",\n\"The \"\"Orc King\"\"\",\"\"," + made + ",4\n");

            var csv = new CSVFileReader();
            Assert.True(csv.Read("engine_items.csv"));

            // The header counts as a row; the column count is three though the last row has four
            // cells.
            Assert.Equal(4, csv.GetRowCount());
            Assert.Equal(3, csv.GetColumnCount());
            Assert.Equal(1, csv.GetColumnIndexFromName("Name"));
            Assert.Equal("1,500", csv.GetCell(1, 2));
            Assert.Equal("Say \"hi\" now", csv.GetCell(2, 1));
            Assert.Equal("", csv.GetCell(2, 2));
            // A cell past the last row comes back as the text "Cell Empty" rather than an
            // exception.
            Assert.Equal("Cell Empty", csv.GetCell(5, 0));
            // A start row of 1 leaves out the header.
            Assert.True(csv.GetColumn(1, 1, out List<string> names));
            Assert.Equal(new[] { "Sword", "Say \"hi\" now", "" }, names);
            Assert.True(csv.GetRow(3, out List<string> quoted));
            Assert.Equal(new[] { "The \"Orc King\"", "", "Hi \"you\", there", "4" }, quoted);

            // A blank last line is a row of one empty cell, shorter than the header.
            csv.ReadFromStreamReader(new StreamReader(CSVFileReader.GenerateStreamFromString("Id,Name\n1,Sword\n\n")));
            Assert.True(csv.GetColumn(1, out List<string> all));
            Assert.Equal(new[] { "Name", "Sword", "" }, all);
            Assert.True(csv.GetColumn(1, 1, out names));
            Assert.Equal(new[] { "Sword", "" }, names);
            // GetColumn gives an empty string for the short row's missing cell, but GetCell gives
            // "Cell Empty" for the same cell.
            Assert.Equal("Cell Empty", csv.GetCell(2, 1));

            // The encrypted path has no decoder in this build, so it answers false.
            Assert.False(new EncryptedCSVFileReader().Read("engine_items.csv", true));
            Assert.False(csv.Read("missing.csv"));
        }
    }
}
