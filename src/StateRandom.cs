using UnityEngine;

//animator 의 Random 을 관리한다
public class StateRandom : StateMachineBehaviour {

    /// <summary>
    /// The hash is computed once for all instances. Each state entry then sets a fresh value from 0
    /// to 1, inclusive, on that Animator only.
    /// </summary>
    static int AnimatorRandom = Animator.StringToHash("Random");

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Animator마다 달라지는 Random
        animator.SetFloat(AnimatorRandom, Random.Range(0f, 1f));
    }
}
