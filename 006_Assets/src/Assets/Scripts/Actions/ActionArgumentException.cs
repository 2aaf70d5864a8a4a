using UnityEngine;
using Renlavex.Api;
using Renlavex.Core;
using System;

namespace Renlavex.Actions {
    public class ActionArgumentException : Exception {
        public Action action;

        /// <summary>
        /// The message is "msg: arg" when arg is given, for example "The specified target does not
        /// exist: chair". A null arg leaves msg as it is.
        /// </summary>
        public ActionArgumentException(Action action, string msg, string arg = null) : base(arg == null ? msg : $"{msg}: {arg}") {
            this.action = action.root;
        }
    }

    class ArgumentsAttribute : Attribute {
        Type[] types;
        public ArgumentsAttribute(params Type[] types) {
            this.types = types;
        }

        public Type this[int index] {
            get => types[index];
        }

        public Type[] Get() => types;
    }
}
