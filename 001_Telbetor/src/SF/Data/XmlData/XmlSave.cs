using System.IO;
using System.Xml.Serialization;

namespace Telbetor.SF.Data.XmlData;

public class XmlSave
{
    /// <summary>
    /// Serializes by runtime type, so derived fields are written; an existing file is overwritten.
    /// </summary>
    public static void SaveData(object IClass, string fileName)
    {
        StreamWriter file = null;
        try
        {
            XmlSerializer x = new(IClass.GetType());
            file = new StreamWriter(fileName);
            x.Serialize(file, IClass);
        }
        finally
        {
            file?.Close();
            file = null;
        }
    }
}
