/*
 * Page offering a choice between taking kinematics from the Post Builder post or from a machine
 * tool builder part. Selecting the machine tool option asks Backend.MtbInfo.GetPartfile for the
 * part's top-level components. If none come back, a red warning is shown and the option is
 * unchecked again. Selecting the Post Builder option hides the warning, which also starts hidden.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections;


namespace PB2PC
{
    /// <summary>
    /// Interaktionslogik für Page_Kinematic.xaml
    /// </summary>
    public partial class Page_Kinematic : Page
    {
        public Page_Kinematic()
        {
            InitializeComponent();
            this.tbl_warningpartfile.Visibility = Visibility.Hidden;

            //output page description

            this.txtBlock_desc.Text = "If option Post Builder is checked the kinematic variables are imported into the Post Configurator post. A new MTB-level is written and sourced into the Post Configurator. If option Machine Tool Builder is checked a part must be open which contains kinematic informations. In this case the kinematic variables are set through the MTB informations and kinematic informations from Post Builder are not used in the converted post";
        }

        private void rb_machine_tool_Checked(object sender, RoutedEventArgs e)
        {
            String strPartfile = null;
            ArrayList arrPartfile = new ArrayList();

            if (this.rb_machine_tool.IsChecked == true)
            {
                //get all toplevel components from mtb part
                Backend.MtbInfo handleMTB = new Backend.MtbInfo();
                // strPartfile is filled as well, but only the number of returned components
                // decides the outcome.
                handleMTB.GetPartfile(ref strPartfile, ref arrPartfile);
               
                //show a warning in text block
                if (arrPartfile.Count > 0)
                {
                    tbl_warningpartfile.Visibility = Visibility.Hidden;

                    
                    
                }
                else
                {
                    
                    // Unchecking below keeps the machine tool option from staying selected while
                    // no component data exists; the red warning tells the user why.
                    tbl_warningpartfile.Foreground = new SolidColorBrush(Colors.Red);
                    this.tbl_warningpartfile.Visibility = Visibility.Visible;

                    //uncheck
                    rb_machine_tool.IsChecked = false;
                }
            }

          
        }

        private void rb_postbuilder_Checked(object sender, RoutedEventArgs e)
        {
            //hide warning
            this.tbl_warningpartfile.Visibility = Visibility.Hidden;
        }
    }
}
