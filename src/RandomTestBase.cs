/*
 * Serializable data holder pairing a name with two integer counters.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomTestBase
{
	public string name;
    
    /// <summary>
    /// Hidden from the Inspector, yet Unity still serializes it because it is public.
    /// </summary>
    [HideInInspector]
    public int resultNum;
    
    [HideInInspector]
    public int dropNum;
}
