using UnityEngine;

[System.Serializable]
public class segment1_testswap : MonoBehaviour
{
	public Transform slot;

	private float xtemp;
	private float ztemp;

	public void TrySwap()
	{
		if( Mathf.Abs( Vector3.Distance( transform.position, new Vector3( slot.position.x, transform.position.y, slot.position.z ) ) - 1 ) < 0.01f )
		{
			//Store x and z for both slots
	       	xtemp = transform.position.x;
	       	ztemp = transform.position.z;
	       	
	       	
	       	//transform x,z, for both slots 
	       	transform.position = new Vector3( slot.position.x, transform.position.y, slot.position.z );
	       	slot.position = new Vector3( xtemp, slot.position.y, ztemp );
	       	
	    }
	}


	//check that slots are only one apart, if not, return
	//store x xoordinates and z coordinates from one slot to temp
	//transform slot A's x coordinate with slot B's
	//transform slot A's z coordinate with slot B's 
	//transform slot B's x coordinate with temp
	//transform slot B's z coordinate with temp
}
