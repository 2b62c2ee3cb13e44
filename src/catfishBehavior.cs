/*
 * Moves a fish sideways at a random speed through its CharacterController and turns it around when
 * it touches something from the side. Each frame Update reads the collision flags left by the last
 * Move, moves, mirrors the model by negating the saved x scale, and then counts down a
 * quarter-second pause before another turn is allowed.
 */
using UnityEngine;

public class catfishBehavior : MonoBehaviour {
    private float speed;
    private CharacterController controller;
    private bool goingLeft;
    private bool canSwitch=true;
    private float switchCounter;
    private float origX;
    
    public virtual void Start() {
        origX = transform.localScale.x; //save original
        controller = GetComponent(typeof(CharacterController)) as CharacterController;
        speed=Random.Range(1.75f,3f);
        if(Random.Range(0,2)==0){ //left
            goingLeft=true;
        }
        else{ //right
            goingLeft=false;
        }
    }
	
    public virtual void Update() {
        if(goingLeft){
            // The side flag comes from the previous frame's Move, and canSwitch stops the fish
            // flipping on every frame while it still touches the wall.
            if(canSwitch&&(controller.collisionFlags&CollisionFlags.Sides)!=0){
                goingLeft=false;
                canSwitch=false;
            }
            controller.Move(new Vector3(-speed*Time.deltaTime,0,0));
			
            Vector3 scale = transform.localScale;
            scale.x = -origX;
            transform.localScale = scale;
        }
        // This is not an else, so after a turn above this block also runs in the same frame, and
        // canSwitch, now false, keeps it from turning straight back.
        if(!goingLeft){
            if(canSwitch&&(controller.collisionFlags&CollisionFlags.Sides)!=0){
                goingLeft=true;
                canSwitch=false;
            }
            controller.Move(new Vector3(speed*Time.deltaTime,0,0));
			
            Vector3 scale = transform.localScale;
            scale.x = origX;
            transform.localScale = scale;
        }
        if(!canSwitch){
            switchCounter=switchCounter+Time.deltaTime;
            // At 60 fps about 15 frames pass before another turn can happen.
            if(switchCounter>0.25f){
                switchCounter=0;
                canSwitch=true;
            }
        }
    }
	
    public virtual void OnTriggerEnter( Collider other) {
        // Other characters stop colliding with the fish so it swims through them, and any collider
        // that enters, tagged or not, is sent eatFishFood.
        if(other.tag=="Player" || other.tag=="Friendly" || other.tag=="Enemy"){
            if(other.GetComponent<Collider>()!=GetComponent<Collider>()){
                Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
            }
        }
        other.BroadcastMessage("eatFishFood",SendMessageOptions.DontRequireReceiver);
    }
}
