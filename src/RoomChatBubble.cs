/*
 * Keeps one MoveHandler and one FireHandler in static fields that all code shares.
 */
using UnityEngine;
using System;
using ExitGames.Client.Photon;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class CharacterHandlerBase {
    public CharacterHandlerBase() {
    }

    /// <summary>
    /// Starts null until assigned, and the same reference serves every instance.
    /// </summary>
    public static MoveHandler moveHandler;
    public static FireHandler fireHandler;
}

