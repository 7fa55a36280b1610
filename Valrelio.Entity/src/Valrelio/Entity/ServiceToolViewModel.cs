using System.Collections.Generic;

namespace Valrelio.Entity
{
    /// <summary>
    /// Pairs a list of system messages with a list of new arrivals for one view.
    /// </summary>
    public class ServiceToolViewModel
    {
        public List<SysMessage> SysMessageList { get; set; }
        public List<NewArrivalOutputDto> NewArrivalList { get; set; }
        /// <summary>
        /// The constructor sets nothing, so both lists stay null until assigned.
        /// </summary>
        public ServiceToolViewModel()
        {

        }
    }
}
