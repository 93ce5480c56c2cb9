/*
 * Serializable grouping of a name, volume and audio clip.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SoundEffect
{
    public string Name;
    public float Volume;
    public AudioClip Clip;
}
