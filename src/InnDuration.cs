/*
 * Inn rest lengths as integers 0 to 2: Full, Half, Instant.
 */
using UnityEngine;

public enum InnDuration {
	Full = 0,
	Half = 1,
	Instant = 2
}
