using PopulationEngine;
using UnityEngine;

//Attach this script to the NPC prefab. Look into the animator component of this prefab to determine the behaviour
public class NPCMotionBehaviour : StateMachineBehaviour
{
    private NPCMotor npcMotor;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The motor is looked up once and cached; any state this behaviour is attached to disables
        // the NPC's motor on entry.
        if (!npcMotor)
        {
            npcMotor = animator.gameObject.GetComponent<PopulationEngine.NPCMotor>();
        }
            
        npcMotor.enabled = false;
        
    }
}
