using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Renlavex.UI
{
    /// <summary>
    /// A text whose links can be clicked: a click on a link calls OnClick with the link's id.
    /// </summary>
    public class ClickableText : MonoBehaviour, IPointerClickHandler
    {
        public Action<string> OnClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
            // A null camera suits a Screen Space Overlay canvas. The result is -1 when no link was
            // hit, and such clicks are ignored. OnClick must be assigned before a link is clicked.
            int link = TMP_TextUtilities.FindIntersectingLink(text, eventData.position, null);
            if (link >= 0) OnClick(text.textInfo.linkInfo[link].GetLinkID());
        }
    }
}
