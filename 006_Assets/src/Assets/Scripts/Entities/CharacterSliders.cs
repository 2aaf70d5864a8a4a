using System.IO;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Renlavex.Entities
{
    [ExecuteInEditMode]
    public class CharacterSliders : MonoBehaviour
    {
        public string path = "Assets/Models/Characters/BlendSliders.csv";
        public List<SliderBlendValue> sliderBlendValues = new List<SliderBlendValue>();
        public float[] values = new float[100];
        [HideInInspector]
        public float[] previousValues = new float[100];

        [System.Serializable]
        public class SliderBlendValue
        {
            public string sliderName;
            public float sliderValue;
            public string blendShape;
            public float blendValue;

            public SliderBlendValue(string sliderName, float sliderValue, string blendShape, float blendValue)
            {
                this.sliderName = sliderName;
                this.sliderValue = sliderValue;
                this.blendShape = blendShape;
                this.blendValue = blendValue;
            }

            public static float LerpBlendValue(SliderBlendValue a, SliderBlendValue b, float sliderValue)
            {
                float lerpValue = (sliderValue - a.sliderValue) / (b.sliderValue - a.sliderValue);
                return Mathf.Lerp(a.blendValue, b.blendValue, lerpValue);
            }
        }

        public IEnumerable<string> sliders 
            => sliderBlendValues.Select(keyframe => keyframe.sliderName).Distinct();

        void Update()
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] != previousValues[i])
                {
                    previousValues[i] = values[i];
                    CalculateAndSetBlendValues(sliders.ElementAt(i), values[i]);
                }
            }
        }

        public void CalculateAndSetBlendValues(string slider, float sliderValue)
        {
            int index = 0;
            for (int i = 0; i < sliders.Count(); i++)
                if (sliders.ElementAt(i) == slider) index = i;
            values[index] = sliderValue;


            var blendShapes = sliderBlendValues.Where(keyFrame => keyFrame.sliderName == slider).Select(keyFrame => keyFrame.blendShape).Distinct();
            foreach (string blendShape in blendShapes)
            {
                foreach (SkinnedMeshRenderer skinnedMeshRenderer in GetComponentsInChildren<SkinnedMeshRenderer>())
                {
                    int blendShapeIndex = skinnedMeshRenderer.sharedMesh.GetBlendShapeIndex(blendShape);

                    if (blendShape.Contains("__") && blendShape.Contains("Genesis3"))
                    {
                        var split = blendShape.Split(new string[] { "__" }, System.StringSplitOptions.RemoveEmptyEntries);
                        string trimmed = split[split.Length - 1];

                        for (int j = 0; j < skinnedMeshRenderer.sharedMesh.blendShapeCount; j++)
                        {
                            if (skinnedMeshRenderer.sharedMesh.GetBlendShapeName(j).Contains(trimmed))
                            {
                                blendShapeIndex = j;
                                break;
                            }
                        }
                    }

                    if (blendShapeIndex < 0)
                    {
                        continue;
                    }

                    SliderBlendValue[] frames = sliderBlendValues.Where(keyFrame => keyFrame.sliderName == slider && keyFrame.blendShape == blendShape).OrderBy(keyFrame => keyFrame.sliderValue).ToArray();
                    float blendValue = 0;

                    for (int i = 0; i < frames.Length; i++)
                    {
                        if (i + 1 >= frames.Length)
                        {
                            blendValue = frames[i].blendValue;
                        }
                        else
                        {
                            if (i == 0 && sliderValue <= frames[i].sliderValue)
                            {
                                blendValue = frames[i].blendValue;
                                break;
                            }

                            if (frames[i].sliderValue <= sliderValue && sliderValue <= frames[i + 1].sliderValue)
                            {
                                blendValue = SliderBlendValue.LerpBlendValue(frames[i], frames[i + 1], sliderValue);
                                break;
                            }
                        }
                    }
                    skinnedMeshRenderer.SetBlendShapeWeight(blendShapeIndex, blendValue);
                }

            }
        }

        public void PopulateValues()
        {
            sliderBlendValues.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line == File.ReadAllLines(path)[0])
                {
                    continue;
                }
                var entries = line.Split(',');
                string sliderName = entries[0];
                float sliderValue = System.Convert.ToSingle(entries[1], System.Globalization.CultureInfo.InvariantCulture);
                string blendShape = entries[2].Replace(".", "__");
                float blendValue = System.Convert.ToSingle(entries[3], System.Globalization.CultureInfo.InvariantCulture);

                sliderBlendValues.Add(new SliderBlendValue(sliderName, sliderValue, blendShape, blendValue));
            }
        }

        public void Refresh()
        {
            for (int i = 0; i < sliders.Count(); i++)
                CalculateAndSetBlendValues(sliders.ElementAt(i), values[i]);
        }
    }


    #if UNITY_EDITOR
    [CustomEditor(typeof(CharacterSliders))]
    public class CharacterSlidersEditor : Editor
    {
        public override void OnInspectorGUI()
        {
            DrawDefaultInspector();

            var t = (CharacterSliders)target;

            if (GUILayout.Button("Populate Keyframes From Path"))
                t.PopulateValues();
            if (GUILayout.Button("Refresh"))
                t.Refresh();

            var sliders = t.sliders;
            for (int i = 0; i < sliders.Count(); i++)
            {

                EditorGUILayout.LabelField(sliders.ElementAt(i));
                t.values[i] = EditorGUILayout.Slider(t.values[i], 0, 100);

                if (t.values[i] != t.previousValues[i])
                {
                    t.previousValues[i] = t.values[i];
                    t.CalculateAndSetBlendValues(sliders.ElementAt(i), t.values[i]);
                }
            }
        }
    }
    #endif
}
