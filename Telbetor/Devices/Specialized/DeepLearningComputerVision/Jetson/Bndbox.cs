/*
 * XML-serializable classes map an annotation document with one-letter element names onto an
 * Annotation holding a file name and a list of Object entries, each with a name and a box origin
 * (x, y). Deserialize turns a string into an Annotation, and ConvertToString reads the detected
 * objects from left to right and turns each into a character through a caller-supplied map.
 */
namespace Telbetor.Devices.Specialized.DeepLearningComputerVision.Jetson
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using System.Linq;


    [XmlRoot(ElementName = "b")]
    public class Bndbox
    {
        [XmlElement(ElementName = "x")]
        public int Xmin { get; set; }

        [XmlElement(ElementName = "y")]
        public int Ymin { get; set; }
    }

    [XmlRoot(ElementName = "o")]
    public class Object
    {
        
        [XmlElement(ElementName = "n")]
        public string Name { get; set; }

        [XmlElement(ElementName = "b")]
        public Bndbox Bndbox { get; set; }
        
    }

    [XmlRoot(ElementName = "a")]
    public class Annotation
    {
        
        [XmlElement(ElementName = "f")]
        public string Filename { get; set; }

        [XmlElement(ElementName = "o")]
        public List<Object> Object { get; set; }
    }

    public static class AnnotationExtension
    {
        public static Annotation Deserialize(this string xml)
        {
            // Null or empty input yields an annotation with an empty list, so ConvertToString on
            // it returns an empty string instead of failing.
            if (string.IsNullOrEmpty(xml))
            {
                return new Annotation { Filename = string.Empty, Object = new List<Object>() };
            }
            var serializer = new XmlSerializer(typeof(Annotation));
            using (var stringReader = new StringReader(xml))
            {
                return (Annotation)serializer.Deserialize(stringReader)!;
            }
        }
        public static string ConvertToString(this Annotation annotations, IReadOnlyDictionary<string, char> symbolToChar)
        {
            // Sorting happens before filtering, and OrderBy is stable, so equal Xmin keeps
            // document order; e.g. "a" at x=40 and "b" at x=10 with map {a→'1', b→'2'} gives "21",
            // and names missing from the map are dropped.
            return new string(annotations.Object.OrderBy(o => o.Bndbox.Xmin)
                                                .Where(o => symbolToChar.ContainsKey(o.Name))
                                                .Select(o => symbolToChar[o.Name])
                                                .ToArray());
        }
    }
}
