/// <summary>
/// Carries a player, meaning an object tagged Player or invisible, on this platform by parenting it
/// here when it enters the trigger from above. It is unparented when it leaves the trigger or falls
/// below the platform's origin. When messageTrigger is set, messageTarget is sent the method names
/// in enterMessage and exitMessage.
/// </summary>
public class platformMover : UnityEngine.MonoBehaviour {
	public bool messageTrigger;
	public string enterMessage;
	public string exitMessage;
	public UnityEngine.GameObject messageTarget;
	private  UnityEngine.GameObject target;
	private  bool canHappen;
	private  int saveNum;
	
	public platformMover()
	{
		enterMessage = string.Empty;
		exitMessage = string.Empty;
	}
	
	public virtual System.Collections.IEnumerator Start (){
		saveNum = UnityEngine.PlayerPrefs.GetInt("saveNum");
		// Entries during the first 0.25 seconds after Start are ignored.
		yield return new UnityEngine.WaitForSeconds(0.25f);
		canHappen = true;
	}
	
	public virtual void  Update ()
	{
		if (target != null)
		{
			if (!(target.transform.position.y >= transform.position.y))
			{
				target.transform.parent = null;
				target = null;
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( UnityEngine.Collider other  ){
		// A rider must be more than 0.25 units above the platform origin to attach.
		if (other.transform.position.y <= transform.position.y + 0.25f || !canHappen)
		{
			return;
		}
		if (other.tag != "Player")
		{
			if (other.tag != "invisible")
			{
				return;
			}
		}
		other.transform.parent = transform;
		target = other.gameObject;
		if (messageTrigger)
		{
			messageTarget.SendMessage(enterMessage, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void  OnTriggerExit ( UnityEngine.Collider other  ){
		if (other.transform.parent == transform)
		{
			other.transform.parent = null;
			// On leaving, the rider is sent getScale with this slot's deerType. The fall-off
			// unparenting in Update does not send it.
			other.SendMessage("getScale", UnityEngine.PlayerPrefs.GetInt("deerType" + saveNum), UnityEngine.SendMessageOptions.DontRequireReceiver);
			if (messageTrigger)
			{
				messageTarget.SendMessage(exitMessage, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public static void  Main (){
	}
}
