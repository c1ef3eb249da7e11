/*
 * Serializes an object to XML by its runtime type, replacing any existing file; the finally block
 * closes the writer even when serialization throws.
 */
using System.IO;
using System.Xml.Serialization;

namespace Telbetor.SF.Data.XmlData;

public class XmlSave
{
    public static void SaveData(object data, string fileName)
    {
        StreamWriter file = null;
        try
        {
            XmlSerializer x = new(data.GetType());
            file = new StreamWriter(fileName);
            x.Serialize(file, data);
        }
        finally
        {
            file?.Close();
            file = null;
        }
    }
}
