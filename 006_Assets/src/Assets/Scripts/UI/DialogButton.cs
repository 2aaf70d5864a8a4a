/*
 * Turns a click on a dialogue choice into a selection by calling UIManager.Click and passing this
 * GameObject's name to the parent DialogueScript.
 */
using Renlavex.Actions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renlavex.UI {
    public class DialogButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
        Color defaultColor;

        public void OnPointerEnter(PointerEventData eventData) {
        }

        public void OnPointerExit(PointerEventData eventData) {
        }

        public void OnPointerClick(PointerEventData eventData) {
            UIManager.Click();
            GetComponentInParent<DialogueScript>().Selected(name);
        }
    }
}
