namespace MelriRia
{
    using System.Collections.Generic;

    /// <summary>
    /// Class to hold symbol data about returned view.
    /// </summary>
    public class ResultSymbolData
    {
        public string itemIdentifier;
        public int symbolIdentifier;
        /// <summary>
        /// This starts empty rather than null, so a symbol with no side experiences can still be
        /// iterated.
        /// </summary>
        public List<ISideExperienceSymbolData> sideExperiences = new List<ISideExperienceSymbolData>();

        /// <summary>
        /// Locked default ctor as there are required params.
        /// </summary>
        private ResultSymbolData() {}

        /// <summary>
        /// Ctor accepting mandatory fields.
        /// </summary>
        /// <param name="itemIdentifier">Item identifier.</param>
        /// <param name="symbolIdentifier">Symbol identifier.</param>
        public ResultSymbolData(string itemIdentifier, int symbolIdentifier)
        {
            // No check is made here; a null item identifier is stored as is.
            this.itemIdentifier = itemIdentifier;
            this.symbolIdentifier = symbolIdentifier;
        }

        /// <summary>
        /// Adds a new side experince symbol to the symbol.
        /// </summary>
        /// <param name="sideExperienceData">Side experience symbol data.</param>
        public void AddSideExperienceData(ISideExperienceSymbolData sideExperienceData)
        {
            // Entries are appended in call order, and duplicates or null are not rejected.
            sideExperiences.Add(sideExperienceData);
        }

        /// <summary>
        /// Clears side experience data.
        /// Currently needed only for test results.
        /// </summary>
        public void ClearSideExperienceData()
        {
            // Only the side experience list is cleared; both identifiers keep their values.
            sideExperiences.Clear();
        }
    }
}
