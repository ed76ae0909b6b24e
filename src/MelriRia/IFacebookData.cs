/*
 * Stores and reads a Facebook ID, and whether a Facebook connection happened.
 */
using UnityEngine;

namespace MelriRia
{
    public interface IFacebookData
    {
        void setFacebookID(string fbid);

        string getFacebookID();

        bool didConnectToFB();

        void setDidConnectToFB(bool didConnectToFB);
    }
}
