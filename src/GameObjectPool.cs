using UnityEngine;

/// <summary>
/// A fixed-size stack of pooled instances: data[0..idx] are free, and idx is the next one handed
/// out.
/// </summary>
[System.Serializable]
public class GameObjectPool {
	//the game object which is the instance we want to pool
	public GameObject prefab;
	//the parent game object which will contain these clones
	public GameObject parent;
	//how big should this pool be
	public int size;
	
	//internal, the index of the next free item in the pool
	[System.NonSerialized] public int idx;
	//internal, the link of existing pool objects.
	[System.NonSerialized] public GameObject[] data;
	
	//constructor
	public GameObjectPool () {
	}
	
	//init the pool with the prefab, size and parent given in inspector.
	public void Init() {
		Init(prefab, size, parent); 
	}
	
	//init the pool from code
	public void Init(GameObject _prefab, int _size, GameObject _parent) {
		//pass the given parameter
		prefab = _prefab;
		size = _size;
		parent = _parent;
		
		//init array
		data = new GameObject[size];
		
		if(prefab != null) {
			//create the given instance
			for (int i = 0; i < size; i++) {
				//if is enemy, set dynamicCreate to solve enemy registration of event system
				if(prefab.GetComponent<Enemy>()) {
					// Set on the prefab before Instantiate so the copy carries dynamicCreated
					// true. It is reset afterwards so the prefab asset is left unchanged.
					prefab.GetComponent<Enemy>().dynamicCreated = true;
				}
				
				//instantiate the game object and set it as a child
				GameObject go = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				//change flag back
				if(prefab.GetComponent<Enemy>()) {
					prefab.GetComponent<Enemy>().dynamicCreated = false;
				}
				
				//need to rename
				go.name = _prefab.name;
				
				// parent must be set, here and in Return.
				go.transform.parent = parent.transform;
				//deactivate the instance
				go.SetActive(false);
				
				//super important: remember the instance to add in the pool
				data[i] = go;
			}
		}
		//set the decreasing idx of the pool, since all items are disabled
		idx = size-1;
	} //init function

	//request an instance from the pool
	public GameObject Request () {
		// An exhausted pool logs an error and returns null, and every overload passes that null
		// on.
		if (idx < 0) {
			Debug.LogError( "the pool do not have enough free item." );
			return null;
		}
		//request the data of pool instance
		GameObject temp = data[idx];
		//de-parent the instance
		temp.transform.parent = null;
		//decrese array
		idx--;

		//return the instance
		return temp;
	}
	
	//overload for convenient, request with position
	public GameObject Request ( Vector2 _pos ) {
		GameObject temp = Request();
		if( temp == null ) {
			return null;
		}
		// Keeps the instance's own z.
		temp.transform.position = new Vector3 ( _pos.x, _pos.y, temp.transform.position.z );
		//you will need to activate the instance
		return temp;
	}
	
	//overload for convenient
	public GameObject Request( Vector3 _pos, Quaternion _rot ) {
		GameObject temp = Request();
		if( temp == null ) {
			return null;
		}
		temp.transform.position = _pos;
		temp.transform.rotation = _rot;
		//you will need to activate the instance
		return temp;
	}

	//overload for convenient, request without position for specific type
	public T Request<T>() where T : MonoBehaviour {
		GameObject temp = Request();
		if( temp ) {
			return temp.GetComponent<T>();
		}
		return null;
	}
	
	//overload for convenient, request with position for specific type
	public T Request<T>(  Vector2 _pos ) where T : MonoBehaviour {
		GameObject temp = Request( _pos );
		if( temp ) {
			return temp.GetComponent<T>();
		}
		return null;
	}
	
	//overload for convenient, request with position + quaternion for specific type
	public T Request<T>( Vector3 _pos, Quaternion _rot ) where T : MonoBehaviour {
		GameObject temp = Request( _pos, _rot );
		if( temp ) {
			return temp.GetComponent<T>();
		}
		return null;
	}

	//return the instance into the pool
	public void Return ( GameObject _item ) {
		//increase the array
		idx++;
		//parent it again
		_item.transform.parent = parent.transform;
		
		//remember the instance again
		data[idx] = _item;
	}
	
}
