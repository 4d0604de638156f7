// Small working replacement of the app's backend API (see README): a minimal PDF writer for the
// sick-leave certificate. No served MIT package writes a text PDF here without font setup
// (PDFsharp 6 wants a font resolver on Linux; PdfSharpCore wants installed fonts), so this writes
// one page by hand: the standard Helvetica fonts (no embedding), WinAnsi/Latin-1 text and a
// correct cross-reference table.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LanmeRix.Server
{
    internal static class Pdf
    {
        /// <summary>One A4 page: a bold title, then one line of text per entry.</summary>
        public static byte[] Write(string title, IEnumerable<string> lines)
        {
            var content = new StringBuilder();
            content.Append("BT\n/F2 16 Tf 56 780 Td (").Append(Escape(title)).Append(") Tj\n/F1 11 Tf 16 TL 0 -14 Td");
            foreach (string line in lines)
                content.Append("\nT* (").Append(Escape(line)).Append(") Tj");
            content.Append("\nET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R /F2 5 0 R >> >> /Contents 6 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>",
                $"<< /Length {Encoding.Latin1.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream",
            };
            var output = new MemoryStream();
            void Put(string text)
            {
                byte[] bytes = Encoding.Latin1.GetBytes(text);
                output.Write(bytes, 0, bytes.Length);
            }
            var offsets = new List<long>();
            Put("%PDF-1.4\n");
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(output.Position);
                Put($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            long xref = output.Position;
            Put($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (long offset in offsets)
                Put($"{offset:D10} 00000 n \n");
            Put($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return output.ToArray();
        }

        private static string Escape(string text) => text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}
