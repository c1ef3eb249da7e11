/*
 * Deserializes an XML file into a T with XmlSerializer, using the type that the constructor
 * records.
 */
using System.IO;
using System.Xml.Serialization;

namespace Telbetor.SF.Data.XmlData;

public class XmlLoad<T>
{
    #region ---------  Construction  --------------------------------------------

    public XmlLoad()
    {
        type = typeof(T);
    }
    #endregion

    #region ---------  Private data members   -----------------------------------

    /// <summary>
    /// Static, so it is shared by all instances of the same XmlLoad&lt;T&gt;; each closed generic
    /// type has its own copy.
    /// </summary>
    static System.Type type;

    #endregion

    #region ---------  Public functions   ---------------------------------------

    public T LoadData(string fileName)
    {
        var x = new XmlSerializer(type);
        // FileShare.Read lets other readers open the file while it is being deserialized.
        FileStream file = new(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        T data = (T)x.Deserialize(file);
        file.Close();
        return data;
    }
    #endregion
}
