// Stand-in for the BepInEx plug-in host: the attribute and base class that Plugin uses.
using System;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) { }
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected readonly LogSource Logger = new LogSource();
    }

    public class LogSource
    {
        public void LogInfo(string line) => Console.WriteLine(line);
    }
}
