/*
 * Keeps a static table from entity name to the IUsing and root Action that own it. Lock is all or
 * nothing: it fails unless every non-null name is free or already owned by the same root. It then
 * records only names that resolve to a Character, Item or Furniture, and also enables a
 * character's nav-mesh obstacle. Unlock releases only entries held by the same IUsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Subactions;
using UnityEngine;

namespace Renlavex.Actions {
    public class Locks {
        private class Owner {
            public Owner(IUsing usingAction, Action root) {
                this.usingAction = usingAction;
                this.root = root;
            }

            public IUsing usingAction { get; set; }
            public Action root { get; set; }
        }

        private static Dictionary<string, Owner> owners = new Dictionary<string, Owner>();
        private static bool locking;

        internal static bool IsLocked(string item, Action root = null) {
            // With no root, any owned name is locked; with a root, names that root already owns
            // count as free.
            return owners.ContainsKey(item) && (root == null || !owners[item].root.Equals(root));
        }

        internal static void Unlock(IUsing usingAction, List<string> objects) {
            foreach (var item in objects) {
                if (item == null) continue;
                if (owners.ContainsKey(item) && owners[item].usingAction.Equals(usingAction))
                    owners.Remove(item);
            }
        }

        internal static bool Lock(IUsing usingAction, Action root, List<string> objectsToLock) {
            if (!locking && objectsToLock.All(z => z == null || !owners.ContainsKey(z) || owners[z].root.Equals(root))) {
                // locking is true only while the loop runs, so a Lock reached from inside the loop
                // returns false.
                locking = true;
                foreach (var item in objectsToLock) {
                    if (item == null) continue;
                    GameObject target = Place.Find(item);

                    if (!target) {
                        continue;
                    }

                    if (target.Character() || target.Item() || target.Furniture()) {
                        // An existing entry keeps its first owner, so a nested IUsing under the
                        // same root cannot release it through Unlock.
                        if (!owners.ContainsKey(item)) {
                            owners.Add(item, new Owner(usingAction, root));
                        }

                        if (target.Character()) target.Character().controls.EnableNavMeshObstacle();
                    }
                }
                locking = false;
                return (true);
            }
            return (false);
        }
    }
}
