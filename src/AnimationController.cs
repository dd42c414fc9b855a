/*
 * Plays the fly-in animation on start. Once playAnimation is set, it starts the parent's camera
 * rotation one time and fades two background fleet materials each frame by lowering their tint
 * alpha. StartBattle and particleInWorld reconfigure the child particle system and open the battle
 * menu.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public bool playAnimation;
    public GameObject bgFleet1;
    public GameObject bgFleet2;
    Color bgColor1;
    Color bgColor2;
    bool once;
    bool change;


    void Start()
    {
        animation.Play("flyToBattle");
        
        // Update decrements these cached copies and writes them back, so the fade builds up across
        // frames.
        bgColor1 = bgFleet1.renderer.material.GetColor("_TintColor");
        bgColor2 = bgFleet2.renderer.material.GetColor("_TintColor");
    }

    void StartBattle()
    {
        GetComponentInChildren<BattleMenu>().StartBattleMenu();
        GetComponentInChildren<ParticleSystem>().simulationSpace = ParticleSystemSimulationSpace.World;
        GetComponentInChildren<ParticleSystem>().startColor = new Color(1, 1, 1, 1);
        // Records the current rotation as battleAnim's starting view.
        GetComponent<battleAnim>().startView = transform.rotation;

        
    }

    void particleInWorld()
    {
        GetComponentInChildren<ParticleSystem>().startColor = new Color(0, 0, 0, 0);
    }

    void Update()
	{
        if (playAnimation)
        {
            if (!once)
            {
                // The once flag makes the parent's animation start only on the first frame
                // playAnimation is true, instead of restarting every frame.
                transform.parent.animation.Play("rotateBattleCam");
                once = true;
            }

            // делаем прозрачными текстуры
            bgColor1.a -= 0.1f * Time.deltaTime;
            // Alpha drops by 0.1 per second, so a fully opaque tint with alpha 1 reaches 0 after
            // about 10 seconds.
            bgColor2.a -= 0.1f * Time.deltaTime;

            bgFleet1.renderer.material.SetColor("_TintColor", bgColor1);
            bgFleet2.renderer.material.SetColor("_TintColor", bgColor2);
        }       
	}
}
