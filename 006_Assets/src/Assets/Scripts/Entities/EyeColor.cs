using System.Collections.Generic;
using UnityEngine;
using Renlavex.Actions;

namespace Renlavex.Entities
{
    /// <summary>
    /// Colours a character's eyes.
    /// </summary>
    public class EyeColor : MonoBehaviour
    {
        [SerializeField] private List<Renderer> eyes = new List<Renderer>();

        // In the order of SetEyeColor.EyeColors: RED, WHITE, BLACK, GREEN, BLUE, BROWN.
        private static readonly Color[] colors = { Color.red, Color.white, Color.black, Color.green, Color.blue, new Color(95f / 255, 50f / 255, 0) };

        internal void Set(SetEyeColor.EyeColors color)
        {
            foreach (Renderer eye in eyes) eye.material.color = colors[(int)color];
        }
    }
}
