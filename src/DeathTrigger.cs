using UnityEngine;

public class DeathTrigger : MonoBehaviour {	
	//when a collider hits the destruction trigger, send the "OnDeath" message to it.
	void OnTriggerEnter ( Collider other ) {
		// With DontRequireReceiver, objects that have no OnDeath method are ignored instead of
		// logging an error.
		other.gameObject.SendMessage ( "OnDeath", SendMessageOptions.DontRequireReceiver );
	}
	
	//when selected in the editor, draw a skull icon where the trigger is for ease of visibility.
	void OnDrawGizmos () {
		Gizmos.DrawIcon ( transform.position, "Skull And Crossbones Icon.tif" );
	}
}
