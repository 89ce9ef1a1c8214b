/*
 * Shows four localized guide sections as an accordion: tapping a title expands its details and
 * collapses the section that was open before. The constructor builds the collection and then binds
 * it to the list view. The last tapped item is kept in a field. Each visibility change reaches the
 * list by removing the item and reinserting it at the same index, which raises collection-change
 * notifications so the bound list view rebuilds that row.
 */
using TeltaRel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace TeltaRel.View
{	
	public partial class MemberGuidePage : ContentPage
	{
		private MemberGuideModel _oldProduct;
		public ObservableCollection<MemberGuideModel> MemberGuide { get; set; }
		public MemberGuidePage()
		{
			InitializeComponent ();
			lblMemberGuide.Text = TeltaRel.Resx.AppResources.MemberGuide;
			this.Title = TeltaRel.Resx.AppResources.MemberGuide;
			// Must run before ItemsSource is assigned, because it creates the collection that the
			// list binds to.
			LoadMemberGuideData ();
			ListMemberGuide.ItemsSource = MemberGuide;
		}

        void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var product = e.Item as MemberGuideModel;

            ShowOrHidePoducts(product);
        }

        public void ShowOrHidePoducts(MemberGuideModel product)
        {
            // Tapping the open item again toggles it: open becomes closed, and a further tap
            // reopens it. On the first tap the field is still null, so the else branch runs.
            if (_oldProduct == product)
            {
                product.IsVisible = !product.IsVisible;
                UpdateProducts(product);
            }
            else
            {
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

        private void UpdateProducts(MemberGuideModel MemberGuidelist)
        {
            // The index is read before removal so that Insert puts the item back at its original
            // position.
            int index = MemberGuide.IndexOf(MemberGuidelist);

            MemberGuide.Remove(MemberGuidelist);
            MemberGuide.Insert(index, MemberGuidelist);
        }


		public void LoadMemberGuideData()
		{
			MemberGuide = new ObservableCollection<MemberGuideModel>
			{
				new MemberGuideModel(){Title=TeltaRel.Resx.AppResources.HotelsLabel, Details=TeltaRel.Resx.AppResources.MemberGuideHotels, IsVisible = false},
				new MemberGuideModel(){Title=TeltaRel.Resx.AppResources.CruisesLabel, Details=TeltaRel.Resx.AppResources.MemberGuideCruise, IsVisible = false},
				new MemberGuideModel(){Title=TeltaRel.Resx.AppResources.CarsLabel, Details=TeltaRel.Resx.AppResources.MemberGuideCars, IsVisible = false},
				new MemberGuideModel(){Title=TeltaRel.Resx.AppResources.MarketPlaceLabel, Details=TeltaRel.Resx.AppResources.MemberGuideMarketplace, IsVisible = false}
			};  
		}
	}
}
