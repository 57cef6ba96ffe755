/*
 * Validates XML streams against a schema that is registered once in the constructor. Schema
 * warnings and errors, as well as exceptions thrown while reading, are appended to one shared
 * error log and clear a success flag. The lock means only one validation runs on an instance at a
 * time. Neither the flag nor the log is ever reset, so once one stream has failed, every later
 * call on the same instance returns false and LastError keeps all earlier messages.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;

public class XmlValidator
{
    private XmlReaderSettings xmlSettings;
    private object syncObject = new object();
    private bool _didXmlValidationSuceed = true;
    private StringBuilder lastError = new StringBuilder();

    public string LastError
    {
        get { return lastError.ToString(); }
    }

    public XmlValidator(string schema, string path)
    {
        xmlSettings = new XmlReaderSettings();
        // Takes the target namespace and the schema location, in that order.
        xmlSettings.Schemas.Add(schema, path);
        xmlSettings.ValidationEventHandler +=
             (sender, validationEventArgs) =>
             {
                 // Warnings count as failures too, not only errors.
                 if (validationEventArgs.Severity == System.Xml.Schema.XmlSeverityType.Warning ||
                     validationEventArgs.Severity == System.Xml.Schema.XmlSeverityType.Error)
                 {
                     lastError.AppendLine(validationEventArgs.Message);
                     _didXmlValidationSuceed = false;
                 }
             };
        xmlSettings.ValidationType = ValidationType.Schema;
    }

    public bool IsXmlValid(Stream inStream, bool doStartFromBeginningOfStream = true)
    {
        lock (syncObject)
        {
            // Rewinding requires a seekable stream, and when the rewind is turned off the read
            // starts at the stream's current position.
            if (doStartFromBeginningOfStream)
            { inStream.Seek(0, SeekOrigin.Begin); }
            var xmlReader = XmlReader.Create(inStream, xmlSettings);
            try
            {

                while (xmlReader.Read()) ;
            }
            catch (Exception ex)
            {
                lastError.AppendLine(ex.Message);
                _didXmlValidationSuceed = false;
            }
            return _didXmlValidationSuceed;
        }
    }
}
