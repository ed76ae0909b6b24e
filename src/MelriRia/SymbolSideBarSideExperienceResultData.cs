/*
 * Wraps one SymbolSideExperienceData snapshot for the result set, tagged with the side-bar type.
 * SymbolSideBarSideExperience adds one for the initial state and after each scoring or cascade.
 */
namespace MelriRia
{
    public class SymbolSideBarSideExperienceResultData : ISideExperienceResultData
    {
        public SymbolSideBarSideExperienceResultData(SymbolSideExperienceData data)
        {
            this.data = data;
        }

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
            }
        }

        public SymbolSideExperienceData data { get; private set; }
    }
}
