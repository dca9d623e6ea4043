/*
 * Plays effects as overlapping one-shots and swaps the music clip, picking clips by Sfx or Audio
 * enum value, so each array must list its clips in that enum's order.
 */
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData.Sound;
using UnityEngine;

namespace Dalsaza.Client.Sound
{
    public class SoundController : Singleton<SoundController>
    {
        [Header("-> Sfx")]
        public AudioSource sfxSource;
        public AudioClip[] sfx;
        [Header("-> Music")]
        public AudioSource musicSource;
        public AudioClip[] audios;

        public void Play(Sfx _sfx)
        {
            sfxSource.PlayOneShot(sfx[(int)_sfx]);
        }

        public void Play(Audio _audio)
        {
            musicSource.clip = audios[(int)_audio];
            musicSource.Play();
        }
    }
}
