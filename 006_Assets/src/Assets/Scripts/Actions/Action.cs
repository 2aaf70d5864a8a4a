/*
 * Base class for named game commands built from string arguments. The constructor checks the
 * argument count. When the first public constructor carries an ArgumentsAttribute, each argument
 * is resolved by name through Place.Find and checked against its declared type. Status then moves
 * only along allowed paths: Start needs Ready, Succeed and Fail need Running, and Stop accepts
 * Running or Succeeded. Each allowed change calls its On hook, and any other throws
 * StatusException.
 */
using Renlavex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;

using Renlavex.Extensions;
using Debug = UnityEngine.Debug;

namespace Renlavex.Actions
{
    public abstract class Action
    {
        public string StatusMessage { get; private set; }
        public Task task;
        public Status Status { get; private set; }
        /// <summary>
        /// Set to the action itself on construction.
        /// </summary>
        public Action root;
        public abstract string Name { get; }
        public abstract int ArgumentCount { get; }
        protected readonly string[] Arguments;
        /// <summary>
        /// When set, ToString returns it unchanged; ActionParser stores the original command text
        /// here.
        /// </summary>
        public string String { get; set; }
        protected virtual List<Type> ArgumentTypes { get; }
        public Action(params string[] arguments)
        {
            root = this;
            Arguments = arguments;
            // ArgumentCount is a minimum, so extra arguments pass this check.
            if (ArgumentCount > arguments.Length)
                throw new ActionArgumentException(this, ToString() + " must have " + ArgumentCount + " arguments.");
            var constructor = this.GetType().GetConstructors().FirstOrDefault();
            // Takes the first custom attribute on that constructor as the ArgumentsAttribute; with
            // none, no type checks run.
            Type[] types = ((ArgumentsAttribute)constructor?.GetCustomAttributes(true).FirstOrDefault())?.Get();
            if (types != null)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    GameObject obj = null;
                    // Optional types are checked only when an argument was supplied at that
                    // position; required types are always checked.
                    if (!typeof(IOptional).IsAssignableFrom(types[i]) || arguments.Length > i)
                    {
                        obj = CheckNull(arguments[i], types[i]);
                        if (obj) CheckType(arguments[i], types[i], obj);
                    }
                }
            }
        }

        /// <summary>
        /// Unwraps an optional type to its first generic argument, then requires the matching
        /// component or entity kind for each listed type; any other type passes.
        /// </summary>
        private void CheckType(string arg, Type type, GameObject obj)
        {
            if (typeof(IOptional).IsAssignableFrom(type))
                type = type.GetGenericArguments()[0];
            if (type.Equals(typeof(IPosition)) && obj.GetComponent<IPosition>() == null)
                throw new ActionArgumentException(this, "The specified target is not a valid position", arg);
            if (type.Equals(typeof(Entity)) && !obj.Entity())
                throw new ActionArgumentException(this, "Specified argument must be an entity", arg);
            if (type.Equals(typeof(Character)) && !obj.Character())
                throw new ActionArgumentException(this, "Specified argument must be a character", arg);
            if (type.Equals(typeof(Furniture)) && !obj.Furniture())
                throw new ActionArgumentException(this, "Specified argument must be of type furniture", arg);
            if (type.Equals(typeof(Item)) && !obj.Item())
                throw new ActionArgumentException(this, "Specified argument must be an item", arg);
            if (type.Equals(typeof(Portal)) && !obj.GetComponent<Portal>())
                throw new ActionArgumentException(this, "Specified target must be an exit", arg);
        }

        /// <summary>
        /// Returns null when there is nothing to look up: an optional argument written as "null",
        /// absent or typed as string, or any plain string argument, which must still be non-null.
        /// Every other argument must name an object that Place.Find returns. Otherwise the error is
        /// built from the expected type's name in lower case, unwrapped for optional types.
        /// </summary>
        private GameObject CheckNull(string arg, Type type)
        {
            if (typeof(IOptional).IsAssignableFrom(type) && (arg == "null" || arg == null || type.GetGenericArguments()[0] == typeof(string)))
                return null;
            else if (type.Equals(typeof(string)))
                if (arg == null)
                    throw new ActionArgumentException(this, "Specified string must not be null");
                else
                    return null;
            GameObject obj = Place.Find(arg);
            if (!obj)
            {
                string name = typeof(IOptional).IsAssignableFrom(type) ? type.GetGenericArguments()[0].Name : type.Name;
                throw new ActionArgumentException(this, ErrorMessages.ArgumentNull(name.ToLower()), arg);
            }
            return obj;
        }

        protected virtual void OnCheck() { }
        protected void Error(string msg)
        {
        }
        /// <summary>
        /// Rebuilds the call text and quotes arguments that contain a space: Name "Say" with
        /// arguments NPC and Hello there gives Say(NPC, "Hello there").
        /// </summary>
        public override string ToString()
        {
            if (String != null) return String;
            string text = Name + "(";
            if (Arguments != null)
            {
                for (int i = 0; i < Arguments.Length; i++)
                {
                    if (i != 0)
                        text += ", ";
                    if (Arguments[i] != null && Arguments[i].Contains(" "))
                        text += string.Format("\"{0}\"", Arguments[i]);
                    else
                        text += Arguments[i];
                }
            }
            return text + ")";
        }
        internal void Start()
        {
            if (Status == Status.Ready)
            {
                Status = Status.Running;
                OnStart();
            }
            else throw new StatusException("The status for action \"" + ToString() + "\" has already been set to " + Status + " and cannot be changed to " + Status.Running + ".");
        }

        /// <summary>
        /// Can also fail an action that has already succeeded, and records a fixed message.
        /// </summary>
        internal void Stop()
        {
            if (Status == Status.Running || Status == Status.Succeeded)
            {
                StatusMessage = "Action was stopped";
                Status = Status.Failed;
                OnStop();
            }
            else throw new StatusException("The status for action \"" + ToString() + "\" has already been set to " + Status + " and cannot be changed to " + Status.Failed + ".");
        }
        protected void Succeed()
        {
            if (Status == Status.Running)
            {
                Status = Status.Succeeded;
                OnSucceed();
            }
            else throw new StatusException("The status for action \"" + ToString() + "\" has already been set to " + Status + " and cannot be changed to " + Status.Succeeded + ".");
        }

        /// <summary>
        /// The message stays readable in StatusMessage after the failure.
        /// </summary>
        protected void Fail(string msg = null)
        {
            if (Status == Status.Running)
            {
                StatusMessage = msg;
                Status = Status.Failed;
                OnFail();
            }
            else throw new StatusException("The status for action \"" + ToString() + "\" has already been set to " + Status + " and cannot be changed to " + Status.Failed + ".");
        }
        /// <summary>
        /// Does nothing unless Running, so it can be called in any state.
        /// </summary>
        internal void Update()
        {
            if (Status == Status.Running)
                OnUpdate();
        }

        /// <summary>
        /// Subclass hooks, each run right after its status change.
        /// </summary>
        protected virtual void OnStart() { }
        protected virtual void OnSucceed() { }
        protected virtual void OnFail() { }
        protected virtual void OnStop() { }
        protected virtual void OnUpdate() { }


    }
}
