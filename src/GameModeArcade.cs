/*
 * Arcade mode plays the base GameMode rules with no changes at all.
 */
using UnityEngine;

public class GameModeArcade : GameMode
{
}
