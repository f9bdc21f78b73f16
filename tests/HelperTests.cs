/*
 * Checks small helper behaviours on hand-built objects: a looker and an orbiting animation camera
 * aimed at one target, a navigation car driving to a point, and an animator state that stops the
 * NPC motor.
 */
using PopulationEngine;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class HelperTests : Play
{
    [Fact]
    public void LookAtAndTheAnimationCameraFaceTheirTarget()
    {
        var target = Scenes.Make("Target").transform;
        var looker = Scenes.Make("Looker").AddComponent<LookAt>();
        var camera = Scenes.Make("Camera").AddComponent<RotateAnimationCamera>();
        looker.target = camera.target = target;
        looker.transform.position = new Vector3(0, 0, -5);
        camera.transform.position = new Vector3(0, 0, 10);
        Run(1);
        // From z -5 toward a target at the origin, forward is +z; the camera instead circles,
        // moving off x 0 while keeping its distance of 10.
        Assert.Equal(new Vector3(0, 0, 1), looker.transform.forward);
        Assert.True(camera.transform.position.x < -0.5f);
        Assert.Equal(10, camera.transform.position.magnitude, 0);
    }

    [Fact]
    public void NavigationAiDrivesToItsDestinationOrLogsAMissingAgent()
    {
        var car = Scenes.Make("Car", null, "Untagged", false, typeof(NavMeshAgent), typeof(NavigationAi));
        car.GetComponent<NavigationAi>()._destination = Scenes.Make("Point").transform;
        car.GetComponent<NavigationAi>()._destination.position = new Vector3(0, 0, 7);
        // The car is built inactive, given its destination and then activated; after one second it
        // is halfway along the 7 units, which is 3.5 units a second.
        car.SetActive(true);
        Run(1);
        Assert.Equal(3.5f, car.transform.position.z, 3);

        Scenes.Make("Bare Car", null, "Untagged", true, typeof(NavigationAi));
        Run(0.1f);
        Assert.Contains("GameObject Dosenot Have NavMeshAgentBare Car", Log);
    }

    [Fact]
    public void EnteringAnAnimatorStateStopsTheNpcMotor()
    {
        var npc = Scenes.Make("Npc", null, "Untagged", true, typeof(Animator), typeof(NPCMotor));
        new NPCMotionBehaviour().OnStateEnter(npc.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
        Assert.False(npc.GetComponent<NPCMotor>().enabled);
    }
}
