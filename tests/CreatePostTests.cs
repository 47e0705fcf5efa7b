/*
 * Runs the Backend calls of creating a post in order against the test post, writing into a new
 * folder, then checks each file written. The order matters: CreatePost must write NewPost.tcl
 * before GetKinVariables appends its source line, and PB_Imported_Layer must exist before anything
 * is written into it. Event comments and custom command procs go through one appending writer,
 * with the procs written once after all events. The second test checks GetTclContent alone on an
 * event the .tcl has and one it lacks.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PB2PC.Backend;
using Xunit;

namespace PB2PC.Tests
{
    public class CreatePostTests
    {
        /// <summary>
        /// The Backend calls of "Create Post", in the order the window makes them.
        /// </summary>
        [Fact]
        public void CreatePost_WritesThePostWithTheImportedLayer()
        {
            string library = TestPost.UseLibrary();
            string output = TestPost.NewFolder();
            string layerFolder = Path.Combine(output, "PB_Imported_Layer");

            new CreatePostConfigurator().CreatePost("Sinumerik 840D", "NewPost", output);
            // File.WriteAllLines creates no folders, so GetKinVariables and the later writes into
            // the layer need this first.
            Directory.CreateDirectory(layerFolder);
            new ImportPbKinematics().GetKinVariables(TestPost.Pui, "NewPost", output);

            AddLayer addLayer = new AddLayer();
            UdeImport udeImport = new UdeImport();
            udeImport.Copyfile(TestPost.Template, output, out string guiFile);
            // The copy's name carries its extension, but the layer stores names without it, so
            // "GUI_PC.tcl" becomes "GUI_PC"; Replace drops every ".tcl" in the name.
            addLayer.m_tcl_files.Add(new Tcl_File { m_Filename = guiFile.Replace(".tcl", "") });
            udeImport.Copyfile(TestPost.Cdl, output, out string cdlFile);
            addLayer.m_cdl_files.Add(new CDL_File { m_Filename = cdlFile.Replace(".cdl", "") });
            udeImport.GetEventNames(TestPost.Cdl, out ArrayList events);
            udeImport.GetTclEventhandler(TestPost.Pui, events, out ArrayList eventhandlers);
            File.WriteAllText(Path.Combine(layerFolder, "PB_Imported_UDE_Eventhandler.tcl"), string.Concat(eventhandlers.Cast<string>()));

            PB_TclConfiguration collected = new PB_TclConfiguration();
            // The writer appends, so the event comments and the procs written at the end land in
            // one file.
            using (StreamWriter writer = new StreamWriter(Path.Combine(layerFolder, "PB_Imported_CMD.tcl"), true))
            {
                foreach (string name in new string[] { "PB_start_of_program", "MOM_start_of_path", "MOM_first_move" })
                {
                    PB_TclConfiguration configuration = new PB_TclConfiguration { m_TclEventName = name };
                    PB_TclStructureObjects.GetTclContent(TestPost.Pui, configuration);
                    WritePBCommands.WriteTclCommands(writer, configuration);
                    // collected gathers the procs of all three events; a proc already there is
                    // skipped, which keeps each proc once in the file, as checked below.
                    PB_TclStructureObjects.AddTclEventhandler(configuration, collected);
                }
                // The procs come after every event comment, so the file starts with the comments.
                collected.m_TclEventhandler.ForEach(writer.WriteLine);
            }

            new ParseDefFile().GetDefinitionElements(TestPost.Pui.Replace(".pui", ".def"), out string definitions);
            string defFile = Path.Combine(layerFolder, "PB_Imported_Definitions.def");
            // definitions is one string holding its own line breaks, so the file starts with its
            // FORMATTING line.
            File.WriteAllLines(defFile, new string[] { definitions });
            addLayer.m_def_files.Add(new Def_File { m_Filename = "PB_Imported_Definitions" });
            // This appends after the definitions, so the INCLUDE of the copied ude.cdl is the
            // file's last line.
            udeImport.IncludeUdeFile(addLayer, defFile, output, "NewPost");
            new XmlHandling().AddLayerPsc(Path.Combine(output, "NewPost.psc"), addLayer);

            // The controller's two layers and the imported one
            XElement post = XDocument.Load(Path.Combine(output, "NewPost.psc")).Root;
            Assert.Equal("Sinumerik 840D", post.Attribute("controller").Value);
            // AddLayerPsc appends the imported layer after the controller's layers, which
            // CreatePost copied into the .psc.
            Assert.Equal(new string[] { "Base", "Sinumerik 840D", "PB_Imported_Layer" }, post.Elements("layer").Select(l => l.Attribute("name").Value));
            // The elements follow AddLayerPsc's order: tcl files, then cdl files, then def files.
            Assert.Equal(new string[] { "GUI_PC", "ude", "PB_Imported_Definitions" }, post.Elements("layer").Last().Elements().Select(e => e.Value));
            Assert.Equal(new string[]
            {
                "source \"" + Path.Combine(library, "base", "base.tcl") + "\"",
                "source \"" + Path.Combine(library, "sinumerik", "sinumerik_840d.tcl") + "\"",
                "source \"" + Path.Combine(layerFolder, "PB_Imported_Kinematics.tcl") + "\""
            }, File.ReadAllLines(Path.Combine(output, "NewPost.tcl")));
            // One INCLUDE line per def file of the controller's two layers.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(output, "NewPost.def")).Count(l => l.StartsWith("INCLUDE { " + library)));
            // Each pair becomes a set line with the "$" dropped and the value quoted.
            Assert.Equal(new string[] { "set mom_kin_output_unit \"MM\"", "set mom_kin_machine_type \"3_axis_mill\"" },
                File.ReadAllLines(Path.Combine(layerFolder, "PB_Imported_Kinematics.tcl")));

            // Only the UDE event that has a handler
            string udeHandlers = File.ReadAllText(Path.Combine(layerFolder, "PB_Imported_UDE_Eventhandler.tcl"));
            Assert.StartsWith("proc MOM_drill_text { } {", udeHandlers);
            Assert.DoesNotContain("coolant_extra", udeHandlers);

            // Events as comments, nothing for the absent one, each custom command once
            string[] commands = File.ReadAllLines(Path.Combine(layerFolder, "PB_Imported_CMD.tcl"));
            // The comment sign goes before the untrimmed body line, so its indentation stays: "#
            // PB_CMD_init_variables".
            Assert.Equal(new string[] { "# PB_start_of_program", "#   PB_CMD_init_variables", "#   MOM_set_seq_off", "# MOM_start_of_path" }, commands.Take(4));
            Assert.DoesNotContain("# MOM_first_move", commands);
            Assert.Equal(new int[] { 1, 1, 1 }, new string[] { "init_variables", "output_tool", "_check_block_x" }
                .Select(c => commands.Count(l => l.StartsWith("proc PB_CMD_" + c + " "))));

            string[] imported = File.ReadAllLines(defFile);
            Assert.Equal("FORMATTING", imported.First());
            Assert.Equal("INCLUDE { " + Path.Combine(output, "ude.cdl") + " }", imported.Last());
        }

        [Fact]
        public void GetTclContent_CallsOfCustomCommandsWithTheIfLines()
        {
            PB_TclConfiguration startOfPath = new PB_TclConfiguration { m_TclEventName = "MOM_start_of_path" };
            PB_TclConfiguration absent = new PB_TclConfiguration { m_TclEventName = "MOM_first_move" };

            PB_TclStructureObjects.GetTclContent(TestPost.Pui, startOfPath);
            PB_TclStructureObjects.GetTclContent(TestPost.Pui, absent);

            // The six lines between the proc line and its closing brace.
            Assert.Equal(6, startOfPath.m_TclContent.Count);
            // The whole trimmed line is recorded, so a call inside an if keeps its condition.
            Assert.Equal(new string[] { "PB_CMD_init_variables", "PB_CMD_output_tool $mom_tool_number", "if { [PB_CMD__check_block_x] } {" },
                startOfPath.m_CalledCustomCommands);
            // Index 2 because procs are added in order of first call; they are joined with
            // Environment.NewLine, so "\r\n" is made "\n" before comparing.
            Assert.Equal("proc PB_CMD__check_block_x { } {\n   return 1\n}", startOfPath.m_TclEventhandler[2].Replace("\r\n", "\n"));
            Assert.Empty(absent.m_TclContent);
            Assert.Empty(absent.m_CalledCustomCommands);
            Assert.Empty(absent.m_TclEventhandler);
        }
    }
}
