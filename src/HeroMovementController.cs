/*
 * Hero movement inherits all behaviour from BaseMovementController unchanged.
 */
using UnityEngine;

public class HeroMovementController : BaseMovementController {
}
