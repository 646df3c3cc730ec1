/*
 * Plays one background track, either as a single looping clip or as a non-looping intro followed
 * by a looping part loaded from a second file with the _Loop suffix. Update, called each frame,
 * copies the session BGM volume to both instances. It also starts the loop once the intro has
 * stopped while the track is meant to be playing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace BelroBex
{
    public class Track
    {
        SoundEffect soundEffect;
        SoundEffectInstance soundEffectInstance;
        SoundEffect soundEffectLoop;
        SoundEffectInstance soundEffectInstanceLoop;
        bool HasIntro;
        /// <summary>
        /// Play sets this and Stop and Pause clear it, so Update can tell an intro that ended on
        /// its own from one that was stopped on purpose.
        /// </summary>
        bool IsPlaying;

        public Track(int TrackNumber, bool hasIntro)
        {
            // Track 4 loads Audio\\BGM\\4, plus Audio\\BGM\\4_Loop when it has an intro.
            soundEffect = Globals.game.Content.Load<SoundEffect>("Audio\\BGM\\" + TrackNumber);
            soundEffectInstance = soundEffect.CreateInstance();
            HasIntro = hasIntro;

            if (HasIntro == true)
            {
                soundEffectInstance.IsLooped = false;

                soundEffectLoop = Globals.game.Content.Load<SoundEffect>("Audio\\BGM\\" + TrackNumber + "_Loop");
                soundEffectInstanceLoop = soundEffectLoop.CreateInstance();
                soundEffectInstanceLoop.IsLooped = true;
            }
            else
            {
                soundEffectInstance.IsLooped = true;
            }
        }

        public void Play()
        {
            IsPlaying = true;
            soundEffectInstance.Play();
        }

        public void PlayNextTrack()
        {
            soundEffectInstanceLoop.Play();
        }

        public void Stop()
        {
            IsPlaying = false;
            // Stop(true) stops playback immediately.
            soundEffectInstance.Stop(true);
            if (HasIntro == true)
            {
                soundEffectInstanceLoop.Stop(true);
            }
        }

        public void Pause()
        {
            IsPlaying = false;
            soundEffectInstance.Pause();
            if (HasIntro == true)
            {
                soundEffectInstanceLoop.Pause();
            }
        }

        public void Update()
        {
            if (soundEffectInstance != null)
            {
                soundEffectInstance.Volume = GameData.CurrentSession.BGMVolume;
            }
            if (soundEffectInstanceLoop != null)
            {
                soundEffectInstanceLoop.Volume = GameData.CurrentSession.BGMVolume;
            }
            if (HasIntro == true)
            {
                // This condition stays true after the intro ends, so PlayNextTrack is called on
                // every Update from then on.
                if (soundEffectInstance.State == SoundState.Stopped && IsPlaying == true)
                {
                    PlayNextTrack();
                }
            }
        }
    }
}
