// Stand-in for Unity's WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Form data for a POST: url-encoded while it holds only text fields, multipart/form-data once
    /// binary data is added.
    /// </summary>
    public class WWWForm
    {
        private class FormPart
        {
            public string Name;
            public byte[] Data;
            public string FileName;
            public string MimeType;
        }

        private readonly List<FormPart> m_Parts = new List<FormPart>();
        private readonly string m_Boundary = "----StandInFormBoundary" + Guid.NewGuid().ToString("N");
        private bool m_ContainsFiles;

        public void AddField(string _fieldName, string _value)
        {
            m_Parts.Add(new FormPart { Name = _fieldName, Data = Encoding.UTF8.GetBytes(_value ?? string.Empty), MimeType = "text/plain; charset=utf-8" });
        }

        public void AddBinaryData(string _fieldName, byte[] _contents, string _fileName = null, string _mimeType = null)
        {
            m_ContainsFiles = true;
            m_Parts.Add(new FormPart
            {
                Name = _fieldName,
                Data = _contents ?? new byte[0],
                FileName = _fileName ?? _fieldName + ".dat",
                MimeType = _mimeType ?? "application/octet-stream"
            });
        }

        public Dictionary<string, string> headers
        {
            get
            {
                var result = new Dictionary<string, string>();
                result["Content-Type"] = m_ContainsFiles
                    ? "multipart/form-data; boundary=\"" + m_Boundary + "\""
                    : "application/x-www-form-urlencoded";
                return result;
            }
        }

        public byte[] data
        {
            get { return m_ContainsFiles ? BuildMultipart() : BuildUrlEncoded(); }
        }

        private byte[] BuildUrlEncoded()
        {
            var sb = new StringBuilder();
            foreach (FormPart part in m_Parts)
            {
                if (sb.Length > 0)
                {
                    sb.Append('&');
                }
                sb.Append(Uri.EscapeDataString(part.Name)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(part.Data)));
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        private byte[] BuildMultipart()
        {
            using (var stream = new MemoryStream())
            {
                foreach (FormPart part in m_Parts)
                {
                    var head = new StringBuilder();
                    head.Append("--").Append(m_Boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(part.Name).Append('"');
                    if (part.FileName != null)
                    {
                        head.Append("; filename=\"").Append(part.FileName).Append('"');
                    }
                    head.Append("\r\nContent-Type: ").Append(part.MimeType).Append("\r\n\r\n");
                    Write(stream, Encoding.UTF8.GetBytes(head.ToString()));
                    Write(stream, part.Data);
                    Write(stream, Encoding.UTF8.GetBytes("\r\n"));
                }
                Write(stream, Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n"));
                return stream.ToArray();
            }
        }

        private static void Write(Stream _stream, byte[] _bytes)
        {
            _stream.Write(_bytes, 0, _bytes.Length);
        }
    }
}
