/*
 * A FloatObject subclass that adds no behaviour of its own.
 */
using UnityEngine;

public class KidneyLordVoidSword : FloatObject
{
}
