using UnityEngine;

/// <summary>
/// Has no behaviour; both methods are empty.
/// </summary>
public class IncreaseAttack : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
