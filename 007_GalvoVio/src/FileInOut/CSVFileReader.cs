/*
 * Parses CSV text into a list of rows, each a list of cell strings, and offers lookups by row,
 * column, cell and header name. Read builds a path under Content/CSV from a shared prefix and, in
 * server mode, the file name cut to its last segment under CSV/. It opens that path through
 * TitleContainer, reads one line per row, and splits each line with ParseRow. ParseRow,
 * IsBreakEndOfColumn and CleanString handle quoted cells that contain commas and doubled quotes,
 * and ConvertStringToCSVFormat quotes text the same way. EncryptedCSVFileReader decrypts the whole
 * file first and then feeds the text through the same parser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using GalvoVio.Utils;
using static GalvoVio.Utils.Logger;

namespace GalvoVio.FileInOut
{
    public class CSVFileReader
    {
        /// <summary>
        /// Row 0 serves as the header for the column lookups, and every row keeps its own length,
        /// so a row can be shorter or longer than the header.
        /// </summary>
        public List<List<string>> csvFile = new List<List<string>>();
        private static string CSVMainFilePath = "";
        private static bool CSVFromServer = false;


        /// <summary>
        /// isServer defaults to true, so passing only a path also turns on the server rewrite; both
        /// values are static and apply to every reader.
        /// </summary>
        public static void CSVSetCustomFilePath(string inFilePath, bool isServer = true)
        {
            CSVMainFilePath = inFilePath;
            CSVFromServer = isServer;
        }

        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            // The writer is flushed but not disposed, because disposing it would close the stream
            // being returned; rewinding to 0 lets the caller read from the start.
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public void ReadFromStreamReader(StreamReader sr)
        {
            // Clearing first lets one reader be reused; the old rows are gone even if the new read
            // fails partway.
            csvFile.Clear();
            int write_iter = -1;

            // Peek gives -1 only at the end of the stream, so a final line break adds no row,
            // while a blank line inside the file becomes a row holding one empty cell.
            while (sr.Peek() != -1)
            {
                csvFile.Add(new List<string>());
                write_iter++;

                string[] row = ParseRow(ReadRow(sr));

                foreach (var item in row)
                {
                    csvFile[write_iter].Add(item);
                }
            }
        }

        public bool Read(string fileName, string _csvLocation)
        {
            return Read(fileName);
        }

        public bool Read(string fileName)
        {
            if (CSVFromServer)
            {
                fileName = FilePathUtils.GetFilePath_Server(fileName);
            }

            // The prefix is joined without a separator, so it must end with one: "lvl/" and
            // "a.csv" give "lvl/a.csv".
            fileName = CSVMainFilePath + fileName;

            try
            {
                string _targetStr = Path.Combine("Content/CSV", fileName);

                using (var sr = new StreamReader(TitleContainer.OpenStream(_targetStr)))
                {
                    ReadFromStreamReader(sr);
                }
                return true;
            }
            catch (Exception e)
            {
                // Any failure, a missing file included, is logged and reported as false rather
                // than thrown.
                Print("CSVFileReader:: Read exception: " + e.Message);
                return false;
            }
        }

        public int GetRowCount()
        {
            return csvFile.Count();
        }

        public int GetNumberOfPopulatedCellsInRow(int _index)
        {
            return csvFile[_index].Count();
        }

        public int GetColumnCount()
        {
            if (csvFile.Count() > 0)
            {
                return csvFile[0].Count();
            }
            else
            {
                return 0;
            }

        }

        private bool GetColumnName(int index, out string columnName)
        {
            if (csvFile.Count() > 0 && index < csvFile[0].Count())
            {
                columnName = csvFile[0].ElementAt(index);
                return true;
            }
            else
            {
                columnName = "";
                return false;
            }
        }

        public int GetColumnIndexFromName(string columnName)
        {
            if (csvFile.Count() > 0)
            {
                // Matches by substring and returns the first hit: looking for "Name" in headers
                // Id, FullName, Name gives 1, not 2. If nothing matches, the result is -1.
                return csvFile[0].FindIndex(x => x.Contains(columnName));
            }
            else
            {
                return -1;
            }
        }

        public bool GetRow(int index, out List<string> row)
        {
            if (index < csvFile.Count())
            {
                row = csvFile.ElementAt(index);
                return true;
            }
            else
            {
                row = new List<string>();
                return false;
            }
        }

        public bool GetRow(int index, int startColumn, out List<string> row)
        {
            row = new List<string>();

            // startColumn is checked against this row's own length, and the copy holds the cells
            // from startColumn on; for example, 2 on [a, b, c, d] gives [c, d].
            if (index < csvFile.Count() && startColumn < csvFile[index].Count())
            {
                List<string> originalRow = csvFile.ElementAt(index);
                for (int i = 0; i < originalRow.Count(); i++)
                {
                    if (i >= startColumn)
                    {
                        row.Add(originalRow[i]);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The result includes the header cell from row 0. A row shorter than the header gives ""
        /// for a cell it lacks.
        /// </summary>
        public bool GetColumn(int index, out List<string> column)
        {
            column = new List<string>();
            if (csvFile.Count() > 0 && index < csvFile[0].Count())
            {
                for (int i = 0; i < csvFile.Count(); i++)
                {
                    column.Add(csvFile.ElementAt(i).ElementAtOrDefault(index) ?? "");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the text "Cell Empty" when out of range: past the header's width or this row's.
        /// </summary>
        public string GetCell(int Row, int Column)
        {
            string cellString = "Cell Empty";

            if (GetRowCount() > Row)
            {
                // The column is checked against the header's width first, so a cell beyond the
                // header in a longer row comes back as "Cell Empty".
                if (GetColumnCount() > Column)
                {
                    cellString = csvFile[Row].ElementAtOrDefault(Column) ?? cellString;
                }
            }

            return cellString;

        }

        /// <summary>
        /// A startRow of 1 skips the header. A row shorter than the header gives "" for a cell it
        /// lacks.
        /// </summary>
        public bool GetColumn(int index, int startRow, out List<string> column)
        {
            column = new List<string>();
            if (csvFile.Count() > 0 && index < csvFile[0].Count() && startRow < csvFile.Count())
            {
                column.Clear();
                for (int i = 0; i < csvFile.Count(); i++)
                {
                    if (i >= startRow)
                    {
                        column.Add(csvFile.ElementAt(i).ElementAtOrDefault(index) ?? "");
                    }

                }
                return true;
            }
            return false;
        }

        private string ReadRow(StreamReader fileStream)
        {
            string input = fileStream.ReadLine();
            return input;
        }

        /// <summary>
        /// Splits one line into cells. startIndex marks where the current cell began, and
        /// isEndOfString marks where the next comma search starts. A comma ends the cell only if
        /// IsBreakEndOfColumn accepts the text before it; otherwise the search moves past that
        /// comma and the cell grows. Trace for a,"b,c",d: the comma at 1 gives a, the comma at 4 is
        /// rejected because "b is still open, the comma at 7 is accepted and cleans to b,c, and
        /// with no comma left, d runs to the end.
        /// </summary>
        private string[] ParseRow(string input)
        {
            List<string> stringList = new List<string>();
            int startIndex = 0;
            int isEndOfString = 0;
            int testStopIndex = 0;

            bool lastColumnIsEmpty = false;

            if (input.Count() > 0)
            {
                //for each character in input string
                while (isEndOfString < input.Count())
                {
                    //find preliminary stopIndex
                    testStopIndex = input.IndexOf(",", isEndOfString, StringComparison.Ordinal);

                    // With no comma left, the last segment runs to the end of the line, and the
                    // flag records that it has been reached.
                    if (testStopIndex == -1)
                    {
                        testStopIndex = input.Count();
                        lastColumnIsEmpty = true;
                    }

                    //check for comma breaks
                    if (IsBreakEndOfColumn(input, startIndex, testStopIndex))
                    {
                        stringList.Add(CleanString(input, startIndex, testStopIndex));

                        //this is the break - the startIndex for the next column is the comma
                        startIndex = testStopIndex + 1;
                        isEndOfString = startIndex; //comma + 1
                    }
                    else
                    {
                        isEndOfString = testStopIndex + 1; //+1 to the comma
                    }

                    if (lastColumnIsEmpty || isEndOfString >= input.Count())
                    {
                        if (input.Count() > 0)
                        {
                            // A line ending in a comma gets one more empty cell, so "a," gives a
                            // and an empty string; an empty line gives a single empty cell.
                            if (input[input.Count() - 1] == ',')
                            {
                                //end of row - add empty column for last comma
                                stringList.Add("");
                            }
                        }
                    }
                }
            }
            else
            {
                stringList.Add("");
            }

            string[] returnString = new string[stringList.Count()];

            for (int i = 0; i < stringList.Count(); i++)
            {
                returnString[i] = stringList.ElementAt(i);
            }

            return returnString;
        }

        /// <summary>
        /// Unquoted text is returned unchanged, spaces included. Quoted text loses its first and
        /// last characters, and each doubled quote becomes one: the segment "say ""hi""" gives say
        /// "hi", and the empty quoted cell "" gives an empty string.
        /// </summary>
        private string CleanString(string input, int startIndex, int stopIndex)
        {
            if (startIndex == stopIndex)
            {
                return "";
            }

            if (input.ElementAt(startIndex) == '"')
            {
                string output = input.Substring(startIndex, stopIndex - startIndex);

                //convert '""' to '"' ...
                output = output.Remove(0, 1); //remove stump
                for (int i = 0; i < output.Count(); i++)
                {
                    if (output[i] == '"')
                    {
                        if (i + 1 < output.Count())
                        {
                            if (output[i + 1] == '"') //... only if there's two of them in a row ...
                            {
                                output = output.Remove(i, 1); //... remove extra
                            }
                        }
                    }
                }
                output = output.Remove(output.Count() - 1, 1); //remove other stump
                return output;
            }
            else
            {
                string output = input.Substring(startIndex, stopIndex - startIndex);
                return output;
            }
        }

        /// <summary>
        /// A cell ends here if it is empty, unquoted, or the run of quotes at its end, after the
        /// opening one, is odd. A segment like "b or "a "" is still open, so the next comma is tried.
        /// </summary>
        private bool IsBreakEndOfColumn(string input, int startIndex, int stopIndex)
        {
            if (startIndex == stopIndex)
            {
                return true;
            }

            //if first character is not double quote, we're done
            if (input.ElementAt(startIndex) != '"')
            {
                return true;
            }

            //if the run of double quotes at the end, after the opening one, is odd, we're done
            int quotes = 0;
            // Counts the quotes just before the comma without reaching the opening one. So ""
            // counts 1 and closes, and "a""" counts 3, closes and cleans to a".
            while (stopIndex - 1 - quotes > startIndex && input.ElementAt(stopIndex - 1 - quotes) == '"')
            {
                quotes++;
            }

            return quotes % 2 == 1;
        }

        /// <summary>
        /// Wraps the text in quotes only when it holds a quote or a comma, doubling any inner
        /// quotes first. For example, a,b becomes "a,b" and 5" becomes "5""", which ParseRow reads
        /// back as 5". Any other text comes back as is.
        /// </summary>
        public static string ConvertStringToCSVFormat(string input)
        {
            if (input.Contains('"') || input.Contains(','))
            {
                input = input.Replace("\"", "\"\"");
                input = input.Insert(0, "\"");
                input = input.Insert(input.Count(), "\"");
            }

            return input;
        }
    }

    public class EncryptedCSVFileReader
    {
        public CSVFileReader myCSVFileReader = new CSVFileReader();

        public bool Read(string fileName, bool _isEncryptionDecryptionEnabled)
        {
            // With decryption off, the plain reader's Read is used, which applies the shared
            // prefix and server rewrite; the decrypting branch opens fileName under Content/CSV as
            // given.
            if (!_isEncryptionDecryptionEnabled)
            {
                return myCSVFileReader.Read(fileName);
            }

            try
            {
                string _targetStr = Path.Combine("Content/CSV", fileName);

                using (var sr = new StreamReader(TitleContainer.OpenStream(_targetStr)))
                {
                    string content = sr.ReadToEnd();

                    // The whole file is read and decrypted as one string, then wrapped in a stream
                    // so the same line-by-line parser runs on the decrypted text.
                    content = Utils.StringCipher.Decrypt(content, PassPhrases.UserPrivateKey);

                    using (var sr2 = new StreamReader(CSVFileReader.GenerateStreamFromString(content)))
                    {
                        myCSVFileReader.ReadFromStreamReader(sr2);
                    }
                    
                }
                return true;
            }
            catch (Exception e)
            {
                Print("EncryptedCSVFileReader::Read exception: " + e.Message);
                return false;
            }
        }
    }
}
