using UnityEngine;

/// <summary>
/// Keeps this object at a player's object, offset by offset; player picks the first or the second
/// player's object.
/// </summary>
public class MoveWithPlayer : MonoBehaviour
{
	public ThisPlayer player = ThisPlayer.player1;
	public Vector3 offset = Vector3.zero;

	void LateUpdate()
	{
		GameObject target;
		if (player == ThisPlayer.player1)
		{
			target = DataManager.Instance.player.playerObject;
		}
		else
		{
			target = DataManager.Instance.player.player2Object;
		}
		transform.position = target.transform.position + offset;
	}
}
