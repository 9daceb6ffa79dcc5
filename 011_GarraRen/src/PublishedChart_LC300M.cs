using System.Collections.Generic;

namespace GarraRen
{
    public partial class PublishedChart_LC300M : IPublishedChart
    {
        private List<Consumable> consumables;
        public List<Consumable> Consumables
        {
            get
            {
                // Each read constructs a new PublishedChart_LC300M and returns that instance's
                // list rather than the list held by this object.
                return new PublishedChart_LC300M().consumables;
            }
        }
    }
}
