/*
 * Declares three player choices; Both is zero, so it is the default value.
 */
using UnityEngine;

public enum ActPlayer
{
	Both = 0,
	HunOnly,
	ShangOnly
}
