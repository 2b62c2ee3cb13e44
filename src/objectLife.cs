/*
 * Adds up frame time and, once it exceeds lifeTime seconds, deactivates the object, or destroys it
 * when completeDestroy is set.
 */
using System;

public class objectLife : UnityEngine.MonoBehaviour {
	public  float lifeTime;
	public  bool completeDestroy;
	private  float counter;
	
	public objectLife()
	{
		lifeTime = 8f;
	}
	
	public virtual void  Update ()
	{
		counter += UnityEngine.Time.deltaTime;
		if (!(counter <= lifeTime))
		{
			if (!completeDestroy)
			{
				transform.gameObject.SetActive(false);
			} else
			{
				 UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
	
	public static void  Main (){
	}
}
