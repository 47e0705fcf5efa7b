/*
 * Runs a step-by-step wizard that turns a chosen PB post (.pui file) into a new post folder. A
 * step counter from 0 to 6 picks which page the frame shows and which side label is highlighted
 * yellow; btn_forward_Click checks the current page before raising it, and btn_back_Click lowers
 * it without checks. As the steps run, the helper methods fill the pages and store what they find
 * in fields: the .pui path, the controller type, the checked UDE files and the G/M code lists. In
 * "Create Post" mode, btn_workflow_Click reads those fields and the page controls, writes the
 * PB_Imported_Layer files, registers each one on a layer object and hands that layer to the post's
 * .psc file. btn_autotest_Click replays the same forward clicks from a settings file and writes a
 * log for each test, and btn_docu_Click builds a PDF for the finished post.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using NXOpen;


namespace PB2PC
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Each page is created once and reused, so its control values survive back and forward
        /// navigation; the create, autotest and docu handlers read those controls directly.
        /// </summary>
        private Page_LoadPB loadPB = new Page_LoadPB();
        private Page_Initial myinitial = new Page_Initial();
        private Page_Controller loadcontroller = new Page_Controller();
        private Page_Kinematic loadKinematic = new Page_Kinematic();
        private Page_General_Settings GeneralSettings = new Page_General_Settings();
        private Page_UdeImport udeimport = new Page_UdeImport();
        private Page_GMcommands GMCommands = new Page_GMcommands();

        /// <summary>
        /// Used when step 2 is entered, to show the library path and version on the controller
        /// page.
        /// </summary>
        private Backend.NxGeneralInformation myNxGeneralInformation = new Backend.NxGeneralInformation();
        /// <summary>
        /// Shown on the side panel for steps not yet done; bit_check replaces it once a step is
        /// finished.
        /// </summary>
        BitmapImage bit_cancel;
        BitmapImage bit_check;
        /// <summary>
        /// Current wizard position: 0 initial page, 1 load PB post, 2 controller, 3 kinematics, 4
        /// UDE import, 5 G/M commands, 6 general settings.
        /// </summary>
        private int step = 0;

        /// <summary>
        /// Full path of the .pui file picked at step 1, set only when a file is actually chosen. It
        /// also yields the .def path (by swapping the extension) and the folder where UDE .cdl
        /// files are looked up, and it is passed to every backend reader.
        /// </summary>
        private string selectedPbPostPui = string.Empty;
        private string selectedPbPath = string.Empty;
        /// <summary>
        /// Filled by GetBaseInformation when the .pui is read; LoadController passes it on for
        /// controller preselection.
        /// </summary>
        private string controllertype = string.Empty;
        /// <summary>
        /// Taken from the controller list's selected item when Create Post runs.
        /// </summary>
        private string PC_controllertype = string.Empty;
        /// <summary>
        /// 0 means machine-tool kinematics and 1 means kinematics taken from the PB post; if
        /// neither radio button is checked, the previous value is kept.
        /// </summary>
        private int PC_kinematics = 0;
        private string PC_postname = string.Empty;
        /// <summary>
        /// Always ends with a backslash, either "&lt;folder&gt;\" or
        /// "&lt;folder&gt;\&lt;postname&gt;\", so file names can be appended to it directly.
        /// </summary>
        private string PC_outputfolder = string.Empty;
        /// <summary>
        /// Full .cdl paths of the UDE checkboxes that are checked, kept up to date by
        /// Check_cbStatus and Uncheck_cbStatus in the order they were checked.
        /// </summary>
        private ArrayList ImportUdeFiles = new ArrayList();
        /// <summary>
        /// Replaced through an out parameter for each imported .cdl file, so it only ever holds the
        /// handlers of the current file.
        /// </summary>
        private ArrayList ImportTclEventhandler = new ArrayList();
        /// <summary>
        /// Raw "set" lines from the PB post as GetGcodes returns them; used only to fill the grids.
        /// </summary>
        private ArrayList G_codes = new ArrayList();
        private ArrayList M_codes = new ArrayList();
        /// <summary>
        /// Rebuilt lines of the form set ::name "value"; Create Post writes these to
        /// PB_Imported_GM_Commands.tcl.
        /// </summary>
        private ArrayList G_codes_PC_MTB = new ArrayList();
        private ArrayList M_codes_PC_MTB = new ArrayList();

        /// <summary>
        /// True only while btn_autotest_Click runs; it makes LoadPostbuilder take the .pui path
        /// from the test case instead of opening the dialog.
        /// </summary>
        private bool RunAutotest = false;

        /// <summary>
        /// Set only when Testsettings.txt exists, which is also the only case in which the autotest
        /// button is visible.
        /// </summary>
        string autotestpath;
        /// <summary>
        /// One string per test block, with its values joined by ';'.
        /// </summary>
        ArrayList Autotestcases = new ArrayList();
        /// <summary>
        /// Values of the test case being run, taken by fixed position from the split record.
        /// </summary>
        private string AT_myTestname;
        private string AT_myPBpui;
        private string AT_mykinematic;
        private string AT_myUDE;
        private string AT_myOutputfolder;
        private string AT_mySubfolder;
        private string AT_myController;
        private bool AT_SingleStepTest;
        private string AT_logfilelocation;

        /// <summary>
        /// Constructor
        /// </summary>
        public MainWindow()
        {

            // Must run first, so that the named XAML controls used below already exist.
            InitializeComponent();

            //get the assembly location path
            string AssemblyPath = Assembly.GetExecutingAssembly().Location;
            // Removes the executable name, leaving the folder path with its trailing separator.
            // Replace is case-sensitive, so any other executable name leaves the path unchanged.
            AssemblyPath = AssemblyPath.Replace("gui.exe", "");

            //create object and convert locations for images
            Uri Uri_bit_cancel = new Uri(AssemblyPath + "\\Images\\cancel.bmp");
            // The images are loaded from the Images folder next to the executable, through an
            // absolute file Uri.
            bit_cancel = new BitmapImage(Uri_bit_cancel);

            Uri Uri_bit_check = new Uri(AssemblyPath + "\\Images\\check_white.bmp");
            bit_check = new BitmapImage(Uri_bit_check);

            // Whether Testsettings.txt is present decides whether the autotest button is shown;
            // the single-step button is hidden either way.
            bool testfilexist = File.Exists(AssemblyPath + "\\Autotest\\Testsettings.txt");
            if (testfilexist)
            {

                btn_autotest.Visibility = Visibility.Visible;
                btn_singlestep.Visibility = Visibility.Hidden;
                // AssemblyPath already ends with the separator, so the folder name is appended
                // without another backslash.
                autotestpath = AssemblyPath + "Autotest\\Testsettings.txt";
            }
            else
            {

                // Without a settings file there is no autotestpath, so the autotest button has to
                // stay hidden.
                btn_autotest.Visibility = Visibility.Hidden;
                btn_singlestep.Visibility = Visibility.Hidden;
            }


            //to load first page
            myFrame.NavigationService.Navigate(myinitial);

            //hide stuff
            btn_workflow.Visibility = Visibility.Hidden;
            // The workflow button appears from step 1 on; the docu button appears only after a
            // post has been created.
            btn_docu.Visibility = Visibility.Hidden;



            // switch buttons
            btn_forward.IsEnabled = true;
            // Back stays disabled at step 0, because btn_back_Click would otherwise lower step to
            // -1, which no case handles.
            btn_back.IsEnabled = false;

            //switch to images
            check_loadPB.Source = bit_cancel;
            // The four main steps start out marked as not done; the G/M and general images are not
            // set here.
            check_controller.Source = bit_cancel;
            check_kinematics.Source = bit_cancel;
            check_ude.Source = bit_cancel;
        }

        //----------------------------------------

        /// <summary>
        /// Defines the workflow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_workflow_Click(object sender, RoutedEventArgs e)
        {
            // The one button has three modes, chosen by its Content text: "Choose PB Post" at step
            // 1, "Create Post" at step 6 and "End" after a post is built. These checks are
            // separate ifs, and "End" is tested first, so after a successful create the window
            // closes only on the next click.
            if (btn_workflow.Content.ToString() == "End")
            {
                // After Close the method keeps going, but Content is "End", so neither of the
                // later checks matches.
                this.Close();
            }
           
            if (btn_workflow.Content.ToString() == "Create Post")
            {

                // Relies on the controller chosen at step 2 still being selected; the step-2
                // forward check requires a selection.
                PC_controllertype = loadcontroller.listView_controller.SelectedItem.ToString();

                // The radio buttons are read here rather than at step 3, so a change made after
                // going back is picked up.
                if (loadKinematic.rb_machine_tool.IsChecked == true)
                {
                    PC_kinematics = 0;
                }
                if (loadKinematic.rb_postbuilder.IsChecked == true)
                {
                    PC_kinematics = 1;
                }

                PC_postname = GeneralSettings.tb_postname.Text;

                // With the subfolder option, an output folder "Out" and a post name "Mill" give
                // "Out\Mill\", which is created if it is missing; without the option the post goes
                // straight into "Out\".
                if (GeneralSettings.cb_createSub.IsChecked == true)
                {
                    PC_outputfolder = GeneralSettings.lbl_outputfolder.Content.ToString() + "\\" + PC_postname + "\\";
                    if (!System.IO.Directory.Exists(GeneralSettings.lbl_outputfolder.Content.ToString() + "\\" + PC_postname + "\\"))
                    {
                        System.IO.Directory.CreateDirectory(GeneralSettings.lbl_outputfolder.Content.ToString() + "\\" + PC_postname + "\\");
                    }
                }
                else
                {
                    PC_outputfolder = GeneralSettings.lbl_outputfolder.Content.ToString() + "\\";

                }

                //Protection:check if directories are not empty -> if there are already files in the folder
                List<string> subdirectoryEntries = new List<string>(Directory.EnumerateDirectories(PC_outputfolder));
                DirectoryInfo d = new DirectoryInfo(PC_outputfolder);
                Int32 filecount = d.GetFiles().Length;

                if ((subdirectoryEntries.Count != 0) || (filecount != 0))
                {
                    MessageBox.Show("The folder is not empty. To avoid errors please use an empty folder or use the create subfolder option.");
                    return;
                }

                //Creates the folder-structure for a PC and takes from the xml the information used to automatically create the files for the right controller
                Backend.CreatePostConfigurator CreatePC = new Backend.CreatePostConfigurator();
                // Builds the post from the chosen controller type. The AddLayerPsc call at the end
                // of this branch later opens "<postname>.psc" in this same folder.
                CreatePC.CreatePost(PC_controllertype, PC_postname, PC_outputfolder);

                //Create PB_Imported_Layer
                Boolean b_PB_Imported_Layer_ExistOrNot = System.IO.Directory.Exists(PC_outputfolder + "\\PB_Imported_Layer\\");
                if (!b_PB_Imported_Layer_ExistOrNot)
                {
                    System.IO.Directory.CreateDirectory(PC_outputfolder + "\\PB_Imported_Layer\\");
                }

                // Only the PB-kinematics choice copies kinematic data out of the .pui into the new
                // post.
                if (PC_kinematics == 1)
                {
                    //copy kinematics file to output folder
                    Backend.ImportPbKinematics CopyPBKinematics = new Backend.ImportPbKinematics();
                    CopyPBKinematics.GetKinVariables(selectedPbPostPui, PC_postname, PC_outputfolder);
                }

                // Creates layer
                Backend.AddLayer Addlayer = new Backend.AddLayer();

                Backend.UdeImport CopyFile = new Backend.UdeImport();

                //copy GUI file to output folder
                string AssemblyPath = Assembly.GetExecutingAssembly().Location;
                AssemblyPath = AssemblyPath.Replace("gui.exe", "");
                string OutputFileName;

                // Copies the GUI template out of the Templates folder; the returned output name,
                // with ".tcl" removed, becomes the layer entry.
                CopyFile.Copyfile(AssemblyPath + "Templates\\GUI_PC.tcl", PC_outputfolder, out OutputFileName);
                Backend.Tcl_File GUI_PC_tcl = new Backend.Tcl_File();
                GUI_PC_tcl.m_Filename = OutputFileName.Replace(".tcl", "");
                Addlayer.m_tcl_files.Add(GUI_PC_tcl);

                // For each checked .cdl file, the code copies it, registers it, reads its event
                // names and pulls the matching handlers out of the .pui.
                if (ImportUdeFiles.Count > 0)
                {
                    Backend.UdeImport Udecopy = new Backend.UdeImport();

                    foreach (string cdlFiles in ImportUdeFiles)
                    {
                        //copy cdl file to output folder
                        Udecopy.Copyfile(cdlFiles, PC_outputfolder, out string UDEcdl);
                        Backend.CDL_File UDEcdlfile = new Backend.CDL_File();
                        // Removing the extension gives the bare name that the layer entries use.
                        UDEcdlfile.m_Filename = UDEcdl.Replace(".cdl", "");
                        Addlayer.m_cdl_files.Add(UDEcdlfile);

                        // read tcl-file from postbuilder
                        ArrayList TclEvents = new ArrayList();
                        Udecopy.GetEventNames(cdlFiles, out TclEvents);
                        // Overwrites ImportTclEventhandler, so only this file's handlers are
                        // appended in the block below.
                        Udecopy.GetTclEventhandler(selectedPbPostPui, TclEvents, out ImportTclEventhandler);

                        // Write all importable ude-files and their eventhandler in one tcl-file
                        Boolean b_TclEventhandler_UDE_ExistOrNot = System.IO.File.Exists(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_UDE_Eventhandler.tcl");
                        // Makes sure the combined handler file exists, then reopens it in append
                        // mode, so the handlers of every .cdl file end up in one file in loop
                        // order.
                        if (!b_TclEventhandler_UDE_ExistOrNot)
                        {
                            StreamWriter sr_ = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_UDE_Eventhandler.tcl", false);
                            sr_.Close();
                        }
                        StreamWriter sr = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_UDE_Eventhandler.tcl", true);
                        foreach (string eventhandler in ImportTclEventhandler)
                        {
                            sr.Write(eventhandler);
                        }
                        sr.Close();
                    }
                    // Registered once after the loop, even though the file holds the handlers of
                    // several .cdl files.
                    Backend.Tcl_File UDEeventhandler = new Backend.Tcl_File();
                    UDEeventhandler.m_Filename = "PB_Imported_UDE_Eventhandler";
                    Addlayer.m_tcl_files.Add(UDEeventhandler);
                }
                // Makes sure PB_Imported_GM_Commands is registered only once when both the G and
                // the M options are checked; both write to the same file, G lines first.
                bool layerxist = false;

                if (GMCommands.cb_keep_PB_G.IsChecked == true)
                {
                    // Append mode, so an M-code write that follows adds to the same file instead
                    // of replacing it.
                    StreamWriter sr_GCommands = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_GM_Commands.tcl", true);
                    foreach (var GCode in G_codes_PC_MTB)
                    {
                        sr_GCommands.WriteLine(GCode.ToString());
                    }
                    sr_GCommands.Close();

                    Backend.Tcl_File PBGcodes = new Backend.Tcl_File();
                    PBGcodes.m_Filename = "PB_Imported_GM_Commands";
                    Addlayer.m_tcl_files.Add(PBGcodes);
                    layerxist = true;
                }

                // Writes the M lines after any G lines, and registers the file only if the G
                // branch has not done so already.
                if (GMCommands.cb_keep_PB_M.IsChecked == true)
                {
                    StreamWriter sr_GCommands = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_GM_Commands.tcl", true);
                    foreach (var MCode in M_codes_PC_MTB)
                    {
                        sr_GCommands.WriteLine(MCode.ToString());
                    }
                    sr_GCommands.Close();
                    if (!layerxist)
                    {
                        Backend.Tcl_File PBMcodes = new Backend.Tcl_File();
                        PBMcodes.m_Filename = "PB_Imported_GM_Commands";
                        Addlayer.m_tcl_files.Add(PBMcodes);
                        layerxist = true;
                    }
                }
                // Create a new PB_Command_Configuration for import data
                Backend.PB_TclConfiguration myTclConfigurator = new Backend.PB_TclConfiguration();
                myTclConfigurator.m_TclEventhandler = new List<String>();

                //create a new streamwriter to write down the commands per event in one tcl-file
                StreamWriter sr_cmds = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_CMD.tcl", true);


                //call method for tcl-eventhandler: start of program
                Backend.PB_TclConfiguration mystartofprog = new Backend.PB_TclConfiguration();
                // Each block follows the same three steps: GetTclContent fills the object from the
                // .pui for the named event, WriteTclCommands writes that event's commands, and
                // AddTclEventhandler adds its handler to myTclConfigurator. This object is used
                // again for the splm_pgmst_before property.
                mystartofprog.m_TclEventName = "PB_start_of_program";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mystartofprog);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mystartofprog);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mystartofprog, myTclConfigurator);

                //call method for tcl-eventhandler: start of path
                Backend.PB_TclConfiguration mystartofpath = new Backend.PB_TclConfiguration();
                // Its called custom commands later go into splm_sop_before.
                mystartofpath.m_TclEventName = "MOM_start_of_path";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mystartofpath);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mystartofpath);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mystartofpath, myTclConfigurator);

                //call method for tcl-eventhandler: from-move
                Backend.PB_TclConfiguration mytclfrommove = new Backend.PB_TclConfiguration();
                // Written only to the command file; it has no entry in the connect UI file.
                mytclfrommove.m_TclEventName = "MOM_from_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mytclfrommove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mytclfrommove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mytclfrommove, myTclConfigurator);

                //call method for tcl-eventhandler: first tool
                Backend.PB_TclConfiguration myfirsttool = new Backend.PB_TclConfiguration();
                // Like the following manual tool change, approach, engage, first cut, first
                // linear, retract, return and gohome blocks, this one is written only to
                // PB_Imported_CMD.tcl.
                myfirsttool.m_TclEventName = "MOM_first_tool";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, myfirsttool);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, myfirsttool);
                Backend.PB_TclStructureObjects.AddTclEventhandler(myfirsttool, myTclConfigurator);

                //call method for tcl-eventhandler: auto toolchange
                Backend.PB_TclConfiguration myautotoolchange = new Backend.PB_TclConfiguration();
                // Its called custom commands later go into splm_toolchange_before; the manual tool
                // change has no such property.
                myautotoolchange.m_TclEventName = "PB_auto_tool_change";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, myautotoolchange);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, myautotoolchange);
                Backend.PB_TclStructureObjects.AddTclEventhandler(myautotoolchange, myTclConfigurator);

                //call method for tcl-eventhandler: manual toolchange
                Backend.PB_TclConfiguration mymanualtoolchange = new Backend.PB_TclConfiguration();
                mymanualtoolchange.m_TclEventName = "PB_manual_tool_change";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mymanualtoolchange);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mymanualtoolchange);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mymanualtoolchange, myTclConfigurator);

                //call method for tcl-eventhandler: initial move
                Backend.PB_TclConfiguration myinitialmove = new Backend.PB_TclConfiguration();
                // Its called custom commands later go into splm_inimov_before.
                myinitialmove.m_TclEventName = "MOM_initial_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, myinitialmove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, myinitialmove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(myinitialmove, myTclConfigurator);

                //call method for tcl-eventhandler: first move
                Backend.PB_TclConfiguration myfirstmove = new Backend.PB_TclConfiguration();
                // Its called custom commands later go into splm_firstmov_before.
                myfirstmove.m_TclEventName = "MOM_first_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, myfirstmove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, myfirstmove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(myfirstmove, myTclConfigurator);

                //call method for tcl-eventhandler: approach move
                Backend.PB_TclConfiguration mypbapproachmove = new Backend.PB_TclConfiguration();
                mypbapproachmove.m_TclEventName = "PB_approach_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbapproachmove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbapproachmove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbapproachmove, myTclConfigurator);

                //call method for tcl-eventhandler: engage move
                Backend.PB_TclConfiguration mypbengagemove = new Backend.PB_TclConfiguration();
                mypbengagemove.m_TclEventName = "PB_engage_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbengagemove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbengagemove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbengagemove, myTclConfigurator);

                //call method for tcl-eventhandler: first cut
                Backend.PB_TclConfiguration mypbFirstCut = new Backend.PB_TclConfiguration();
                mypbFirstCut.m_TclEventName = "PB_first_cut";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbFirstCut);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbFirstCut);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbFirstCut, myTclConfigurator);

                //call method for tcl-eventhandler: first linear move
                Backend.PB_TclConfiguration mypbfirstlinear = new Backend.PB_TclConfiguration();
                mypbfirstlinear.m_TclEventName = "PB_first_linear_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbfirstlinear);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbfirstlinear);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbfirstlinear, myTclConfigurator);

                //call method for tcl-eventhandler: retract move
                Backend.PB_TclConfiguration mypbRetractMove = new Backend.PB_TclConfiguration();
                mypbRetractMove.m_TclEventName = "PB_retract_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbRetractMove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbRetractMove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbRetractMove, myTclConfigurator);

                //call method for tcl-eventhandler: return move
                Backend.PB_TclConfiguration mypbReturnMove = new Backend.PB_TclConfiguration();
                mypbReturnMove.m_TclEventName = "PB_return_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbReturnMove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbReturnMove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbReturnMove, myTclConfigurator);

                //call method for tcl-eventhandler: gohome move
                Backend.PB_TclConfiguration mypbgoHomeMove = new Backend.PB_TclConfiguration();
                mypbgoHomeMove.m_TclEventName = "MOM_gohome_move";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbgoHomeMove);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbgoHomeMove);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbgoHomeMove, myTclConfigurator);

                //call method for tcl-eventhandler: end of path
                Backend.PB_TclConfiguration mypbEndofPath = new Backend.PB_TclConfiguration();
                // Its called custom commands later go into splm_eop_before.
                mypbEndofPath.m_TclEventName = "MOM_end_of_path";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbEndofPath);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbEndofPath);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbEndofPath, myTclConfigurator);

                //call method for tcl-eventhandler: end of program
                Backend.PB_TclConfiguration mypbEndofprogram = new Backend.PB_TclConfiguration();
                // The last event block; its called custom commands go into splm_pgmend_before.
                mypbEndofprogram.m_TclEventName = "MOM_end_of_program";
                Backend.PB_TclStructureObjects.GetTclContent(selectedPbPostPui, mypbEndofprogram);
                Backend.WritePBCommands.WriteTclCommands(sr_cmds, mypbEndofprogram);
                Backend.PB_TclStructureObjects.AddTclEventhandler(mypbEndofprogram, myTclConfigurator);

                // Runs only after every event has been added, so all handler bodies come after all
                // command blocks in the file.
                foreach (string ShowTheresult in myTclConfigurator.m_TclEventhandler)
                {
                    sr_cmds.WriteLine(ShowTheresult);
                }
                sr_cmds.Close();

                //Creates a new tcl-file in new iteration -> layer/PC        
                Backend.Tcl_File PBtcl = new Backend.Tcl_File();
                // Registered by its bare name, like every other layer file.
                PBtcl.m_Filename = "PB_Imported_CMD";
                Addlayer.m_tcl_files.Add(PBtcl);

                //Creates a new File for the custom commands and writes the custom commands in it
                StreamWriter sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", false);
                sr_custom.WriteLine("splm_rapid_properties set splm_pgmst_before {");
                foreach (string myresult in mystartofprog.m_CalledCustomCommands)
                {
                    // Any command whose text contains "if" anywhere is left out. This is a
                    // substring test, so names that merely contain those two letters are dropped
                    // as well.
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        // Prefixing "::" makes each variable a global one: "$x_val" is written as
                        // "{$::x_val}".
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", true);
                // The start-of-path commands go into splm_sop_before, with the same "if" filter
                // and "$::" rewrite.
                sr_custom.WriteLine("splm_rapid_properties set splm_sop_before {");
                foreach (string myresult in mystartofpath.m_CalledCustomCommands)
                {
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", true);
                // Only the automatic tool change's commands are used for splm_toolchange_before.
                sr_custom.WriteLine("splm_rapid_properties set splm_toolchange_before {");
                foreach (string myresult in myautotoolchange.m_CalledCustomCommands)
                {
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", true);
                // The initial-move commands go into splm_inimov_before.
                sr_custom.WriteLine("splm_rapid_properties set splm_inimov_before {");
                foreach (string myresult in myinitialmove.m_CalledCustomCommands)
                {
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", true);
                // The first-move commands go into splm_firstmov_before.
                sr_custom.WriteLine("splm_rapid_properties set splm_firstmov_before {");
                foreach (string myresult in myfirstmove.m_CalledCustomCommands)
                {
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", true);
                // The end-of-path commands go into splm_eop_before.
                sr_custom.WriteLine("splm_rapid_properties set splm_eop_before {");
                foreach (string myresult in mypbEndofPath.m_CalledCustomCommands)
                {
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                sr_custom = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Connect_UI.tcl", true);
                // The end-of-program commands go into splm_pgmend_before, the last block in the
                // file.
                sr_custom.WriteLine("splm_rapid_properties set splm_pgmend_before {");
                foreach (string myresult in mypbEndofprogram.m_CalledCustomCommands)
                {
                    if (myresult.Contains("if"))
                    {

                    }
                    else
                    {
                        sr_custom.WriteLine("{" + myresult.Replace("$", "$::") + "}");
                    }

                }
                sr_custom.WriteLine("}");
                sr_custom.Close();

                //Creates a new tcl-file in new iteration -> layer/PC

                Backend.Tcl_File PBConnect = new Backend.Tcl_File();
                // Registered only after every property block has been written and the file closed.
                PBConnect.m_Filename = "PB_Imported_Connect_UI";
                Addlayer.m_tcl_files.Add(PBConnect);

                //to parse def-file from Postbuilder and write definitions to one def-file
                string TclContent = string.Empty;
                Backend.ParseDefFile readdefFile = new Backend.ParseDefFile();
                // Replace swaps every ".pui" in the path, so "post.pui" becomes "post.def". The
                // whole parsed text is written in one go, replacing any earlier definitions file.
                readdefFile.GetDefinitionElements(selectedPbPostPui.Replace(".pui", ".def"), out TclContent);
                StreamWriter sr_def = new StreamWriter(PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Definitions.def", false);
                sr_def.WriteLine(TclContent);
                sr_def.Close();

                //Create a new def-file in new iteration -> layer/PC
                Backend.Def_File PBdef = new Backend.Def_File();
                PBdef.m_Filename = "PB_Imported_Definitions";
                // Goes into the def list of the layer rather than the tcl list.
                Addlayer.m_def_files.Add(PBdef);

                Backend.UdeImport IncludeUde = new Backend.UdeImport();
                // Runs after the definitions file exists and before the layer is written, passing
                // both the layer and the definitions path.
                IncludeUde.IncludeUdeFile(Addlayer, PC_outputfolder + "\\PB_Imported_Layer\\PB_Imported_Definitions.def", PC_outputfolder, PC_postname);



                //Create a layer and load the xml document and store the information
                Backend.XmlHandling readxml = new Backend.XmlHandling();
                // Called last, once every file entry is on the layer, so the .psc receives the
                // complete list.
                readxml.AddLayerPsc(PC_outputfolder + "\\" + PC_postname + ".psc", Addlayer);

                //switch to images
                check_general.Source = bit_check;
                // Content switches to "End", and the docu button is shown, since a post now exists
                // to document.
                btn_workflow.Content = "End";
                btn_docu.Visibility = Visibility.Visible;
            }
            if (btn_workflow.Content.ToString() == "Choose PB Post")
            {
                // The file dialog reopens only while the wizard is at step 1.
                if (step == 1)
                {
                    LoadPostbuilder();
                }

            }
        }

        //----------------------------------------

        private void LoadPostbuilder()
        {

            // load from postbuilder .def-file
            string DefaultPostLib = string.Empty;
            // These stay empty when the dialog is cancelled; the page fields below are still
            // filled with them and the step image still turns to a check.
            string TclFile = string.Empty;
            string DefDescription = string.Empty;
            string Unit = string.Empty;
            // Only the value "ON" fills in the user Tcl file box; the "OFF" default leaves it as
            // it is.
            string User_UserTclFile = "OFF";
            string UserTclFile = string.Empty;


            // Only step 1 is handled; any other value leaves the method without effect.
            switch (step)
            {
                case 1:
                    Microsoft.Win32.OpenFileDialog Openfiledlg = new Microsoft.Win32.OpenFileDialog();
                    Openfiledlg.DefaultExt = ".pui";
                    Openfiledlg.Filter = "PB file (*.pui)|*.pui";

                    Nullable<bool> result;

                    if (RunAutotest == true)
                    {
                        // In autotest mode the dialog is never shown and the path comes from the
                        // test case.
                        Openfiledlg.FileName = AT_myPBpui;
                        result = true;
                    }
                    else
                    {
                        result = Openfiledlg.ShowDialog();
                    }

                    if (result == true)
                    {
                        string filename = Openfiledlg.FileName;
                        // The field changes only when a file is accepted, so a cancelled dialog
                        // keeps the earlier selection.
                        selectedPbPostPui = Openfiledlg.FileName;

                        Backend.GetPbSettings CompleteProjectLoad = new Backend.GetPbSettings();

                        // Also fills the controllertype field, which LoadController uses at step
                        // 2.
                        CompleteProjectLoad.GetBaseInformation(filename, out DefaultPostLib, out TclFile, out DefDescription, out controllertype, out Unit, out User_UserTclFile, out UserTclFile);
                    }

                    myFrame.NavigationService.Navigate(loadPB);

                    // The post name shown is the Tcl file name without ".tcl"; GeneralPostSettings
                    // later uses it as the default post name.
                    loadPB.tb_Postname.Text = TclFile.Replace(".tcl", "");
                    loadPB.tb_description.Text = DefDescription;
                    loadPB.tb_DefFile.Text = DefaultPostLib;
                    loadPB.tb_TclFile.Text = TclFile;
                    loadPB.tb_ControllerType.Text = controllertype;
                    loadPB.tb_Unit.Text = Unit;
                    if ((!string.IsNullOrEmpty(User_UserTclFile)) && (User_UserTclFile == "ON"))
                    {
                        loadPB.tb_UserTclFile.Text = UserTclFile;
                    }

                    //switch to images
                    check_loadPB.Source = bit_check;

                    //enable forward-button
                    btn_forward.IsEnabled = true;

                    break;
            }

        }
        //----------------------------------------


        private void btn_forward_Click(object sender, RoutedEventArgs e)
        {
            // These checks run before step is raised, so a failed check leaves the wizard on the
            // same page. Step 2 needs a controller selected, and step 3 needs one of the two
            // kinematics options.
            if ((step == 2) && (loadcontroller.listView_controller.SelectedItem == null))
            {

                MessageBox.Show("Select a valid controller.", "No controller", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if ((step == 3) && (loadKinematic.rb_machine_tool.IsChecked == false) && (loadKinematic.rb_postbuilder.IsChecked == false))
            {
                MessageBox.Show("Select how to create the kinematics.", "No kinematics", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // The case below handles the step being entered, not the one being left.
            step++;

            switch (step)
            {
                case 1:

                    // The workflow button is relabelled here, so a later click can reopen the file
                    // dialog.
                    btn_workflow.Content = "Choose PB Post";
                    btn_workflow.Visibility = Visibility.Visible;
                    btn_docu.Visibility = Visibility.Hidden;

                    //switch to images
                    lbl_loadPost.Background = Brushes.Yellow;

                    // Opens the .pui dialog, or in autotest mode uses the test's path, as soon as
                    // step 1 is entered.
                    LoadPostbuilder();

                    break;

                case 2:

                    // Hidden so that "Choose PB Post" cannot be used outside step 1.
                    btn_workflow.Visibility = Visibility.Hidden;

                    //switch frame
                    myFrame.NavigationService.Navigate(loadcontroller);

                    // Preselects the controller that matches the type read from the .pui and sets
                    // the controller step image accordingly.
                    LoadController();

                    //NX-General info

                    myNxGeneralInformation.GetPostConfiguratorLibrary(out string currentlib);
                    // The tooltip repeats the path, since it may be too long to show in the label.
                    loadcontroller.lbl_librarypath.Content = currentlib;
                    loadcontroller.lbl_librarypath.ToolTip = currentlib;

                    myNxGeneralInformation.GetPostConfiguratorLibraryVersion(out string currentversion);
                    loadcontroller.lbl_libraryversion.Content = currentversion;



                    //switch to images

                    lbl_loadPost.Background = Brushes.White;
                    lbl_controller.Background = Brushes.Yellow;

                    //enable forward-button
                    btn_forward.IsEnabled = true;
                    // Back is first enabled here, the earliest step from which going back has a
                    // page to show.
                    btn_back.IsEnabled = true;

                    break;

                case 3:

                    //switch to images
                    check_controller.Source = bit_check;

                    //switch frames
                    myFrame.NavigationService.Navigate(loadKinematic);

                    lbl_controller.Background = Brushes.White;
                    lbl_kinematics.Background = Brushes.Yellow;

                    btn_forward.IsEnabled = true;

                    break;

                case 4:


                    //switch to images
                    check_kinematics.Source = bit_check;

                    //switch frames
                    myFrame.NavigationService.Navigate(udeimport);

                    //function to load existing ude files
                    LoadExistingUde();

                    lbl_kinematics.Background = Brushes.White;
                    lbl_ude.Background = Brushes.Yellow;

                    btn_forward.IsEnabled = true;

                    break;

                case 5:

                    //switch to images
                    check_ude.Source = bit_check;

                    //switch frames
                    myFrame.NavigationService.Navigate(GMCommands);

                    // Re-reads the G/M codes from the .pui and rebuilds both the grids and the
                    // lists written at Create Post.
                    LoadexistingGMCommands();

                    // switch images
                    lbl_gm_commands.Background = Brushes.Yellow;
                    lbl_ude.Background = Brushes.White;

                    btn_forward.IsEnabled = true;

                    break;

                case 6:

                    //switch to images
                    check_G_commands.Source = bit_check;

                    //switch frames
                    myFrame.NavigationService.Navigate(GeneralSettings);

                    // Fills the post name and output folder only if they are empty, so values
                    // entered earlier survive.
                    GeneralPostSettings();
                    // The tooltip is copied once on entry; changing the folder later does not
                    // update it here.
                    GeneralSettings.lbl_outputfolder.ToolTip = GeneralSettings.lbl_outputfolder.Content;

                    lbl_general.Background = Brushes.Yellow;


                    // switch images
                    lbl_gm_commands.Background = Brushes.White;

                    //disable buttons
                    btn_forward.IsEnabled = false;
                    // Forward is disabled because this is the last page; from here the workflow
                    // button, now "Create Post", is the next action.
                    btn_workflow.Content = "Create Post";

                    //From here the usder can use the buttons
                    btn_workflow.Visibility = Visibility.Visible;
                    btn_docu.Visibility = Visibility.Hidden;
                    break;
            }
        }
        //----------------------------------------

        private void btn_back_Click(object sender, RoutedEventArgs e)
        {
            // Going back checks nothing; step is lowered first and the case handles the page being
            // returned to.
            step--;
            switch (step)
            {
                case 0:
                    // At step 0 back is disabled again, so step never drops below 0 through this
                    // button.
                    btn_back.IsEnabled = false;
                    myFrame.NavigationService.Navigate(myinitial);
                    btn_workflow.Visibility = Visibility.Hidden;
                    break;

                case 1:
                    // Shows the page already loaded without reopening the file dialog; the
                    // workflow button again offers "Choose PB Post".
                    myFrame.NavigationService.Navigate(loadPB);

                    btn_workflow.Content = "Choose PB Post";
                    btn_workflow.Visibility = Visibility.Visible;

                    lbl_controller.Background = Brushes.White;
                    lbl_loadPost.Background = Brushes.Yellow;

                    break;
                case 2:
                    // Shows the controller page without re-running LoadController, so the current
                    // selection is kept.
                    myFrame.NavigationService.Navigate(loadcontroller);

                    lbl_kinematics.Background = Brushes.White;
                    lbl_controller.Background = Brushes.Yellow;

                    break;

                case 3:
                    // Shows the kinematics page with its radio buttons as they were.
                    myFrame.NavigationService.Navigate(loadKinematic);

                    lbl_ude.Background = Brushes.White;
                    lbl_kinematics.Background = Brushes.Yellow;

                    break;

                case 4:
                    myFrame.NavigationService.Navigate(udeimport);
                    // The page is shown without re-running LoadExistingUde, so the checkbox states
                    // and ImportUdeFiles stay unchanged.
                    btn_forward.IsEnabled = true;

                    lbl_gm_commands.Background = Brushes.White;

                    btn_workflow.Visibility = Visibility.Hidden;
                    lbl_ude.Background = Brushes.Yellow;

                    break;

                case 5:
                    // Coming back from general settings: forward, which step 6 disabled, is
                    // enabled again, and the Create Post and docu buttons are hidden.
                    myFrame.NavigationService.Navigate(GMCommands);
                    btn_forward.IsEnabled = true;

                    lbl_general.Background = Brushes.White;

                    lbl_gm_commands.Background = Brushes.Yellow;


                    btn_workflow.Visibility = Visibility.Hidden;
                    btn_docu.Visibility = Visibility.Hidden;

                    break;

                case 6:
                    myFrame.NavigationService.Navigate(GeneralSettings);
                    break;
            }
        }


        //----------------------------------------


        /// <summary>
        /// to load the controllerpage with pre-selection
        /// </summary>
        private void LoadController()
        {
            // to compare the xml with the available controllers from the post-configurator library
            loadcontroller.PreSelectionController(controllertype);

            // The controller step image reflects whether PreSelectionController found and selected
            // a matching entry.
            if (loadcontroller.listView_controller.SelectedItem == null)
            {
                check_controller.Source = bit_cancel;
            }
            else
            {
                check_controller.Source = bit_check;
            }
        }
        //----------------------------------------
        private void LoadexistingGMCommands()
        {
            // Loads the existing G-Codes and loads them into the second tab
            G_codes.Clear();
            M_codes.Clear();
            Backend.ImportGMCommands GCodes = new Backend.ImportGMCommands();
            // The out parameters replace both lists with what GetGcodes reads from the .pui.
            GCodes.GetGcodes(selectedPbPostPui, out G_codes, out M_codes);

            //write results in a datagrid

            //create a datatable
            DataTable dtgrid_G_codes = new DataTable();
            dtgrid_G_codes.Columns.Add("Variable name");
            dtgrid_G_codes.Columns.Add("Value");

            // Each line must hold a quoted value. For set code_x "0", removing "set " and
            // splitting at '"' gives "code_x " (spaces are then removed) and "0". A line without a
            // double quote has no element [1].
            foreach (var line in G_codes)
            {
                string variable = line.ToString().Replace("set ", "");

                //clean it up
                variable = variable.Split(new char[] { '"' })[0].Replace(" ", "");
                string value = line.ToString().Replace("set ", "").Split(new char[] { '"' })[1];

                dtgrid_G_codes.Rows.Add(variable, value);
            }
            // The grid is bound to a DataView, so edits made in the grid change the DataTable
            // behind it.
            GMCommands.dtGrid_G_codes.ItemsSource = dtgrid_G_codes.DefaultView;

            DataTable dtgrid_M_codes = new DataTable();
            dtgrid_M_codes.Columns.Add("Variable name");
            dtgrid_M_codes.Columns.Add("Value");

            foreach (var line in M_codes)
            {
                string variable = line.ToString().Replace("set ", "");

                //clean it up
                variable = variable.Split(new char[] { '"' })[0].Replace(" ", "");
                string value = line.ToString().Replace("set ", "").Split(new char[] { '"' })[1];

                dtgrid_M_codes.Rows.Add(variable, value);
            }
            GMCommands.dtGrid_M_codes.ItemsSource = dtgrid_M_codes.DefaultView;

            // The lists are rebuilt from the grid rows as they are when step 5 is entered; Create
            // Post writes these lists, so a row name code_x with value "0" becomes set ::code_x
            // "0".
            G_codes_PC_MTB.Clear();
            M_codes_PC_MTB.Clear();

            // Enumerating ItemsSource casts each row to DataRowView; any failure here is shown in
            // a message box and the lists keep whatever was added before it.
            try
            {

                foreach (DataRowView CheckItem in GMCommands.dtGrid_G_codes.ItemsSource)
                {
                    G_codes_PC_MTB.Add("set ::" + CheckItem.Row.ItemArray[0].ToString() + " \"" + CheckItem.Row.ItemArray[1].ToString() + "\"");
                }
                foreach (DataRowView CheckItem in GMCommands.dtGrid_M_codes.ItemsSource)
                {
                    M_codes_PC_MTB.Add("set ::" + CheckItem.Row.ItemArray[0].ToString() + " \"" + CheckItem.Row.ItemArray[1].ToString() + "\"");
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }




        }
        //----------------------------------------

        private void GeneralPostSettings()
        {
            //NX-General info
            Session theSession = Session.GetSession();

            // Postname-Textbox
            if (string.IsNullOrEmpty(GeneralSettings.tb_postname.Text))
            {
                // Set only while the box is empty, so a name the user typed is kept when the page
                // is entered again.
                GeneralSettings.tb_postname.Text = loadPB.tb_Postname.Text;
            }

            // Output-Foldername-Label
            if (string.IsNullOrEmpty(GeneralSettings.lbl_outputfolder.Content.ToString()))
            {
                // The default output folder is the folder named by
                // UGII_CAM_LIBRARY_INSTALLED_MACHINES_DIR; the label must already hold non-null
                // content for ToString to be called on it.
                GeneralSettings.lbl_outputfolder.Content = theSession.GetEnvironmentVariableValue("UGII_CAM_LIBRARY_INSTALLED_MACHINES_DIR");
            }

        }

        /// <summary>
        /// Load the existing ude files and create checkboxes to select if the ude-files should be improted or not
        /// </summary>

        private void LoadExistingUde()
        {

            //Postbuilder: to get the content from the def-file and focus the ude-files paths
            ArrayList UdeIncludes = new ArrayList();
            ArrayList locations = new ArrayList();
            ArrayList UdeFileName = new ArrayList();
            string line = string.Empty;

            //clear arraylist and the controls of an earlier visit, which are made again below
            ImportUdeFiles.Clear();
            // ToList takes a copy first, because removing children while enumerating the live
            // collection would throw. Only the controls named "lblUDE" and "cb_UDE", created
            // below, are removed.
            foreach (FrameworkElement oldControl in udeimport.grd_udeimport.Children.OfType<FrameworkElement>().Where(c => (c.Name == "lblUDE") || (c.Name == "cb_UDE")).ToList())
            {
                udeimport.grd_udeimport.Children.Remove(oldControl);
            }

            Backend.ParseDefFile GetUdeInclude = new Backend.ParseDefFile();
            // Returns the INCLUDE entries from the PB post that point to UDE files.
            GetUdeInclude.GetUdeFiles(selectedPbPostPui, out UdeIncludes);

            foreach (string ude in UdeIncludes)
            {
                // Removes "INCLUDE" and the braces, then keeps the non-blank tokens: "INCLUDE {
                // a/x.cdl b/y.cdl }" gives "a/x.cdl" and "b/y.cdl".
                line = ude;

                if (line.Contains("INCLUDE"))
                {
                    line = line.Replace("INCLUDE", "");
                }

                if (line.Contains('{'))
                {
                    line = line.Replace("{", "");
                }

                if (line.Contains('}'))
                {
                    line = line.Replace("}", "");
                }

                string[] tokens = line.Split(new[] { ' ' });

                int cvalue = 0;
                foreach (string write in tokens)
                {
                    if (!string.IsNullOrWhiteSpace(write))
                    {
                        locations.Add(write);
                        cvalue++;
                    }
                }
                if ((cvalue == 0) && (!string.IsNullOrWhiteSpace(line)))
                {
                    locations.Add(line);
                }
            }

            // Only '/'-separated segments containing ".cdl" are kept, so "dir/sub/mill.cdl" yields
            // just "mill.cdl" and the folder part is dropped.
            foreach (string locationline in locations)
            {
                string[] segments = locationline.Split(new[] { '/' });
                foreach (string line2 in segments)
                {
                    if (line2.Contains(".cdl"))
                    {
                        UdeFileName.Add(line2);
                    }
                }
            }

            //Creates the label and the checkboxes
            //Set start x- and y-Value
            int stpoint_x = 10;
            int stpoint_y = 40;

            //Difference between the lines (distance)
            int between_y = 50;

            foreach (string fileEntries in UdeFileName)
            {
                string definitioncdldir = string.Empty;
                //get current filename, then you can split the string in postname and append it to the path
                try
                {
                    // The .cdl is looked up by name in the folder of the .pui, not at the path
                    // given in the INCLUDE line.
                    definitioncdldir = System.IO.Path.GetDirectoryName(selectedPbPostPui);
                }
                catch (Exception excUDE)
                {
                    MessageBox.Show(excUDE.Message);
                }

                // Files that are not found in that folder get no row, and the next row takes their
                // place.
                if (System.IO.File.Exists(definitioncdldir + "\\" + fileEntries))
                {
                    Label UDElbl = new Label();
                    // These names let the cleanup at the top of this method find and remove the
                    // controls on the next visit.
                    UDElbl.Name = "lblUDE";
                    UDElbl.Width = 250;
                    UDElbl.Height = 40;
                    UDElbl.Background = new SolidColorBrush(Colors.White);
                    UDElbl.BorderThickness = new Thickness(2, 2, 1, 1);
                    UDElbl.BorderBrush = Brushes.CornflowerBlue;
                    UDElbl.HorizontalAlignment = HorizontalAlignment.Left;
                    UDElbl.VerticalAlignment = VerticalAlignment.Top;
                    UDElbl.VerticalContentAlignment = VerticalAlignment.Center;
                    UDElbl.HorizontalContentAlignment = HorizontalAlignment.Center;
                    // The full path in Tag is what ShowContent reads when the label is clicked.
                    UDElbl.Tag = definitioncdldir + "\\" + fileEntries;
                    UDElbl.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(ShowContent);

                    Thickness lblmargin = UDElbl.Margin;
                    lblmargin.Left = stpoint_x;
                    lblmargin.Top = stpoint_y;

                    UDElbl.Margin = lblmargin;
                    UDElbl.Content = fileEntries;
                    UDElbl.ToolTip = definitioncdldir + "\\" + fileEntries;

                    CheckBox cb_UDE = new CheckBox();
                    cb_UDE.Name = "cb_UDE";
                    cb_UDE.Width = 30;
                    cb_UDE.Height = 20;
                    cb_UDE.Content = "";

                    cb_UDE.HorizontalAlignment = HorizontalAlignment.Left;
                    cb_UDE.VerticalAlignment = VerticalAlignment.Top;

                    Thickness cbmargin = cb_UDE.Margin;
                    cbmargin.Left = 270;
                    cbmargin.Top = stpoint_y + 15;
                    cb_UDE.Margin = cbmargin;

                    // Check_cbStatus and Uncheck_cbStatus add or remove this same path in
                    // ImportUdeFiles.
                    cb_UDE.Tag = definitioncdldir + "\\" + fileEntries;

                    // The handlers are attached before IsChecked is set, so setting it raises
                    // Checked and adds the path; every file found starts out selected for import.
                    cb_UDE.Checked += new RoutedEventHandler(Check_cbStatus);
                    cb_UDE.Unchecked += new RoutedEventHandler(Uncheck_cbStatus);

                    cb_UDE.IsChecked = true;

                    udeimport.grd_udeimport.Children.Add(UDElbl);
                    udeimport.grd_udeimport.Children.Add(cb_UDE);

                    stpoint_y = stpoint_y + between_y;
                }
            }

        }


        //----------------------------------------
        /// <summary>
        /// Actions when a checkbox is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Check_cbStatus(object sender, RoutedEventArgs e)
        {

            CheckBox ScancB = (CheckBox)sender;

            // The ArrayList accepts duplicates; because Tag holds a string, the matching Remove
            // compares by value.
            ImportUdeFiles.Add(ScancB.Tag);
        }


        //----------------------------------------
        /// <summary>
        /// Actions when a checkbox is not checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Uncheck_cbStatus(object sender, RoutedEventArgs e)
        {

            CheckBox ScancB = (CheckBox)sender;

            // Removes the first entry equal to this path; if none matches, the list stays
            // unchanged.
            ImportUdeFiles.Remove(ScancB.Tag);
        }


        /// <summary>
        /// Show a event when a label is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowContent(object sender, EventArgs e)
        {
            ArrayList ShowContent = new ArrayList();
            Label clickedLabel = (Label)sender;

            // read methods from cdl-file
            Backend.ParseDefFile GetUdeEvents = new Backend.ParseDefFile();
           
            //check if !import and important is in cdl
            GetUdeEvents.GetUdeEvents(clickedLabel.Tag.ToString(), out ShowContent);


            //create a datatable
            DataTable dtgrid = new DataTable();

            dtgrid.Columns.Add("UDE Name");
            foreach (string ShowTheresult in ShowContent)
            {
                dtgrid.Rows.Add(ShowTheresult);
            }
            udeimport.myDataGridUde.ItemsSource = dtgrid.DefaultView;
            // The grid has a single column, widened so that long event names stay readable.
            udeimport.myDataGridUde.Columns[0].Width = 300;
            udeimport.myDataGridUde.Visibility = Visibility.Visible;
        }

        //----------------------------------------


        private void btn_autotest_Click(object sender, RoutedEventArgs e)
        {

            // Counts of '>' and '<' seen in marker lines; while they differ, the reader is inside
            // a test block.
            int instr = 0;
            int outstr = 0;

            string line;
            string AT_config = string.Empty;

            // Every result starts as "failed" and only becomes "passed" when its step is reached.
            string logPBSelection = "failed";
            string logControllerRecognization = "failed";
            string logControllerLib_exist = "failed";
            string logKinematics_selected = "failed";
            string logUdeImport = "failed";
            string logGMCommandsImport = "failed";
            string logSubfolder = "failed";
            string logPostCreated = "failed";


            // Makes LoadPostbuilder take AT_myPBpui instead of opening the dialog.
            RunAutotest = true;

            Autotestcases.Clear();

            //read out mask of autotestSettings
            System.IO.StreamReader file = new System.IO.StreamReader(autotestpath);

            while (!file.EndOfStream)
            {
                line = file.ReadLine();

                // A marker line with one '>' raises instr, so the inner loop reads the lines that
                // follow until a line with '<' brings the counts level again; lines outside a
                // block are skipped.
                if (line.Contains("Ook!>") || line.Contains("Ook!<"))
                {
                    instr = instr + line.Count(c => c == '>');
                    outstr = outstr + line.Count(c => c == '<');
                }

                while (instr != outstr)
                {
                    line = file.ReadLine();

                    if (line.StartsWith("Testname"))
                    {
                        // Only the text between the first and second '=' is kept. The values are
                        // joined in file order, but they are read back by fixed index, so the keys
                        // must appear in the order Testname, PB-Postpui, Controller, Kinematic,
                        // UDE, Outputfolder, Create_subfolder, SingleStepTest, LogfileLocation.
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("PB-Postpui"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("Controller"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("Kinematic"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("UDE"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("Outputfolder"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("Create_subfolder"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("SingleStepTest"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    if (line.StartsWith("LogfileLocation"))
                    {
                        string[] wd = line.Split(new char[] { '=' });
                        AT_config = AT_config + wd[1] + ";";
                    }

                    // Counting inside the loop is what ends the block: the closing line adds its
                    // '<' to outstr, which makes it equal to instr.
                    if (line.Contains("<"))
                    {
                        outstr = outstr + line.Count(c => c == '<');
                    }
                    if (line.Contains(">"))
                    {
                        instr = instr + line.Count(c => c == '>');
                    }

                }
                // Blocks with no recognised keys leave AT_config empty and add no test case.
                if (!string.IsNullOrEmpty(AT_config))
                {
                    Autotestcases.Add(AT_config);
                }
                AT_config = string.Empty;
            }

            file.Close();

            foreach (string mytestrecord in Autotestcases)
            {
                // Each value ended with ';', so the split also yields an empty element after index
                // 8.
                string[] wd = mytestrecord.Split(new char[] { ';' });

                //transfer the testsettings
                AT_myTestname = wd[0];
                AT_myPBpui = wd[1];
                AT_myController = wd[2];
                AT_mykinematic = wd[3];
                AT_myUDE = wd[4];
                AT_myOutputfolder = wd[5];
                AT_mySubfolder = wd[6];
                // Convert.ToBoolean accepts only "True" or "False", in any letter case.
                AT_SingleStepTest = Convert.ToBoolean(wd[7]);
                AT_logfilelocation = wd[8];

                //go through the steps by simulating the button forwaed clicked by the user

                // Step 0
                step = 0;

                //step 1 -> load postbuilder

                try
                {
                    // An exception in step 1 is caught and logged as failed; the later steps have
                    // no try block.
                    btn_forward_Click(sender, new RoutedEventArgs());
                    logPBSelection = "passed";
                }
                catch (Exception)
                {
                    logPBSelection = "failed";
                }

                //step 2 -> load controller -> autoselection
                btn_forward_Click(sender, new RoutedEventArgs());

                // The library counts as readable if the controller list has any entries at all.
                if (loadcontroller.listView_controller.Items.Count == 0)
                {
                    logControllerLib_exist = "failed";
                }
                else
                {
                    logControllerLib_exist = "passed";
                }

                // The controller is pre-selected by LoadController during step 2. If nothing was
                // recognised, SelectedValue is null and reads as an empty string.
                if (!string.IsNullOrEmpty(Convert.ToString(loadcontroller.listView_controller.SelectedValue)))
                {
                    logControllerRecognization = "passed";
                }
                else
                {
                    logControllerRecognization = "failed";
                }

                //step 3 -> load kinematics
                btn_forward_Click(sender, new RoutedEventArgs());

                // The radio button is set after the kinematics page is shown and before the next
                // forward click, which requires one to be checked. "0" picks machine tool; any
                // other number picks PB kinematics, and only that case is logged as passed, since
                // the log line reports PB kinematics use.
                if (Convert.ToInt32(AT_mykinematic) == 0)
                {
                    loadKinematic.rb_machine_tool.IsChecked = true;
                }
                else
                {
                    loadKinematic.rb_postbuilder.IsChecked = true;
                    logKinematics_selected = "passed";
                }

                //step 4 -> load UDE's
                btn_forward_Click(sender, new RoutedEventArgs());
                // Set to passed once the call returns, without checking what the step imported.
                logUdeImport = "passed";

                //step 5 -> load G-Codes
                btn_forward_Click(sender, new RoutedEventArgs());
                logGMCommandsImport = "passed";

                //step 6 -> general settings
                btn_forward_Click(sender, new RoutedEventArgs());


                //Outputfolder und Name der generellen Settings-Reiter setzen
                GeneralSettings.lbl_outputfolder.Content = AT_myOutputfolder;
                GeneralSettings.tb_postname.Text = AT_myTestname;

                // Only the value "1" turns on the subfolder option; anything else is logged as not
                // selected.
                if (Convert.ToInt32(AT_mySubfolder) == 1)
                {
                    GeneralSettings.cb_createSub.IsChecked = true;
                    logSubfolder = "passed";
                }
                else
                {
                    GeneralSettings.cb_createSub.IsChecked = false;
                    logSubfolder = "failed - not selected";
                }
                // step create post


                btn_workflow_Click(sender, new RoutedEventArgs());
                logPostCreated = "passed";


                //write unique logfiles with the name of the test and store unique in a folder -> if the file exist or not
                //check logfile folder for existense

                writeATLog(logPBSelection, logControllerRecognization, logControllerLib_exist, logKinematics_selected, logUdeImport, logGMCommandsImport, logSubfolder, logPostCreated);
            }

            // Cleared after every test has run, so manual use of the file dialog works again.
            RunAutotest = false;
        }
        //----------------------------------------

        private async void AwaitForSinglestepButton()
        {
            await btn_singlestep;

        }


        /// <summary>
        /// Singlestep test -> pop-up window to show the next step, if test button clicked -> next step, if NX button clicked -> log
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_singlestep_Click(object sender, RoutedEventArgs e)
        {

        }
        //----------------------------------------

        /// <summary>
        /// writes a logfile for  the autotest
        /// </summary>
        /// <param name="Log_loadPBPost"></param>
        /// <param name="Log_Controller_autorecognization"></param>
        /// <param name="Log_xmlFileread"></param>
        /// <param name="Log_KIN_PB"></param>
        /// <param name="Log_UDE"></param>
        /// <param name="Log_GMCommands"></param>
        /// <param name="Log_subfolder"></param>
        /// <param name="Log_Post_created"></param>
        private void writeATLog(string Log_loadPBPost, string Log_Controller_autorecognization, string Log_xmlFileread, string Log_KIN_PB, string Log_UDE, string Log_GMCommands, string Log_subfolder, string Log_Post_created)
        {

            try
            {
                // AT_logfilelocation is joined directly to the name, so it must end with a
                // separator. The 17-digit stamp, down to milliseconds, keeps the names of tests
                // run in one loop distinct.
                String completeLogPath = AT_logfilelocation + "logfile" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt";
                System.IO.StreamWriter file = new System.IO.StreamWriter(completeLogPath);
                // One "label: result" line per check; the readable-library line receives
                // logControllerLib_exist from the caller.
                file.WriteLine("Test: " + AT_myTestname);
                file.WriteLine("PB Post loaded: " + Log_loadPBPost);
                file.WriteLine("Controller auto recognization: " + Log_Controller_autorecognization);
                file.WriteLine("XML Post Configurator library readable: " + Log_xmlFileread);
                file.WriteLine("Use Kinematic from postbuilder: " + Log_KIN_PB);
                file.WriteLine("Import UDE's from Postbuilder: " + Log_UDE);
                file.WriteLine("Import G/M-commands from Postbuilder: " + Log_GMCommands);
                file.WriteLine("Create Subfolder: " + Log_subfolder);
                file.WriteLine("Post Configurator created: " + Log_Post_created);

                file.Close();

            }
            catch (Exception exc)
            {
                // Any failure to create or write the log is shown in a message box, not thrown.
                MessageBox.Show(exc.Message);
            }

        }
     
        //----------------------------------------
        private void btn_docu_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the documentation option on the general settings page is
            // checked.
            if (GeneralSettings.cb_doc.IsChecked == true)
            {
                // The documentation folder must exist; nothing here creates it.
                bool fol_exists = System.IO.Directory.Exists(GeneralSettings.lbl_outputfolder_doc.Content.ToString());
                if (!fol_exists)
                {
                    MessageBox.Show("Select a output folder for your documentation.", "No output folder", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    string pc_name = GeneralSettings.tb_postname.Text;
                    string filepath = string.Empty;
                    // The post folder is rebuilt the same way Create Post built PC_outputfolder,
                    // so the .tcl path becomes "<folder>\<name>\<name>.tcl" or
                    // "<folder>\<name>.tcl".
                    if (GeneralSettings.cb_createSub.IsChecked == true)
                    {
                        filepath = GeneralSettings.lbl_outputfolder.Content.ToString() + "\\" + pc_name + "\\";
                    }
                    else
                    {
                        filepath = GeneralSettings.lbl_outputfolder.Content.ToString() + "\\";
                    }

                    // An existing AutoDoc_<name>.pdf is never overwritten; in that case the click
                    // does nothing and shows no message.
                    bool PC_Doc_exists = System.IO.File.Exists(GeneralSettings.lbl_outputfolder_doc.Content.ToString() + "\\AutoDoc_" + pc_name + ".pdf");
                    if (!PC_Doc_exists)
                    {


                        // The last argument is true for machine-tool kinematics and false for PB
                        // kinematics.
                        if (loadKinematic.rb_machine_tool.IsChecked == true)
                        {
                            Backend.AutoDocumentation doc = new Backend.AutoDocumentation();
                            doc.Create_doc(GeneralSettings.lbl_outputfolder_doc.Content.ToString() + "\\AutoDoc_" + pc_name + ".pdf", pc_name, filepath + pc_name + ".tcl", true);
                        }
                        else
                        {
                            Backend.AutoDocumentation doc = new Backend.AutoDocumentation();
                            doc.Create_doc(GeneralSettings.lbl_outputfolder_doc.Content.ToString() + "\\AutoDoc_" + pc_name + ".pdf", pc_name, filepath + pc_name + ".tcl", false);
                        }

                    }
                }

            }

        }


    }
}
