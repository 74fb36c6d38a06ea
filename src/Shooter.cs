/*
 * Interface with two members: set an integer type, and shoot.
 */
using UnityEngine;

public interface Shooter
{
	void SetType(int type);
	void Shoot();
}
