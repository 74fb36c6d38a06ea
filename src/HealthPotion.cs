using UnityEngine;

public class HealthPotion : MonoBehaviour 
{
	public int healthNum;
	// Use this for initialization
	void Awake () 
	{
		//攻击盒为Hurt类型Collider 角色碰到药水获取药水中回复数值并摧毁自己
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Collider goes off before the deferred Destroy so further contacts cannot heal again.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			DataManager.Instance.player.ChangeHp(healthNum);
			Destroy(gameObject);
		}
	}
}
