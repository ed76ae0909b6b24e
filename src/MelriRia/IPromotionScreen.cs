/*
 * Builds a promotion screen from a background texture and promotion data, with an optional player.
 */
using UnityEngine;

namespace MelriRia
{
    public interface IPromotionScreen
    {
        void Construct(Texture2D backgroundImage, IPromotionData promotionData, Player player = null);
        void Close();
    }
}
