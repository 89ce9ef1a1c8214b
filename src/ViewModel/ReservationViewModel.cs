/*
 * Loads the signed-in member's reservations once, from the constructor. Two flags then choose
 * between the search bar and the empty-list frame, depending on how many reservations arrived.
 */
using System;
using System.Collections.ObjectModel;
using Plugin.Connectivity;
using TeltaRel.Helpers;
using TeltaRel.Model;
using TeltaRel.Resx;

namespace TeltaRel.ViewModel
{
    public class ReservationViewModel : BaseViewModel
    {
        private ObservableCollection<ReservationModel> reservation = new ObservableCollection<ReservationModel>();
        private bool isSearchVisible;
        private bool isListVisible;

        #region Properties
        public ObservableCollection<ReservationModel> Reservation
        {
            get { return reservation; }
            set { SetProperty(ref reservation, value); }
        }

        /// <summary>
        /// The search bar shows when the member has reservations.
        /// </summary>
        public bool IsSearchVisible
        {
            get { return isSearchVisible; }
            set { SetProperty(ref isSearchVisible, value); }
        }

        /// <summary>
        /// The "no reservations found" frame shows when he has none.
        /// </summary>
        public bool IsListVisible
        {
            get { return isListVisible; }
            set { SetProperty(ref isListVisible, value); }
        }
        #endregion

        public ReservationViewModel()
        {
            // Not awaited: the constructor returns at the first await, and the properties fill in
            // later with change notifications.
            LoadReservations();
        }

        #region Methods
        private async void LoadReservations()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, AppResources.InternetConnectionIssue);
                // Returning here leaves IsSearchVisible and IsListVisible both false, so neither
                // the search bar nor the empty frame shows.
                return;
            }

            string token;
            bool valid;
            // The token comes from App's stored session; the user id is escaped before it goes
            // into the query string.
            App.GetToken(out token, out valid);
            IsBusy = true;
            var reservationResult = await Service_Point.Services.Instance.GetReservationService(
                "https://api.memberclub.example/v2/clubmembership/reservations?userId=" + Uri.EscapeDataString(App.UserID), token);
            // On failure Reservation stays the empty collection made at construction, so the count
            // below is 0 and the empty frame shows after the alert.
            if (reservationResult.Item3)
                Reservation = new ObservableCollection<ReservationModel>(reservationResult.Item1);
            else
                NavigationServices.Instance.DisplayeAlert(AppResources.ErrorAlertTitle, reservationResult.Item2);

            // For example, 3 reservations give IsSearchVisible true and IsListVisible false; 0
            // gives the reverse.
            IsSearchVisible = Reservation.Count > 0;
            IsListVisible = !IsSearchVisible;
            IsBusy = false;
        }
        #endregion
    }
}
