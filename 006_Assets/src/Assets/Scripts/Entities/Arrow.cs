using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Marks a spot beside an interactable where a character stands to use it.
    /// </summary>
    public class Arrow : MonoBehaviour
    {
    }
}
