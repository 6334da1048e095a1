/*
 * Plain data holder for a fixture's production code, location, date and time, and fixture type id.
 */
using System;

namespace DatabaseHandler.EcoFactoryLink
{
    public class FixturePayload
    {
        #region Constructor

        /// <summary>
        /// Both strings start empty rather than null; FixtureTypeId starts null and
        /// ProductionDateTime starts at DateTime.MinValue.
        /// </summary>
        public FixturePayload()
        {
            ProductionCode = string.Empty;
            ProductionLocation = string.Empty;
        }

        #endregion

        #region Data

        public string ProductionCode { get; set; }

        public string ProductionLocation { get; set; }

        public DateTime ProductionDateTime { get; set; }

        public string FixtureTypeId { get; set; }

        #endregion
    }
}
