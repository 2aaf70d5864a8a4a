/*
 * Runs a stored callback once when this object is enabled, then clears it and deactivates the
 * object again.
 */
using UnityEngine;
using System;

namespace Renlavex.Entities
{
    public class ActionEvent : MonoBehaviour
    {
        internal Action action;

        void OnEnable()
        {
            if (action != null) action();
            action = null;
            gameObject.SetActive(false);
        }
    }
}
