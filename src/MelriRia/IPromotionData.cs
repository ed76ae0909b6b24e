/*
 * Promotion data loaded from a JSONObject for a placement, which hands back itself and a string on
 * success, and loads its texture through success and failure callbacks.
 */
using UnityEngine;
using System;

namespace MelriRia
{
    public interface IPromotionData
    {
        bool isReadyToDisplay { get;}

        string promotionType { get; }

        string prefabName { get; }

        string promotionName { get; }

        void loadPromotionTexture(Action<Texture2D> onLoad, Action onLoadFailed);

        void loadData(JSONObject data, string placement, Action<IPromotionData, string> onSuccess, Action onFailure);
    }
}
