/*
 * Builds a salary report spreadsheet from grouped person lists, first one worksheet per person and
 * then one total worksheet that stacks every group under its title. Each person block is written
 * in the same order: a header row (SetHeaders), one row per event with OB, hour and absence
 * columns (SetEventInfo), a single totals row filled by SetOBAndTotalHours and then SetAbsences, a
 * top border on that row, and three accumulated-hours rows (SetAckHours). The current row and
 * column are passed between these methods as ref ints. Absence sums gathered per event in a
 * dictionary feed the totals row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Owc11;
using Ixnerix.DataAccessLayer;

namespace Excel
{
	public partial class ExcelReportsNewSalery
	{
        /// <summary>
        /// Column indexes used throughout are turned into cell letters through this array, and the
        /// hardcoded "C" to "R" and "A" to "R" ranges below end at its last entry.
        /// </summary>
        public string[] Letters = new string[]{ "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R" };

        public ExcelReportsNewSalery() { }

        /// <summary>
        /// Runs both sheet builders inside ExcelCreator.Executer and returns its string result.
        /// Each builder has its own try/catch, so if the per-person sheets fail, the error is
        /// logged through DBErrorLog and the total sheet is still attempted.
        /// </summary>
        public string CreateReport(List<ExcelObjectSaleryListNew> li)
        {
            return new ExcelCreator().Executer(excelDoc =>
                                                   {
                                                       try{
                                                           CreateWorkSheetPerPerson(li, excelDoc);
                                                       }catch(Exception e){
                                                           DBErrorLog.Log(IxbeDex.CurrentUser.User, "ExcelReportsNewSalery", e);
                                                       }

                                                       try{
                                                           CreateTotalWorkSheet(li, excelDoc);
                                                       }catch(Exception e){
                                                           DBErrorLog.Log(IxbeDex.CurrentUser.User, "ExcelReportsNewSalery", e);
                                                       }

                                                       // The lambda returns true whether or not either
                                                       // builder threw.
                                                       return true;
                                                   });
        }

        /// <summary>
        /// Writes one header row starting at letterIndex: Datum, Pass, one column per OB type, Ej
        /// Ob, Arb. Tim., Kalk Tim, one per absence type, then Total Frånvaro. For example, 2 OB
        /// types and 3 absence types fill A to K.
        /// </summary>
        private void SetHeaders(int rowIndex, int letterIndex, SpreadsheetClass excelDoc, ExcelObjectSaleryListNew item)
        {
            int row = rowIndex;
            int letterNumber = letterIndex;
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 10;
            // Arguments are evaluated left to right, so both range ends use the current letter and
            // the post-increment then moves to the next column; each such call addresses one cell.
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "Datum";
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 27;
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "Pass";

            foreach(string str in item.ObTypes){
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 6;
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).Columns.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = str;
            }

            // These three labels sit above the Hours, TotalHours and KalkHours values that the
            // data rows write right after the OB columns.
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 6;
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "Ej Ob";
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 7;
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "Arb. Tim.";
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 7;
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "Kalk Tim";

            foreach(tblAbsence absence in item.AllAbsenceTypes){
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 7;
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = absence.absenceName;
            }

            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber] + row).ColumnWidth = 8;
            // Bold and size 8 run from column A to the Total Frånvaro column, which letterNumber
            // still points at because it is only incremented on the following line.
            excelDoc.get_Range(Letters[0] + (row), Letters[letterNumber] + row).Font.Bold = true;
            excelDoc.get_Range(Letters[0] + (row), Letters[letterNumber] + row).Font.Size = 8;
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "Total Frånvaro";


            SetBackgroundColor(row, "#838A6D", "#ffffff", excelDoc);
        }

        /// <summary>
        /// Writes one row per event and adds each event's absence hours into totAbs, which
        /// SetAbsences later reads. rowIndex comes back one past the last event row, and
        /// letterIndex comes back one past its Total Frånvaro column.
        /// </summary>
        private void SetEventInfo(ref int rowIndex, ref int letterIndex, SpreadsheetClass excelDoc, ExcelObjectSaleryNew liItem, ref bool firstrow, ExcelObjectSaleryListNew item, ref Dictionary<string, decimal> totAbs)
        {
            int row = rowIndex;
            int letterNumber = letterIndex;
            decimal totalAbs = new decimal(0);
            foreach(ExcelObjectEventInfoNew tmp in liItem.Event){
                letterNumber = 0;
                totalAbs = new decimal(0);

                // Before the first event only, the person's name goes in column A on its own
                // highlighted row, and firstrow is cleared through ref so the caller sees it as
                // false.
                if(!firstrow)
                    excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "";
                else
                {
                    excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = liItem.Fullname;
                    excelDoc.get_Range(Letters[0] + (row), Letters[1] + row).Font.Bold = true;
                    SetBackgroundColor(row, "#B7BF9B", "#ffffff", excelDoc);
                    firstrow = false;
                    row++;
                }
                // Both branches leave letterNumber at 1, so this steps back to column A: the date
                // overwrites A and the event name goes in B.
                letterNumber--;
				excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = tmp.EventDate;
				excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = tmp.EventName;

                // When the event has no OB entries, every OB column gets 0; otherwise each OB type
                // is read from TotalOB by name.
                foreach(string str in item.ObTypes){
                    if(tmp.TotalOB.Count > 0)
                        excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = tmp.TotalOB[str];
                    else
                        excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = 0;
                }

                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = tmp.Hours;
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = tmp.TotalHours;
                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = tmp.KalkHours;

                // A type gets 0 when AbsenceHours is null or has no entry for it; otherwise the
                // value is written, added to this row's total and added to the per-person running
                // sum.
                foreach(tblAbsence absence in item.AllAbsenceTypes){
                    if(tmp.AbsenceHours != null){
                        if(!tmp.AbsenceHours.ContainsKey(absence.absenceName))
                            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = 0;
                        else{
                            totalAbs += tmp.AbsenceHours[absence.absenceName];
                            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2
                                = tmp.AbsenceHours[absence.absenceName];

                            // The running sum in totAbs spans every event of the person because
                            // the same dictionary is used for each row.
                            if(!totAbs.ContainsKey(absence.absenceName))
                                totAbs.Add(absence.absenceName, tmp.AbsenceHours[absence.absenceName]);
                            else
                                totAbs[absence.absenceName] = totAbs[absence.absenceName] + tmp.AbsenceHours[absence.absenceName];
                        }
                    }
                    else
                        excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = 0;
                }

                excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = totalAbs;
                // Numbers from column C onward are shown with two decimals.
                excelDoc.get_Range("C"+row, "R"+row).NumberFormat = "0.00";

                row++;
            }
            rowIndex = row;
            letterIndex = letterNumber;
        }

		/// <summary>
		/// Fills the total sheet: for each group a title row, then for each person the same block
		/// as a per-person sheet, with rows numbered continuously from 1.
		/// </summary>
		private void CreateReport(List<ExcelObjectSaleryListNew> li, SpreadsheetClass excelDoc)
		{
			int rowIndex = 0;
			int letterIndex = 0;
			foreach (ExcelObjectSaleryListNew item in li) {
				rowIndex++;
				letterIndex = 0;
				excelDoc.get_Range (Letters [letterIndex] + (rowIndex), Letters [letterIndex] + rowIndex).Value2 = item.Title;
                excelDoc.get_Range(Letters[letterIndex] + (rowIndex), Letters[letterIndex] + rowIndex).Font.Size = 16;
                excelDoc.get_Range(Letters[letterIndex] + (rowIndex), Letters[letterIndex] + rowIndex).Font.Bold = true;
                SetBackgroundColor(rowIndex, "#474A3A", "#ffffff", excelDoc);
                foreach (ExcelObjectSaleryNew liItem in item.list) {
                    // A new dictionary per person keeps the absence totals from carrying over to
                    // the next person.
                    Dictionary<string, decimal> totAbs = new Dictionary<string, decimal>();
					rowIndex++;
                    SetHeaders(rowIndex, 0, excelDoc, item);
                    rowIndex++;

                    bool firstrow = true;
                    SetEventInfo(ref rowIndex, ref letterIndex, excelDoc, liItem, ref firstrow, item, ref totAbs);
					// SetOBAndTotalHours leaves the row unchanged and the column at the first
					// absence column, so SetAbsences completes the same totals row.
					SetOBAndTotalHours (ref rowIndex, ref letterIndex, liItem, excelDoc, item);
                    SetAbsences(item, excelDoc, ref rowIndex, ref letterIndex, totAbs, liItem);

                    SetTotalBorderTop(excelDoc, ref rowIndex);

                    SetAckHours(excelDoc, ref rowIndex, liItem);
				}
                // SetAckHours leaves the row on its last line, so ending at r, these two steps
                // plus the next group's increment put the next title at r + 3, leaving two blank
                // rows.
                rowIndex++;
                rowIndex++;
			}
		}

        /// <summary>
        /// Completes the totals row: per absence type it writes the person's summed hours, or the
        /// text "0" when the type never occurred, then the sum of those in the next column. It then
        /// bolds and formats the row and moves to the next row.
        /// </summary>
        private void SetAbsences(ExcelObjectSaleryListNew item, SpreadsheetClass excelDoc, ref int row, ref int letterNumber, Dictionary<string, decimal> totAbs, ExcelObjectSaleryNew liItem)
        {
            decimal totalAbs = new decimal(0);
            foreach(tblAbsence absence in item.AllAbsenceTypes){
                if(totAbs.ContainsKey(absence.absenceName)){
                    totalAbs += totAbs[absence.absenceName];
                    excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = totAbs[absence.absenceName];
                }
                else
                    excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = "0";
            }
            excelDoc.get_Range(Letters[letterNumber] + (row), Letters[letterNumber++] + row).Value2 = totalAbs;

            excelDoc.get_Range("A" + (row), "R" + row).Font.Bold = true;
            excelDoc.get_Range("C" + (row), "R" + row).NumberFormat = "0.00";
            // Because the row moves on here, SetTotalBorderTop addresses row - 1 to reach this
            // totals row.
            row++;
        }

		/// <summary>
		/// Writes three label/value rows: the time bank with its last-update date in the label,
		/// accumulated yearly hours, and accumulated scheduled yearly hours. Values are in column A
		/// and labels in B.
		/// </summary>
		private void SetAckHours (SpreadsheetClass excelDoc, ref int row, ExcelObjectSaleryNew liItem)
		{
			excelDoc.get_Range("A" + row, "B" + row).Font.Bold = true;
			excelDoc.get_Range("A" + row, "A" + row).NumberFormat = "0.00";

			excelDoc.get_Range("B" + row, "B" + row).Value2 = "Timbank " + liItem.timeBankLastUpdate.ToShortDateString ();
			// The time bank is written as text from ToString("0.##"), so 12.50 becomes "12.5" and
			// 3 becomes "3", using the current culture's decimal separator.
			excelDoc.get_Range ("A" + row, "A" + row).Value2 = liItem.timeBank.ToString ("0.##");
			row++;
			excelDoc.get_Range("A" + row, "B" + row).Font.Bold = true;
			excelDoc.get_Range("A" + row, "A" + row).NumberFormat = "0.00";

			excelDoc.get_Range("B" + row, "B" + row).Value2 = "Ackumulerad årsarbetstid";
			excelDoc.get_Range ("A" + row, "A" + row).Value2 = liItem.TotalYearHours;
			row++;
			excelDoc.get_Range("A" + row, "B" + row).Font.Bold = true;
			excelDoc.get_Range("A" + row, "A" + row).NumberFormat = "0.00";

			excelDoc.get_Range("B" + row, "B" + row).Value2 = "Ackumulerad schemalagd årsarbetstid";
			// The row is not advanced after this last line.
			excelDoc.get_Range ("A" + row, "A" + row).Value2 = liItem.TotalScheduledYearHours;
		}

		/// <summary>
		/// Starts the totals row with A and B blank and writes the person's OB totals and hour sums
		/// under the same columns as the event rows. letterNumber is left at the first absence
		/// column.
		/// </summary>
		private void SetOBAndTotalHours(ref int row, ref int letterNumber, ExcelObjectSaleryNew liItem, SpreadsheetClass excelDoc, ExcelObjectSaleryListNew item)
		{
			letterNumber = 0;
			excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = "";
			excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = "";
			foreach (string ObString in item.ObTypes) {
				// An empty OB type name or an empty TotalOB gives 0 instead of a lookup.
				if (!string.IsNullOrEmpty (ObString) && liItem.TotalOB.Count > 0)
					excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = liItem.TotalOB [ObString];
				else
					excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = 0;
			}

			excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = liItem.Hours;
			excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = liItem.TotalHours;
			excelDoc.get_Range (Letters [letterNumber] + (row), Letters [letterNumber++] + row).Value2 = liItem.KalkHours;
		}

        /// <summary>
        /// Adds one sheet for all groups, then names it and fills it.
        /// </summary>
        private void CreateTotalWorkSheet(List<ExcelObjectSaleryListNew> li, SpreadsheetClass excelDoc)
        {
            excelDoc.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            // The name comes from the first group; on an empty list FirstOrDefault yields null and
            // this line throws, which the catch in the public CreateReport logs.
            excelDoc.ActiveSheet.Name = li.FirstOrDefault().UnionDealName;
            CreateReport(li, excelDoc);
        }
            
        /// <summary>
        /// Adds one sheet per person across all groups, with the header on row 1 and events from
        /// row 2, and no group title row.
        /// </summary>
        private void CreateWorkSheetPerPerson(List<ExcelObjectSaleryListNew> li, SpreadsheetClass excelDoc)
        {
            int counter = 1;
            foreach (ExcelObjectSaleryListNew item in li) {
                foreach (ExcelObjectSaleryNew liItem in item.list) {
                    excelDoc.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try{
                        // If the sheet name is rejected, it first falls back to the name plus the
                        // group title after its first ":", trimmed. For example, "Group: North"
                        // gives "North", and a title without ":" is used whole because IndexOf
                        // returns -1. As a last resort a counter is appended.
                        excelDoc.ActiveSheet.Name = liItem.Fullname;
                    }catch(Exception){
                        try{
                            excelDoc.ActiveSheet.Name = liItem.Fullname + " (" + item.Title.Substring(item.Title.IndexOf(":") + 1).Trim() + ")";
                        }catch(Exception){
                            // The counter is shared by all sheets and only advances when this last
                            // fallback is used.
                            excelDoc.ActiveSheet.Name = liItem.Fullname + " " + counter++;
                        }
                    }
                    SetHeaders(1, 0, excelDoc, item);

                    Dictionary<string, decimal> totAbs = new Dictionary<string, decimal>();
                    bool firstrow = true;
                    int rowIndex = 2;
                    int letterIndex = 0;
                    SetEventInfo(ref rowIndex, ref letterIndex, excelDoc, liItem, ref firstrow, item, ref totAbs);
                    SetOBAndTotalHours(ref rowIndex, ref letterIndex, liItem, excelDoc, item);
                    SetAbsences(item, excelDoc, ref rowIndex, ref letterIndex, totAbs, liItem);

                    SetTotalBorderTop(excelDoc, ref rowIndex);
                    SetAckHours(excelDoc, ref rowIndex, liItem);

                }
            }
        }

        /// <summary>
        /// Draws a continuous top border across C to R of the row just above row, which is the
        /// totals row in both callers.
        /// </summary>
        private void SetTotalBorderTop(SpreadsheetClass excelDoc, ref int row)
        {
            excelDoc.get_Range("C" + (row - 1), "R" + (row - 1)).Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Uses black as the font colour.
        /// </summary>
        private void SetBackgroundColor(int row, string color, SpreadsheetClass excelDoc)
        {
            SetBackgroundColor(row, color, "#000000", excelDoc);
        }

        private void SetBackgroundColor(int row, string color, string fontColor, SpreadsheetClass excelDoc)
        {
            // The whole row, A to R, gets the background and the font colour.
            excelDoc.get_Range(Letters[0] + row, Letters[Letters.Length - 1] + row).Interior.Color = color;
            excelDoc.get_Range(Letters[0] + row, Letters[Letters.Length - 1] + row).Font.Color = fontColor;
        }
	}
}
