/*
 * Holds the respin tuning: the chance a spin starts a sequence, how many respins follow, and the
 * chance for each extra respin symbol. Defaults come from machine settings. Parse overrides them
 * from a JSON payload whose type field equals the RESPIN_EXPERIENCE name. The debug pair forces
 * the start chance to 1 and restores the saved value.
 */
using UnityEngine;

namespace MelriRia
{
    public class RespinSideExperienceOdds : ISideExperienceOdds , ISideExperienceOddsDebug
    {
        /// <summary>
        /// The configured chance, restored into respinOdds when a payload is invalid.
        /// </summary>
        public float defaultRespinOdds;
        public float respinOdds;
        public float defaultSpecialSymbolGeneration;
        public int numberOfRespins;
        /// <summary>
        /// Snapshot restored by ResetOddsToOriginal; Parse and SetOddsToDebug write it.
        /// </summary>
        private float initialRespinOdds;

        public RespinSideExperienceOdds(MachineSettings machineSettings)
        {
            this.defaultRespinOdds = machineSettings.data.sideExperiencesConfiguration.respinExperienceOdds;
            this.numberOfRespins = machineSettings.data.sideExperiencesConfiguration.numberOfRespins;
            this.defaultSpecialSymbolGeneration = machineSettings.data.sideExperiencesConfiguration.respinSecondarySymbolOdds;
            this.resetRespinOdds();
        }

        public void Parse(JSONObject jsonObject)
        {
            // A payload with a missing or different type changes nothing and still counts as
            // valid. If any of the three fields is missing, only respinOdds reverts; for example,
            // with the count present and the symbol odds missing, the parsed count is kept.
            bool isValidPayload = true;
            if(jsonObject.hasFieldOfType(A.j.xw(/*TYPE_STRING*/33621),JSONObject.Type.STRING))
            {
                if(string.Equals(jsonObject.GetField(A.j.xw(/*TYPE_STRING*/33621)).str, getOddsUniqueName()))
                {
                    if(jsonObject.hasFieldOfType(A.j.xw(/*RESPIN_ODDS_STRING*/61584),JSONObject.Type.NUMBER))
                    {
                        this.respinOdds = jsonObject.GetField(A.j.xw(/*RESPIN_ODDS_STRING*/61584)).f;
                    }
                    else
                    {
                        isValidPayload = false;
                    }

                    if(jsonObject.hasFieldOfType(A.j.xw(/*NUM_RESPINS_STRING*/61605),JSONObject.Type.NUMBER))
                    {
                        // The cast truncates toward zero, so 2.9 becomes 2.
                        this.numberOfRespins = (int)jsonObject.GetField(A.j.xw(/*NUM_RESPINS_STRING*/61605)).n;
                    }
                    else
                    {
                        isValidPayload = false;
                    }

                    if(jsonObject.hasFieldOfType(A.j.xw(/*SPECIAL_SYMBOL_RESPIN_ODDS_STRING*/61636),JSONObject.Type.NUMBER))
                    {
                        this.defaultSpecialSymbolGeneration = jsonObject.GetField(A.j.xw(/*SPECIAL_SYMBOL_RESPIN_ODDS_STRING*/61636)).f;
                    }
                    else
                    {
                        isValidPayload = false;
                    }
                }
            }

            if(!isValidPayload)
            {
                LogManager.sharedManager.LogError(A.j.xw(/*INVALID_ODDS_PAYLOAD_MESSAGE*/61675));
                this.resetRespinOdds();
            }

            // The snapshot is taken after any reset, so it holds the odds actually in use.
            this.initialRespinOdds = respinOdds;
        }

        private void resetRespinOdds()
        {
            this.respinOdds = this.defaultRespinOdds;
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.RESPIN_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.RESPIN_EXPERIENCE;
        }

        public void SetOddsToDebug()
        {
            // Calling this twice saves 1 as the snapshot, so a later reset would then restore 1.
            this.initialRespinOdds = this.respinOdds;
            this.respinOdds = 1;
        }

        public void ResetOddsToOriginal()
        {
            this.respinOdds = this.initialRespinOdds;
        }
    }

}
