// Stands in for the Unity engine: the animator and its controller's states. Animations move nothing here.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The controller that the scene gives an animator: the state it starts in, which trigger leads
    /// to which state, and the behaviours told of each state entered.</summary>
    public class RuntimeAnimatorController
    {
        public string entry = "Idle";
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        string state;

        void Awake()
        {
            if (state == null)
            {
                Enter(runtimeAnimatorController.entry);
            }
        }

        public void SetTrigger(string name)
        {
            if (runtimeAnimatorController.transitions.TryGetValue(name, out string next))
            {
                Enter(next);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        void Enter(string next)
        {
            state = next;
            runtimeAnimatorController.behaviours.ForEach(b => b.OnStateEnter(this, new AnimatorStateInfo(next), 0));
        }
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        internal AnimatorStateInfo(string name) => this.name = name;
        public bool IsName(string name) => this.name == name;
    }
}
