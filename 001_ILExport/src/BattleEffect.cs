/*
 * Plays the ParticleSystem on this GameObject for a fixed time and then hides it again. PlayEffect
 * shows the object and starts the particles, then asks the inherited DelayTime to call ShowOver
 * after endTime. ShowOver stops the particles and deactivates the object, so the effect can be
 * played again later.
 */
using Core;
using UnityEngine;

public class BattleEffect : TimerComponent
{
    public float endTime = 2;

    private ParticleSystem effectSystem;

	// Use this for initialization
	private void Awake ()
    {
        effectSystem = GetComponent<ParticleSystem>();
	}

    public void PlayEffect()
    {
        gameObject.SetActive(true);
        effectSystem.Play();

        DelayTime(endTime, new CallBack<float>(ShowOver), true);
    }

    private void ShowOver(float interval)
    {
        effectSystem.Stop();
        gameObject.SetActive(false);
    }

}
