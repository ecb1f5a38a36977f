/*
 * Resolves a command's updator by type name and caches it. GetAt reads the updator name stored for
 * the command in CommandsManager and searches the entry assembly for a type with that simple name.
 * It creates that type with its parameterless constructor and keeps the result in UpdatorMap under
 * the command name, so later calls return the same instance. Empty names, unknown commands,
 * commands without an updator, or a missing entry assembly give null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Talretec.Frame.Manager;

namespace Talretec.Frame
{
    public abstract class Updator
    {
        public abstract void Update(object element);
    }

    public sealed class UpdatorMapper
    {
        private Dictionary<string, Updator> updatorMap = new Dictionary<string, Updator>();
        public Dictionary<string, Updator> UpdatorMap
        {
            get { return updatorMap; }
        }

        public Updator GetAt(string name)
        {
            if (name == null || name == "")
                return null;

            if (!CommandsManager.Instance.Commands.ContainsKey(name))
                return null;

            if (CommandsManager.Instance.Commands[name].Updator == null || CommandsManager.Instance.Commands[name].Updator == "")
                return null;

            if (UpdatorMap.ContainsKey(name))
            {
                return UpdatorMap[name];
            }

            // When no matching Updator type is found, nothing is cached, so the next call scans
            // the assembly again.
            Assembly asm = Assembly.GetEntryAssembly();

            if (asm == null)
                return null;

            Type[] types = asm.GetTypes();
            foreach (Type type in types)
            {
                // Matching uses the simple name, so types with the same name in different
                // namespaces are tried in GetTypes order. The first one that is an Updator wins.
                if (type.Name == CommandsManager.Instance.Commands[name].Updator)
                {
                    object instance = Activator.CreateInstance(type);
                    if ((instance is Updator) == false)
                    {
                        instance = null;
                        continue;
                    }

                    UpdatorMap.Add(name, instance as Updator);
                    return instance as Updator;
                }
            }

            return null;
        }
    }
}
