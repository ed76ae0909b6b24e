/*
 * Event data carrying a single integer index through the RainbowIndex property.
 */
using System;

public class RainbowSelectedEventArgs : EventArgs
{

    private int rainbowIndex;

    public int RainbowIndex
    {
        get
        {
            return rainbowIndex;
        }
        set
        {
            rainbowIndex = value;
        }
    }

}
