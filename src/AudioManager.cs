/*
 * Central sound playback: loads fifteen sound effects into a fixed array, plays background music
 * from the BGM list of Track objects, and turns the session's integer volume steps into the float
 * volumes used at playback. PlayTrack, OverlayTrack and ResumeTrack share CurrentTrack, so
 * ResumeTrack can undo an overlay. Update must run every frame so each Track picks up volume
 * changes and moves from its intro to its loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace BelroBex
{
    public static class AudioManager
    {
        public static SoundEffect[] soundEffect = new SoundEffect[15];
        public static SoundEffectInstance soundInstance;
        static List<Track> BGM = new List<Track>();
        /// <summary>
        /// -1 means no track has started yet; ResumeTrack indexes BGM with this value, so it relies
        /// on PlayTrack having run first.
        /// </summary>
        static int CurrentTrack = -1;

        public static void LoadContent()
        {
            // File names are zero-padded to two digits: index 3 loads Audio\\SE\\03, and index 12
            // loads Audio\\SE\\12.
            for (int t = 0; t < soundEffect.Length; t++)
            {
                if (t<10)
                {
                    soundEffect[t] = Globals.game.Content.Load<SoundEffect>("Audio\\SE\\0" + t);
                }
                else
                {
                    soundEffect[t] = Globals.game.Content.Load<SoundEffect>("Audio\\SE\\" + t);
                }
            }
        }

        public static void SetBGMVolume(int value)
        {
            // Adds a step to the integer setting and derives the float from it, e.g. 7 + 1 = 8
            // gives 0.8. Nothing here bounds the sum, and Track.Update passes the float to
            // SoundEffectInstance.Volume, which takes 0 to 1.
            GameData.CurrentSession.BGMVolInt = GameData.CurrentSession.BGMVolInt + value;
            GameData.CurrentSession.BGMVolume = GameData.CurrentSession.BGMVolInt / 10.0f;
        }

        public static void SetSEVolume(int value)
        {
            GameData.CurrentSession.SEVolInt = GameData.CurrentSession.SEVolInt + value;
            GameData.CurrentSession.SEVolume = GameData.CurrentSession.SEVolInt / 10.0f;
        }

        public static void PlayTrack(int TrackNumber)
        {
            // Asking for the track that is already current does nothing, so the track does not
            // restart.
            if (TrackNumber != CurrentTrack)
            {
                for (int i = 0; i < BGM.Count(); i++)
                {
                    BGM[i].Stop();
                }
                BGM[TrackNumber].Play();
                CurrentTrack = TrackNumber;
            }
        }

        public static void OverlayTrack(int TrackNumber)
        {
            // Pauses rather than stops and leaves CurrentTrack unchanged, so ResumeTrack can bring
            // the earlier track back.
            for (int i = 0; i < BGM.Count(); i++)
            {
                BGM[i].Pause();
            }
            BGM[TrackNumber].Play();
        }

        public static void ResumeTrack()
        {
            for (int i = 0; i < BGM.Count(); i++)
            {
                if (i != CurrentTrack)
                {
                    BGM[i].Stop();
                }
            }
            BGM[CurrentTrack].Play();
        }

        public static void PlaySE(int SENumber)
        {
            // Each call makes a new instance, so effects can overlap; soundInstance keeps only the
            // latest one.
            soundInstance=soundEffect[SENumber].CreateInstance();
            soundInstance.Volume = GameData.CurrentSession.SEVolume;
            if (soundInstance != null)
            {
                soundInstance.Play();
            }
        }

        public static void Update()
        {
            for (int i = 0; i < BGM.Count(); i++)
            {
                BGM[i].Update();
            }
        }
    }
}
