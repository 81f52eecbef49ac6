// Stand-in for HttpMultipartParser, which NuGet does not serve here.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace HttpMultipartParser
{
    public class ParameterPart
    {
        public string Name, Data;
    }

    public class MultipartFormDataParser
    {
        public List<ParameterPart> Parameters = new List<ParameterPart>();

        /// <summary>
        /// Parts that carry a filename are skipped here, while the library exposes them in Files.
        /// </summary>
        public MultipartFormDataParser(Stream stream)
        {
            string body = new StreamReader(stream).ReadToEnd();
            // The boundary is the first line.
            foreach (Match part in Regex.Matches(body, "\\bname=\"?([^\";\r]*)\"?\r\n(?:[^\r]+\r\n)*\r\n(.*?)\r\n" + Regex.Escape(body.Remove(body.IndexOf('\r'))), RegexOptions.Singleline))
                Parameters.Add(new ParameterPart { Name = part.Groups[1].Value, Data = part.Groups[2].Value });
        }
    }
}
