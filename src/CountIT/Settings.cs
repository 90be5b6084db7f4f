/*
 * Holds one shared Setting per stored option. The string passed to each is its storage key, so
 * changing a key loses the value saved under the old one.
 */
using System;
using System.IO.IsolatedStorage;

namespace CountIT
{
    public static class Settings
    {        
        public static readonly Setting<Boolean> Sound = new Setting<bool>("sound", true);
        public static readonly Setting<Double> Treshold = new Setting<Double>("treshold", .3);
        public static readonly Setting<int> Multipli = new Setting<int>("multipli", 10);
        public static readonly Setting<Boolean> EvidenziaMultipli = new Setting<bool>("evidenziamultipl", false);
        public static readonly Setting<bool> Spy = new Setting<bool>("spymode", false);
    }
}
