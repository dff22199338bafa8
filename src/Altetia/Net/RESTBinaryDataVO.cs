/*
 * Bundles a byte payload with its key, file name and MIME type; the array is stored by reference,
 * not copied.
 */
namespace Altetia.Net
{
    public class RESTBinaryDataVO
    {
        public string Key;
        public byte[] Data;
        public string FileName;
        public string MimeType;

        public RESTBinaryDataVO(string _key, byte[] _data, string _fileName, string _mimeType)
        {
            Key = _key;
            Data = _data;
            FileName = _fileName;
            MimeType = _mimeType;
        }
    }
}
