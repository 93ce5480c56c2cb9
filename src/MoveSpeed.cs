/*
 * Serializable set of three speeds chosen by movement state. Stealth and Run return their own
 * fields, and every other state falls back to Normal.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveSpeed
{
    public float Normal;
    public float Stealth;
    public float Run;
    
    public float GetSpeedForState(MoveState state)
    {
        switch (state)
        {
            case MoveState.Stealth:
                return Stealth;
            case MoveState.Run:
                return Run;
            default:
                return Normal;
        }
    }
}
