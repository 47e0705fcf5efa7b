/*
 * Page whose constructor only loads its XAML-defined layout and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace PB2PC
{
    /// <summary>
    /// Interaktionslogik für Page_Initial.xaml
    /// </summary>
    public partial class Page_Initial : Page
    {
        public Page_Initial()
        {
            InitializeComponent();
        }
    }
}
