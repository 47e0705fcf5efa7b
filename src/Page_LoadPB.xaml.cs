/*
 * Lets the user pick a Post Builder .pui file and reads its base settings through
 * Backend.GetPbSettings.GetBaseInformation. The values are then copied into the page's text boxes.
 * Nothing changes if the dialog is cancelled.
 */
namespace PB2PC {
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Page_LoadPB.xaml
    /// </summary>
    public partial class Page_LoadPB : Page {
        
        public Page_LoadPB() {
            this.InitializeComponent();
        }
        
        private void button_Click(object sender, RoutedEventArgs e) {
            // These empty starting values are all overwritten by the out parameters of
            // GetBaseInformation.
            String str_defFile = string.Empty;
            String str_TclFile = string.Empty;
            String str_desc = string.Empty;
            String str_controllerType = string.Empty;
            String str_Unit = string.Empty;
            String str_UserTclFile = string.Empty;
            String get_userTcl_flag = string.Empty;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension
            dlg.DefaultExt = ".pui";
            dlg.Filter = "PB file (*.pui)|*.pui";


            // Display OpenFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();


            // Get the selected file name and display in a TextBox
            if (result == true)
            {   
                // Open document
                string filename = dlg.FileName;

                //get all postparameter
                Backend.GetPbSettings getBaseInformation = new Backend.GetPbSettings();
                getBaseInformation.GetBaseInformation(filename, out str_defFile, out str_TclFile, out str_desc,
                     out str_controllerType, out str_Unit, out get_userTcl_flag, out str_UserTclFile);
                
                //load parameter into textboxes
                this.tb_Postname.Text = str_TclFile.Replace(".tcl", "");
                this.tb_description.Text = str_desc;
                this.tb_DefFile.Text = str_defFile;
                this.tb_TclFile.Text = str_TclFile;
                this.tb_ControllerType.Text = str_controllerType;
                this.tb_Unit.Text = str_Unit;

                // The user Tcl file is shown only when the flag is exactly "ON". Otherwise the box
                // keeps whatever it already held, which may come from a previously loaded file.
                if (!string.IsNullOrEmpty(get_userTcl_flag) && get_userTcl_flag == "ON")
                {
                    this.tb_UserTclFile.Text = str_UserTclFile;
                }
               
            }
        }
    }
}
