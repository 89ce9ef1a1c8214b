/*
 * Shows six localized FAQ entries as an accordion list, where tapping an entry expands its answer
 * and collapses the one opened before. LoadFAQData builds the collection, which is then bound to
 * the list. Each tap goes through ShowOrHidePoducts, which remembers the last tapped entry in
 * _oldProduct and refreshes changed rows through UpdateProducts.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeltaRel.Model;
using TeltaRel.Control;

namespace TeltaRel.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SupportPage : ContentPage
    {
        public ObservableCollection<SupportModel> FAQ { get; set; }
        /// <summary>
        /// Holds the most recently tapped entry, and is null until the first tap.
        /// </summary>
        SupportModel _oldProduct;

        public SupportPage()
        {
            InitializeComponent();

            // Must run before the ItemsSource assignment, since FAQ is null until this call
            // replaces it.
            LoadFAQData();
            ListFAQ.ItemsSource = FAQ;
            Title = Resx.AppResources.FAQ;
            lblSupport.Text = Resx.AppResources.FAQ;
        }
        void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var _product = e.Item as SupportModel;
            ShowOrHidePoducts(_product);
        }
        public void ShowOrHidePoducts(SupportModel product)
        {
            // A repeat tap on the same entry toggles it: tapping A expands it, and tapping A again
            // collapses it.
            if (_oldProduct == product)
            {
                product.IsVisible = !product.IsVisible;
                UpdateProducts(product);
            }
            else
            {
                // Collapses the earlier entry, so that after a tap on a different entry only that
                // entry stays open.
                if (_oldProduct != null)
                {
                    _oldProduct.IsVisible = false;
                    UpdateProducts(_oldProduct);
                }
                product.IsVisible = true;
                UpdateProducts(product);
            }
            _oldProduct = product;
        }
        void UpdateProducts(SupportModel faqlist)
        {
            // Removing the item and reinserting it at the same index raises change notifications,
            // so the bound list redraws that row.
            int index = FAQ.IndexOf(faqlist);
            FAQ.Remove(faqlist);
            FAQ.Insert(index, faqlist);
        }
        public void LoadFAQData()
        {
            var oList = new ObservableCollection<SupportModel>();
            oList.Add(new SupportModel { Title = Resx.AppResources.FAQ_Que1, Details = Resx.AppResources.FAQ_Ans1, IsVisible = false });
            oList.Add(new SupportModel { Title = Resx.AppResources.FAQ_Que2, Details = Resx.AppResources.FAQ_Ans2, IsVisible = false });
            oList.Add(new SupportModel { Title = Resx.AppResources.FAQ_Que3, Details = Resx.AppResources.FAQ_Ans3, IsVisible = false });
            oList.Add(new SupportModel { Title = Resx.AppResources.FAQ_Que4, Details = Resx.AppResources.FAQ_Ans4, IsVisible = false });
            oList.Add(new SupportModel { Title = Resx.AppResources.FAQ_Que5, Details = Resx.AppResources.FAQ_Ans5, IsVisible = false });
            oList.Add(new SupportModel { Title = Resx.AppResources.FAQ_Que6, Details = Resx.AppResources.FAQ_Ans6, IsVisible = false });
            FAQ = oList;

        }
    }
}
