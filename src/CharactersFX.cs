/*
 * Plays attack, footstep and death clips on one AudioSource, fetched from the same object on first
 * use. Footsteps only start when the source is idle, an attack cuts off a running footstep, and
 * the death clip always interrupts whatever is playing.
 */
using UnityEngine;

public class CharactersFX : MonoBehaviour
{
    public AudioClip[] swishes;
    public AudioClip[] footStep;
    public AudioClip deadSound;

    AudioSource audioSource;
    bool isWalking;

   

    public void PlayFootStep()
    {
        GetAudioSource();

        if (!audioSource.isPlaying)
        {
            isWalking = true;
            int random = Random.Range(0, footStep.Length);

            audioSource.clip = footStep[random];
            audioSource.Play();
        }

    }
    public void PlayAttack()
    {
        GetAudioSource();

        // isWalking marks that the current clip is a footstep, so a swing can replace it instead
        // of waiting for it to end.
        if (isWalking)
        {
            audioSource.Stop();
            isWalking = false;
        }

        if (!audioSource.isPlaying)
        {
            int random = Random.Range(0, swishes.Length);

            audioSource.clip = swishes[random];
            audioSource.Play();
        }     
    }

    public void PlayDead()
    {
        GetAudioSource();
        audioSource.clip = deadSound;
        audioSource.Play();
    }
    void GetAudioSource()
    {
        if(audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }
    }
}
