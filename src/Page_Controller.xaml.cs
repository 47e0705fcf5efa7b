/*
 * Fills a controller list from Backend.XmlHandling.GetPostXML when the page is built. Callers can
 * preselect an entry from a controller type string, and whether anything is selected is mirrored
 * into a static flag. Because the flag is static, it is shared by every instance.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections;

namespace PB2PC
{
    /// <summary>
    /// Interaktionslogik für Page_Controller.xaml
    /// </summary>
    public partial class Page_Controller : Page
    {
        /// <summary>
        /// 1 while the list has a selected item and 0 otherwise; only the SelectionChanged handler
        /// writes it.
        /// </summary>
        public static int selection_flag = 0;

        public Page_Controller()
        {
            this.InitializeComponent();

            
            //read postconfigurator root folder/controller
            ArrayList arrPostxml = new ArrayList();
            Backend.XmlHandling getXML = new Backend.XmlHandling();

            //load all controllers
            getXML.GetPostXML(ref arrPostxml);
            
            // Cleared first so the list holds only entries returned by GetPostXML; the foreach
            // cast requires each element to be a String.
            this.listView_controller.Items.Clear();
            foreach (String item in arrPostxml)
            {
                this.listView_controller.Items.Add(item);
            }

            textblock_descr.Text = "The controller is selected automatically if the information exists in the Postbuilder post." +
                " If the controller is not automatically recognized a controller must select from the list." +
                " If the controller is not in the list use a similiar controller or select the generic post.";

        }

        /// <summary>
        /// The three checks are independent and run in order, so a later match overrides an earlier
        /// one. For example, a type containing both "840D" and "Heidenhain" ends on "Heidenhain
        /// iTNC 530". Matching is case-sensitive, so only lowercase "fanuc" matches. Any exception,
        /// such as one from a null argument, is swallowed and the selection stays as it was.
        /// </summary>
        public void PreSelectionController(String controllertype)
        {
            try
            {
                 if (controllertype.Contains("840D"))
                 {
                     this.listView_controller.SelectedValue = "Sinumerik 840D";
                 }

                if (controllertype.Contains("fanuc"))
                {
                    this.listView_controller.SelectedValue = "Fanuc";
                }

                if (controllertype.Contains("Heidenhain"))
                {
                    this.listView_controller.SelectedValue = "Heidenhain iTNC 530";
                }
            }
            catch
            {

            }  
        }

        private void listView_controller_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listView_controller.SelectedItem == null)
            {
                selection_flag = 0;
            }
            else
            {
                selection_flag = 1;
            }
        }
    }
}
