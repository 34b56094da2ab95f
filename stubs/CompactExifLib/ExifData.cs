// Stand-in for the CompactExifLib library: reads the EXIF tags the program asks for, handing
// the file on to the MetadataExtractor package.
using System.Linq;
using MetadataExtractor;

namespace CompactExifLib
{
    public enum ExifTag
    {
        ImageUniqueId = 0xA420
    }

    public enum StrCoding
    {
        UsAscii
    }

    public class ExifData
    {
        private readonly Directory[] directories;

        public ExifData(string fileName)
        {
            directories = ImageMetadataReader.ReadMetadata(fileName).ToArray();
        }

        public bool GetTagValue(ExifTag tag, out string value, StrCoding coding)
        {
            Directory directory = directories.FirstOrDefault(d => d.ContainsTag((int)tag));
            value = directory?.GetString((int)tag);
            return value != null;
        }
    }
}
