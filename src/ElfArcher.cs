/*
 * Declares an enemy type that adds nothing beyond the base Enemy behaviour.
 */
using UnityEngine;

public class ElfArcher : Enemy {
}
