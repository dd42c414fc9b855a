/*
 * Holds three resource amounts and a time value, set once through the constructor and read-only
 * from outside afterwards.
 */
using UnityEngine;

public class Price : Object
{
    public int R1Amount { get; private set; }

    public int R2Amount { get; private set; }

    public int R3Amount { get; private set; }
    
    public float Time { get; private set; }

    public Price(int r1Amount, int r2Amount, int r3Amount,float time)
    {
        R1Amount = r1Amount;
        R2Amount = r2Amount;
        R3Amount = r3Amount;
        Time = time;
    }
}
