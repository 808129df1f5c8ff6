/*
 * Shows a searchable customer list through the nested CustomerHelper, plus a panel with one image
 * button for each task image found in the application resources. The static constructor creates a
 * shared view in Instance. The constructor creates the helper, builds the controls, and then loads
 * the list, because the helper's overrides return named controls that exist only after
 * InitializeComponent. The customer area is visible only while the invoice-issuer box has focus.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;
using WelleNex.Extensions;
using WelleNex.Extensions.Converter;
using WelleNex.Extensions.Lists;

#endregion

namespace WelleNex.Settings.MitarbeiterZeiterfassung
{
    public partial class TaskView
    {
        static TaskView()
        {
            Instance = new TaskView();
        }

        public TaskView()
        {
            Helper = new CustomerHelper(this);
            InitializeComponent();
            // Load runs only after InitializeComponent, since the refresh button, search box and
            // list view it uses are still null before that.
            Helper.Load();
            FillImgWrapPanel();
        }

        public CustomerHelper Helper { get; set; }

        public static TaskView Instance { get; private set; }

        private void TxtRechnungssteller_Focused(object sender, RoutedEventArgs e)
        {
            BereichBetrifftKunde.Visibility = Visibility.Visible;
        }

        private void TxtRechnungssteller_LostFocus(object sender, RoutedEventArgs e)
        {
            BereichBetrifftKunde.Visibility = Visibility.Collapsed;
        }

        private void FillImgWrapPanel()
        {
            for (int i = 0; i <= Enum.GetNames(typeof(TaskImg)).Length; i++)
            {
                // An exception in one pass skips that image, and the loop goes on to the next
                // value.
                try
                {
                    // The index is cast to TaskImg, and the name of that value is the resource
                    // key; a key with no resource returns null and adds no button.
                    var task = (TaskImg) i;

                    var img = Properties.Resources.ResourceManager.GetObject(task.ToString());
                    var style = FindResource("ButtonTransparent") as Style;

                    if (img != null)
                    {
                        // Each resource is converted to a 32×32 image and placed in a 48×48 button
                        // with the transparent style.
                        var image = new Image
                        {
                            Width = 32, Height = 32, Source = ToBitmapImageConverter.Convert(img)
                        };

                        var button = new Button {Content = image, Width = 48, Height = 48, Style = style};

                        ImgWrapPanel.Children.Add(button);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region Nested type: CustomerHelper

        /// <summary>
        /// Ties the generic list logic to StaticTables.Customers and to this view's controls; the
        /// base Instance member is cast back to TaskView in each override.
        /// </summary>
        public class CustomerHelper : ListHelperClass<Customer>
        {
            public CustomerHelper(TaskView instance) : base(StaticTables.Customers)
            {
                Instance = instance;
            }

            protected override Button GetRefreshButton()
            {
                return ((TaskView) Instance).RefreshButton;
            }

            protected override TextBox GetSearchTextBox()
            {
                return ((TaskView) Instance).TextBoxSearch;
            }

            protected override Button GetSearchButton()
            {
                return ((TaskView) Instance).SearchButton;
            }

            protected override WellenexListView GetListView()
            {
                return ((TaskView) Instance).ListViewCustomer.ListViewCustomers;
            }

            /// <summary>
            /// This view has no counter text block or progress bar, so both overrides return null.
            /// </summary>
            protected override TextBlock GetCounterTextBlock()
            {
                return null;
            }

            protected override ProgressBar GetProgressBar()
            {
                return null;
            }

            protected override void InsertUpdateDelete(Customer element, ElementAction action,
                Customer oldElement = null)
            {
                // Insert and Update both go through UpdateInsertDelete, while Delete uses its own
                // DAL call.
                switch (action)
                {
                    case ElementAction.Insert:
                        // On insert, the value returned by the DAL is assigned as the element's
                        // ID; on update, the return value is ignored.
                        element.ID = DbModel.DAL.Customer.UpdateInsertDelete(element);
                        break;
                    case ElementAction.Update:
                        DbModel.DAL.Customer.UpdateInsertDelete(element);
                        break;
                    case ElementAction.Delete:
                        DbModel.DAL.Customer.Delete(element);
                        break;
                }
            }
        }

        #endregion
    }
}
