/*
 * Loads a fixed set of WAV files from the Sounds folder into a static dictionary of playable
 * instances keyed by short names, then plays them by name. LoadSounds must run before PlaySound,
 * because soundBank is only created there.
 */
using System;
using System.Windows;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Audio;
using System.IO;
using System.Collections.Generic;

namespace CountIT
{
    public class AudioManager
    {
        public static Dictionary<string, SoundEffectInstance> soundBank;

        /// <summary>
        /// A 2D array where the Columns correspond to the details of the sound file:
        /// 0:File path
        /// 1:SoundName   
        /// </summary>
        public static string[,] soundNames;

        public static void LoadSounds()

        {

            // Each row pairs a file with its lookup name, and a file may appear twice: swish.wav
            // backs both swish and delete.
            soundNames = new String[,]

            {

                { "click.wav", "click"},
                { "cimbal.wav", "cimbal"},
                { "swish.wav", "swish"},
                { "swish.wav", "delete" }


            };



            string soundDir = "Sounds/";

            soundBank = new Dictionary<string, SoundEffectInstance>();

            for (int i = 0; i < soundNames.GetLength(0); ++i)

            {

                StreamResourceInfo file = Application.GetResourceStream(new Uri(soundDir + soundNames[i, 0], UriKind.Relative));

                SoundEffect soundEffect = SoundEffect.FromStream(file.Stream);

                // Add throws on a repeated key, so each name in the second column must be unique.
                soundBank.Add(soundNames[i, 1], soundEffect.CreateInstance());

            }

        }

        public static void PlaySound(string soundName)

        {

            if (soundBank.ContainsKey(soundName))

            {

                soundBank[soundName].Play();

            }

        }
    }
}
