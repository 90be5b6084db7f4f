/*
 * Wraps one key in the phone's isolated application settings. The first read loads the stored
 * value, or writes the default if the key is missing, and later reads come from a cached copy
 * until ForceRefresh clears it.
 */
using System.IO.IsolatedStorage;

namespace CountIT
{
    public class Setting<T>
    {
        private string name;
        private T value;
        private T defaultValue;
        private bool hasValue;

        public Setting(string name, T defaultValue)
        {
            this.name = name;
            this.defaultValue = defaultValue;
        }

        public T Value
        {
            get
            {
                if (!hasValue)
                {
                    // A missing key is seeded with the default, so the store holds each setting
                    // once it has been read.
                    if (!IsolatedStorageSettings.ApplicationSettings.TryGetValue<T>(name, out value))
                    {
                        value = defaultValue;
                        IsolatedStorageSettings.ApplicationSettings[name] = value;
                    }

                    hasValue = true;
                }

                return value;
            }

            set
            {
                IsolatedStorageSettings.ApplicationSettings[name] = value;
                this.value = value;
                hasValue = true;
            }
        }

        public T DefaultValue
        {
            get
            {
                return defaultValue;
            }
        }

        public void ForceRefresh()
        {
            hasValue = false;
        }
    }
}
