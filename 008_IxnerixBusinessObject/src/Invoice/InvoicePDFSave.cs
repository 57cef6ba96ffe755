using System;
using System.Configuration;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Ixnerix.Common;
using Ixnerix.DataAccessLayer;

namespace Ixnerix.BusinessObject.Invoice
{
    public class InvoicePDFSave
    {

        /// <summary>
        /// Checks the stored pdfFileName under the current database folder. An empty name resolves
        /// to the folder path itself, which File.Exists reports as false.
        /// </summary>
        public bool CheckIfPDFExist(tblInvoice invoice)
        {
            string PDFPath = GetFileNameAndPathFromInvoice(invoice);
            if (File.Exists(PDFPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hämtar namnet på nuvarande databas ur anslutningssträngen.
        /// </summary>
        /// <returns></returns>
        private string GetDatabaseName()
        {
            var connectionString = IxnerixEntitiesFactory.GetConnectionString();
            // Takes the value after "Catalog=" up to the next semicolon; Substring(8) skips the
            // eight characters of "Catalog=". This throws if the key or the trailing semicolon is
            // missing.
            connectionString = connectionString.Substring(connectionString.IndexOf(@"Catalog="));
            connectionString = connectionString.Substring(0, connectionString.IndexOf(@";")).Substring(8);
            return connectionString;
        }

        public string GetPathToCurrentPDFDir()
        {
            // PDFs are kept in one subfolder per database name, so pdfSaveDir must end with a
            // separator.
            return ConfigurationManager.AppSettings["pdfSaveDir"] + GetDatabaseName() + @"\";
        }

        /// <summary>
        /// Generates a filepath for the invoice
        /// Ex: Fendaren/Faktura2012/fakturanr.pdf
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public string GetFileNameAndPathFromInvoice(tblInvoice invoice)
        {
            var path = GetPathToCurrentPDFDir();
            var fileName = GetFileNameFromInvoice(invoice);
            return path + fileName;
        }

        /// <summary>
        /// Generates a filepath for the invoice
        /// Ex: Fendaren/Faktura2012/fakturanr.pdf
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public string GenerateFileNameAndPathFromInvoice(tblInvoice invoice)
        {
            var path = GetPathToCurrentPDFDir();
            string fileName = "";
            if (invoice.IsForCredit)
            {
                fileName = GenerateFileNameFromInvoiceForCredit(invoice);
            }
            else
            {
                fileName = GenerateFileNameFromInvoice(invoice);
            }
            return path + fileName;
        }

        public string GetFileNameFromInvoice(tblInvoice invoice)
        {
            if (!string.IsNullOrEmpty(invoice.pdfFileName))
            {
                return invoice.pdfFileName;
            }
            return "";
        }

        public string GetFileNameForReminderPDFFromInvoice(tblInvoice invoice)
        {
            // Builds the reminder name from the current remindNumber and the stored file name.
            // GenerateNewFileNameForReminderInvoice uses remindNumber + 1 instead.
            return "Paminnelse_" + invoice.remindNumber.ToString() + "_" + GetFileNameFromInvoice(invoice);
        }

        public string GenerateFileNameFromInvoiceForCredit(tblInvoice invoice)
        {
            var strippedOrgName = Ixnerix.Common.Util.StripSwedishCharsAndMakeAlphaNumeric(invoice.companyName);
            var newFileName = "Kreditfaktura_" + invoice.invoiceNumber.ToString() + "_" + strippedOrgName;
            newFileName = newFileName + "_avser_faktura_" + invoice.NrOfInvoiceToCredit;
            newFileName = newFileName + ".pdf";
            return newFileName;
        }

        /// <summary>
        /// Formatting of the PDF filename.
        /// </summary>
        /// <param name="invoice">Invoice instance from where we construct the filename</param>
        /// <returns>The file name of the invoice as a string</returns>
        public string GenerateFileNameFromInvoice(tblInvoice invoice)
        {
            var strippedOrgName = Ixnerix.Common.Util.StripSwedishCharsAndMakeAlphaNumeric(invoice.companyName);
            var newFileName = "Faktura_" + invoice.invoiceNumber.ToString() + "_" + strippedOrgName;
            // Periods longer than 31 days put both the start and end month and year in the name;
            // shorter ones get only the start. Month abbreviations follow the current culture.
            var refDate = invoice.validTo - invoice.validFrom;
            
            if (refDate.TotalDays > 31)
            {
                newFileName = newFileName + "_" + invoice.validFrom.ToString("MMM").ToUpper();
                newFileName = newFileName + "_" + invoice.validFrom.ToString("yyyy");

                newFileName = newFileName + "_" + invoice.validTo.ToString("MMM").ToUpper();
                newFileName = newFileName + "_" + invoice.validTo.ToString("yyyy");
            }
            else
            {
                newFileName = newFileName + "_" + invoice.validFrom.ToString("MMM").ToUpper();
                newFileName = newFileName + "_" + invoice.validFrom.ToString("yyyy");
            }


            newFileName = newFileName + ".pdf";
            return newFileName;
        }

        /// <summary>
        /// Remake of GetFileNameAndPathFromInvoice, adds a prefix "Paminnelse_"  to the file.
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public string GetFileNameAndPathForReminderInvoice(tblInvoice invoice)
        {
            var path = GetPathToCurrentPDFDir();
            var fileName = GetFileNameForReminderPDFFromInvoice(invoice);
            return path + fileName;
        }

        /// <summary>
        /// Creates a new unformatted filename, based on invoice and a number of automatic changes.
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public string GenerateNewFileNameForReminderInvoice(tblInvoice invoice)
        {
            // Names the next reminder level. Saving the file does not change remindNumber, so
            // repeated calls give the same name until the caller raises it.
            return @"Paminnelse_" + (invoice.remindNumber + 1).ToString() + "_" + GenerateFileNameFromInvoice(invoice);
        }

        /// <summary>
        /// Creates a PDF File on disk
        /// The Filename will start with Faktura_12345_somename or Kreditfaktura_12345_somename
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public bool CreateInvoicePDFFromtblInvoice(tblInvoice invoice)
        {
            string fileName = "";
            return CreateInvoicePDFFromtblInvoice(invoice, out fileName);
        }

        /// <summary>
        /// Creates a PDF File on disk
        /// The Filename will start with Paminnelse_ (1,2 OR3) _ Faktura_12345_somename.pdf 
        /// If successful, returns TRUE but NOT SAVED so the reminderlevel will not increment
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public bool CreateReminderInvoicePDFFromtblInvoice(tblInvoice invoice)
        {
            string fileName = "";
            return CreateReminderInvoicePDFFromtblInvoice(invoice, out fileName);
        }

        public bool CreateReminderInvoicePDFFromtblInvoice(tblInvoice invoice, out string fileName)
        {
            try
            {
                InvoicePDFBuilder pdfBuilder = new InvoicePDFBuilder();
                
                PdfDocument inputDocument = PdfReader.Open(ConfigurationManager.AppSettings["pdfReminderTemplateFilepath"], PdfDocumentOpenMode.Import);

                PdfDocument outputDocument = new PdfDocument();

                outputDocument.Info.Title = "Påminnelsefaktura från Exempelbolaget";
                outputDocument.Info.Author = "Exempelbolaget";
                outputDocument.Info.Creator = "Exempelbolaget";
                // Add page and save into new outputDocument
                XGraphics gfx = XGraphics.FromPdfPage(outputDocument.AddPage(inputDocument.Pages[0]));

                gfx = pdfBuilder.CreateFieldsForInvoiceOnPageFromTblInvoice(gfx, invoice);

                //Generates filename to save
                var path = GetPathToCurrentPDFDir();
                fileName = GenerateNewFileNameForReminderInvoice(invoice);
                var filePath = path + fileName;

                // An existing reminder file is left as it is and still counts as success.
                if (File.Exists(filePath))
                {
                    return true;
                }

                outputDocument.Save(filePath);
                return true;
            }
            catch (Exception)
            {
                // Every failure, including a missing template or config key, comes back as false
                // with an empty file name.
                fileName = "";
                return false;
            }
        }

        /// <summary>
        /// Creates a PDF File on disk
        /// The Filename will start with Faktura_12345_somename or Kreditfaktura_12345_somename
        /// Returns FALSE if the file already exists
        /// </summary>
        /// <param name="invoice"></param>
        /// <returns></returns>
        public bool CreateInvoicePDFFromtblInvoice(tblInvoice invoice, out string fileName)
        {
            try
            {
                InvoicePDFBuilder pdfBuilder = new InvoicePDFBuilder();

                PdfDocument inputDocument = PdfReader.Open(ConfigurationManager.AppSettings["pdfTemplateFilepath"], PdfDocumentOpenMode.Import);

                PdfDocument outputDocument = new PdfDocument();

                outputDocument.Info.Title = "Faktura från Exempelbolaget";
                outputDocument.Info.Author = "Exempelbolaget";
                outputDocument.Info.Creator = "Exempelbolaget";

                // Add page and save into new outputDocument
                XGraphics gfx = XGraphics.FromPdfPage(outputDocument.AddPage(inputDocument.Pages[0]));

                gfx = pdfBuilder.CreateFieldsForInvoiceOnPageFromTblInvoice(gfx, invoice);

                //Generates filename to save
                var filePath = GenerateFileNameAndPathFromInvoice(invoice);
                if (invoice.IsForCredit)
                {
                    fileName = GenerateFileNameFromInvoiceForCredit(invoice);
                }
                else
                {
                    fileName = GenerateFileNameFromInvoice(invoice);
                }
                

                // Unlike the reminder, an existing invoice file gives false and is not
                // overwritten.
                if (File.Exists(filePath))
                {
                    return false;
                }

                outputDocument.Save(filePath);
                return true;
            }
            catch (Exception)
            {
                fileName = "";
                return false;
            }
        }



        public bool DeleteFileFromDiskByFilePath(string filepath)
        {
            try
            {
                // File.Delete does not throw when the file is missing, so a missing file still
                // returns true.
                File.Delete(filepath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool DeleteFileFromDiskByInvoice(tblInvoice invoice)
        {
            // An empty stored file name makes this target the directory path, and the delete then
            // fails and returns false.
            var filePath = GetFileNameAndPathFromInvoice(invoice);
            try
            {
                File.Delete(filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
