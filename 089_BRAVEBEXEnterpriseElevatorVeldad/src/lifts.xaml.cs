/*
 * Lifts shows check boxes for lift numbers 1 to 8, pre-checks them from a saved map of lift number
 * to checked state, and exposes that map as LiftsCollection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin
{
    /// <summary>
    /// Interaction logic for lifts.xaml
    /// </summary>
    public partial class Lifts : UserControl
    {
        public Dictionary<int, bool> LiftsCollection;
        public Lifts(Dictionary<int, bool> prevSavedCollection)
        {
            LiftsCollection = new Dictionary<int, bool>();
            InitializeComponent();

            // Keys outside 1 to 8 are ignored, and absent keys leave a box at its XAML default.
            // For example, {2: true, 9: true} checks only checkBox2.
            foreach (KeyValuePair<int, bool> ele in prevSavedCollection)
            {
                switch (ele.Key)
                {
                    case 1:
                        this.checkBox1.IsChecked = ele.Value;
                        break;
                    case 2:
                        this.checkBox2.IsChecked = ele.Value;
                        break;
                    case 3:
                        this.checkBox3.IsChecked = ele.Value;
                        break;
                    case 4:
                        this.checkBox4.IsChecked = ele.Value;
                        break;
                    case 5:
                        this.checkBox5.IsChecked = ele.Value;
                        break;
                    case 6:
                        this.checkBox6.IsChecked = ele.Value;
                        break;
                    case 7:
                        this.checkBox7.IsChecked = ele.Value;
                        break;
                    case 8:
                        this.checkBox8.IsChecked = ele.Value;
                        break;
                    default:
                        break;
                }
            }

            // LiftsCollection now refers to the caller's dictionary itself rather than a copy,
            // replacing the empty dictionary created above.
            LiftsCollection = prevSavedCollection;
        }
    }
}
