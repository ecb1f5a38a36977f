/*
 * Resolves a command name to an Actor, creating it lazily by reflection and caching it by name.
 * GetAt needs the name to be registered in CommandsManager. It then returns the cached actor if
 * there is one. Otherwise it scans the entry assembly's types for one whose simple name equals the
 * command's Actor value and instantiates that type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Talretec.Frame.Manager;


namespace Talretec.Frame
{
    public sealed class ActorMapper
    {

        //해당 메세지의 액터
        private Dictionary<string, Actor> actorMap = new Dictionary<string, Actor>( );

        public Dictionary<string, Actor> ActorMap { get { return actorMap; } }



        public Actor GetAt(string name)
        {
            if (name == null || name == "")
                return null;
            
            if (!CommandsManager.Instance.Commands.ContainsKey(name))
                return null;

            // The cache is keyed by command name, not by actor type, so two commands naming the
            // same class get separate instances.
            if (ActorMap.ContainsKey(name))
                return ActorMap[name];

            Assembly assem = Assembly.GetEntryAssembly();
            if (assem == null)
                return null;
            Type[] types = assem.GetTypes();
            foreach (Type type in types)
            {
                if (type.Name == CommandsManager.Instance.Commands[name].Actor)
                {
                    // Activator.CreateInstance needs a parameterless constructor and throws
                    // without one; a matched type that is not an Actor is dropped and the scan
                    // goes on.
                    object actorObj = Activator.CreateInstance(type);
                    if(!(actorObj is Actor))
                        actorObj = null;
                    else
                    {
                        ActorMap.Add(name, actorObj as Actor);
                        return actorObj as Actor;
                    }
                }
            }
            return null;
        }
     
    }
}
