/*
 * Plays the attached Animation once; later calls to startAnimation do nothing.
 */
using UnityEngine;

public class activateAnimation : MonoBehaviour {
    private bool canAnimate=true;
    
    public virtual void startAnimation() {
        if(canAnimate){
            canAnimate=false;
            transform.GetComponent<Animation>().Play();
        }
    }
}
