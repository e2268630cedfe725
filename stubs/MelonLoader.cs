// Stand-in for MelonLoader, the mod loader, which cannot be had here: only the members that are called.
using System;
using System.Reflection;

namespace MelonLoader
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class MelonInfoAttribute : Attribute
    {
        public Type SystemType { get; }
        public string Name { get; }

        /// <summary>
        /// version and author are dropped in this stub, while MelonLoader's attribute keeps them as
        /// Version and Author.
        /// </summary>
        public MelonInfoAttribute(Type type, string name, string version, string author)
        {
            SystemType = type;
            Name = name;
        }
    }

    public abstract class MelonMod
    {
        public MelonLogger.Instance LoggerInstance { get; }
        public HarmonyLib.Harmony HarmonyInstance { get; }

        protected MelonMod()
        {
            var name = GetType().Assembly.GetCustomAttribute<MelonInfoAttribute>().Name;
            LoggerInstance = new MelonLogger.Instance(name);
            HarmonyInstance = new HarmonyLib.Harmony(name);
        }

        public virtual void OnInitializeMelon() { }
    }

    public static class MelonLogger
    {
        public class Instance
        {
            private readonly string _name;

            public Instance(string name) => _name = name;

            public void Msg(string text) => Console.WriteLine($"[{_name}] {text}");

            public void Error(string text) => Console.WriteLine($"[{_name}] ERROR {text}");
        }
    }
}
