/*
 * Logs in as a member with bookings and as one without, opens the Reservations tab and waits for
 * its view model to finish loading. Then it checks what is listed, the search filter and the
 * empty-state label.
 */
using System.Linq;
using System.Threading.Tasks;
using TeltaRel.Model;
using TeltaRel.View;
using TeltaRel.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace TeltaRel.Tests
{
    /// <summary>
    /// The Reservations tab.
    /// </summary>
    public class ReservationTests
    {
        static async Task<ReservationPage> OpenReservations(string email, string password)
        {
            // Children[2] is the Reservations tab.
            var tabs = Harness.Tabs(await Harness.Login(Harness.Boot(), email, password));
            tabs.CurrentPage = tabs.Children[2];
            var page = (ReservationPage)tabs.CurrentPage;
            // Loading is asynchronous. IsBusy turning false marks the end of the fetch, and checks
            // made before it could see an empty list.
            await Harness.WaitFor(() => !((ReservationViewModel)page.BindingContext).IsBusy);
            return page;
        }

        [Fact]
        public async Task MemberSeesOwnReservationsAndFiltersById()
        {
            var page = await OpenReservations("ana.lopez@example.com", "Sunny#2027");
            var model = (ReservationViewModel)page.BindingContext;

            // With bookings the search bar shows and the not-found area is hidden; a member
            // without bookings sees the reverse.
            Assert.True(model.IsSearchVisible);
            Assert.False(model.IsListVisible);
            var first = model.Reservation.First();
            Assert.Equal((41207L, "14", "Mar", "2027"), (first.ReservationId, first.Date, first.Month, first.Year));

            // The leading space is expected to be ignored: " 413" leaves only reservation 41388,
            // whose ID contains 413.
            page.FindByName<SearchBar>("searchReservations").Text = " 413";

            // The filtered result is read from the list's ItemsSource, not from model.Reservation.
            var shown = page.FindByName<ListView>("ReservationList1").ItemsSource.Cast<ReservationModel>();
            Assert.Equal(new[] { 41388L }, shown.Select(r => r.ReservationId));
        }

        [Fact]
        public async Task MemberWithoutReservationsSeesNotFound()
        {
            var page = await OpenReservations("tom.baker@example.com", "Beach!Walk9");
            var model = (ReservationViewModel)page.BindingContext;

            Assert.Empty(model.Reservation);
            Assert.False(model.IsSearchVisible);
            Assert.True(model.IsListVisible);
            Assert.Equal("NO RESERVATIONS FOUND", page.FindByName<Label>("lblReservationsNotFound").Text);
        }
    }
}
