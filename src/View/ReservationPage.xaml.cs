/*
 * Sets localized page texts when the page appears and filters the bound reservation list as the
 * search text changes.
 */
using TeltaRel.ViewModel;
using System;
using System.Linq;
using Xamarin.Forms;

namespace TeltaRel.View
{
	public partial class ReservationPage : ContentPage
	{
		
		public ReservationPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			Title = TeltaRel.Resx.AppResources.Reservations;
			searchReservations.Placeholder = TeltaRel.Resx.AppResources.ReservationsID;
			lblReservationsNotFound.Text = TeltaRel.Resx.AppResources.ReservationsNotFound;
			lblLoadingReservations.Text = TeltaRel.Resx.AppResources.LoadingReservations;
		}

		void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The BindingContext must be a ReservationViewModel, or list is null and the lines
			// below throw.
			var list = this.BindingContext as ReservationViewModel;

			ReservationList1.BeginRefresh();

			if (string.IsNullOrWhiteSpace(e.NewTextValue))
			{
				ReservationList1.ItemsSource = list.Reservation;
			}
			else
			{
				// Matches a trimmed, lowercased substring of each reservation ID, so typing " 12 "
				// keeps ID 3120.
				var productList = list.Reservation.Where(i => (i.ReservationId).ToString().ToLower().Contains(e.NewTextValue.Trim().ToLower()));
				ReservationList1.ItemsSource = productList;
			}

			ReservationList1.EndRefresh();
		}
	}
}
