/*
 * Per-symbol record of the reward a collected symbol added to the side-bar meter. It is tagged
 * with the side-bar data type so it can be told apart from other side-experience data.
 */
namespace MelriRia
{
    public class SymbolSideBarSideExperienceData : ISideExperienceSymbolData
    {
        
        public SymbolSideBarSideExperienceData(long addedReward)
        {
            this.addedReward = addedReward;
        }

        public Symbol symbol;
        public long addedReward;

        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
            }
        }
    }
}
