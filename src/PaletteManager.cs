/*
 * Drives the PaletteSwap effect through its parameters. LoadContent sets four fixed SourceColor
 * values, builds five four-shade palettes and writes the selected palette to PaletteColor1 through
 * PaletteColor4. SetPalette and NextPalette switch between palettes. Fade, which Fader calls once
 * per fade step, shifts the shades toward the palette's first colour by up to three levels and
 * back. CurrentPalette and FaderState are the state that both paths read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BelroBex
{
    public static class PaletteManager
    {
        public static Effect PaletteSwap;
        /// <summary>
        /// Each Palette holds four shades in slot order; index 0 is the shade that Fade shifts
        /// everything toward.
        /// </summary>
        static List<Palette> Palettes;
        /// <summary>
        /// Fade depth, from 0 (normal) to 3 (every slot shows Color[0]); as a static int it starts
        /// at 0.
        /// </summary>
        static int FaderState;
        static int CurrentPalette;

        public static void LoadContent()
        {
            PaletteSwap = Globals.game.Content.Load<Effect>("PaletteSwap");

            // Fixed values for the four SourceColor parameters; each PaletteColor parameter with
            // the same number receives one palette shade.
            PaletteSwap.Parameters["SourceColor1"].SetValue(new Vector4(1f, 1f, 1f, 1f));
            PaletteSwap.Parameters["SourceColor2"].SetValue(new Vector4(0.698f, 0.698f, 0.698f, 1f));
            PaletteSwap.Parameters["SourceColor3"].SetValue(new Vector4(0.459f, 0.459f, 0.459f, 1f));
            PaletteSwap.Parameters["SourceColor4"].SetValue(new Vector4(0f, 0f, 0f, 1f));

            Palettes = new List<Palette>();

            //Palette 0(Base)
            Palettes.Add(new Palette(new Vector4(1f, 1f, 1f, 1f), new Vector4(0.66f, 0.66f, 0.66f, 1f), 
                        new Vector4(0.33f, 0.33f, 0.33f, 1f), new Vector4(0f, 0f, 0f, 1f)));

            //Palette 1(Green)
            Palettes.Add(new Palette(new Vector4(0.608f, 0.737f, 0.059f, 1f), new Vector4(0.533f, 0.659f, 0.031f, 1f),
                        new Vector4(0.188f, 0.384f, 0.188f, 1f), new Vector4(0.059f, 0.22f, 0.059f, 1f)));

            //Palette 2(GBC)
            Palettes.Add(new Palette(new Vector4(0.89f, 0.902f, 0.788f, 1f), new Vector4(0.765f, 0.769f, 0.647f, 1f),
                        new Vector4(0.557f, 0.545f, 0.38f, 1f), new Vector4(0.424f, 0.424f, 0.306f, 1f)));

            //Palette 3(Red)
            Palettes.Add(new Palette(new Vector4(1f, 0f, 0f, 1f), new Vector4(0.655f, 0f, 0f, 1f),
                        new Vector4(0.396f, 0f, 0f, 1f), new Vector4(0f, 0f, 0f, 1f)));
            
            //Palette 4(Aqua)
            Palettes.Add(new Palette(new Vector4(0.22f, 0.88f, 0.88f, 1f), new Vector4(0.11f, 0.48f, 0.611f, 1f),
                        new Vector4(0.31f, 0.31f, 0.38f, 1f), new Vector4(0.03f, 0.1f, 0.4f, 1f)));

            // Palette 1, not palette 0, is the starting selection.
            CurrentPalette = 1;

            PaletteSwap.Parameters["PaletteColor1"].SetValue(Palettes[CurrentPalette].Color[0]);
            PaletteSwap.Parameters["PaletteColor2"].SetValue(Palettes[CurrentPalette].Color[1]);
            PaletteSwap.Parameters["PaletteColor3"].SetValue(Palettes[CurrentPalette].Color[2]);
            PaletteSwap.Parameters["PaletteColor4"].SetValue(Palettes[CurrentPalette].Color[3]);
        }

        public static void SetPalette(int Number)
        {
            // Reselecting the current palette writes nothing. A change writes the unfaded shades
            // whatever FaderState is, and Number must be a valid index into Palettes (0 to 4 as
            // built here).
            if (CurrentPalette != Number)
            {
                CurrentPalette = Number;

                PaletteSwap.Parameters["PaletteColor1"].SetValue(Palettes[CurrentPalette].Color[0]);
                PaletteSwap.Parameters["PaletteColor2"].SetValue(Palettes[CurrentPalette].Color[1]);
                PaletteSwap.Parameters["PaletteColor3"].SetValue(Palettes[CurrentPalette].Color[2]);
                PaletteSwap.Parameters["PaletteColor4"].SetValue(Palettes[CurrentPalette].Color[3]);
            }
        }

        public static void NextPalette()
        {
            int nextPalette = CurrentPalette + 1;
            // Wraps around after the last palette: from 4, the next palette is 0.
            if (nextPalette >= Palettes.Count())
            {
                nextPalette = 0;
            }
            SetPalette(nextPalette);
        }

        public static void Fade(bool Mode)
        {
            // True steps back toward normal, which Fader passes while fading in; false steps
            // further toward Color[0], which Fader passes while fading out.
            if (Mode == true)
            {
                FaderState--;
            }
            else FaderState++;

            // Clamped to 0..3, so a fade-out that runs 11 steps reaches 3 after the third step and
            // stays there.
            if (FaderState < 0)
            {
                FaderState = 0;
            }

            if (FaderState > 3)
            {
                FaderState = 3;
            }

            switch (FaderState)
	        {
                case 0:
                    PaletteSwap.Parameters["PaletteColor1"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor2"].SetValue(Palettes[CurrentPalette].Color[1]);
                    PaletteSwap.Parameters["PaletteColor3"].SetValue(Palettes[CurrentPalette].Color[2]);
                    PaletteSwap.Parameters["PaletteColor4"].SetValue(Palettes[CurrentPalette].Color[3]);
                    break;

                // Each level shifts the shades down one slot and fills the top slot with Color[0].
                // Level 1 gives shades 0,0,1,2, level 2 gives 0,0,0,1, and level 3 gives all 0.
                case 1:
                    PaletteSwap.Parameters["PaletteColor1"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor2"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor3"].SetValue(Palettes[CurrentPalette].Color[1]);
                    PaletteSwap.Parameters["PaletteColor4"].SetValue(Palettes[CurrentPalette].Color[2]);
                    break;
                case 2:
                    PaletteSwap.Parameters["PaletteColor1"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor2"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor3"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor4"].SetValue(Palettes[CurrentPalette].Color[1]);
                    break;
                case 3:
                    PaletteSwap.Parameters["PaletteColor1"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor2"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor3"].SetValue(Palettes[CurrentPalette].Color[0]);
                    PaletteSwap.Parameters["PaletteColor4"].SetValue(Palettes[CurrentPalette].Color[0]);
                    break;
	        }
        }
    }

    /// <summary>
    /// Stores four shades in the order given. Fade and SetPalette read indexes 0 to 3, so every
    /// palette needs all four.
    /// </summary>
    public class Palette
    {
        public List<Vector4> Color= new List<Vector4>();

        public Palette(Vector4 A, Vector4 B, Vector4 C, Vector4 D)
        {
            Color.Add(A);
            Color.Add(B);
            Color.Add(C);
            Color.Add(D);
        }
    }
}
