using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PB2PC.Backend
{
    /// <summary>
    /// Writes the documentation of a new post as a PDF.
    /// </summary>
    public class AutoDocumentation
    {
        /// <summary>
        /// Writes the post name, where the kinematics come from, the path of the post's tcl file
        /// and the lines of that file.
        /// </summary>
        public void Create_doc(string pdf, string postname, string tclFile, bool kinematicsFromMachineTool)
        {
            using (FileStream stream = new FileStream(pdf, FileMode.Create))
            {
                Document document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph("Post: " + postname, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 16)));
                document.Add(new Paragraph("Kinematics from: " + (kinematicsFromMachineTool ? "Machine Tool Builder" : "Post Builder")));
                document.Add(new Paragraph("Tcl file: " + tclFile));
                Font code = FontFactory.GetFont(FontFactory.COURIER, 9);
                foreach (string line in File.ReadAllLines(tclFile))
                {
                    document.Add(new Paragraph(line, code));
                }
                document.Close();
            }
        }
    }
}
