using System;

namespace TeltaRel.Model
{
    /// <summary>
    /// A reservation as the member API gives it; Date, Month and Year are taken from CheckIn.
    /// </summary>
    public class ReservationModel
    {
        public long ReservationId { get; set; }
        public string ReservationType { get; set; }
        public string Resort { get; set; }
        public string Status { get; set; }
        public DateTime CheckIn { get; set; }

        public string Date => CheckIn.ToString("dd");
        public string Month => CheckIn.ToString("MMM");
        public string Year => CheckIn.ToString("yyyy");
    }
}
