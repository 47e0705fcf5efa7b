/*
 * Page that hides its data grid once the surrounding grid has loaded, so the data grid starts out
 * invisible.
 */
using System.Windows;
using System.Windows.Controls;


namespace PB2PC
{
    /// <summary>
    /// Interaktionslogik für Page_UdeImport.xaml
    /// </summary>
    public partial class Page_UdeImport : Page
    {
        public Page_UdeImport()
        {
            InitializeComponent();
        }

        private void grd_udeimport_Loaded(object sender, RoutedEventArgs e)
        {
            //hide datagrid for performance
            this.myDataGridUde.Visibility = Visibility.Hidden;
        }
    }
}
