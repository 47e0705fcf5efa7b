/*
 * Settings page that lets the user pick an output folder and a documentation folder through
 * Windows Forms folder dialogs. Each chosen path is shown in a label and repeated in its tooltip.
 * The page also filters characters typed into the post name box, and the constructor adds tooltips
 * to two checkboxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;


namespace PB2PC
{
    /// <summary>
    /// Interaktionslogik für Page_General_Settings.xaml
    /// </summary>
    public partial class Page_General_Settings : Page
    {
         
        public Page_General_Settings()
        {
            InitializeComponent();
            cb_createSub.ToolTip = "Create a subfolder named by the postname.";
            cb_doc.ToolTip = "Create a documentation for the new Post Configurator";
        }

        /// <summary>
        /// The label changes only when the dialog returns OK, so cancelling keeps the previously
        /// chosen path.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                lbl_outputfolder.Content = folderBrowserDialog1.SelectedPath;
                // The tooltip repeats the full path so it can still be read on hover.
                lbl_outputfolder.ToolTip = lbl_outputfolder.Content.ToString();
            }
        }

        private void button_doc_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                lbl_outputfolder_doc.Content = folderBrowserDialog1.SelectedPath;
                lbl_outputfolder_doc.ToolTip = lbl_outputfolder_doc.Content.ToString();
            }
        }

        /// <summary>
        /// Lets through a single character that is a letter, digit, underscore or control
        /// character. Anything else, including composition text longer than one character, is
        /// marked handled and so never reaches the box. For example, "a" or "_" passes, while "-"
        /// or a space is blocked. The length test comes first, so Convert.ToChar only ever receives
        /// one-character strings.
        /// </summary>
        private void tb_postname_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            
            //inputcheck create new postprocessor name
            //only alphacharacters and numerics and underline are allowed

            //check for errors
            if ((e.Text.Length == 1) && (Char.IsLetterOrDigit(Convert.ToChar(e.Text)) || (e.Text == "_") || Char.IsControl(Convert.ToChar(e.Text))))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            
        }
    }
}
