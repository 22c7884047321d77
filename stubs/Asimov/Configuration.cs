// Stand-in for Torritix.Asimov.Configuration, the maker's configuration library: values kept in registry storages.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using Microsoft.Win32;
using Torritix.Asimov.Configuration.Provider;
using Torritix.Asimov.Configuration.Storage;

namespace Torritix.Asimov.Configuration
{
    /// <summary>
    /// Binds the values of an owner type to their storages.
    /// </summary>
    public static class ConfigManager
    {
        internal static readonly ConcurrentDictionary<Type, FirstReadLastWriteSelector> Selectors = new ConcurrentDictionary<Type, FirstReadLastWriteSelector>();

        /// <summary>
        /// Binds the values of an owner type to a selector.
        /// </summary>
        public static void Configure(Type owner, FirstReadLastWriteSelector selector)
        {
            Selectors[owner] = selector;
        }
    }

    /// <summary>
    /// A named value of an owner type, read and written through the owner's storages.
    /// </summary>
    public class ConfigValue<T>
    {
        private readonly Type _owner;
        private readonly string _name;
        private readonly T _defaultValue;
        private T _value;

        /// <summary>
        /// Creates the value with its default.
        /// </summary>
        public ConfigValue(Type owner, string name, T defaultValue)
        {
            _owner = owner;
            _name = name;
            _defaultValue = defaultValue;
            _value = defaultValue;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public T Value
        {
            get
            {
                if (!ConfigManager.Selectors.TryGetValue(_owner, out FirstReadLastWriteSelector selector))
                {
                    return _value;
                }

                string stored = selector.Read(_name);
                return stored == null ? _defaultValue : (T)Convert.ChangeType(stored, typeof(T), CultureInfo.InvariantCulture);
            }
            set
            {
                if (ConfigManager.Selectors.TryGetValue(_owner, out FirstReadLastWriteSelector selector))
                {
                    selector.Write(_name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public static implicit operator T(ConfigValue<T> configValue)
        {
            return configValue.Value;
        }
    }
}

namespace Torritix.Asimov.Configuration.Provider
{
    /// <summary>
    /// Reads from the first storage that holds a name and writes to the last.
    /// </summary>
    public class FirstReadLastWriteSelector
    {
        private readonly RegistryStorage[] _storages;

        /// <summary>
        /// Creates the selector over its storages, first read first.
        /// </summary>
        public FirstReadLastWriteSelector(params RegistryStorage[] storages)
        {
            _storages = storages;
        }

        internal string Read(string name)
        {
            foreach (RegistryStorage storage in _storages)
            {
                string value = storage.Read(name);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        internal void Write(string name, string value)
        {
            _storages[_storages.Length - 1].Write(name, value);
        }
    }
}

namespace Torritix.Asimov.Configuration.Storage
{
    /// <summary>
    /// String values under one registry key.
    /// </summary>
    public class RegistryStorage
    {
        private readonly RegistryKey _hive;
        private readonly string _path;

        /// <summary>
        /// Creates the storage of a key such as "HKLM\\SOFTWARE\\..." or "HKCU\\SOFTWARE\\...".
        /// </summary>
        public RegistryStorage(string key)
        {
            int separator = key.IndexOf('\\');
            _hive = key.Substring(0, separator) == "HKLM" ? Registry.LocalMachine : Registry.CurrentUser;
            _path = key.Substring(separator + 1);
        }

        internal string Read(string name)
        {
            using (RegistryKey key = _hive.OpenSubKey(_path))
            {
                return key?.GetValue(name)?.ToString();
            }
        }

        internal void Write(string name, string value)
        {
            using (RegistryKey key = _hive.CreateSubKey(_path))
            {
                key.SetValue(name, value);
            }
        }
    }
}
