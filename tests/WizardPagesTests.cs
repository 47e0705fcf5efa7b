/*
 * Runs the backend readers behind each wizard page against the sample post, a library folder
 * beside the test assembly and the NX session. Some tests set the library environment variable or
 * the session's work part, and other tests read that shared state. The work-part tests clear the
 * part in finally blocks so later tests start without one.
 */
using System;
using System.Collections;
using System.IO;
using NXOpen;
using PB2PC.Backend;
using Xunit;

namespace PB2PC.Tests
{
    public class WizardPagesTests
    {
        [Fact]
        public void LoadPostPage_ShowsTheBaseInformationOfThePost()
        {
            // The sample description spans two lines in the .pui and is expected back joined by
            // the platform newline.
            new GetPbSettings().GetBaseInformation(TestPost.Pui, out string def, out string tcl, out string description,
                out string controllerType, out string unit, out string userTclFlag, out string userTclFile);

            Assert.Equal("Sample.def", def);
            Assert.Equal("Sample.tcl", tcl);
            Assert.Equal("3-axis mill for the tests" + Environment.NewLine + "with a second line", description);
            Assert.Equal("sinumerik_840D", controllerType);
            Assert.Equal("MM", unit);
            Assert.Equal("ON", userTclFlag);
            Assert.Equal("user_commands.tcl", userTclFile);
        }

        [Fact]
        public void LoadPostPage_OlderPostWithoutInformationAndUserTclOff()
        {
            // This minimal .pui has only the event handler and listing file sections, so nothing
            // supplies a description, controller type or unit.
            string pui = Path.Combine(TestPost.NewFolder(), "Old.pui");
            File.WriteAllLines(pui, new string[]
            {
                "## POST EVENT HANDLER START", "def_file  Old.def", "tcl_file  Old.tcl", "## POST EVENT HANDLER END",
                "## LISTING FILE START", "Listfileflag_usertcl_check  0", "Listfileflag_usertcl_name   old_user.tcl", "## LISTING FILE END"
            });

            new GetPbSettings().GetBaseInformation(pui, out string def, out string tcl, out string description,
                out string controllerType, out string unit, out string userTclFlag, out string userTclFile);

            Assert.Equal("Old.tcl", tcl);
            // Values missing from the .pui come back as empty strings rather than null.
            Assert.Equal("", description);
            Assert.Equal("", controllerType);
            Assert.Equal("", unit);
            // A usertcl check value of 0 is reported as OFF.
            Assert.Equal("OFF", userTclFlag);
        }

        [Fact]
        public void ControllerPage_ListsTheLibraryControllersAndVersion()
        {
            // Points the library variable at the folder under the test base directory and keeps
            // the path for the comparison below.
            string library = TestPost.UseLibrary();
            ArrayList controllers = new ArrayList();
            NxGeneralInformation information = new NxGeneralInformation();

            new XmlHandling().GetPostXML(ref controllers);
            information.GetPostConfiguratorLibrary(out string path);
            information.GetPostConfiguratorLibraryVersion(out string version);

            // The controller names must match in exactly this order.
            Assert.Equal(new object[] { "Fanuc", "Generic", "Heidenhain iTNC 530", "Sinumerik 840D" }, controllers.ToArray());
            Assert.Equal(library, path);
            Assert.Equal("1.0", version);
        }

        [Fact]
        public void ControllerPage_MissingLibraryListsNothing()
        {
            ArrayList controllers = new ArrayList();
            NxGeneralInformation information = new NxGeneralInformation();

            // Tries an unset variable, since null removes it from the process environment, and
            // then a path that does not exist. The same list is reused, so each call must leave it
            // empty.
            foreach (string library in new string[] { null, Path.Combine(TestPost.NewFolder(), "missing") })
            {
                Environment.SetEnvironmentVariable("UGII_CAM_POST_CONFIGURATOR_LIBRARY_DIR", library);
                new XmlHandling().GetPostXML(ref controllers);
                information.GetPostConfiguratorLibraryVersion(out string version);

                Assert.Empty(controllers);
                Assert.Equal("", version);
            }
        }

        [Fact]
        public void KinematicsPage_TopLevelComponentsOfTheWorkPart()
        {
            PartCollection parts = Session.GetSession().Parts;
            string partFile = null;
            ArrayList components = new ArrayList();
            try
            {
                // The root component mill has the children base and spindle, and base has its own
                // child x_slide. Only base and spindle are expected, so nested children must not
                // appear.
                parts.Work = new Part("/parts/mill.prt", new Component("mill", new Component("base", new Component("x_slide")), new Component("spindle")));
                new MtbInfo().GetPartfile(ref partFile, ref components);

                Assert.Equal("/parts/mill.prt", partFile);
                Assert.Equal(new object[] { "base", "spindle" }, components.ToArray());
            }
            finally
            {
                // Clears the work part so later tests on the shared session start with none.
                parts.Work = null;
            }
        }

        [Fact]
        public void KinematicsPage_NoWorkPartOrNoAssemblyGivesNoComponents()
        {
            PartCollection parts = Session.GetSession().Parts;
            string partFile = null;
            ArrayList components = new ArrayList();
            try
            {
                // With no work part, the part file stays null.
                new MtbInfo().GetPartfile(ref partFile, ref components);
                Assert.Null(partFile);

                // A part without a root component still reports its file name but lists no
                // components.
                parts.Work = new Part("/parts/plate.prt", null);
                new MtbInfo().GetPartfile(ref partFile, ref components);
                Assert.Equal("/parts/plate.prt", partFile);
                Assert.Empty(components);
            }
            finally
            {
                parts.Work = null;
            }
        }

        [Fact]
        public void UdePage_IncludeLinesAndEventsOfTheCdl()
        {
            ParseDefFile parseDefFile = new ParseDefFile();

            parseDefFile.GetUdeFiles(TestPost.Pui, out ArrayList includes);
            parseDefFile.GetUdeEvents(TestPost.Cdl, out ArrayList events);

            // Include lines are kept verbatim, and a multi-line INCLUDE block gives one entry per
            // line, braces included.
            Assert.Equal(new object[]
            {
                "INCLUDE { $UGII_CAM_USER_DEF_EVENT_DIR/ude.cdl }",
                "INCLUDE {", "   $UGII_CAM_USER_DEF_EVENT_DIR/more.cdl", "}"
            }, includes.ToArray());
            // Event names are expected in the order they appear in the CDL.
            Assert.Equal(new object[] { "drill_text", "coolant_extra" }, events.ToArray());
        }

        [Fact]
        public void GMPage_SetLinesInPostOrderWithoutUnsetCodes()
        {
            new ImportGMCommands().GetGcodes(TestPost.Pui, out ArrayList gCodes, out ArrayList mCodes);

            // G and M codes go to separate lists as whole set lines in the post's order.
            Assert.Equal(new object[] { "set mom_sys_rapid_code \"0\"", "set mom_sys_circle_code(CLW) \"2\"" }, gCodes.ToArray());
            Assert.Equal(new object[] { "set mom_sys_program_stop_code \"0\"" }, mCodes.ToArray());
        }
    }
}
