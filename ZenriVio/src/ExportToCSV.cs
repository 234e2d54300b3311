/*
 * Writes a CSV file in three stages: Start chooses and prepares the target file, DataRow appends
 * one quoted line per call, and End resets the state. An instance keeps the file name, delimiter,
 * text qualifier and silent flag that Start stores, and every DataRow call reuses them, so Start
 * must succeed first. Start refuses to run again until End clears the started flag, and it empties
 * the chosen file so each export begins blank. Errors are caught, logged through LogMessage with a
 * class.method.step location, and returned as false.
 */
using MMLibD;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenriVio
{
	public class ExportToCSV
	{
		//export parm
		private string myClass = "ExportToCSV";

		/// <summary>
		/// Set by a successful Start and cleared by End; while true, further Start calls fail.
		/// </summary>
		private bool exportStarted = false;
		private string inFileName = "";
		private bool inSilentMode = true;
		/// <summary>
		/// Defaults kept when Start receives a null or empty delimiter or qualifier.
		/// </summary>
		private string inDelimeter = ",";
		private string inTextQualifier = "\"";
		/// <summary>
		/// Set only when the save dialog in the first Start overload is cancelled.
		/// </summary>
		public string outMessage = "";

		/// <summary>
		/// Start export, open file dialog box to retrieve file name
		/// </summary>
		/// <param name="exportType"></param>
		/// <param name="silentMode"></param>
		/// <returns></returns>
		public bool Start(string exportType, bool silentMode = true)
		{
			// location and action are combined into the log location to show which step failed.
			string location = "Start";
			string action = "SaveAs";
			string fileName = "";

			try
			{
				action = "FileDialog";

				SaveFileDialog sf = new SaveFileDialog();

				sf.Title = "Select 'Save As' CSV File";
				sf.Filter = "Comma Seperated|*.csv";
				sf.AddExtension = true;
				sf.FilterIndex = 1;
				sf.OverwritePrompt = true;

				DialogResult result;

				result = sf.ShowDialog();

				// Cancelling returns false with outMessage set and nothing logged.
				if (result != DialogResult.OK)
				{
					outMessage = "CSV Export is cancelled";
					return false;
				}

				fileName = sf.FileName;
			}
			catch (Exception ex)
			{
				LogMessageModel log = new LogMessageModel();

				log.SilentInd = inSilentMode;
				log.Location = myClass + "." + location + "." + action;
				log.Message = ex.Message;

				LogMessage.Log(log);
				return false;
			}

			// Passes the current delimiter and qualifier fields, which the target overload keeps
			// because they are non-empty.
			return Start(exportType, fileName, inDelimeter, inTextQualifier, silentMode);
		}

		/// <summary>
		/// Start export, truncate file
		/// </summary>
		/// <param name="exportType"></param>
		/// <param name="fileName"></param>
		/// <param name="silentMode"></param>
		/// <returns></returns>
		public bool Start(string exportType, string fileName, bool silentMode = true)
		{
			return Start(exportType, fileName, inDelimeter, inTextQualifier, silentMode);
		}

		/// <summary>
		/// Start export, truncate file
		/// </summary>
		/// <param name="exportType"></param>
		/// <param name="fileName"></param>
		/// <param name="delimiter"></param>
		/// <param name="textQualifier"></param>
		/// <param name="silentMode"></param>
		/// <returns></returns>
		public bool Start(string exportType, string fileName, string delimiter, string textQualifier, bool silentMode = true)
		{
			string location = "ExportToCSVStart";
			string action = "";

			try
			{
				action = "checkStarted";

				if (exportStarted)
					throw new ArgumentException("CSV writing already started!");

				// These settings are stored before the checks below, so they stay in place even
				// when this call fails.
				inSilentMode = silentMode;
				inFileName = fileName;

				if (!string.IsNullOrEmpty(delimiter))
					inDelimeter = delimiter;
				if (!string.IsNullOrEmpty(textQualifier))
					inTextQualifier = textQualifier;

				action = "exportType";

				if (exportType != "CSV")
					throw new ArgumentException("CSV configuration failed!");

				action = "fileName";

				// A silent export cannot prompt, so an empty name is an error; otherwise the
				// dialog below supplies it, and cancelling that dialog returns false without
				// logging.
				if (inFileName == "" && inSilentMode)
					throw new ArgumentException("File name is missing for silent mode");

				//show open file dialog to capture file name
				if (inFileName == "")
				{
					action = "fileDialog";

					SaveFileDialog sf = new SaveFileDialog();

					sf.Title = "Select 'Save As' CSV File";
					sf.Filter = "Comma Seperated|*.csv";
					sf.AddExtension = true;
					sf.FilterIndex = 1;
					sf.OverwritePrompt = true;

					DialogResult result;

					result = sf.ShowDialog();

					if (result != DialogResult.OK)
						return false;

					inFileName = sf.FileName;
				}

				// IsFileLocked returns true when the file opens exclusively, so false here means
				// another handle holds it. That probe also creates a missing file, which lets the
				// FileMode.Open below succeed.
				action = "checkLocked";

				//check not locked
				if (!IsFileLocked(inFileName))
					throw new ArgumentException("The 'save to' file is in use (is locked), saving is skipped, close file and try again!");

				action = "truncate";

				// Cuts the file to zero length because DataRow only ever appends.
				using (FileStream fs = File.Open(inFileName, FileMode.Open))
				{
					fs.SetLength(0);
					fs.Flush();
					fs.Close();
				}

				// The wait cursor stays until End restores the default.
				Cursor.Current = Cursors.WaitCursor;
				exportStarted = true;

				return true;
			}
			catch (Exception ex)
			{
				LogMessageModel log = new LogMessageModel();

				log.SilentInd = inSilentMode;
				log.Location = myClass + "." + location + "." + action;
				log.Message = ex.Message;

				LogMessage.Log(log);
				return false;
			}
		}

		/// <summary>
		/// Append one data row to the export file
		/// </summary>
		public bool DataRow(int colCount, string[] colValue)
		{
			// A null array throws in ToList, outside any try, so the exception reaches the caller.
			return DataRow(colCount, ((IEnumerable<string>)colValue).ToList());
		}

		public bool DataRow(int colCount, List<string> colValue)
		{
			string location = "DataRow";
			string action = "";

			try
			{
				action = "emptyCheck";

				// Fails only when both the expected count and the values are empty; values beyond
				// colCount are still all written.
				if (colCount <= 0 && colValue.Count == 0)
					throw new ArgumentException("CSV row is empty!");

				#region quote column values and double any text qualifier found within them
				// Example with the defaults, colCount 4 and values a, b"c and empty: the line
				// becomes "a","b""c",, because the empty value gets no qualifiers and the padding
				// loop adds the last delimiter.
				string rawText = "";
				int colCnt = 0;

				while (colCnt < colValue.Count)
				{
					if (colCnt > 0)
						rawText += inDelimeter;

					//hide empty columns
					if (colValue[colCnt] == "")
					{
					}
					else
					{
						// Doubling the qualifier inside a value keeps it from ending the field
						// early. A null value throws here and is logged as a failure.
						string safeText = colValue[colCnt].Replace(inTextQualifier, inTextQualifier + inTextQualifier);

						rawText += inTextQualifier;
						rawText += safeText;
						rawText += inTextQualifier;
					}

					colCnt++;
				}
				#endregion

				#region padd columns that do not have a column value to fill in empty values at columns end
				// Adds a bare delimiter for each missing column up to colCount, so short rows keep
				// the same field count.
				while (colCnt < colCount)
				{
					if (colCnt > 0)
						rawText += inDelimeter;
					colCnt++;
				}
				#endregion

				// Opens, appends one line and closes the file on each call, writing to whatever
				// file Start last stored.
				using (StreamWriter sr = File.AppendText(inFileName))
				{
					sr.WriteLine(rawText);
					sr.Flush();
					sr.Close();
				}
				return true;
			}
			catch (Exception ex)
			{
				LogMessageModel log = new LogMessageModel();

				log.SilentInd = inSilentMode;
				log.Location = myClass + "." + location + "." + action;
				log.Message = ex.Message;

				LogMessage.Log(log);
				return false;
			}
		}

		/// <summary>
		/// End export, restore cursor
		/// </summary>
		public bool End()
		{
			// Always returns true and clears the started flag so Start can run again.
			Cursor.Current = Cursors.Default;
			exportStarted = false;
			return true;
		}

		/// <summary>
		/// Returns true if the file can be opened exclusively, false if it is locked.
		/// </summary>
		/// <param name="strFullFileName">Full file Path</param>
		private bool IsFileLocked(string strFullFileName)
		{
			string location = "IsFileLocked";

			try
			{
				// FileShare.None makes this open fail with IOException while any other handle is
				// open on the file, and OpenOrCreate creates the file if it is missing. Only
				// IOException is caught; other errors, such as denied access, propagate to the
				// caller's catch.
				FileStream fs = File.Open(strFullFileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None);
				fs.Close();
				return true;
			}
			catch (IOException ex)
			{
				LogMessageModel log = new LogMessageModel();

				log.SilentInd = inSilentMode;
				log.Location = myClass + "." + location;
				log.Message = ex.Message;

				LogMessage.Log(log);

				// The logged IOException text supplies the detail behind Start's generic in-use
				// message.
				return false;
			}
		}
	}
}
