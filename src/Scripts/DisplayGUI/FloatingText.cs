/*
 * Fades and lifts one text label. Each frame it rises by scroll per second and loses alpha at
 * 1/duration per second, so with duration 1.2 it is half transparent after 0.6 seconds and is
 * destroyed once alpha reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class FloatingText : MonoBehaviour
{
	public float scroll = 0.1f;
	public float duration = 1.2f;
	private float alpha;
	
	
	virtual
	public void Awake()
	{
		CheckDisplayGUI();	
	}

	
	virtual
	public void Start ()
	{
		guiText.material.color = Color.white;
		alpha = 1;
	}
	
	virtual
	public void Update ()
	{
		CheckDisplayGUI();
		
		if(alpha > 0)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + (scroll * Time.deltaTime), transform.position.z);        
			alpha -= Time.deltaTime/duration;
			guiText.material.color = new Color(guiText.material.color.r, guiText.material.color.g, guiText.material.color.b, alpha);
		}
		else Destroy(transform.gameObject);
	}
	
	virtual public void CheckDisplayGUI(){
		if(!PlayerPrefsX.GetBool("Display GUI",true))	guiText.active = false;
		else guiText.active = true;	
	}
}
