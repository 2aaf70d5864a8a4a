using UnityEngine;

namespace Renlavex.UI {
    public class BackgroundFillScreen : MonoBehaviour
    {
        private RectTransform image;
        private float aspectRatioWidth, aspectRatioHeight;
        private RectTransform canvas;
        // Start is called before the first frame update
        void Start()
        {
            image = (RectTransform)gameObject.transform;
            // Ratios are taken once from the size set at start, so later size changes are ignored;
            // a 1920x1080 image gives 0.5625 and about 1.778.
            aspectRatioWidth = image.sizeDelta.y / image.sizeDelta.x;
            aspectRatioHeight = image.sizeDelta.x / image.sizeDelta.y;

            canvas = (RectTransform)gameObject.GetComponentInParent<Canvas>().transform;
        }

        // Update is called once per frame
        void Update()
        {
            //positions based on canvas size
            Vector2 width = new Vector2(canvas.sizeDelta.x, canvas.sizeDelta.x * aspectRatioWidth);
            Vector2 height = new Vector2(canvas.sizeDelta.y * aspectRatioHeight, canvas.sizeDelta.y);
            // The wider candidate always covers the canvas; a 1000x1000 canvas picks 1778x1000.
            image.sizeDelta = width.x > height.x? width : height;
        }
    }
}
