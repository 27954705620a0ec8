using UnityEngine;

public class SacrificioCuspidoBehavior : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
        // On entering the "Destroy" state the body becomes dynamic, so physics takes over. This
        // needs a Rigidbody2D on the animated object.
        if (stateInfo.IsName("Destroy"))
        {
            animator.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }

  
}
