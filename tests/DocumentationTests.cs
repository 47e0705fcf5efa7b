/*
 * Checks that the documentation PDF built from a post names the post, says where the kinematics
 * came from and quotes the start-of-program proc on page 1.
 */
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using PB2PC.Backend;
using Xunit;

namespace PB2PC.Tests
{
    public class DocumentationTests
    {
        [Fact]
        public void CreateDoc_WritesPostNameAndKinematicsSource()
        {
            string pdf = Path.Combine(TestPost.NewFolder(), "AutoDoc_NewPost.pdf");

            // The Tcl path comes from the .pui path, so Sample.pui becomes Sample.tcl.
            new AutoDocumentation().Create_doc(pdf, "NewPost", TestPost.Pui.Replace(".pui", ".tcl"), false);

            PdfReader reader = new PdfReader(pdf);
            // Reading the raw page content as ASCII keeps the PDF string operands, so each
            // expected text is wrapped in parentheses.
            string text = Encoding.ASCII.GetString(reader.GetPageContent(1));
            reader.Close();
            Assert.Contains("(Post: NewPost)", text);
            Assert.Contains("(Kinematics from: Post Builder)", text);
            Assert.Contains("(proc PB_start_of_program { } {)", text);
        }
    }
}
