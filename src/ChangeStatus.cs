using UnityEngine;

public class ChangeStatus : MonoBehaviour {

	public Add_Status status;//修改属性，用于Player
	public int lastTime;//持续时间时间
	public int power;//状态强度

	void Awake()
	{
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Any collider tagged Player consumes this pickup by destroying it.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Destroy(gameObject);
		}
	}
}
